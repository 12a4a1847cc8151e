/*
 * Keeps the layer table of a soil profile: DataTest holds the row models taken from the shared
 * profile data, and DataTable holds the soils loaded from the database for the current language.
 * When a row's soil name changes on the shared data, ChangeSoils either copies that soil's values
 * into the row (method A) or stamps the row with method B and passes it to
 * ModifyParametersDBPropertyChanged. Commands add, delete, move, save and load rows, and
 * afterwards recompute the height of the layer just above the trailing row from ProfileScale and
 * the Z of the layer above it. The base constructor runs InitializeViewModel, which creates the
 * list views before SetCollections fills them and the table. IsDrawingDisabled is raised while
 * rows are rewritten and lowered once they are consistent again.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using Microsoft.Win32;
using System.Windows.Input;
using GeoCommonUtils;
using GeoSoilDatabase;
using GeoSoilDatabase.DB;
using System.Windows.Data;

namespace GeoSoilProfile
{ 
    /// <summary>
    /// View model of the soil profile layer table
    /// </summary>
    /// <seealso cref="GeoSoilProfile.GeoSoilViewModelBase" />
    public class GeoSoilViewModel : GeoSoilViewModelBase, GeoCommonUtils.ControlUpdate.IControlUpdate
    {
        /// <summary>
        /// The profile data the table edits. InitializeViewModel sets it to ProfileData, and
        /// DataModel reads and writes this same field.
        /// </summary>
        protected IGeoDataService Data;

        /// <summary>
        /// Database soils for the current DatabaseLanguage, loaded in SetCollections.
        /// PopupSelectedIndex is used as an index into this list.
        /// </summary>
        private GeoSoilCollection data;

        /// <summary>
        /// Set in SetCollections, and true only when the database language is PL.
        /// </summary>
        private bool canSelectMethodB;

        /// <summary>
        /// Index of the layer that is being changed
        /// </summary>
        private int currentIndex;

        /// <summary>
        /// True only while ControlUpdate is running.
        /// </summary>
        protected bool isLayoutUpdating;

        #region Public properties

        /// <summary>
        /// Read-only and raises no change notification, so it only reflects SetCollections' value
        /// at the moment the view reads it.
        /// </summary>
        public bool CanSelectMethodB
        {
            get { return canSelectMethodB; }
        }

        /// <summary>
        /// True when at least one row's G_Type is the empty string. Count() walks every row; Any()
        /// would stop at the first match.
        /// </summary>
        public bool IsUserSoilWithin => DataTest.Where(e => e.G_Type == "").Count() > 0;

        /// <summary>
        /// The profile data that the soil table, the viewers and the services share: the program
        /// registers this one instance as its IGeoDataService.
        /// </summary>
        public static readonly IGeoDataService ProfileData = new GeoDataService();

        /// <summary>
        /// The method B stamp. LoadRows and ControlUpdate compare the first row's G_CalcMet with it
        /// to decide which mode a loaded profile uses.
        /// </summary>
        public string B_Label
        {
            get { return GeoSoilDB.MethodOfLoadComputeB; }
        }

        /// <summary>
        /// Its Source is the sorted soil names from DataTable, limited to soils with a non-empty
        /// G_CalcMet while method B is on. It is rebuilt by InitializeObjectProviders, by the
        /// IsCurrentMethodB setter and by ControlUpdate.
        /// </summary>
        public CollectionViewSource NameProvider { get; set; }
        
        public CollectionViewSource SymbolProvider { get; set; }
        
        public CollectionViewSource MoistureProvider { get; set; }

        /// <summary>
        /// Setting this replaces Data but does not move the PropertyChanged hook, which
        /// InitializeViewModel attached to ProfileData.
        /// </summary>
        public IGeoDataService DataModel
        {
            get
            {
                return Data;
            }
            set
            {
                this.Data = value;
            }
        }
        
        /// <summary>
        /// Lista modeli danych do wyświetlenia w widoku jako tabela
        /// </summary>
        public GeoSoilCollection DataTable
        {
            get
            {
                return data;
            }

            // Assigns the field without raising a change, so a bound view only sees a new list
            // after its next refresh.
            set
            {
                if (this.data != value)
                {
                    this.data = value;
                }
            }
        }

        /// <summary>
        /// Builds a new list on every read, dropping null entries. Under method B it keeps the same
        /// soils NameProvider lists. Several setters raise a change for this property so the
        /// chooser list binds again.
        /// </summary>
        public List<GeoSoilEntity> DataBaseView
        {
            get
            {
                if(IsCurrentMethodB)
                    return this.DataTable.Where(e => e != null && e.G_CalcMet != "").Select(e => e).ToList();
                else
                    return this.DataTable.Where(e => e != null ).Select(e => e).ToList();
            }
        }
        
        /// <summary>
        /// Collection of row models for data table
        /// </summary>
        public ObservableCollection<GeoSoilDataModel> DataTest { get; protected set; }
        
        /// <summary>
        /// SetCollections, LoadRows and ControlUpdate write this field directly to switch mode
        /// without the setter's ChangeMethod pass, which would restamp and refresh every row.
        /// </summary>
        protected bool _currentMethodB = false;
        public bool IsCurrentMethodB
        {
            get
            {
                return _currentMethodB;
            }
            set
            {
                // Stored first because ChangeMethod reads IsCurrentMethodB to decide the stamp.
                // The setter runs even when the value has not changed, and raises no change for
                // IsCurrentMethodB itself.
                this._currentMethodB = value;
                ChangeMethod();
                if (value)
                {
                    NameProvider.Source = DataTable.Where(e => e != null && e.G_CalcMet != "").Select(e => e.G_Name).OrderBy(e => e);
                }
                else
                {
                    NameProvider.Source = DataTable.Where(e => e != null).Select(e => e.G_Name).OrderBy(e => e);
                }
                OnPropertyChanged(nameof(DataBaseView));
            }
        }

        /// <summary>
        /// These water properties pass straight through to Data and raise no change here.
        /// </summary>
        public bool IsWaterPresent
        {
            get { return Data.IsWaterPresent; }
            set { Data.IsWaterPresent = value;  }
        }

        public bool IsWater2Present
        {
            get { return Data.IsWater2Present; }
            set { Data.IsWater2Present = value; }
        }

        /// <summary>
        /// Profile's second water level (if it is present)
        /// </summary>
        public double Water2Level
        {
            get { return Data.Water2Level; }
            set { Data.Water2Level = value; }
        }

        /// <summary>
        /// Lives on the shared data, so other viewers can see that the table is mid-edit.
        /// </summary>
        public bool IsDrawingDisabled
        {
            get { return DataModel.IsDrawingDisabled; }
            set { DataModel.IsDrawingDisabled = value; }
        }

        /// <summary>
        /// Selected index in chooser window
        /// </summary>
        private int _popupSelectedIndex;
        /// <summary>
        /// Only a real change raises DataBaseView, so assigning the same index is cheap.
        /// </summary>
        public int PopupSelectedIndex
        {
            get
            {
                return _popupSelectedIndex;
            }
            set
            {
                if (_popupSelectedIndex != value)
                {
                    _popupSelectedIndex = value;
                    OnPropertyChanged(nameof(DataBaseView));
                }
            }
        }

        /// <summary>
        /// Selected profile layer
        /// </summary>
        private int _selectedIndex;
        public int SelectedIndex
        {
            get
            {
                return _selectedIndex;
            }
            // A real change is pushed to Data.SelectedProfile and then moves the chooser to the
            // row's soil. ChangeMethod relies on this when it walks the selection over every row.
            set
            {
                if (_selectedIndex != value)
                {
                    _selectedIndex = value;
                    Data.SelectedProfile = value;
                    OnPropertyChanged(nameof(DataBaseView));
                    ChangePopupSelectedIndex();
                }
            }
        }

        /// <summary>
        /// Profile water level (if water is present)
        /// </summary>
        public double WaterLevel
        {
            get { return Data.WaterLevel; }
            // Besides updating Data, this raises DataBaseView so the chooser list binds again.
            set {
                Data.WaterLevel = value;
                OnPropertyChanged(nameof(DataBaseView));
            }
        }

        /// <summary>
        /// Is Consolidation column is checked as number of load cycles
        /// </summary>
        public bool IloscOsiadajacychChecked
        {
            get { return DataModel.IloscOsiadajacychChecked; }
            // Writes through only on a real change, and then raises DataBaseView.
            set
            {
                if (DataModel.IloscOsiadajacychChecked != value)
                {
                    DataModel.IloscOsiadajacychChecked = value;
                    OnPropertyChanged(nameof(DataBaseView));
                }
            }
        }

        public System.Windows.Visibility MethodChooserVisibility
        {
            // Reading this has a side effect. For any culture but PL it sets IsCurrentMethodB to
            // false through the setter, which runs ChangeMethod and restamps every row with method
            // A each time the view reads the property.
            get
            {
                if (GeoSettings.GetEnumDBName(System.Globalization.CultureInfo.CurrentCulture) == LocalizationNameEnum.PL)
                    return Visibility.Visible;
                IsCurrentMethodB = false;
                return Visibility.Collapsed;
            }
            // Empty setter, so assignments are ignored.
            private set 
            {
            }
        }
        #endregion //Public properties

        /// <summary>
        /// Starts the table from the base constructor: its list views, the shared profile data and
        /// the hook of its changes, the refresh after File/New, and the soil collections.
        /// </summary>
        protected override void InitializeViewModel(object viewModel)
        {
            // The three views are created before SetCollections because InitializeObjectProviders
            // writes their Source.
            NameProvider = new CollectionViewSource();
            SymbolProvider = new CollectionViewSource();
            MoistureProvider = new CollectionViewSource();
            // Data must be assigned before SetCollections, which calls Data.GetCollection.
            Data = ProfileData;
            // From here on, every property change on the shared data reaches ChangeSoils.
            Data.PropertyChanged += ChangeSoils;
            GeoCommonUtils.ControlUpdate.ControlUpdate.Add(this);
            SetCollections();
        }

        /// <summary>
        /// Does most work when P_G_Name changes, meaning a soil was chosen for a row. Under method
        /// B, changes to IDIL, Consolid or MoistureType are also forwarded to ModifyParam. Any
        /// other change is ignored.
        /// </summary>
        protected virtual void ChangeSoils(object sender, PropertyChangedEventArgs e)
        {
            GeoSoilEntity tempGE;

            if (e.PropertyName == GeoSoilDatabase.Resource.Strings.P_G_Name)
            {
                IsDrawingDisabled = true;

                // SelectedIndex can equal DataTest.Count, one past the end, and is then treated as
                // the last row. Example: with 3 rows and SelectedIndex 3, currentIndex becomes 2.
                currentIndex = SelectedIndex;
                if (SelectedIndex == DataTest.Count)
                    currentIndex = currentIndex - 1;

                // On first use a row is linked to the row above so their heights chain. Row 0 gets
                // no previous row.
                if (!DataTest[currentIndex].IsInitialized)
                {
                    if (SelectedIndex > 0)
                        DataTest[currentIndex].SetNewPreviousModel(DataTest[currentIndex - 1]);
                    else
                        DataTest[currentIndex].SetNewPreviousModel(null);
                }

                // First() throws InvalidOperationException when no database soil carries the row's
                // name.
                tempGE = DataTable.Where(x => x.G_Name == DataTest[currentIndex].G_Name).First();
                DataTest[currentIndex].SetPropertyValue(GeoSoilDatabase.Resource.Strings.P_G_IDIL, true);

                // H == 0 marks a row that has not been placed yet. It becomes the last layer; the
                // row above gives up that flag and gets H 1. The new H is ProfileScale + previous
                // Z when -ProfileScale < previous Z, otherwise 1. Example: with ProfileScale 10
                // and previous Z -4, -10 < -4, so H = 10 + (-4) = 6; with previous Z -12, H = 1.
                if (DataTest[currentIndex].H == 0)
                {
                    DataTest[currentIndex].IsLastLayer = true;
                    if (currentIndex > 0)
                    {
                        DataTest[currentIndex].GetPreviousModel().IsLastLayer = false;
                        DataTest[currentIndex].GetPreviousModel().H = 1;
                        DataTest[currentIndex].H = (-GeoSoilDataModel.ProfileScale < DataTest[currentIndex].GetPreviousModel().Z ? GeoSoilDataModel.ProfileScale + DataTest[currentIndex].GetPreviousModel().Z : 1);
                    }
                    else
                    {
                        DataTest[currentIndex].H = GeoSoilDataModel.ProfileScale;
                    }
                    // A new row's id is its 1-based position, given that it is the last row.
                    DataTest[currentIndex].G_Id = DataTest.Count;
                }

                // Under method B only the stamp is set, and ModifyParam below fills the row. Under
                // method A every value is copied from the database soil.
                if (IsCurrentMethodB)
                {
                    IsDrawingDisabled = false;
                    DataTest[currentIndex].G_CalcMet = GeoSoilDB.MethodOfLoadComputeB;
                }
                else
                {
                    IsDrawingDisabled = true;
                    DataTest[currentIndex].G_IDIL = tempGE.G_IDIL;
                    DataTest[currentIndex].G_Consolid = tempGE.G_Consolid;
                    DataTest[currentIndex].G_MoistureType = tempGE.G_MoistureType;
                    DataTest[currentIndex].G_Symbol = tempGE.G_Symbol;
                    DataTest[currentIndex].G_GammaD = tempGE.G_GammaD;
                    DataTest[currentIndex].G_Eo = tempGE.G_Eo;
                    DataTest[currentIndex].G_CapacityQ = tempGE.G_CapacityQ;
                    DataTest[currentIndex].G_CapacityT = tempGE.G_CapacityT;
                    DataTest[currentIndex].G_Ni = tempGE.G_Ni;
                    DataTest[currentIndex].G_Zc = tempGE.G_Zc;
                    DataTest[currentIndex].G_IsCohesive = tempGE.G_IsCohesive;
                    DataTest[currentIndex].G_CalcMet = GeoSoilDB.MethodOfLoadComputeA;
                    // Drawing is switched back on before G_Color is set, so the color assignment
                    // is the one change made while drawing is enabled.
                    IsDrawingDisabled = false;
                    DataTest[currentIndex].G_Color = tempGE.G_Color;
                }

                // When the last row has been filled in, a fresh row is appended. It is linked to
                // that row and stamped with the current method, so there is an empty row for the
                // next soil.
                if (currentIndex >= DataTest.Count - 1)
                {
                    DataTest.Add(new GeoSoilDataModel(DataTest.Last()));
                    DataTest.Last().G_CalcMet = IsCurrentMethodB ? GeoSoilDB.MethodOfLoadComputeB : GeoSoilDB.MethodOfLoadComputeA;
                }

                ModifyParametersDBPropertyChanged.ModifyParam(DataTest[currentIndex], e);
            }
            else if (IsCurrentMethodB)
            {
                // Same past-the-end adjustment as above: with 3 rows and SelectedIndex 3, the last
                // row (index 2) is used.
                currentIndex = SelectedIndex;
                if (SelectedIndex == DataTest.Count)
                    currentIndex = currentIndex - 1;

                if (e.PropertyName == GeoSoilDatabase.Resource.Strings.P_G_IDIL || e.PropertyName == GeoSoilDatabase.Resource.Strings.P_G_Consolid || e.PropertyName == GeoSoilDatabase.Resource.Strings.P_G_MoistureType)
                    ModifyParametersDBPropertyChanged.ModifyParam(DataTest[currentIndex], e);
            }
        }

        /// <summary>
        /// Moves the chooser to the soil used by the selected row. Rows not initialized yet point
        /// it at index 0. First() throws when the row's name is missing from DataTable.
        /// </summary>
        protected void ChangePopupSelectedIndex()
        {
            if (SelectedIndex != -1)
            {
                if (DataTest[SelectedIndex].IsInitialized)
                {
                    GeoSoilEntity item = DataTable.Where(e => e.G_Name == DataTest[SelectedIndex].G_Name).First();
                    PopupSelectedIndex = DataTable.IndexOf(item);
                }
                else
                    PopupSelectedIndex = 0;
            }
        }

        /// <summary>
        /// Updates the 1-based ids and previous links before the rows are moved in the collection.
        /// Example: with A, B, C at 0, 1, 2, SwapRows(0, 1) gives A id 2 and B id 1, links C to A,
        /// B to A's old previous (null) and A to B. The line that reads firstId's previous must run
        /// before that link is overwritten.
        /// </summary>
        protected void SwapRows(int firstId, int secondId)
        {
            DataTest[firstId].G_Id = secondId + 1;
            DataTest[secondId].G_Id = firstId + 1;
            if (DataTest.Count > secondId + 1)
            {
                DataTest[secondId + 1].SetNewPreviousModel(DataTest[firstId]);
            }
            DataTest[secondId].SetNewPreviousModel(DataTest[firstId].GetPreviousModel());
            DataTest[firstId].SetNewPreviousModel(DataTest[secondId]);
        }

        /// <summary>
        /// Renumbers from 1 and gives the trailing row -1. It also re-enables drawing, so callers'
        /// suppression ends here.
        /// </summary>
        protected void SortAllIds()
        {
            for (int i=0;i<DataTest.Count; ++i)
            {
                DataTest[i].G_Id = i+1;
            }
            IsDrawingDisabled = false;
            DataTest.Last().G_Id = -1;
        }

        /// <summary>
        /// Four consolidation choices and three moisture choices make up fixed lists. Only the name
        /// list depends on the method.
        /// </summary>
        protected void InitializeObjectProviders()
        {
            if (IsCurrentMethodB)
            {
                NameProvider.Source = DataTable.Where(e => e != null && e.G_CalcMet != "").Select(e => e.G_Name).OrderBy(e => e);
            }
            else
            {
                NameProvider.Source = DataTable.Where(e => e != null).Select(e => e.G_Name).OrderBy(e => e);
            }
            
            SymbolProvider.Source = new string []{GeoSoilDatabase.Resource.Strings.Combo_DB_Consolid1, GeoSoilDatabase.Resource.Strings.Combo_DB_Consolid2,
                GeoSoilDatabase.Resource.Strings.Combo_DB_Consolid3, GeoSoilDatabase.Resource.Strings.Combo_DB_Consolid4 };
            MoistureProvider.Source = new string[] { GeoSoilDatabase.Resource.Strings.Combo_DB_MoistureType1, GeoSoilDatabase.Resource.Strings.Combo_DB_MoistureType2, GeoSoilDatabase.Resource.Strings.Combo_DB_MoistureType3 };
        }

        /// <summary>
        /// Starts the table with one empty row that has no previous row. ProfileScale is static, so
        /// the minimum scale applies to every GeoSoilDataModel.
        /// </summary>
        protected virtual void InitializeSoils()
        {
            DataTest.Add(new GeoSoilDataModel(null));

            GeoSoilDataModel.ProfileScale = DataModel.MinimumScale;
        }

        protected virtual void SetCollections()
        {
            GeoDBStore DB;

            // The database language follows the project's working language, not the UI culture.
            GeoSettings.GetThis.DatabaseLanguage = GeoSettings.GetEnumDBName2(System.Globalization.CultureInfo.GetCultureInfo(ProjectProperties.GetThis.WorkingLanguage));

            // The mode is reset through the field, and an empty property name is raised, which
            // tells WPF bindings that every property changed.
            this._currentMethodB = false;
            OnPropertyChanged("");

            DB = new GeoDBStore(LocationGeoDB.GetConnectionString(), GeoSettings.GetThis.DatabaseLanguage);
            data = (GeoSoilCollection)GeoDBGlobalSoilID.GetDefaultSoilCollection(DB.EntityConnectionString, GeoSettings.GetThis.DatabaseLanguage);

            // DataTest is whatever Data.GetCollection returns, so it must be assigned before
            // InitializeSoils adds the first row.
            DataTest = Data.GetCollection();
            
            this.InitializeObjectProviders();
            this.InitializeSoils();

            canSelectMethodB = GeoSettings.GetThis.DatabaseLanguage == LocalizationNameEnum.PL;
            if (canSelectMethodB)
            {
                // Method B is turned on through the field, so ChangeMethod does not run over the
                // new table.
                this._currentMethodB = true;
                OnPropertyChanged(nameof(MethodChooserVisibility));
            }
            OnPropertyChanged("");
        }

        /// <summary>
        /// Restamps every row with the current method. Under method B it also refreshes each row
        /// from the norm while moving SelectedIndex along. Example: with 3 rows and saved index 2,
        /// the selection goes 0, 1, 2 and stops at 2 because 2 &lt; 2 fails. Restoring 2 is then no
        /// change, so the setter's side effects do not run again.
        /// </summary>
        protected virtual void ChangeMethod()
        {
            int temp = SelectedIndex;
            int x = 0;

            SelectedIndex = 0;

            while (x < DataTest.Count)
            {
                DataTest[x].G_CalcMet = (IsCurrentMethodB ? GeoSoilDB.MethodOfLoadComputeB : GeoSoilDB.MethodOfLoadComputeA);

                if (IsCurrentMethodB)
                {
                    DataTest[x].RefreshValuesFromNorm();

                    if (SelectedIndex < DataTest.Count - 1)
                        ++SelectedIndex;
                }
                ++x;
            }

            SelectedIndex = temp;
        }
        #region Commands
        #region Fields
        /// <summary>
        /// Remove selected row from table
        /// </summary>
        private GeoCommonUtils.RelayCommand deleteRowCommand;
        
        /// <summary>
        /// Move down selected row of layer profile
        /// </summary>
        private GeoCommonUtils.RelayCommand rowDownCommand;
        
        /// <summary>
        /// Move up selected row of layer profile
        /// </summary>
        private GeoCommonUtils.RelayCommand rowUpCommand;
        
        /// <summary>
        /// Set soil chosen from DBase for selected row
        /// </summary>
        private GetCommand<object> addSoilCommand;
        
        /// <summary>
        /// Load set of DBase values as table replacing current values
        /// </summary>
        private GetCommand<object> loadRowsCommand;
        
        /// <summary>
        /// Save profile data to binary file
        /// Cannot execute if table has no data
        /// </summary>
        private GetCommand<object> saveRowsCommand;
        
        /// <summary>
        /// Change color of selected layer
        /// </summary>
        private GetCommand<object> showColorPickerCommand;
        #endregion //Fields

        #region Properties
        /// <summary>
        /// Each command is created on its first read and then reused, so RaiseCanExecuteChanged in
        /// DeleteRow reaches the same instance the view bound to.
        /// </summary>
        public ICommand AddSoilCommand
        {
            get { return addSoilCommand ?? (addSoilCommand = new GetCommand<object>(AddSoil)); }
        }
        
        public IRelayCommand DeleteRowCommand
        {
            get { return deleteRowCommand ?? (deleteRowCommand = new RelayCommand(DeleteRow, DeleteRowCanExecute)); }
        }
        
        public ICommand LoadRowsCommand
        {
            get { return loadRowsCommand ?? (loadRowsCommand = new GetCommand<object>(LoadRows)); }
        }
        
        public IRelayCommand RowDownCommand
        {
            get { return rowDownCommand ?? (rowDownCommand = new RelayCommand(RowDown, RowDownCanExecute)); }
        }

        public IRelayCommand RowUpCommand
        {
            get { return rowUpCommand ?? (rowUpCommand = new RelayCommand(RowUp, RowUpCanExecute)); }
        }

        public ICommand SaveRowsCommand
        {
            get { return saveRowsCommand ?? (saveRowsCommand = new GetCommand<object>(this.CanSaveRows, this.SaveRows)); }
        }
        
        public ICommand ShowColorPickerCommand
        {
            get { return showColorPickerCommand ?? (showColorPickerCommand = new GetCommand<object>(ShowColorPicker)); }
        }
        #endregion //Properties
        #region Methods
        #region Command RowUp
        /// <summary>
        /// Allows indexes from 1 to Count - 2: row 0 cannot rise and the trailing row does not
        /// move. Example: with Count 4, indexes 1 and 2 can move up.
        /// </summary>
        private bool RowUpCanExecute()
        {
            if (SelectedIndex != -1)
            {
                if (DataTest.Count >= 2)
                {
                    if (SelectedIndex >= 0)
                    {
                        if (SelectedIndex < DataTest.Count - 1)
                        {
                            if (SelectedIndex != 0)
                            {
                                return true;
                            }
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region Command RowDown
        /// <summary>
        /// Allows indexes from 0 to Count - 3, so a layer is never swapped with the trailing row.
        /// Example: with Count 4, indexes 0 and 1 can move down.
        /// </summary>
        private bool RowDownCanExecute()
        {
            if (SelectedIndex != -1)
            {
                if (DataTest.Count >= 2)
                {
                    if (SelectedIndex >= 0)
                    {
                        if (SelectedIndex < DataTest.Count - 2)
                        {
                            return true;
                        }
                    }
                }
            }
            return false;
        }
        #endregion
        #region Command DeleteRow

        /// <summary>
        /// Allows indexes from 0 to Count - 2, so the trailing row cannot be deleted. With a single
        /// row nothing can be deleted.
        /// </summary>
        private bool DeleteRowCanExecute()
        {
            if (SelectedIndex != -1)
            {
                if (DataTest.Count >= 2)
                {
                    if (SelectedIndex >= 0)
                    {
                        if (SelectedIndex < DataTest.Count - 1)
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }
        #endregion
        #region Command SaveRows
        /// <summary>
        /// Information if we can save rows
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        protected bool CanSaveRows(object obj)
        {
            // A table holding only the trailing empty row still counts as savable.
            if(DataTest.Count <= 0)
                return false;
            return true;
        }
        #endregion

        /// <summary>
        /// Method that saves profile data to binary file
        /// </summary>
        /// <param name="obj"></param>
        protected void SaveRows(object obj)
        {
            // Cancelling the dialog writes nothing. FileMode.Create overwrites an existing file.
            SaveFileDialog dialog = new SaveFileDialog();
            dialog.Filter = GeoSoilDatabase.Resource.Strings.FileFilter;
            dialog.Title = GeoSoilDatabase.Resource.Strings.FileSave;

            if (dialog.ShowDialog() == true)
            {
                string FilePath = dialog.FileName;

                using (Stream stream = new FileStream(FilePath, FileMode.Create, FileAccess.Write, FileShare.None))
                {
                    // The current language is stamped on the data before it is serialized, so
                    // LoadRows can reject files saved in another language.
                    Data.DatabaseLanguage = GeoSettings.GetThis.DatabaseLanguage;

                    BinaryFormatter bformatter = new BinaryFormatter();
                    bformatter.Serialize(stream, Data);
                }
            }
        }

        /// <summary>
        /// Method that loads all DataTest rows as DBase - table of layers
        /// </summary>
        /// <param name="view"></param>
        protected virtual void LoadRows(object view)
        {
            MessageBoxResult result;
            // Answering Yes saves first, and cancelling that save dialog still lets the load go
            // ahead. No goes straight on, and Cancel stops the load.
            if (CanSaveRows(new object()))
            {
                result = MessageBox.Show(GeoSoilDatabase.Resource.Strings.MessageBox_SaveFile, GeoSoilDatabase.Resource.Strings.FileSave, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                    SaveRows(new object());
                else
                if (result == MessageBoxResult.Cancel)
                    return;
            }

            OpenFileDialog dialog = new OpenFileDialog();
            dialog.Filter = GeoSoilDatabase.Resource.Strings.FileFilter;
            dialog.Title = GeoSoilDatabase.Resource.Strings.FileOpen;
            // A path that does not exist gets past the dialog. File.OpenRead then throws, and the
            // catch below shows the exception's own message.
            dialog.CheckFileExists = false;
            dialog.CheckPathExists = false;

            if (dialog.ShowDialog() == true)
            {
                string FilePath = dialog.FileName;
                GeoDataService tempData;

                try
                {
                    BinaryFormatter bformatter = new BinaryFormatter();
                    bformatter.Binder = new BIMCommonUtils.SavedTypesBinder(typeof(GeoDataService), typeof(GeoSoilDataModel));

                    using (Stream stream = File.OpenRead(FilePath))
                    {
                        // The current language is stamped on Data so the comparison below checks
                        // the file against the current setting.
                        Data.DatabaseLanguage = GeoSettings.GetThis.DatabaseLanguage;
                        tempData = (GeoDataService)bformatter.Deserialize(stream);
                    }

                    if (tempData.DatabaseLanguage == Data.DatabaseLanguage)
                    {
                        IsDrawingDisabled = false;

                        // Only a file with the same database language replaces the table's
                        // contents.
                        Data.CopySelected(tempData);
                        OnPropertyChanged(nameof(DataTest));
                        OnPropertyChanged("");
                        OnPropertyChanged("");

                        // The mode comes from the loaded first row and is set on the field, so the
                        // loaded rows are not restamped. An empty loaded collection makes the
                        // index throw, and the catch below handles it.
                        _currentMethodB = (tempData.GetCollection()[0].G_CalcMet == B_Label);

                        OnPropertyChanged(nameof(IsCurrentMethodB));

                        SelectedIndex = 0;

                        if (DataTest.Count > 1)
                            DataTest.Last().GetPreviousModel().IsLastLayer = true;

                        // Marks the layer above the trailing row as the last layer and recomputes
                        // its height. Example: with Count 2 there is one layer, and its H becomes
                        // ProfileScale.
                        if (DataTest.Last().GetPreviousModel() != null)
                        {
                            DataTest.Last().GetPreviousModel().IsLastLayer = true;

                            if (DataTest.Count > 2)
                            {
                                DataTest.Last().GetPreviousModel().H = (-GeoSoilDataModel.ProfileScale < DataTest.Last().GetPreviousModel().GetPreviousModel().Z ? GeoSoilDataModel.ProfileScale + DataTest.Last().GetPreviousModel().GetPreviousModel().Z : 1);
                            }
                            else
                            if (DataTest.Count > 0)
                            {
                                DataTest[0].H = GeoSoilDataModel.ProfileScale;
                            }
                        }
                    }
                    else
                    {
                        // With a mismatched language nothing is copied, and the table stays as it
                        // was.
                        MessageBox.Show(GeoSoilDatabase.Resource.Strings.MessageBox_FileDBLanguageFault, GeoSoilDatabase.Resource.Strings.MessageBox_Information, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                    }
                }
                catch (Exception e)
                {
                    string message;

                    // An exception without an inner exception shows its own message and leaves the
                    // table alone. One with an inner exception shows a generic message and resets
                    // the table to a single empty row.
                    if (e.InnerException == null)
                        message = e.Message;
                    else
                    {
                        message = GeoSoilDatabase.Resource.Strings.MessageBox_FaultFile;

                        DataTest.Clear();
                        DataTest.Add(new GeoSoilDataModel(null));
                        SelectedIndex = 0;
                    }

                    MessageBox.Show(message, GeoSoilDatabase.Resource.Strings.MessageBox_Information, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                }
            }
        }
        /// <summary>
        /// Method that adds new soil from DBase to table
        /// </summary>
        /// <param name="view"></param>
        protected virtual void AddSoil(object view)
        {
            // A selection one past the end gets a new row first, linked to the current last row.
            currentIndex = SelectedIndex;
            IsDrawingDisabled = true;

            if (currentIndex == DataTest.Count)
            {
                DataTest.Add(new GeoSoilDataModel(DataTest.Last()));
            }

            ExitPopup(null);

            // The name goes in last, through SetPropertyValue with the P_G_Name key that
            // ChangeSoils watches for. The soil is taken from DataTable at PopupSelectedIndex.
            DataTest[currentIndex].G_CalcMet = IsCurrentMethodB ? GeoSoilDB.MethodOfLoadComputeB : GeoSoilDB.MethodOfLoadComputeA;
            DataTest[currentIndex].SetPropertyValue(GeoSoilDatabase.Resource.Strings.P_G_Name, DataTable[PopupSelectedIndex].G_Name);
        }

        /// <summary>
        /// Names that are not in DataTable are ignored. Unlike AddSoil, no row is appended, so
        /// SelectedIndex must already point inside the table.
        /// </summary>
        protected void TryAddSoil(string soilName)
        {
            GeoSoilEntity geoSoil = DataTable.FirstOrDefault((e) => e.G_Name == soilName);

            if (geoSoil != null)
            {
                currentIndex = SelectedIndex;
                IsDrawingDisabled = true;
                DataTest[currentIndex].G_CalcMet = IsCurrentMethodB ? GeoSoilDB.MethodOfLoadComputeB : GeoSoilDB.MethodOfLoadComputeA;
                DataTest[currentIndex].SetPropertyValue(GeoSoilDatabase.Resource.Strings.P_G_Name, soilName);
            }
        }
        /// <summary>
        /// Method that removes selected layer and links next layer to previous one
        /// </summary>
        protected virtual void DeleteRow()
        {
            int temp;

            IsDrawingDisabled = true;
            temp = SelectedIndex;

            // The row below is linked past the deleted row before removal, so the chain of
            // previous rows is not broken.
            if (temp < DataTest.Count - 1)
            {
                DataTest[temp + 1].SetNewPreviousModel(DataTest[temp].GetPreviousModel());
            }

            DataTest[temp].Dispose();
            DataTest.RemoveAt(temp);

            // Runs the H setter again on the row that took the deleted row's place, which is now
            // linked to a new previous row.
            if (temp < DataTest.Count - 1)
                DataTest[temp].H = DataTest[temp].H;

            SortAllIds();

            // The selection moves up one row, or stays at 0 when the first row was deleted.
            if (temp > 0)
                SelectedIndex = temp - 1;
            else
                SelectedIndex = temp;

            // Same last-layer fix as in LoadRows, needed in case the deleted row was the last
            // layer.
            if (DataTest.Last().GetPreviousModel() != null)
            {
                DataTest.Last().GetPreviousModel().IsLastLayer = true;

                if (DataTest.Count > 2)
                {
                    DataTest.Last().GetPreviousModel().H = (-GeoSoilDataModel.ProfileScale < DataTest.Last().GetPreviousModel().GetPreviousModel().Z ? GeoSoilDataModel.ProfileScale + DataTest.Last().GetPreviousModel().GetPreviousModel().Z : 1);
                }
                else
                    if (DataTest.Count > 0)
                {
                    DataTest[0].H = GeoSoilDataModel.ProfileScale;
                }
            }

            // The table is now shorter, so the enablement of the move and delete buttons is raised
            // again.
            RowDownCommand.RaiseCanExecuteChanged();
            RowUpCommand.RaiseCanExecuteChanged();
            DeleteRowCommand.RaiseCanExecuteChanged();
        }
        /// <summary>
        /// Method that move row up if command can be executed
        /// </summary>
        protected virtual void RowUp()
        {
            bool isPrevLatest;
            int temp;
            GeoSoilDataModel tempGeoSoil;

            IsDrawingDisabled = true;
            temp = SelectedIndex;

            isPrevLatest = false;
            // A row moving up from the last-layer position takes the height of the row above, and
            // that row becomes the last layer instead.
            if (DataTest[temp].IsLastLayer)
            {
                isPrevLatest = true;
                DataTest[temp].IsLastLayer = false;
                DataTest[temp].H = DataTest[temp].GetPreviousModel().H;
                DataTest[temp].GetPreviousModel().IsLastLayer = true;
            }

            // Links and ids are swapped before the collection move, while both rows are still at
            // their old indexes.
            SwapRows(temp - 1, temp);

            tempGeoSoil = DataTest[temp];

            // The flag is raised only around the RemoveAt and Insert pair that performs the move.
            Data.ObColl_Move_SLWorkaround = true;
            DataTest.RemoveAt(temp);
            DataTest.Insert(temp - 1, tempGeoSoil);
            Data.ObColl_Move_SLWorkaround = false;

            SelectedIndex = temp - 1;
            IsDrawingDisabled = false;

            // After the move, the new last layer's height is rebuilt from the Z of the row above
            // it.
            if (isPrevLatest)
                DataTest.Last().GetPreviousModel().H = (-GeoSoilDataModel.ProfileScale < DataTest.Last().GetPreviousModel().GetPreviousModel().Z ? GeoSoilDataModel.ProfileScale + DataTest.Last().GetPreviousModel().GetPreviousModel().Z : 1);

            DataTest[temp - 1].H = DataTest[temp - 1].H;
        }

        /// <summary>
        /// Method that move rows down if command can be executed
        /// </summary>
        protected virtual void RowDown()
        {
            bool isNextLatest;
            int temp;
            GeoSoilDataModel tempGeoDBSoil;

            IsDrawingDisabled = true;
            temp = SelectedIndex;

            isNextLatest = false;
            // When the row below is the last layer, it takes the height of its own previous row
            // (or 1 when it has none) and the selected row becomes the last layer.
            if (DataTest[temp + 1].IsLastLayer)
            {
                isNextLatest = true;
                DataTest[temp + 1].IsLastLayer = false;

                if (DataTest[temp + 1].GetPreviousModel() == null)
                    DataTest[temp + 1].H = 1;
                else
                    DataTest[temp + 1].H = DataTest[temp + 1].GetPreviousModel().H;

                DataTest[temp].IsLastLayer = true;
            }

            SwapRows(temp, temp + 1);

            tempGeoDBSoil = DataTest[temp];

            Data.ObColl_Move_SLWorkaround = true;
            DataTest.RemoveAt(temp);
            DataTest.Insert(temp + 1, tempGeoDBSoil);
            Data.ObColl_Move_SLWorkaround = false;

            SelectedIndex = temp + 1;
            IsDrawingDisabled = false;

            // Same height rebuild as RowUp, for the layer that has just become the last one.
            if (isNextLatest)
                DataTest.Last().GetPreviousModel().H = (-GeoSoilDataModel.ProfileScale < DataTest.Last().GetPreviousModel().GetPreviousModel().Z ? GeoSoilDataModel.ProfileScale + DataTest.Last().GetPreviousModel().GetPreviousModel().Z : 1);

            DataTest[temp].H = DataTest[temp].H;
        }

        /// <summary>
        /// Method that shows color picker
        /// and changes color of selected layer
        /// </summary>
        /// <param name="test"></param>
        protected virtual void ShowColorPicker(object test)
        {
            if (colorPicker.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // The color is packed as R in bits 16 to 23, G in bits 8 to 15 and B in bits 0 to
                // 7. Example: R 255, G 128, B 0 gives 16711680 + 32768 + 0 = 16744448.
                long colorT = colorPicker.Color.R << 16;
                colorT += colorPicker.Color.G << 8;
                colorT += colorPicker.Color.B;

                DataTest[SelectedIndex].G_Color_Long = colorT;
            }
        }

        #endregion //Methods
        #endregion //Commands

        /// <summary>
        /// Refreshes the table once the shared data has been replaced. Drawing is held off until
        /// the selection, mode, name list and last-layer flag agree with the new rows.
        /// </summary>
        public void ControlUpdate()
        {
            isLayoutUpdating = true;
            IsDrawingDisabled = true;

            SelectedIndex = 0;

            // A bound view rereading this may, outside PL, turn method B off through the setter.
            OnPropertyChanged(nameof(MethodChooserVisibility));
            OnPropertyChanged(nameof(DataBaseView));

            // The first row then decides the mode. It is written to the field, so the rows keep
            // their stamps and values.
            _currentMethodB = (DataModel.GetCollection()[0].G_CalcMet == B_Label);

            if (_currentMethodB)
            {
                NameProvider.Source = DataTable.Where(e => e != null && e.G_CalcMet != "").Select(e => e.G_Name).OrderBy(e => e);
            }
            else
            {
                NameProvider.Source = DataTable.Where(e => e != null).Select(e => e.G_Name).OrderBy(e => e);
            }
            OnPropertyChanged(nameof(DataBaseView));

            // The row above the trailing one is flagged as the last layer. With only the trailing
            // row nothing is flagged.
            if (DataTest.Count > 1)
            {
                DataTest.Last().GetPreviousModel().IsLastLayer = true;
            }

            isLayoutUpdating = false;
            IsDrawingDisabled = false;
        }
    }
}
