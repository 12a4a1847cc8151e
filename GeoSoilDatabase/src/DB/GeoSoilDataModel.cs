/*
 * Models one layer of a soil profile that is linked to the layer above it, and keeps its top
 * elevation, bottom elevation Z and thickness H consistent. Ztop is read from the previous layer's
 * Z, or is 0 for the first layer, and setting either Z or H recomputes the other. Each layer
 * listens to the previous layer's PropertyChanged and, when that layer's H changes, moves its own
 * Z. The last layer instead resizes toward the depth ProfileScale. Some properties are read and
 * written by their resource names, and the IDIL value passes a range check that can show a message
 * box.
 */
using System;
using System.Windows;
using System.ComponentModel;
using System.Data.SQLite;

namespace GeoSoilDatabase.DB
{
    /// <summary>
    /// A layer that tracks its upper neighbour through a subscription, which SetNewPreviousModel
    /// and Dispose are the only places to remove.
    /// </summary>
    [Serializable]
    public class GeoSoilDataModel : GeoSoilEntity, IDisposable
    {
        /// <summary>
        /// Shared by every layer: the last layer is sized so that its bottom reaches -ProfileScale.
        /// </summary>
        public static double ProfileScale = 1;

        /// <summary>
        /// The layer directly above; null makes this the top layer with Ztop 0.
        /// </summary>
        private GeoSoilDataModel PreviousModel;

        /// <summary>
        /// A layer below <paramref name="previous"/>, or the first layer when it is null.
        /// </summary>
        public GeoSoilDataModel(GeoSoilDataModel previous)
        {
            this.SetNewPreviousModel(previous);
        }

        public bool IsLastLayer
        {
            get
            {
                return this._IsLastLayer;
            }
            set
            {
                this._IsLastLayer = value;
                this.NotifyPropertyChanged(Resource.Strings.P_IsLastLayer);
                this.NotifyPropertyChanged(Resource.Strings.P_LayerState);
            }
        }

        private double _H;

        /// <summary>
        /// Top elevation is never stored; it always equals the upper layer's bottom, so moving that
        /// layer moves this one's top.
        /// </summary>
        private double _Ztop
        {
            get
            {
                if (this.PreviousModel != null)
                {
                    return this.PreviousModel.Z;
                }
                else
                {
                    return 0;
                }
            }
        }

        private double _Z;

        /// <summary>
        /// Set from the clock's ticks whenever a name is assigned through SetPropertyValue.
        /// </summary>
        private long pGUID;

        public long GUID
        {
            get
            {
                return this.pGUID;
            }
            set
            {
                this.pGUID = value;
            }
        }

        /// <summary>
        /// True once a name is set; assignments are ignored.
        /// </summary>
        public bool IsInitialized
        {
            get
            {
                if (this.G_Name != null)
                {
                    return true;
                }
                else
                {
                    return false;
                }
            }
            set
            {
            }
        }

        private bool _IsLastLayer;

        public double Z
        {
            get
            {
                return this._Z;
            }
            // Accepts only a strictly negative value that lies below the previous layer's bottom;
            // anything else is silently dropped. Example: Ztop -2, Z set to -5 makes H 3, and the
            // H setter's own check then finds Z already equal, so the two setters do not recurse
            // further.
            set
            {
                if (this._Z == value)
                {
                    return;
                }
                if (!(value < 0))
                {
                    return;
                }
                if (this.PreviousModel != null && !(this.PreviousModel.Z > value))
                {
                    return;
                }

                this._Z = value;

                if (this.H != Math.Abs(this._Ztop - this._Z))
                {
                    this.H = Math.Abs(this._Ztop - this._Z);
                }

                this.NotifyPropertyChanged(Resource.Strings.P_Z);
                this.NotifyPropertyChanged(Resource.Strings.P_Ztop);
            }
        }

        public double Ztop
        {
            get
            {
                return this._Ztop;
            }
            set
            {
                if (this.PreviousModel != null)
                {
                    this.PreviousModel.Z = value;
                }
            }
        }

        public double H
        {
            get
            {
                return this._H;
            }
            // Zero, negative and NaN thicknesses are ignored. A valid H pushes Z to Ztop - H
            // before P_H is raised, so listeners on P_H already see the new Z.
            set
            {
                if (!(value > 0))
                {
                    return;
                }

                this._H = value;

                if (this.Z != this._Ztop - Math.Abs(this._H))
                {
                    this.Z = this._Ztop - Math.Abs(this._H);
                }

                this.NotifyPropertyChanged(Resource.Strings.P_H);
            }
        }

        public string G_IdString
        {
            // A zero id yields a resource placeholder text instead of "0".
            get
            {
                switch (this.m_id == 0)
                {
                    case false:
                        return this.m_id.ToString();
                    default:
                        return Resource.Strings.G_IdString;
                }
            }
        }

        private int m_id;

        public int G_Id
        {
            get
            {
                return this.m_id;
            }
            set
            {
                this.m_id = value;
                this.NotifyPropertyChanged(Resource.Strings.P_G_Id);
                this.NotifyPropertyChanged(Resource.Strings.P_G_IdString);
            }
        }

        public long G_Color_Long
        {
            // Reports 0 until the layer has a name, though the setter stores the colour
            // regardless.
            get
            {
                switch (this.G_Name != null)
                {
                    case true:
                        return this.G_Color;
                    default:
                        return 0;
                }
            }
            set
            {
                this.G_Color = value;
            }
        }

