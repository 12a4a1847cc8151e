/*
 * Backs the sheet pile wall input screen. It links the view, the sheet pile wall service and the
 * results service to itself, and exposes the wall geometry of the shared SheetPileWallModel as
 * notifying properties. The constructor loads the manufacturer catalog, sets a default anchor
 * level and excavation depth, and selects the first manufacturer, type, profile, steel and section
 * class; those setters write names, fy and section values into the model. Catalog selections are
 * held in fields, while numeric inputs are read and written straight through WallGeometry.
 * ControlUpdate re-raises notifications and rebuilds the catalog selection from the names and fy
 * stored in the model.
 */
using SheetPileWallClassModel;
using SheetPileWallClassModel.Enums;
using SheetPileWallModule.Manufacturers;
using SheetPileWallModule.View;
using Unity;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows;
using GeoCommonUtils;
using GeoCommonUtils.ControlUpdate;
using BIMCommonUtils;
using ResultsModule;

namespace SheetPileWallModule.ViewModel
{
    public class SheetPileWallViewModel : ISheetPileWallViewModel, INotifyPropertyChanged, IControlUpdate
    {
        ManufacturerRepository _repository;
        private ISheetPileWallView _view;
        private ISheetPileWallService _sheetPileWallService;
        private IResultsService _resultsService;

        /// <summary>
        /// SheetPileWallModel, with a WallGeometry, must already be in the application properties,
        /// because the default assignments below write through it. The back references set on the
        /// service let it reach this view model and the results service. Adding this instance to
        /// ControlUpdate makes it receive later ControlUpdate calls.
        /// </summary>
        public SheetPileWallViewModel(ISheetPileWallView _currentView, ISheetPileWallService _sheetPileWallService, IResultsService _resultsService)
        {
            // Cargamos la mayoría de las cosas aquí
            _repository = new ManufacturerRepository();
            _manufacturers = _repository.Manufacturers;
            _manufacturersUserDefined = _repository.ManufacturersUserDefined;

            CurrentView = (ISheetPileWallView)_currentView;

            // Services
            SheetPileWallService = _sheetPileWallService;
            this.ResultsService = _resultsService;
            SheetPileWallService.SheetPileWallViewModel = this;
            SheetPileWallService.ResultsService = ResultsService;

            CurrentView.CurrentViewModel = this;
            GeoCommonUtils.ControlUpdate.ControlUpdate.Add(this);

            // Datos realmente de primera
            AnchorLevel = 0.5;
            DepthExcavation = 1.5;

            // Each step takes the first item of the list picked in the step before, so the order
            // matters. An empty catalog or an empty list throws from First().
            Manufacturer = Manufacturers.First();
            Type = Manufacturer.Types.First();
            Profile = Type.Profiles.First();
            Steel = Profile.Steels.First();
            SectionClass = Steel.SectionClass.First();
        }

        /// <summary>
        /// The shared project data lives in the application properties under "SheetPileWallModel",
        /// so every screen works on the same model. Almost every property below reads or writes
        /// through it, so it must be set before this view model is built or used.
        /// </summary>
        public SheetPileWallModel                                SheetPileWallModel                                 { get { return Application.Current.Properties["SheetPileWallModel"    ] as SheetPileWallModel;                                  }  set { Application.Current.Properties["SheetPileWallModel"] = value; } }
        public ISheetPileWallView                                CurrentView                                        { get { return _view;                                                                               }  set {                                                                                        _view = value;; } }
        public ISheetPileWallService                             SheetPileWallService                               { get { return _sheetPileWallService;                                                               }  set {                                                                                        _sheetPileWallService = value;; }  }
        public IResultsService                                   ResultsService                                     { get { return _resultsService;                                                                     }  set {                                                                                        _resultsService = value;;} }

        #region IControlUpdate class

