/*
 * Holds one soil record's parameters as a serializable object whose properties report changes
 * through INotifyPropertyChanged. Each setter assigns only when the new value differs from the
 * stored one, and most of them then raise PropertyChanged through NotifyPropertyChanged, while
 * some stay silent. Clone builds a new instance by writing the backing fields directly, so no
 * event fires on it. CopyParameters instead pushes this object's values into an existing instance
 * through its setters, so that instance's listeners hear about each notifying property that
 * actually changes. The constructor sets a few non-default starting values that both copy methods
 * overwrite.
 */
using System;
using System.ComponentModel;

namespace GeoSoilDatabase.DB
{
    /// <summary>
    /// Serialization covers every field below; only the event field is excluded, by the attribute
    /// on it.
    /// </summary>
    [Serializable]
    public class GeoSoilEntity : INotifyPropertyChanged
    {
        #region Variables
        #region Event
        /// <summary>
        /// The field-targeted NonSerialized keeps subscribers out of the serialized data, so a
        /// deserialized entity starts with no listeners attached.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region Components
        private bool g_IsVisible;

        private double g_GammaS;

        private double g_NaturalMoisture;

        private double g_M;

        private double g_Mo;

        private double g_E;

        private double g_FiU;

        private string g_Symbol;

        /// <summary>
        /// Starts at -1 from the constructor rather than zero; G_CapacityQ returns that value until
        /// something sets it.
        /// </summary>
        private double g_CapacityQ;
        
        private double g_CapacityT;
      
        private string g_CompSoil;

        private double g_GammaMin;

        private double g_GammaMax;

        private string g_CalcMet;

        private double g_F;

        private string g_Type;

        private string g_Name;

        private string g_Consolid;
        
        /// <summary>
        /// Protected, unlike the other fields, so a derived class can write it directly and bypass
        /// the notifications that G_IDIL raises.
        /// </summary>
        protected double g_IDIL;
  
        /// <summary>
        /// Held as a long and set to a non-zero start value by the constructor, so a fresh entity
        /// does not report zero here.
        /// </summary>
        private long g_Color;

        private double g_GammaD;

        private double g_FrictionAngle2;

        private double g_C;

        private double g_Cu;

        private double g_Mi;

        private double g_Ni;

        private double g_Eo;

        private double g_Beta;

        private double g_qMax;

        private bool g_IsCohesive;

        private string g_Group;

        private double g_Zc;

        private string g_MoistureType;

        private string g_DatabaseInfo;

        /// <summary>
        /// The only string field the constructor initializes; every other string field starts as
        /// null.
        /// </summary>
        private string g_DatabaseName;
        #endregion
        #endregion

        #region Properties
        #region Components
        /// <summary>
        /// Данные о видимости объекта
        /// </summary>
        public bool G_IsVisible
        {
            get { return g_IsVisible; }
            set 
            {
                // Assigns without notifying, so bound listeners are not told when visibility
                // changes.
                if (g_IsVisible != value)
                {
                    g_IsVisible = value;
                }
            }
        }

        /// <summary>
        /// Данные об удельном весе частиц грунта (кН/м3)
        /// </summary>
        public double G_GammaS
        {
            get { return g_GammaS; }
            set 
            {
                // Doubles are compared with !=, so setting NaN always counts as a change, because
                // NaN != NaN is true, and raises the event every time.
                if (g_GammaS != value)
                {
                    g_GammaS = value;
                    NotifyPropertyChanged("G_GammaS"); 
                }
            }
        }

        /// <summary>
        /// Данные о природной влажности грунта (д.ед.)
        /// </summary>
        public double G_NaturalMoisture
        {
            get { return g_NaturalMoisture; }
            set
            {
                if (g_NaturalMoisture != value)
                {
                    g_NaturalMoisture = value;
                    NotifyPropertyChanged("G_NaturalMoisture");
                }
            }
        }

        public double G_M
        {
            get { return g_M; }
            set 
            {
                // No summary is given for this value; the setter follows the same pattern, assign
                // only on a difference and then notify under its own name.
                if (g_M != value)
                {
                    g_M = value;
                    NotifyPropertyChanged("G_M"); 
                }
            }
        }

        public double G_Mo
        {
            get { return g_Mo; }
            set 
            {
                if (g_Mo != value)
                {
                    g_Mo = value;
                    NotifyPropertyChanged("G_Mo"); 
                }
            }
        }

        public double G_E
        {
            get { return g_E; }
            set 
            {
                // Silent setter: the value is stored but PropertyChanged is not raised.
                if (g_E != value)
                {
                    g_E = value;
                }
            }
        }

        public double G_FiU
        {
            get { return g_FiU; }
            set 
            {
                if (g_FiU != value)
                {
                    g_FiU = value;
                    NotifyPropertyChanged("G_FiU"); 
                }
            }
        }