        public Double G_IDILValidated
        {
            get
            {
                return this.g_IDIL;
            }
            // The value is stored through G_IDIL only when it differs and passes ValidateIDIL; a
            // rejected value leaves the old one in place.
            set
            {
                if (this.g_IDIL != value)
                {
                    if (this.ValidateIDIL(value))
                    {
                        this.G_IDIL = value;
                    }
                }
            }
        }

        /// <summary>
        /// Runs when the upper layer raises P_H. By then that layer's Z is already updated, so
        /// _Ztop reflects the new top.
        /// </summary>
        private void ChangePreviousModelHandler(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName != Resource.Strings.P_H)
            {
                return;
            }

            // The last layer fills the gap down to -ProfileScale, with a minimum of 10% of
            // ProfileScale. Example with ProfileScale 10: upper Z -4 gives H 6, and upper Z -9.5
            // gives 0.5, which is raised to 1. If the upper Z is at or below -ProfileScale, the
            // height stays at 1 before the minimum is applied.
            if (this.IsLastLayer)
            {
                var height = 1d;

                if (-ProfileScale < this.PreviousModel.Z)
                {
                    height = ProfileScale + this.PreviousModel.Z;
                }

                this.H = height < ProfileScale * 0.1 ? ProfileScale * 0.1 : height;
                this.NotifyPropertyChanged(Resource.Strings.P_Ztop);
            }

            // Keeps this layer's thickness and shifts its bottom by the same amount as its top.
            // This raises P_Z and P_Ztop.
            this.Z = this._Ztop - this.H;
        }

        /// <summary>
        /// Unknown names are ignored. A value that is not a string makes the cast throw for the
        /// three string properties.
        /// </summary>
        public void SetPropertyValue(String propertyName, object value)
        {
            if (propertyName == null)
            {
                return;
            }

            if (propertyName == Resource.Strings.P_G_Name)
            {
                DateTime time = DateTime.Now;
                this.GUID = time.Ticks;
                this.G_Name = (String)value;
                return;
            }

            if (propertyName == Resource.Strings.P_G_Consolid)
            {
                this.G_Consolid = (String)value;
                return;
            }

            if (propertyName == Resource.Strings.P_G_MoistureType)
            {
                this.G_MoistureType = (string)value;
                return;
            }

            // The IDIL value itself is not stored here; only bound views of the validated property
            // are told to refresh.
            if (propertyName == Resource.Strings.P_G_IDIL)
            {
                this.NotifyPropertyChanged(Resource.Strings.P_G_IDILValidated);
            }
        }

        /// <summary>
        /// Detaching before replacing prevents the handler from staying attached to an old layer.
        /// Removing with a fresh delegate works because delegates compare by target and method.
        /// </summary>
        public void SetNewPreviousModel(GeoSoilDataModel newModel)
        {
            switch (this.PreviousModel != null)
            {
                case true:
                    this.PreviousModel.PropertyChanged -= new PropertyChangedEventHandler(this.ChangePreviousModelHandler);
                    break;
            }

            this.PreviousModel = newModel;

            switch (newModel != null)
            {
                case true:

                    break;
                default:
                    return;
            }
            newModel.PropertyChanged += new PropertyChangedEventHandler(this.ChangePreviousModelHandler);
        }

        public GeoSoilDataModel GetPreviousModel()
        {
            return this.PreviousModel;
        }

        /// <summary>
        /// Returns null for a null name or for any name other than the three string properties.
        /// </summary>
        public String GetStringValue(String propertyName)
        {
            if (propertyName == null)
            {
                return null;
            }

            if (propertyName == Resource.Strings.P_G_Name)
            {
                return this.G_Name;
            }

            if (propertyName == Resource.Strings.P_G_Consolid)
            {
                return G_Consolid;
            }

            if (propertyName == Resource.Strings.P_G_MoistureType)
            {
                return this.G_MoistureType;
            }

            return null;
        }

        /// <summary>
        /// Does nothing for an unnamed layer.
        /// </summary>
        public void RefreshValuesFromNorm()
        {
            switch (this.G_Name != null)
            {
                case true:
                    this.NotifyPropertyChanged(Resource.Strings.P_G_IDILValidated);
                    break;
            }
        }

        /// <summary>
        /// Ranges are enforced only for a named layer whose calculation method is CalcMet_MAN.
        /// Cohesive soil allows 0 to 0.75, and other soil allows 0.2 to 1, both inclusive. For
        /// example, 0.8 on cohesive soil shows the warning and returns false.
        /// </summary>
        private Boolean ValidateIDIL(Double d)
        {
            Boolean isValid = true;
            String text = null;

            if (this.IsInitialized && this.G_CalcMet == Resource.Strings.CalcMet_MAN)
            {
                if (this.G_IsCohesive)
                {
                    if (d < 0 || d > 0.75)
                    {
                        text = Resource.Strings.V_ILMessage;
                    }
                }
                else
                {
                    if (d < 0.2 || d > 1)
                    {
                        text = Resource.Strings.V_IDMessage;
                    }
                }
            }

            if (text != null)
            {
                MessageBox.Show(text, Resource.Strings.MessageBox_Information, MessageBoxButton.OK, MessageBoxImage.Exclamation);
                isValid = false;
            }

            return isValid;
        }

        /// <summary>
        /// Unsubscribing lets the upper layer stop calling into this one and stop holding a
        /// reference to it.
        /// </summary>
        public void Dispose()
        {
            switch (this.PreviousModel != null)
            {
                case true:
                    this.PreviousModel.PropertyChanged -= new PropertyChangedEventHandler(this.ChangePreviousModelHandler);
                    break;
            }
            this.PreviousModel = null;
        }
    }
}