        /// <summary>
        /// Raises notifications for the values read straight from the model, so bindings show what
        /// it now holds. Only when the manufacturer name, type and profile are all stored does it
        /// look them up again in the catalog. The null checks keep ObtainXMLDataAfterSerialization
        /// from calling ToLower on a null name.
        /// </summary>
        public void ControlUpdate()
        {
            OnPropertyChanged("DepthExcavation");
            OnPropertyChanged("SafetyFactorBeta");
            OnPropertyChanged("SafetyFactorGamma");
            OnPropertyChanged("AnchorLevel");
            OnPropertyChanged("CharacteristicConstantLoad");
            OnPropertyChanged("CharacteristicLifeLoad");
            OnPropertyChanged("IsLifeLoadEnabled");

            if (SheetPileWallModel.WallGeometry.ManufacturerName == null)
            {
                return;
            }

            if (SheetPileWallModel.WallGeometry.ManufacturerType == null)
            {
                return;
            }

            if (SheetPileWallModel.WallGeometry.ManufacturerProfile == null)
            {
                return;
            }

            ObtainXMLDataAfterSerialization(SheetPileWallModel.WallGeometry.ManufacturerName, SheetPileWallModel.WallGeometry.ManufacturerType, SheetPileWallModel.WallGeometry.ManufacturerProfile, SheetPileWallModel.WallGeometry.fy);
        }

        #endregion

        #region ObtainXMLDataAfterSerialization method

        /// <summary>
        /// Matches the manufacturer, type and profile names case-insensitively after trimming, so a
        /// stored " ZC " finds the catalog entry "zc". The steel is matched by exact fy. First()
        /// throws InvalidOperationException when nothing matches, for example when a stored name is
        /// not in the catalog.
        /// </summary>
        public void ObtainXMLDataAfterSerialization(string manufacturerName, string manufacturerType, string manufacturerProfile, int fy)
        {
            manufacturerName = manufacturerName.ToLower().Trim();
            manufacturerType = manufacturerType.ToLower().Trim();
            manufacturerProfile = manufacturerProfile.ToLower().Trim();

            Manufacturers.Manufacturer manufacturer = Manufacturers.Where(t => t.Name.ToLower().Trim() == manufacturerName).First();
            Manufacturers.Type type = manufacturer.Types.Where(t => t.Name.ToLower().Trim() == manufacturerType).First();
            Manufacturers.Profile profile = type.Profiles.Where(t => t.Name.ToLower().Trim() == manufacturerProfile).First();
            Manufacturers.Steel steel = profile.Steels.Where(t => t.Fy == fy).First();

            // For a user-defined manufacturer, the section class, Wel and Wpl are read from the
            // model before any assignment. The Profile setter below overwrites Wel and Wpl with
            // the catalog profile's values, and these saved values are then written back over
            // them.
            if (manufacturer.IsUserDefined)
            {
                int sectionClass = SheetPileWallModel.WallGeometry.WallProfileClass;
                double wel = SheetPileWallModel.WallGeometry.Wel;
                double wpl = SheetPileWallModel.WallGeometry.Wpl;

                Manufacturer = manufacturer;
                Type = type;
                Profile = profile;
                Steel = steel;
                SectionClass = sectionClass;
                Wel = wel;
                Wpl = wpl;
            }
            else
            {
                // Catalog manufacturers keep the Wel and Wpl that the Profile setter copies from
                // the profile. The section class is left unchanged.
                Manufacturer = manufacturer;
                Type = type;
                Profile = profile;
                Steel = steel;
            }
        }

        #endregion

        #region Specific data loading

        #region User Control

        public List<Manufacturers.Manufacturer> Manufacturers { get { return _manufacturers; } }
        public List<Manufacturers.Manufacturer> ManufacturersUserDefined { get { return _manufacturersUserDefined; } }
        
        /// <summary>
        /// Changing the manufacturer does not reset Type, Profile or Steel, so callers assign those
        /// afterwards in that order, as the constructor does. IsEnabled and IsTextBlockEnabled
        /// depend on the manufacturer, which is why they are notified here too.
        /// </summary>
        public Manufacturers.Manufacturer Manufacturer
        {
            get { return _manufacturer; }
            set
            {
                if (_manufacturer == value) return;

                _manufacturer = value;

                SheetPileWallModel.WallGeometry.ManufacturerName = value.Name;
                OnPropertyChanged("Manufacturer");
                OnPropertyChanged("IsEnabled");
                OnPropertyChanged("IsTextBlockEnabled");
            }
        }