        /// <summary>
        /// Данные об описании
        /// </summary>
        public string G_Symbol
        {
            get { return g_Symbol; }
            set 
            { 
                // String != compares contents, so assigning an equal string from another source,
                // or null over null, neither assigns nor notifies.
                if(g_Symbol != value)
                { g_Symbol = value; 
                NotifyPropertyChanged("G_Symbol"); 
                }
            }
        }

        public double G_CapacityQ
        {
            get { return g_CapacityQ; }
            set 
            { 
                // A first assignment replaces the constructor's -1 and notifies, unless the new
                // value is also -1.
                if(g_CapacityQ != value)
                {g_CapacityQ = value;
                NotifyPropertyChanged("G_CapacityQ"); 
                }
            }
        }

        public double G_CapacityT
        {
            get { return g_CapacityT; }
            set 
            {
                if (g_CapacityT != value)
                {
                    g_CapacityT = value;
                    NotifyPropertyChanged("G_CapacityT");
                }
            }
        }

        public string G_CompSoil
        {
            get { return g_CompSoil; }
            set 
            { 
                // Silent setter, like the others that only assign.
                if(g_CompSoil != value)
                {
                    g_CompSoil = value;
                }
                
            }
        }

        /// <summary>
        /// Минимальный удельный вес грунта
        /// </summary>
        public double G_GammaMin
        {
            get { return g_GammaMin; }
            set
            {
                // Neither this setter nor the G_GammaMax setter raises PropertyChanged, so a
                // display bound to either value does not refresh when it changes.
                if (g_GammaMin != value)
                {
                    g_GammaMin = value;
                }
            }
        }

        /// <summary>
        /// Максимальный удельный вес грунта
        /// </summary>
        public double G_GammaMax
        {
            get { return g_GammaMax; }
            set 
            {
                if (g_GammaMax != value)
                {
                    g_GammaMax = value;
                }
            }
        }

        public string G_CalcMet
        {
            get { return g_CalcMet; }
            set 
            { 
                if(g_CalcMet != value)
                {
                    g_CalcMet = value;
                    NotifyPropertyChanged("G_CalcMet"); 
                }
            }
        }

        public double G_F
        {
            get { return g_F; }
            set 
            {
                // Silent setter; the value still reaches other objects through Clone and
                // CopyParameters.
                if (g_F != value)
                {
                    g_F = value;
                }
            }
        }

        public string G_Type
        {
            get { return g_Type; }
            set 
            { 
                // Silent setter; no listener is told about a change of type.
                if(g_Type != value)
                {
                    g_Type = value;
                }
            }
        }

        public string G_Name
        {
            get { return g_Name; }
            set 
            { 
                if(g_Name != value)
                {
                    // Notifies under its own name, so listeners showing the name refresh.
                    g_Name = value;
                    NotifyPropertyChanged("G_Name"); 
                }
            }
        }

        public string G_Consolid
        {
            get { return g_Consolid; }
            set 
            { 
                if(g_Consolid != value)
                {
                    g_Consolid = value;
                    NotifyPropertyChanged("G_Consolid"); 
                }
            }
        }

        public double G_IDIL
        {
            get { return g_IDIL; }
            set 
            {
                // A first assignment replaces the constructor's -1; setting -1 again is treated as
                // no change.
                if (g_IDIL != value)
                {
                    g_IDIL = value;
                    NotifyPropertyChanged("G_IDIL");
                    // A second notification under another name, so listeners bound to
                    // "G_Consistency" refresh whenever this value changes.
                    NotifyPropertyChanged("G_Consistency");
                }
            }
        }

        /// <summary>
        /// Данные о цвете структуры
        /// </summary>
        public long G_Color
        {
            get { return g_Color; }
            set 
            {
                if (g_Color != value)
                {
                    g_Color = value;
                    NotifyPropertyChanged("G_Color");
                    // Also notifies "IsPropertyClass", so listeners bound to that name re-read
                    // when the color changes.
                    NotifyPropertyChanged("IsPropertyClass");
                }
            }
        }

        public double G_GammaD
        {
            get { return g_GammaD; }
            set 
            {
                if(g_GammaD != value)
                {
                    g_GammaD = value;
                    NotifyPropertyChanged("G_GammaD"); 
                }
            }
        }

        public double G_FrictionAngle2
        {
            get { return g_FrictionAngle2; }
            set
            {
                // Silent setter; no notification is raised.
                if (g_FrictionAngle2 != value)
                {
                    g_FrictionAngle2 = value;
                }
            }
        }

        public double G_C
        {
            get { return g_C; }
            set
            {
                // CopyParameters may feed this setter the source's G_Cu value instead of its G_C
                // when the source's G_C is zero.
                if (g_C != value)
                {
                    g_C = value;
                    NotifyPropertyChanged("G_C");
                }
            }
        }

