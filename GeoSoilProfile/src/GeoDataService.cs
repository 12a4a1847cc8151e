/*
 * Holds the state of one soil profile view: an observable list of GeoSoilDataModel layers, a
 * strata index list derived from it, water levels and flags, interpolation settings and scaling,
 * with PropertyChanged events for a bound view. The constructor creates both collections and
 * subscribes to changes of the layer list. Every change to that list rebuilds the strata list,
 * moves per-item listeners and recomputes ParametersEnabled. Property changes of any listed item
 * are raised again as this object's own notifications. CopySelected replaces this state with
 * another instance's state and re-links the copied items in order. Most setters compare with the
 * stored value first, and several raise notifications under names other than their own property
 * name.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Runtime.Serialization;
using System.Collections.Specialized;
using GeoSoilDatabase;
using GeoSoilDatabase.DB;

namespace GeoSoilProfile
{
    /// <summary>
    /// Marked serializable so the whole service state can be stored with the standard .NET
    /// serializer; the PropertyChanged event is excluded below so subscribers are not written out
    /// with it.
    /// </summary>
    [Serializable()]
    public class GeoDataService : IGeoDataService, INotifyPropertyChanged
    {
        #region Private members
        /// <summary>
        /// Lista zawierająca wartości z opracowania
        /// </summary>
        ObservableCollection<GeoSoilDataModel> DataTestScope;
        /// <summary>
        /// Strata indices rebuilt by RefreshStrataList from the layer count; its first element also
        /// serves as the default for IloscOsiadajacych.
        /// </summary>
        ObservableCollection<int> ColumnStrataList;
        /// <summary>
        /// Aktualnie załadowany profil
        /// </summary>
        int ActiveViewerID;
        /// <summary>
        /// Poziom na którym interpolacja się rozpoczyna
        /// </summary>
        double InterpolationProperty;
        /// <summary>
        /// Bool mówiący o tym czy ilość osiadających jest zaznaczona
        /// </summary>
        bool CasesOfSetllementsChecked;
        /// <summary>
        /// Znacznik mówiący czy odblokować parametry przy koncepcyjnych
        /// </summary>
        bool ParametersEnabledIsTrue;
        /// <summary>
        /// Bool mówiący o tym czy piezometria jest aktywna
        /// </summary>
        bool WaterIsPresent;
        /// <summary>
        /// Bool mówiący o tym czy druga piezometria jest aktywna
        /// </summary>
        bool Water2IsPresent;
        /// <summary>
        /// Bool mówiący o tym czy rysowanie jest wyłączone
        /// </summary>
        bool DrawingIsDisabled;
        /// <summary>
        /// Bool mówiący o tym czy trwa kopiowanie danych
        /// </summary>
        bool CopyInProgress;
        #region Properties
        /// <summary>
        /// Bool mówiący o tym czy użytkownik zdefiniował interpolację
        /// </summary>
        bool UserDefinedInterpolation;
        /// <summary>
        /// Minimalne skalowanie profilu
        /// </summary>
        double MinimumScalingOfPolishSettlements;
        /// <summary>
        /// Aktywny profil
        /// </summary>
        int SelectedProfileNumber;
        #endregion
        #region BackingFields
        /// <summary>
        /// Ile osiadających funkcji pokazane na profilu
        /// </summary>
        int CasesOfSetllementsCountBackingField;
        /// <summary>
        /// Poziom wody
        /// </summary>
        double WaterLevelBackingField;
        /// <summary>
        /// Second water level; the constructor starts it at -2, below the first level's -1.
        /// </summary>
        double WaterLevel2BackingField;
        /// <summary>
        /// Poziom interpolacji gdy nie jest zdefiniowany przez użytkownika
        /// </summary>
        double InterpolationLevelBackingField;
        /// <summary>
        /// Jezyk ustawiony w bazie
        /// </summary>
        [OptionalField]
        LocalizationNameEnum DatabaseLanguageBackingField;
        #endregion
        #endregion
        #region EventHandlers
        /// <summary>
        /// The field attribute keeps the event's delegate list out of serialization, so listeners
        /// such as views are never serialized along with the data.
        /// </summary>
        [field: NonSerialized]
        public event PropertyChangedEventHandler PropertyChanged;
        #endregion
        #region NonSerializedFields
        /// <summary>
        /// Plain storage behind ObColl_Move_SLWorkaround; nothing in this class reads it.
        /// </summary>
        private bool _ICommand_execute;
        #endregion
        /// <summary>
        /// Konstruktor
        /// </summary>
        public GeoDataService()
        {
            //Domyślny język
            DatabaseLanguageBackingField = LocalizationNameEnum.English;
            //Ustawia domyślne warości
            WaterLevelBackingField = -1;
            // Both water levels get distinct defaults, so the two piezometric levels do not
            // coincide before the user sets them.
            WaterLevel2BackingField = -2;
            MinimumScalingOfPolishSettlements = 1;
            // Drawing starts disabled; the IsDrawingDisabled setter raises no notification, so a
            // change to it must be picked up by whoever reads it.
            DrawingIsDisabled = true;
            //Tworzy listę scope'ów
            DataTestCollection = new ObservableCollection<GeoSoilDataModel>();
            //Tworzy listę funkcji osiadających
            ColumnStrataList = new ObservableCollection<int>();
            //Tworzy event handlera w przypadku dodawania części obiektu w liście
            this.DataTestCollection.CollectionChanged += new NotifyCollectionChangedEventHandler(OnDataTestCollectionChanged);
        }
        #region Properties
        #region CollectionsInMyClass
        /// <summary>
        /// Zwraca kolekcję dostępnych scope'ów
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<GeoSoilDataModel> GetCollection()
        {
            // Returns the live collection rather than a copy, so callers that add or remove items
            // trigger OnDataTestCollectionChanged.
            return DataTestCollection;
        }
        /// <summary>
        /// Lista zawierająca wartości z opracowania
        /// </summary>
        public ObservableCollection<GeoSoilDataModel> DataTestCollection
        {
            get 
            { 
                return DataTestScope; 
            }
            // Replacing the collection here does not move the CollectionChanged subscription made
            // in the constructor to the new instance.
            set 
            { 
                DataTestScope = value; 
            }
        }
        /// <summary>
        /// Ustawia kolejność oraz wartości w liście zależności osiadania
        /// </summary>
        /// <returns></returns>
        public ObservableCollection<int> RefreshStrataList()
        {
            int KeepCount;
            if (ColumnStrataList == null)
            {
                ColumnStrataList = new ObservableCollection<int>();
            }
            // The old count is kept so that "ColumnStrataList" is raised only when the list length
            // actually changes; "StrataSource" is raised every time.
            KeepCount = ColumnStrataList.Count;
            ColumnStrataList.Clear();
            // A single 0 is the result whenever settlement cases are unchecked or there are too
            // few layers for the loop below to run.
            ColumnStrataList.Add(0);
            if (CasesOfSetllementsChecked)
            {
                // Produces 1 through Count-2. With 4 layers the loop runs for i = 1 and 2: the
                // first pass removes the seed 0 and later Remove calls find nothing, giving [1,
                // 2]. With 2 or fewer layers the list stays [0].
                for (int i = 1; i < DataTestScope.Count - 1; i++)
                {
                    ColumnStrataList.Remove(0);
                    ColumnStrataList.Add(i);
                }
            }
            // The count is reset to the first strata entry, 0 or 1, writing the field directly so
            // that no "IloscOsiadajacych" notification is raised here.
            CasesOfSetllementsCountBackingField = ColumnStrataList[0];
            if (KeepCount != ColumnStrataList.Count)
            {
                OnPropertyChanged("ColumnStrataList");
            }
            OnPropertyChanged("StrataSource");
            return ColumnStrataList;
        }
        /// <summary>
        /// Lista zawierająca w sobie poziomy strat
        /// </summary>
        public ObservableCollection<int> StrataList
        {
            get
            {
                return ColumnStrataList;
            }
        }
        #endregion //CollectionsInMyClass
        #region OtherParameters
        /// <summary>
        /// Czy ilość osiadających jest zaznaczona
        /// </summary>
        public bool IloscOsiadajacychChecked
        {
            get
            {
                return CasesOfSetllementsChecked;
            }
            set
            {
                if (CasesOfSetllementsChecked != value)
                {
                    CasesOfSetllementsChecked = value;
                    // Rebuilds the strata list right away, since its contents depend on this flag.
                    RefreshStrataList();
                    OnPropertyChanged("AppendLayer");
                    OnPropertyChanged("IloscChecked");
                }
            }
        }


        /// <summary>
        /// Aktywny profil
        /// </summary>
        public int ActiveViewerId
        {
            get { return ActiveViewerID; }
            set
            {
                if (ActiveViewerID != value)
                {
                    ActiveViewerID = value;
                    OnPropertyChanged("ActiveViewerId");
                }
            }
        }
        /// <summary>
        /// Miejsce w którym ma się zacząć interpolacja
        /// </summary>
        public double InterpolationLevel
        {
            get
            {
                // Two separate stored levels exist, and the user-defined flag picks which one is
                // read and written; switching the flag does not copy one value into the other.
                if (IsInterpolationDefinedByUser)
                {
                    return InterpolationProperty;
                }
                else
                {
                    return InterpolationLevelBackingField;
                }
            } 
            set
            {
                if (IsInterpolationDefinedByUser)
                {
                    if (InterpolationProperty != value)
                    {
                        InterpolationProperty = value;
                        OnPropertyChanged("InterpolationLevel");
                    }
                }
                else
                {
                    // Only the user-defined branch raises "InterpolationLevel"; updating the
                    // automatic level stays silent.
                    if(InterpolationLevelBackingField != value)
                    {
                        InterpolationLevelBackingField = value;
                    }
                }
            }
        }
        /// <summary>
        /// Bool mówiący o tym czy piezometria jest aktywna
        /// </summary>
        public bool IsWaterPresent
        {
            get
            { 
                return WaterIsPresent; 
            }
            set
            {
                if (WaterIsPresent != value)
                {
                    WaterIsPresent = value;
                    // Turning the first water level off also turns the second one off. The field
                    // is written directly, so this path raises no "AddWater2".
                    if (!value)
                    {
                        Water2IsPresent = false;
                    }
                    OnPropertyChanged("AddWater1");
                    OnPropertyChanged("AddWater");
                }
            }
        }
        /// <summary>
        /// Bool mówiący o tym czy druga piezometria jest aktywna
        /// </summary>
        public bool IsWater2Present
        {
            get 
            { 
                return Water2IsPresent; 
            }
            set
            {
                if (Water2IsPresent != value)
                {
                    Water2IsPresent = value;
                    OnPropertyChanged("AddWater2");
                }
            }
        }
        #region Disablers
        /// <summary>
        /// Bool mówiący o tym czy rysowanie jest wyłączone
        /// </summary>
        public bool IsDrawingDisabled
        {
            get 
            { 
                return DrawingIsDisabled; 
            }
            set
            {
                // No notification is raised, unlike the other flags.
                if(DrawingIsDisabled != value)
                {
                    DrawingIsDisabled = value;
                }
            }
        }
        public bool IsInterpolationDefinedByUser
        {
            get
            {
                return UserDefinedInterpolation;
            }
            set
            {
                if(UserDefinedInterpolation != value)
                {
                    UserDefinedInterpolation = value;
                    // Two names are raised so that listeners bound under either name are
                    // refreshed.
                    OnPropertyChanged("InterpolationUserDefined");
                    OnPropertyChanged("UserDefinedInterpolation");
                }
            }
        }
        #endregion
        /// <summary>
        /// Minimalne skalowanie profilu
        /// </summary>
        public double MinimumScale
        {
            get
            {
                return MinimumScalingOfPolishSettlements;
            }
            set
            {
                if (MinimumScalingOfPolishSettlements != value)
                {
                    MinimumScalingOfPolishSettlements = value;
                    OnPropertyChanged("MinimumScale");
                }
            }
        }
        /// <summary>
        /// Aktywny profil
        /// </summary>
        public int SelectedProfile
        {
            get { return SelectedProfileNumber; }
            set { SelectedProfileNumber = value; }
        }
        /// <summary>
        /// Ile osiadających funkcji pokazane na profilu
        /// </summary>
        public int IloscOsiadajacych
        {
            get
            {
                return CasesOfSetllementsCountBackingField;
            }
            set
            {
                if (CasesOfSetllementsCountBackingField != value)
                {
                    // A negative value is not stored. It falls back to the first strata entry, or
                    // to 0 if the list is empty. For example, stored 2, set -1, list [1, 2] gives
                    // a stored value of 1. The notification fires whenever the requested value
                    // differed from the stored one, even if the fallback ends up equal to it.
                    if (value >= 0)
                    {
                        CasesOfSetllementsCountBackingField = value;
                    }
                    else
                    {
                        if (ColumnStrataList.Count > 0)
                        {
                            CasesOfSetllementsCountBackingField = ColumnStrataList[0];
                        }
                        else
                        {
                            CasesOfSetllementsCountBackingField = 0;
                        }
                    }
                    OnPropertyChanged("IloscOsiadajacych");
                }
            }
        }
        /// <summary>
        /// Poziom wody
        /// </summary>
        public double WaterLevel
        {
            get 
            { 
                return WaterLevelBackingField; 
            }
            set
            {
                if (WaterLevelBackingField != value)
                {
                    WaterLevelBackingField = value;
                    OnPropertyChanged("WaterLevelChangeText");
                }
            }
        }
        /// <summary>
        /// Poziom wyższej wody
        /// </summary>
        public double Water2Level
        {
            get 
            { 
                return WaterLevel2BackingField; 
            }
            set
            {
                if(WaterLevel2BackingField != value)
                {
                    WaterLevel2BackingField = value;
                    OnPropertyChanged("WaterLevel2ChangeText");
                }
            }
        }
        /// <summary>
        /// Czy odblokać parametry przy koncepcyjnych
        /// </summary>
        public bool ParametersEnabled
        {
            get { return ParametersEnabledIsTrue; }
            // Private because the value is derived from the layer count in
            // OnDataTestCollectionChanged and CopySelected.
            private set
            {
                if (ParametersEnabledIsTrue != value)
                {
                    ParametersEnabledIsTrue = value;
                    OnPropertyChanged("ParametersEnabled");
                }
            }
        }
        /// <summary>
        /// Jezyk ustawiony w bazie
        /// </summary>
        public LocalizationNameEnum DatabaseLanguage
        {
            get
            {
                return DatabaseLanguageBackingField;
            }
            set
            {
                DatabaseLanguageBackingField = value;
            }
        }

        /// <summary>
        /// Exposes the unserialized flag as a read/write property with no notification.
        /// </summary>
        public bool ObColl_Move_SLWorkaround
        {
            get
            {
                return  _ICommand_execute;
            }
            set
            {
                _ICommand_execute = value;
            }
        }
        #endregion //Parameters
        #endregion //Properties
        #region AdditionalFunctions
        /// <summary>
        /// Tworzy Event handlera w momencie gdy ilość argumentów w scope się zmieni
        /// </summary>
        /// <param name="e"></param>
        /// <param name="x"></param>
        private void OnDataTestCollectionChanged(object e, NotifyCollectionChangedEventArgs x)
        {
            //Odblokuj ilość osiadających
            RefreshStrataList();
            // CollectionChanged is raised after the collection has been modified, so
            // RefreshStrataList above already sees the new count.
            if (DataTestCollection != null)
            {
                // On a Reset raised by Clear, OldItems is null, so items removed by Clear keep
                // their listeners here; CopySelected detaches them itself for this reason.
                if (x.OldItems != null)
                {
                    foreach (GeoSoilDataModel oldItem in x.OldItems)
                    {
                        //Remove listener for each item on PropertyChanged event
                        oldItem.PropertyChanged -= OnMyItemChanged;
                    }
                }
                if (x.NewItems != null)
                {
                    foreach (GeoSoilDataModel newItem in x.NewItems)
                    {
                        //Add listener for each item on PropertyChanged event
                        newItem.PropertyChanged += new PropertyChangedEventHandler(OnMyItemChanged);
                    }
                }
            }
            // Parameters are enabled only when more than one layer exists; an empty or
            // single-layer list disables them.
            if (DataTestCollection.Count > 1)
            {
                ParametersEnabled = true;
            }else if (DataTestCollection.Count <= 1)
            {
                ParametersEnabled = false;
            }
        }

        /// <summary>
        /// Forwards an item's property name unchanged, so a view bound to this service sees item
        /// edits as changes on the service itself.
        /// </summary>
        private void OnMyItemChanged(object e, PropertyChangedEventArgs x)
        {
            //Informuje listenera o zmianie
            OnPropertyChanged(x.PropertyName);
        }
        /// <summary>
        /// Kopiuje dane z _geoDataService
        /// </summary>
        /// <param name="_geoDataService"></param>
        public void CopySelected(GeoDataService _geoDataService)
        {
            // Items are disposed only when there are at least two; a single remaining item is
            // detached and cleared but not disposed.
            if (DataTestCollection.Count > 1)
            {
                for (int i = 0; i < DataTestCollection.Count; i++)
                {
                    DataTestCollection[i].Dispose();
                }
            }
            // Listeners must be removed before Clear, because the Reset event it raises carries no
            // OldItems for OnDataTestCollectionChanged to detach.
            foreach (GeoSoilDataModel item in DataTestCollection)
            {
                item.PropertyChanged -= OnMyItemChanged;
            }
            // Clear fires OnDataTestCollectionChanged, which rebuilds the strata list and disables
            // parameters before the copy starts.
            DataTestCollection.Clear();

            if (_geoDataService.DataTestCollection != null && _geoDataService.DataTestCollection.Count > 0)
            {
                ObservableCollection<GeoSoilDataModel> source = _geoDataService.DataTestCollection;
                // Together with the Add of Last below, this adds every source item in order; each
                // Add fires OnDataTestCollectionChanged, which attaches OnMyItemChanged and
                // rebuilds the strata list.
                for (int i = 0; i < source.Count - 1; i++)
                {
                    DataTestCollection.Add(source[i]);
                }
                DataTestCollection.Add(source.Last());
                // Relinks the layers as a chain: the first gets no predecessor and each later
                // layer gets the one before it. For example, three items give null, item 0 and
                // item 1.
                DataTestCollection[0].SetNewPreviousModel(null);
                for (int i = 1; i < source.Count; i++)
                {
                    DataTestCollection[i].SetNewPreviousModel(DataTestCollection[i - 1]);
                }
            }

            // Runs after the adds, so the strata list rebuilt during them is replaced by the
            // source's list exactly.
            ColumnStrataList.Clear();
            foreach(int index in _geoDataService.ColumnStrataList)
            {
                ColumnStrataList.Add(index);//Add level o layer dependency on layer types
            }

            OnPropertyChanged("DataTestCollection");

            // The first flag is copied before the second because clearing IsWaterPresent also
            // clears the second flag; copying in this order keeps the source's second-water value.
            IsWaterPresent = _geoDataService.WaterIsPresent;
            IsWater2Present = _geoDataService.Water2IsPresent;
            ParametersEnabled = DataTestCollection.Count > 1;
            // CopyInProgress is true only while levels, interpolation and settlement values are
            // copied; the flag is not read anywhere else in this class.
            CopyInProgress = true;
            WaterLevel = _geoDataService.WaterLevelBackingField;
            Water2Level = _geoDataService.WaterLevel2BackingField;
            // Both interpolation levels are written to their fields directly. The
            // InterpolationLevel setter would store only the one chosen by the current flag.
            InterpolationProperty = _geoDataService.InterpolationProperty;
            InterpolationLevelBackingField = _geoDataService.InterpolationLevelBackingField;
            IsInterpolationDefinedByUser = _geoDataService.UserDefinedInterpolation;
            // The field is set directly so RefreshStrataList does not run and overwrite the strata
            // list copied above; the notification is raised by hand instead.
            CasesOfSetllementsChecked = _geoDataService.CasesOfSetllementsChecked;
            OnPropertyChanged("IloscOsiadajacychChecked");
            // Copied directly, bypassing the negative-value fallback in the IloscOsiadajacych
            // setter.
            CasesOfSetllementsCountBackingField = _geoDataService.CasesOfSetllementsCountBackingField;
            OnPropertyChanged("IloscOsiadajacych");
            CopyInProgress = false;
        }
        #endregion //AdditionalFunctions

        #region OnPropertyChangedHelper

        public void OnPropertyChanged(string propertyName)
        {
            // With no subscribers the call does nothing; it is public so other code can raise
            // notifications on this service.
            if (this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        public Type GetServiceType()
        {
            // Returns the runtime type of the instance, which is a derived type if one is used.
            return this.GetType();
        }
    }
}