        public Manufacturers.Type Type
        {
            get { return _type; }
            set
            {
                if (_type == value) return;

                _type = value;

                SheetPileWallModel.WallGeometry.ManufacturerType = value.Name;
                OnPropertyChanged("Type");
            }
        }

        /// <summary>
        /// Selecting a profile copies its Wel and Wpl into the model through the Wel and Wpl
        /// properties, which also raises their notifications for bound fields.
        /// </summary>
        public Manufacturers.Profile Profile
        {
            get { return _profile; }
            set
            {
                if (_profile == value) return;

                _profile = value;
                this.Wel = value.Wel;
                this.Wpl = value.Wpl;

                SheetPileWallModel.WallGeometry.Wpl = value.Wpl;
                SheetPileWallModel.WallGeometry.ManufacturerProfile = value.Name;
                OnPropertyChanged("Profile");
            }
        }

        /// <summary>
        /// Has no backing field; it reads and writes WallGeometry directly, so replacing the model
        /// changes what is returned.
        /// </summary>
        public double Wel
        {
            get { return SheetPileWallModel.WallGeometry.Wel; }
            set
            {
                if (SheetPileWallModel.WallGeometry.Wel == value) return;

                SheetPileWallModel.WallGeometry.Wel = value;
                OnPropertyChanged("Wel");
            }
        }

        public double Wpl
        {
            get { return SheetPileWallModel.WallGeometry.Wpl; }
            set
            {                
                if (SheetPileWallModel.WallGeometry.Wpl == value) return;

                SheetPileWallModel.WallGeometry.Wpl = value;
                OnPropertyChanged("Wpl");
            }
        }

        /// <summary>
        /// Held in a field and mirrored into WallProfileClass. The getter returns the field, not
        /// WallProfileClass.
        /// </summary>
        public int SectionClass
        {
            get { return _sectionclass; }
            set
            {
                if (_sectionclass == value) return;

                _sectionclass = value;
                SheetPileWallModel.WallGeometry.WallProfileClass = value;
                OnPropertyChanged("SectionClass");
            }
        }

        /// <summary>
        /// Maps to WallGeometry.BetaB; assigning the value already stored raises nothing.
        /// </summary>
        public double SafetyFactorBeta
        {
            get
            {
                return SheetPileWallModel.WallGeometry.BetaB;
            }
            set
            {
                if (value != SheetPileWallModel.WallGeometry.BetaB)
                {
                    SheetPileWallModel.WallGeometry.BetaB = value;
                    OnPropertyChanged("SafetyFactorBeta");
                }
            }
        }

        /// <summary>
        /// Maps to WallGeometry.gammaM0, with the same equal-value check as SafetyFactorBeta.
        /// </summary>
        public double SafetyFactorGamma
        {
            get
            {
                return SheetPileWallModel.WallGeometry.gammaM0;
            }
            set
            {
                if (value != SheetPileWallModel.WallGeometry.gammaM0)
                {
                    SheetPileWallModel.WallGeometry.gammaM0 = value;
                    OnPropertyChanged("SafetyFactorGamma");
                }
            }
        }

        /// <summary>
        /// Propiedad que hace referencia al limite elástico del acero de la tabla de pilotes prefabricados
        /// </summary>
        public Manufacturers.Steel Steel
        {
            // Notifies SectionClass along with Steel so bound controls re-read it, although the
            // SectionClass value itself is not changed here. The model's fy takes the steel's Fy,
            // which is the value ObtainXMLDataAfterSerialization later matches on.
            get { return _pileSteel; }
            set
            {
                if (_pileSteel == value) return;
                _pileSteel = value;
                OnPropertyChanged("Steel");
                OnPropertyChanged("SectionClass");

                SheetPileWallModel.WallGeometry.fy = value.Fy;
            }
        }
    
