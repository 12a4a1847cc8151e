/*
 * Keeps a set of boolean flags, one per G-prefixed property. Each flag raises
 * INotifyPropertyChanged when it changes, so bound views can follow it. Lazily created commands
 * open a modal database window or a column-filter dialog, each bound to this same instance through
 * its DataContext. Matching exit commands close the dialog and drop the stored reference. The exit
 * commands work only after the matching show command has stored its window. The constructor sets
 * every flag to true, creates a color dialog, and then hands the instance to InitializeViewModel.
 */
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows.Input;

using GeoSoilDatabase;


namespace GeoSoilProfile
{
    public abstract partial class GeoSoilViewModelBase : INotifyPropertyChanged
    {
        // ********** Fields related Properties ***********
        private bool _gName;
        /// <summary>
        /// These backing fields, together with _gName above, have no initializers of their own; the
        /// constructor sets each one to true before any binding can read it.
        /// </summary>
        private bool _gColor;
        private bool _gSymbol;
        private bool _gIsCohesive;
        private bool _gIDIL;
        private bool _gConsolid;
        private bool _gMoistureType;
        private bool _gNaturalMoisture;
        private bool _gGammaS;
        private bool _gGammaD;
        private bool _gFiU;
        private bool _gM;
        private bool _gMo;
        private bool _gE;
        private bool _gEo;
        private bool _gZc;
        private bool _gCapacityQ;
        private bool _gCapacityT;
        private bool _gCompSoil;
        private bool _gCu;
        private bool _gMi;
        private bool _gNi;
        private bool _gBeta;