        public double G_Cu
        {
            get { return g_Cu; }
            set
            {
                if (g_Cu != value)
                {
                    g_Cu = value;
                    NotifyPropertyChanged("G_Cu");
                }
            }
        }

        public double G_Mi
        {
            get { return g_Mi; }
            set
            {
                // Silent, as are the G_Beta, G_qMax and G_Group setters further down.
                if (g_Mi != value)
                {
                    g_Mi = value;
                }
            }
        }

        public double G_Ni
        {
            get { return g_Ni; }
            set
            {
                if (g_Ni != value)
                {
                    g_Ni = value;
                    NotifyPropertyChanged("G_Ni");
                }
            }
        }

        public double G_Eo
        {
            get { return g_Eo; }
            set
            {
                if (g_Eo != value)
                {
                    g_Eo = value;
                    NotifyPropertyChanged("G_Eo");
                }
            }
        }

        public double G_Beta
        {
            get { return g_Beta; }
            set
            {
                if (g_Beta != value)
                {
                    g_Beta = value;
                }
            }
        }

        public double G_qMax
        {
            get { return g_qMax; }
            set
            {
                if (g_qMax != value)
                {
                    g_qMax = value;
                }
            }
        }

        public bool G_IsCohesive
        {
            get { return g_IsCohesive; }
            set
            {
                // Assigning the same flag again is a no-op, so the event fires only when the flag
                // flips.
                if (g_IsCohesive != value)
                {
                    g_IsCohesive = value;
                    NotifyPropertyChanged("G_IsCohesive");
                }
            }
        }

        public string G_Group
        {
            get { return g_Group; }
            set
            {
                if (g_Group != value)
                {
                    g_Group = value;
                }
            }
        }

        public double G_Zc
        {
            get { return g_Zc; }
            set
            {
                if (g_Zc != value)
                {
                    // Notifies under its own name after a real change.
                    g_Zc = value;
                    NotifyPropertyChanged("G_Zc");
                }
            }
        }

        public string G_MoistureType
        {
            get { return g_MoistureType; }
            set
            {
                if (g_MoistureType != value)
                {
                    g_MoistureType = value;
                    NotifyPropertyChanged("G_MoistureType");
                }
            }
        }

        public string G_DatabaseInfo
        {
            get { return g_DatabaseInfo; }
            set
            {
                // Silent, as is the G_DatabaseName setter; the constructor gives G_DatabaseName an
                // empty string, while this one starts as null.
                if (g_DatabaseInfo != value)
                {
                    g_DatabaseInfo = value;
                }
            }
        }

        public string G_DatabaseName
        {
            get { return g_DatabaseName; }
            set
            {
                if (g_DatabaseName != value)
                {
                    g_DatabaseName = value;
                }
            }
        }
        #endregion
        #endregion

        #region Methods
        #region General
        /// <summary>
        /// Returns a new, independent entity holding the same values; fields are assigned directly,
        /// so neither instance raises any event and the copy starts with no subscribers.
        /// </summary>
        public GeoSoilEntity Clone()
        {
            // The constructor's starting values on the new object are all overwritten by the
            // assignments below.
            GeoSoilEntity geoSoildEntity = new GeoSoilEntity();

            // String fields are copied as references, which is harmless because strings cannot be
            // modified in place.
            geoSoildEntity.g_IsVisible = g_IsVisible;
            geoSoildEntity.g_GammaS = g_GammaS;
            geoSoildEntity.g_NaturalMoisture = g_NaturalMoisture;
            geoSoildEntity.g_M = g_M;
            geoSoildEntity.g_Mo = g_Mo;
            geoSoildEntity.g_E = g_E;
            geoSoildEntity.g_FiU = g_FiU;
            geoSoildEntity.g_Symbol = g_Symbol;
            geoSoildEntity.g_CapacityQ = g_CapacityQ;
            geoSoildEntity.g_CapacityT = g_CapacityT;
            geoSoildEntity.g_CompSoil = g_CompSoil;
            geoSoildEntity.g_GammaMin = g_GammaMin;
            geoSoildEntity.g_GammaMax = g_GammaMax;
            geoSoildEntity.g_CalcMet = g_CalcMet;
            geoSoildEntity.g_F = g_F;
            geoSoildEntity.g_Type = g_Type;
            geoSoildEntity.g_Name = g_Name;
            geoSoildEntity.g_Consolid = g_Consolid;
            // Copies the protected field straight across, so the clone's value matches even where
            // a derived class wrote it without notifying.
            geoSoildEntity.g_IDIL = g_IDIL;
            geoSoildEntity.g_Color = g_Color;
            geoSoildEntity.g_GammaD = g_GammaD;
            geoSoildEntity.g_FrictionAngle2 = g_FrictionAngle2;
            geoSoildEntity.g_C = g_C;
            geoSoildEntity.g_Cu = g_Cu;
            geoSoildEntity.g_Mi = g_Mi;
            geoSoildEntity.g_Ni = g_Ni;
            geoSoildEntity.g_Eo = g_Eo;
            geoSoildEntity.g_Beta = g_Beta;
            geoSoildEntity.g_qMax = g_qMax;
            geoSoildEntity.g_IsCohesive = g_IsCohesive;
            geoSoildEntity.g_Group = g_Group;
            geoSoildEntity.g_Zc = g_Zc;
            geoSoildEntity.g_MoistureType = g_MoistureType;
            geoSoildEntity.g_DatabaseInfo = g_DatabaseInfo;
            geoSoildEntity.g_DatabaseName = g_DatabaseName;

            // Every field declared here is copied, so a field added to the class must also be
            // added here and in CopyParameters or it will be left at its default in copies.
            return geoSoildEntity;
        }