        #endregion

        #region Geometry

        /// <summary>
        /// Property that obtains the absolute value of the anchorage level
        /// </summary>
        public double AnchorLevel
        {
            // Levels are stored in WallGeometry as negative coordinates and shown as positive
            // depths. Entering 2 or -2 stores zA=-2 and reads back 2.
            get { return Math.Abs(SheetPileWallModel.WallGeometry.zA); }
            set 
            {
                if (value != Math.Abs(SheetPileWallModel.WallGeometry.zA))
                {
                    SheetPileWallModel.WallGeometry.zA = Math.Abs(value) * -1; 
                    // z0 is recomputed after zA changes because, for a Pilote wall, delta depends
                    // on AnchorLevel.
                    SheetPileWallModel.WallGeometry.z0 = Z0;
                    OnPropertyChanged("AnchorLevel");
                }
            }
        }

        /// <summary>
        /// Property that obtains the absolute value of the depth of excavation
        /// </summary>
        public double DepthExcavation
        {
            get { return Math.Abs(SheetPileWallModel.WallGeometry.zD); }
            set
            {
                if (value != Math.Abs(SheetPileWallModel.WallGeometry.zD))
                {
                    SheetPileWallModel.WallGeometry.zD = Math.Abs(value) * -1;
                    // z0 is recomputed here and when the anchor level changes, after zD or zA has
                    // been updated, because Z0 reads DepthExcavation and AnchorLevel. Changing the
                    // wall profile does not refresh the stored z0 by itself.
                    SheetPileWallModel.WallGeometry.z0 = Z0;
                    OnPropertyChanged("DepthExcavation");
                }
            }
        }

        /// <summary>
        /// Property that obtains the absolute value of the position of the bottom of the wall
        /// </summary>
        public double Z0
        {
            // Reading Z0 also stores delataA in the model, so the read has a side effect.
            get 
            {
                return CalculateBottomLevelWall();
            }
        }

        /// <summary>
        /// Kept only in this view model; it is never written to WallGeometry.
        /// </summary>
        public double InitialDepresion
        {
            get { return _initialDepresion; }
            set
            {
                if (value == _initialDepresion) return;
                _initialDepresion = value;
                OnPropertyChanged("InitialDepresion");
            }
        }

        #endregion

        #region Loads

        /// <summary>
        /// Property that obtains the absolute value of the constant load
        /// </summary>
        public double CharacteristicConstantLoad
        {
            // Read and stored as given. Unlike the levels, no Math.Abs or sign change is applied
            // to pk.
            get { return SheetPileWallModel.WallGeometry.pk; }
            set
            {
                if (value == SheetPileWallModel.WallGeometry.pk) return;
                SheetPileWallModel.WallGeometry.pk = value;
                OnPropertyChanged("CharacteristicConstantLoad");
            }
        }

        /// <summary>
        /// Property that obtains the absolute value of the variable load
        /// </summary>
        public double CharacteristicLifeLoad
        {
            // Maps to qk as given. IsLifeLoadEnabled sets qk to 0 when the live load is switched
            // off.
            get { return SheetPileWallModel.WallGeometry.qk; }
            set
            {
                if (value == SheetPileWallModel.WallGeometry.qk) return;
                SheetPileWallModel.WallGeometry.qk = value;
                OnPropertyChanged("CharacteristicLifeLoad");
            }
        }

        /// <summary>
        /// Property that obtains the state of the variable load
        /// </summary>
        public bool IsLifeLoadEnabled
        {
            get { return SheetPileWallModel.WallGeometry.IsLifeLoadEnabled; }
            set
            {
                if (value == SheetPileWallModel.WallGeometry.IsLifeLoadEnabled) return;

                SheetPileWallModel.WallGeometry.IsLifeLoadEnabled = value;

                // Switching the live load off clears qk to 0 and notifies the load field.
                // Switching it back on leaves qk at 0 until a new value is entered.
                if (value == false)
                {
                    SheetPileWallModel.WallGeometry.qk = 0;
                    OnPropertyChanged("CharacteristicLifeLoad");
                }

                OnPropertyChanged("IsLifeLoadEnabled");
            }
        } 