        // ********** Property Changing handling *****************
        public bool GName
        {
            get { return this._gName; }
            set
            {
                // Assigning the current value is a no-op, so a binding that writes back the value
                // it just read does not trigger another notification; every G setter below repeats
                // this pattern.
                if (this._gName != value)
                {
                    this._gName = value;
                    // Listeners match on this literal, so it must equal the property name exactly;
                    // renaming the property without changing the string would leave bound views
                    // stale.
                    OnPropertyChanged("GName");
                }
            }
        }
        public bool GColor
        {
            get { return this._gColor; }
            set
            {
                if (this._gColor != value)
                {
                    this._gColor = value;
                    OnPropertyChanged("GColor");
                }
            }
        }
        public bool GSymbol
        {
            get { return this._gSymbol; }
            set
            {
                if (this._gSymbol != value)
                {
                    this._gSymbol = value;
                    OnPropertyChanged("GSymbol");
                }
            }
        }
        public bool GIsCohesive
        {
            get { return this._gIsCohesive; }
            set
            {
                if (this._gIsCohesive != value)
                {
                    this._gIsCohesive = value;
                    OnPropertyChanged("GIsCohesive");
                }
            }
        }
        public bool GIDIL
        {
            get { return this._gIDIL; }
            set
            {
                if (this._gIDIL != value)
                {
                    this._gIDIL = value;
                    OnPropertyChanged("GIDIL");
                }
            }
        }
        public bool GConsolid
        {
            get { return this._gConsolid; }
            set
            {
                if (this._gConsolid != value)
                {
                    this._gConsolid = value;
                    OnPropertyChanged("GConsolid");
                }
            }
        }
        public bool GMoistureType
        {
            get { return this._gMoistureType; }
            set
            {
                if (this._gMoistureType != value)
                {
                    this._gMoistureType = value;
                    OnPropertyChanged("GMoistureType");
                }
            }
        }
        public bool GNaturalMoisture
        {
            get { return this._gNaturalMoisture; }
            set
            {
                if (this._gNaturalMoisture != value)
                {
                    this._gNaturalMoisture = value;
                    OnPropertyChanged("GNaturalMoisture");
                }
            }
        }
        public bool GGammaS
        {
            get { return this._gGammaS; }
            set
            {
                if (this._gGammaS != value)
                {
                    this._gGammaS = value;
                    OnPropertyChanged("GGammaS");
                }
            }
        }
        public bool GGammaD
        {
            get { return this._gGammaD; }
            set
            {
                if (this._gGammaD != value)
                {
                    this._gGammaD = value;
                    OnPropertyChanged("GGammaD");
                }
            }
        }
        public bool GFiU
        {
            get { return this._gFiU; }
            set
            {
                if (this._gFiU != value)
                {
                    this._gFiU = value;
                    OnPropertyChanged("GFiU");
                }
            }
        }
        /// <summary>
        /// GM, like every other flag, stores only a true/false value; the setter keeps no history
        /// and does not validate.
        /// </summary>
        public bool GM
        {
            get { return this._gM; }
            set
            {
                if (this._gM != value)
                {
                    this._gM = value;
                    OnPropertyChanged("GM");
                }
            }

        }
        public bool GMo
        {
            get { return this._gMo; }
            set
            {
                if (this._gMo != value)
                {
                    this._gMo = value;
                    OnPropertyChanged("GMo");
                }
            }
        }
        public bool GE
        {
            get { return this._gE; }
            set
            {
                if (this._gE != value)
                {
                    this._gE = value;
                    OnPropertyChanged("GE");
                }
            }
        }
        public bool GEo
        {
            get { return this._gEo; }
            set
            {
                if (this._gEo != value)
                {
                    this._gEo = value;
                    OnPropertyChanged("GEo");
                }
            }
        }
        public bool GZc
        {
            get { return this._gZc; }
            set
            {
                if (this._gZc != value)
                {
                    this._gZc = value;
                    OnPropertyChanged("GZc");
                }
            }
        }
        public bool GCapacityQ
        {
            get { return this._gCapacityQ; }
            set
            {
                if (this._gCapacityQ != value)
                {
                    this._gCapacityQ = value;
                    OnPropertyChanged("GCapacityQ");
                }
            }
        }
        public bool GCapacityT
        {
            get { return this._gCapacityT; }
            set
            {
                if (this._gCapacityT != value)
                {
                    this._gCapacityT = value;
                    OnPropertyChanged("GCapacityT");
                }
            }
        }
        public bool GCompSoil
        {
            get { return this._gCompSoil; }
            set
            {
                if (this._gCompSoil != value)
                {
                    this._gCompSoil = value;
                    OnPropertyChanged("GCompSoil");
                }
            }
        }
        public bool GCu
        {
            get { return this._gCu; }
            set
            {
                if (this._gCu != value)
                {
                    this._gCu = value;
                    OnPropertyChanged("GCu");
                }
            }
        }
        public bool GMi
        {
            get { return this._gMi; }
            set
            {
                if (this._gMi != value)
                {
                    this._gMi = value;
                    OnPropertyChanged("GMi");
                }
            }
        }
        public bool GNi
        {
            get { return this._gNi; }
            set
            {
                if (this._gNi != value)
                {
                    this._gNi = value;
                    OnPropertyChanged("GNi");
                }
            }
        }
        /// <summary>
        /// GBeta is the last of the twenty-three flags, and its backing field is the last one the
        /// constructor sets.
        /// </summary>
        public bool GBeta
        {
            get { return this._gBeta; }
            set
            {
                if (this._gBeta != value)
                {
                    this._gBeta = value;
                    OnPropertyChanged("GBeta");
                }
            }
        }