        /// <summary>
        /// Overwrites an existing entity's values through its public setters, so that object keeps
        /// its own subscribers and they receive events for each notifying property whose value
        /// differs. A null argument throws at the first assignment, before anything is copied.
        /// </summary>
        public void CopyParameters(ref GeoSoilEntity geoSoildEntity)
        {
            // The target's setters compare against its current values, so copying onto an
            // identical entity raises no events at all.
            geoSoildEntity.G_IsVisible = g_IsVisible;
            geoSoildEntity.G_GammaS = g_GammaS;
            geoSoildEntity.G_NaturalMoisture = g_NaturalMoisture;
            geoSoildEntity.G_M = g_M;
            geoSoildEntity.G_Mo = g_Mo;
            geoSoildEntity.G_E = g_E;
            geoSoildEntity.G_FiU = g_FiU;
            geoSoildEntity.G_Symbol = g_Symbol;
            geoSoildEntity.G_CapacityQ = g_CapacityQ;
            geoSoildEntity.G_CapacityT = g_CapacityT;
            geoSoildEntity.G_CompSoil = g_CompSoil;
            geoSoildEntity.G_GammaMin = g_GammaMin;
            geoSoildEntity.G_GammaMax = g_GammaMax;
            geoSoildEntity.G_CalcMet = g_CalcMet;
            geoSoildEntity.G_F = g_F;
            geoSoildEntity.G_Type = g_Type;
            geoSoildEntity.G_Name = g_Name;
            geoSoildEntity.G_Consolid = g_Consolid;
            // Going through the setter here also raises "G_Consistency" on the target when the
            // value differs.
            geoSoildEntity.G_IDIL = g_IDIL;
            geoSoildEntity.G_Color = g_Color;
            geoSoildEntity.G_GammaD = g_GammaD;
            geoSoildEntity.G_FrictionAngle2 = g_FrictionAngle2;
            // Unlike Clone, zero in the source's G_C is replaced by its G_Cu. For example, C = 0
            // and Cu = 25 give the target C = 25 and Cu = 25, while C = 12 and Cu = 25 give C = 12
            // and Cu = 25.
            geoSoildEntity.G_C = g_C != 0 ? g_C : g_Cu;
            geoSoildEntity.G_Cu = g_Cu;
            geoSoildEntity.G_Mi = g_Mi;
            geoSoildEntity.G_Ni = g_Ni;
            geoSoildEntity.G_Eo = g_Eo;
            geoSoildEntity.G_Beta = g_Beta;
            geoSoildEntity.G_qMax = g_qMax;
            geoSoildEntity.G_IsCohesive = g_IsCohesive;
            geoSoildEntity.G_Group = g_Group;
            geoSoildEntity.G_Zc = g_Zc;
            geoSoildEntity.G_MoistureType = g_MoistureType;
            geoSoildEntity.G_DatabaseInfo = g_DatabaseInfo;
            // The target ends up with every value of this object except for that G_C substitution;
            // no event subscriptions are touched.
            geoSoildEntity.G_DatabaseName = g_DatabaseName;
        }

        /// <summary>
        /// Public, so other code can raise a change notification for any name, including names with
        /// no matching property on this class.
        /// </summary>
        public void NotifyPropertyChanged(string info)
        {
            // With no subscribers the event field is null, so the call does nothing instead of
            // throwing.
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(info));
            }
        }

        /// <summary>
        /// Fields not set here keep their defaults: zero for numbers, false for flags and null for
        /// strings.
        /// </summary>
        public GeoSoilEntity()
        {
            // Starts at -1 instead of the default zero.
            g_IDIL = -1;
            // Starts at this value instead of zero.
            g_Color = 16777215;
            g_DatabaseName = string.Empty;
            // Starts at -1, the same starting value as g_IDIL.
            g_CapacityQ = -1;

        }
        #endregion
        #endregion

    }
}