        #endregion

        #endregion

        #region UserControl functions

        #region Enabled fields

        /// <summary>
        /// Propiedad que obtiene si están habilitados o no el Wpl y el Wel teniendo en cuenta que si el usuario ha escogido perfil REDONDOS/LONGARINAS/OTRO las caracteristicas deben de ser introducidas por el
        /// usuario. Sin embargo si el usuario selecciona otro perfil , o escoge ZC por ejemplo. No es necesario habilitar estos campos ya que el Wpl y el Wel se actualizan en cuanto seleccionamos el perfil.
        /// </summary>
        public bool IsEnabled
        {
            // True for catalog manufacturers, whose Wel and Wpl come from the selected profile.
            // IsTextBlockEnabled returns the opposite value.
            get { return !Manufacturer.IsUserDefined; }
        }

        /// <summary>
        /// Dependiendo de si el usuario ha escogido perfil REDONDOS/LONGARINAS/OTRO las caracteristicas deben de ser introducidas por el
        ///     usuario. Sin embargo, el resto de perfiles no es necesario ya que siempre son predefinidos.
        /// </summary>
        public bool IsTextBlockEnabled
        {
            get { return Manufacturer.IsUserDefined; }
        }

        #endregion

        #endregion

        #region INotifyPropertyChanged Elements

        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// Fires only when a handler is attached. The names passed in must match the property names
        /// exactly, or bindings will not refresh.
        /// </summary>
        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }

        #endregion

        #region Constructor

        #region Variables

        /// <summary>
        /// Catalog selections live in these fields, while most numeric inputs are read through
        /// WallGeometry instead.
        /// </summary>
        private List<Manufacturers.Manufacturer> _manufacturers;
        private List<Manufacturers.Manufacturer> _manufacturersUserDefined;
        private Manufacturers.Manufacturer _manufacturer;
        private Manufacturers.Type _type;
        private Manufacturers.Profile _profile;
        private int _sectionclass;
        private Manufacturers.Steel _pileSteel;
        private double _initialDepresion; 

        #endregion

        #endregion

        #region Calculos

        /// <summary>
        /// Delta is 10% of the free span, capped at 0.5. Pilote uses the excavation depth minus the
        /// anchor level, Anclado uses the depth alone, and any other profile gives 0. For example,
        /// Anclado with depth 3 gives 0.3, and with depth 8 it gives 0.8, capped to 0.5. If the
        /// anchor level is deeper than the excavation, the Pilote delta is negative, and it has no
        /// lower limit.
        /// </summary>
        private double CalculateDeltaValue()
        {
            double delta;

            if (SheetPileWallModel.WallGeometry.WallProfile == WallProfiles.Pilote)
            {
                delta = 0.1 * (DepthExcavation - AnchorLevel);
                if (delta <= 0.5)
                {
                    return delta;
                }
                else
                {
                    return 0.5;
                }

            }
            else if (SheetPileWallModel.WallGeometry.WallProfile == WallProfiles.Anclado)
            {
                delta = 0.1 * DepthExcavation;
                if (delta <= 0.5)
                {
                    return delta;
                }
                else
                {
                    return 0.5;
                }
            }
            else
            {
                return 0;
            }
        }

        /// <summary>
        /// Stores delta in delataA and returns the bottom level as a negative coordinate: the
        /// excavation depth plus the absolute delta. For example, depth 1.5 with delta 0.15 gives
        /// -1.65. delataA keeps the sign of delta, while Z0 uses its absolute value.
        /// </summary>
        private double CalculateBottomLevelWall()
        {
            double Z0;

            SheetPileWallModel.WallGeometry.delataA = CalculateDeltaValue();
            Z0 = (DepthExcavation + Math.Abs(CalculateDeltaValue())) * -1;

            return Z0;
        }

        #endregion
    }
}