        // ********** INotifyPropertyChanged Event Handler **********************
        public event PropertyChangedEventHandler PropertyChanged;
        /// <summary>
        /// A null name is dropped rather than forwarded, so this method cannot send the null "all
        /// properties changed" notification; an empty string would still be raised. If there are no
        /// subscribers, nothing happens.
        /// </summary>
        public void OnPropertyChanged(string propertyName)
        {
            if (propertyName != null && this.PropertyChanged != null)
            {
                this.PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }
       


        // ********************* Methods Binding *****************************
        protected GetCommand<object> c_ExitPopup;
        /// <summary>
        /// The command is built on first read and cached in c_ExitPopup, so every binding gets the
        /// same instance.
        /// </summary>
        public ICommand ExitPopupCommand
        {
            get
            {
                if (c_ExitPopup == null)
                    c_ExitPopup = new GetCommand<object>(ExitPopup);
                return c_ExitPopup;
            }
         }
        protected GeoSoilDataBaseView window;
        /// <summary>
        /// The parameter is ignored. Window must already be set by ShowDataGrid; if it is null, the
        /// Close call throws NullReferenceException. Clearing the field afterwards means a second
        /// call would throw the same way.
        /// </summary>
        protected void ExitPopup(object view)
        {
            window.Close();
            window = null;
        }
        protected void InitializePopUpWindow()
        {
            // Each call builds a new window, replacing any reference left from an earlier call.
            window = new GeoSoilDataBaseView();
            
            // Using this instance as DataContext lets the window reach the G flags and the
            // commands, including ExitPopupCommand, which closes it.
            window.DataContext = this;
        }

        protected GetCommand<object> c_ShowDataBase;
        /// <summary>
        /// Like the other command properties, this one creates its GetCommand on first read and
        /// then returns the cached object.
        /// </summary>
        public ICommand ShowDataBaseCommand
        {
            get
            {
                if (c_ShowDataBase == null)
                    c_ShowDataBase = new GetCommand<object>(ShowDataGrid);
                return c_ShowDataBase;
            }
        }

        protected GetCommand<object> c_ShowFilter;
        public ICommand ShowFilterCommand
        {
            get
            {
                if (c_ShowFilter == null)
                    c_ShowFilter = new GetCommand<object>(ShowColumnsFilter);
                return c_ShowFilter;
            }
        }
        /// <summary>
        /// Holds the open filter dialog only between ShowColumnsFilter and ExitColumnsFilter; at
        /// other times it is null.
        /// </summary>
        protected DataGridColumnsFilter columnsFilter;
        protected GetCommand<object> c_ExitFilter;
        public ICommand ExitFilterCommand
        {
            get
            {
                if (c_ExitFilter == null)
                    c_ExitFilter = new GetCommand<object>(ExitColumnsFilter);
                return c_ExitFilter;
            }
        }

        protected void ShowDataGrid(object test)
        {
            InitializePopUpWindow();
            // ShowDialog blocks until the window closes, so the command does not return while the
            // database window is open.
            this.window.ShowDialog();
        }
        protected void ShowColumnsFilter(object test)
        {
                 // A new dialog is created on every call and bound to this same instance, so it
                 // shares the flags with the database window rather than holding its own copy.
                 columnsFilter = new DataGridColumnsFilter();
                columnsFilter.DataContext = this;
                columnsFilter.ShowDialog();
        }
        protected void ExitColumnsFilter(object test)
        {
            // This requires that ShowColumnsFilter has already stored the dialog; with
            // columnsFilter null, this line throws NullReferenceException.
            this.columnsFilter.Close();
            this.columnsFilter = null;
        }

        protected System.Windows.Forms.ColorDialog colorPicker;
        /// <summary>
        /// The constructor is protected because the class is abstract and only derived view models
        /// construct it.
        /// </summary>
        protected GeoSoilViewModelBase()
        {
            // Writing the fields directly bypasses the setters, so no PropertyChanged events fire
            // during construction; all twenty-three flags start as true.
            _gSymbol = true; // symbol
            _gName = true; // name
            _gColor = true;// color
            _gIsCohesive = true; // iscohesive
            _gIDIL = true; // idil
            _gConsolid = true; // consolidation
            _gMoistureType = true; // moisture
            _gNaturalMoisture = true; // natural moisture
            _gGammaS = true; // GammaS
            _gGammaD = true; // GammaD
            _gFiU = true; // FiU
            _gM = true; // M
            _gMo = true; // Mo
            _gE = true; // E
            _gEo = true; // Eo
            _gZc = true; // Zc
            _gCapacityQ = true; // CapacityQ
            _gCapacityT = true; // CapacityT
            _gCompSoil = true; // CompSoil
            _gCu = true; // Cu
            _gMi = true; // Mi
            _gNi = true; // Ni
            _gBeta = true; // Beta
            // A single ColorDialog is created here and kept in colorPicker, so later uses share
            // one instance instead of creating a new one each time.
            colorPicker = new System.Windows.Forms.ColorDialog();
            // InitializeViewModel runs last, after every flag and colorPicker are set, so it sees
            // the instance fully initialized by this constructor.
            InitializeViewModel(this);
        }
    }
}
