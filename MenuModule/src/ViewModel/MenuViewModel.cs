/*
 * Drives the application menu: it starts, opens and saves sheet pile wall projects, switches
 * languages and opens the licence, update, contact, about, project and safety factor windows. A
 * project is one FilePattern that bundles the results service with the SheetPileWallModel. It is
 * written with BinaryFormatter either to a local file or into a platform element, which also gets
 * searchable metadata. State is shared through the ProjectProperties.GetThis singleton (file name,
 * languages, project names) and through Application.Current.Properties, which holds the model
 * under "SheetPileWallModel" and the engine under "ENGINE". Every path that replaces or closes a
 * project first runs AsSaveAsNeeded, then sets the model, refreshes the controls and updates the
 * window title, in that order.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Formatters.Binary;
using System.Windows;
using System.Windows.Input;
using System.Windows.Resources;
using CommunicationComponents;
using Dialogs.View;
using GeoCommonUtils;
using GeoCommonUtils.ControlUpdate;
using GeoCommonUtils.Resources;
using GeoSoilDatabase;
using GeoSoilDatabase.DB;
using GeoSoilProfile;
using Microsoft.Win32;
using MenuModule.Properties;
using MenuModule.Resource;
using MenuModule.View;
using Platform;
using ResultsModule;
using ResultsModule.Resource;
using SheetPileWallAlgorithm;
using SheetPileWallClassModel;
using SheetPileWallModule.Manufacturers;

namespace MenuModule.ViewModel
{
    public partial class MenuViewModel : IMenuViewModel
    {
        /// <summary>
        /// Shared results and soil data service. Its GetGeoDataService holds the soil tests, and
        /// every save serializes it together with the model.
        /// </summary>
        private IResultsService _geoSoilDataService;
        /// <summary>
        /// Set true by SaveAsFile before its dialog opens, and set false once SaveToFile finishes
        /// writing. After AsSaveAsNeeded it is therefore still true only when a Save As dialog was
        /// dismissed, which AsSaveAsNeeded reports as "stop".
        /// </summary>
        private bool _savedAndCalculated;

        /// <summary>
        /// Backing fields for the command properties. Each is created the first time its getter
        /// runs and is then reused, so bindings always get the same instance.
        /// </summary>
        private GetCommand<object> _openNewFileCommand;
        private GetCommand<object> _openFileCommand;
        private GetCommand<object> _saveFileCommand;
        private GetCommand<object> _openFromPlatformCommand;
        private GetCommand<object> _saveToPlatformCommand;
        private GetCommand<object> _browsePlatformCommand;
        private GetCommand<object> _saveAsFileCommand;
        private GetCommand<object> _showHelpCommand;
        private GetCommand<object> _exitCommand;
        private GetCommand<object> _languageNoteCommand;
        private GetCommand<object> _languageWorkingCommand;
        private GetCommand<object> _menuLicenseCommand;
        private GetCommand<object> _menuUpdateCommand;
        private GetCommand<object> _menuServiceCommand;
        private GetCommand<object> _openAboutDialogCommand;
        private GetCommand<object> _menuPartialSafetyFactorsCommand;
        private GetCommand<object> _openLanguageDialogCommand;
        private GetCommand<object> _projectInformationCommand;
        private GetCommand<object> _menuContactCommand;

        public IMenuView CurrentView { get; set; }

        /// <summary>
        /// The main window must already exist, because its Closing event is subscribed here.
        /// Closing the window, including through Exit, then goes through the save prompt.
        /// </summary>
        public MenuViewModel(IMenuView view, IResultsService _resultsService, object _soilsViewModel)
        {
            CurrentView = view;
            
            CurrentView.CurrentViewModel = this;
            _geoSoilDataService = _resultsService;
            Application.Current.MainWindow.Closing += new CancelEventHandler(window_Closing);
        }

        void window_Closing(object sender, CancelEventArgs e)
        {
            // True means the user pressed Cancel or dismissed the Save As dialog, so the window
            // stays open.
            bool cancel = AsSaveAsNeeded();
            if (cancel)
                e.Cancel = true;
        }

        #region Commands

        /// <summary>
        /// Lazily created command. A GetCommand built with two delegates gets a can-execute check
        /// followed by the action.
        /// </summary>
        public ICommand OpenNewFileCommand
        {
            get { return _openNewFileCommand ?? (_openNewFileCommand = new GetCommand<object>(OpenNewFile)); }
        }

        public ICommand OpenLanguageDialogCommand
        {
            get { return _openLanguageDialogCommand ?? (_openLanguageDialogCommand = new GetCommand<Object>(OpenLanguageDialog)); }        
        }

        private void OpenLanguageDialog(object obj)
        {
            var LanguageDialog = new LanguageDialogView(null);

            LanguageDialog.Owner = Application.Current.MainWindow;
            LanguageDialog.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            // The culture name is read before and after the modal dialog, so a changed working
            // language can be detected once the dialog closes.
            var oldCulture = new CultureInfo(LanguageDialog.UICultureName);
            LanguageDialog.ShowDialog();
            var newCulture = new CultureInfo(LanguageDialog.UICultureName);

            if (oldCulture.Name != newCulture.Name)
            {
                // The notice is looked up in the newly chosen culture, so it is shown in the
                // language the user just picked.
                MessageBox.Show(Strings.ResourceManager.GetString("LanguageDialog_MessageBox_Caption", newCulture), Strings.ResourceManager.GetString("LanguageDialog_MessageBox_Title", newCulture), MessageBoxButton.OK, MessageBoxImage.Exclamation);
                LanguageWorking(LanguageDialog.UICultureName);
            }
            // Always called, because LanguageNote itself ignores a report language that has not
            // changed.
            LanguageNote(LanguageDialog.ReportCultureName);
        }

        public ICommand OpenFileCommand
        {
            get { return _openFileCommand ?? (_openFileCommand = new GetCommand<object>(OpenFile)); }
        }

        public ICommand SaveFileCommand
        {
            get
            {
                // Enabled only when CanSaveFile finds soil data and a known file name. A new
                // project or one loaded from the platform therefore cannot use plain Save.
                return _saveFileCommand ??
                        (_saveFileCommand = new GetCommand<object>(CanSaveFile, SaveFile));
            }
        }

        public ICommand OpenFromPlatformCommand
        {
            get
            {
                return _openFromPlatformCommand ??
                   (_openFromPlatformCommand = new GetCommand<object>(CanOpenFromPlatform, OpenFromPlatform));
            }
        }

        public ICommand SaveToPlatformCommand
        {
            get
            {
                return _saveToPlatformCommand ??
                      (_saveToPlatformCommand = new GetCommand<object>(CanSaveToPlatform, SaveToPlatform));
            }
        }
                       
        public ICommand BrowsePlatformCommand
        {
            get { return _browsePlatformCommand ?? (_browsePlatformCommand = new GetCommand<object>(BrowsePlatform)); }
        }

        public ICommand SaveAsFileCommand
        {
            get
            {
                return _saveAsFileCommand ??
                       (_saveAsFileCommand = new GetCommand<object>(CanSaveAsFile, SaveAsFile));
            }
        }

        public ICommand ShowHelpCommand
        {
            get { return _showHelpCommand ?? (_showHelpCommand = new GetCommand<object>(ShowHelp)); }
        }

        public ICommand ExitCommand
        {
            get { return _exitCommand ?? (_exitCommand = new GetCommand<object>(Exit)); }
        }

        public ICommand LanguageNoteCommand
        {
            get { return _languageNoteCommand ?? (_languageNoteCommand = new GetCommand<object>(LanguageNote)); }
        }

        public ICommand LanguageWorkingCommand
        {
            get { return _languageWorkingCommand ?? (_languageWorkingCommand = new GetCommand<object>(LanguageWorking)); }
        }

        public ICommand MenuLicenseCommand
        {
            get
            {
                return _menuLicenseCommand ?? 
                    (_menuLicenseCommand = new GetCommand<object>(CanOpenLicense, OpenLicense));
            }
        }

        public ICommand MenuUpdateCommand
        {
            get
            {
                return _menuUpdateCommand ?? 
                    (_menuUpdateCommand = new GetCommand<object>(CanOpenUpdate, OpenUpdate));
            }
        }

        public ICommand MenuServiceCommand
        {
            get
            {
                return _menuServiceCommand ?? 
                    (_menuServiceCommand = new GetCommand<object>(CanOpenReset, OpenReset));
            }
        }

        public ICommand OpenAboutDialogCommand
        {
            get { return _openAboutDialogCommand ?? (_openAboutDialogCommand = new GetCommand<object>(OpenAboutDialog)); }
        }

        public ICommand OpenFactorsCommand
        {
            get { return _menuPartialSafetyFactorsCommand ?? (_menuPartialSafetyFactorsCommand = new GetCommand<object>(OpenFactors)); }
        }

        public ICommand ProjectInformationCommand
        {
            get { return _projectInformationCommand ?? (_projectInformationCommand = new GetCommand<object>(OpenProjectInformation)); }
        }

        public ICommand MenuContactCommand
        {
            get { return _menuContactCommand ?? (_menuContactCommand = new GetCommand<object>(OpenContact)); }
        }

        #endregion Commands

        #region Execute

        #region File Commands

        protected void OpenNewFile(object obj)
        {
            GeoSoilDataModel geoData;

            // Returns without changes if the user cancels the save prompt or dismisses Save As.
            if (AsSaveAsNeeded()) return;

            // Keeps only the last soil test entry. It is taken out, the collection is emptied and
            // the entry is added back as the only item.
            geoData = _geoSoilDataService.GetGeoDataService.DataTestCollection.LastOrDefault();
            // Removing one by one raises Remove with the old items, so their change handlers are detached.
            while (_geoSoilDataService.GetGeoDataService.DataTestCollection.Count > 0)
                _geoSoilDataService.GetGeoDataService.DataTestCollection.RemoveAt(_geoSoilDataService.GetGeoDataService.DataTestCollection.Count - 1);
            _geoSoilDataService.GetGeoDataService.DataTestCollection.Add(geoData);

            // The new model gets the first catalogue profile as its wall section before it is
            // handed to the engine.
            SetModel(SetDefaultXMLData(new SheetPileWallModel()));
            // A new project has no file yet, so Save asks for one.
            ProjectProperties.GetThis.FileNameWithPath = string.Empty;

            ControlUpdate.OnControlUpdate();

            UpdateWindowTitle();
        }

        protected void OpenFile(object obj)
        {
            OpenFileDialog openFileDialog;
            FilePattern _filePattern;
            string message;

            // The save prompt comes before the file dialog, so the current project is kept if the
            // user cancels either one.
            if (AsSaveAsNeeded()) return;

            openFileDialog = new OpenFileDialog() { Filter = ResultsModuleStrings.FileFilter, Title = Strings.MenuTitle };

            if (openFileDialog.ShowDialog() != true) return;

            // FilePattern.Open returns null with a message when the content is not usable. Any
            // exception while reading is turned into the generic read-error message, so both cases
            // end in the same information box.
            try
            {
                using (Stream stream = File.OpenRead(openFileDialog.FileName))
                    _filePattern = FilePattern.Open(stream, GeoSettings.GetThis.DatabaseLanguage, out message);
            }
            catch (Exception)
            {
                _filePattern = null;
                message = Strings.MessageBox_FileReadError;
            }

            if (_filePattern == null)
            {
                MessageBox.Show(message, Strings.MessageBox_Information, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // The file name is recorded only after a successful read, so a failed open leaves the
            // current project and its name untouched.
            ProjectProperties.GetThis.FileNameWithPath = openFileDialog.FileName;
            OpenFilePattern(_filePattern);
        }

        protected void OpenFromPlatform(object obj)
        {
            PlatformElement pe;
            FilePattern _filePattern;
            string message;

            if (AsSaveAsNeeded()) return;

            // Loads the element for the configured calculation unit. A null result means nothing
            // was loaded and the current project stays.
            pe = PlatformEntry.LoadFromPlatform(Settings.Default.CalculationUnitId);

            if (pe == null) return;

            // Rewinds the content stream so deserialization starts from its beginning.
            pe.ContentStream.Position = 0;
            _filePattern = FilePattern.Open(pe.ContentStream, GeoSettings.GetThis.DatabaseLanguage, out message);

            if (_filePattern == null)
            {
                MessageBox.Show(message, Strings.MessageBox_Information, MessageBoxButton.OK, MessageBoxImage.Asterisk);
                return;
            }

            // Reads back the "TestProgram" metadata that SaveToPlatform writes. Project and
            // element names are restored only when that program is present.
            Platform.Program program = pe.Metadata == null ? null : pe.Metadata.GetProgram("TestProgram").FirstOrDefault();
            if (program != null)
            {
                ProjectProperties.GetThis.ProjectName = GetParameter("ProjectName", program, Platform.Parameter.ParameterType.String);
                ProjectProperties.GetThis.ElementName = GetParameter("ElementName", program, Platform.Parameter.ParameterType.String);
            }

            // A platform project has no local file, so plain Save stays disabled until Save As is
            // used.
            ProjectProperties.GetThis.FileNameWithPath = string.Empty;
            OpenFilePattern(_filePattern);
        }

        private void OpenFilePattern(FilePattern filePattern)
        {
            // Copies the loaded soil data into the live service instead of replacing it, so
            // anything holding the live service keeps a valid reference. Results are then
            // recalculated from the copied data.
            _geoSoilDataService.GetGeoDataService.CopySelected((GeoDataService)filePattern.Service.GetGeoDataService);
            _geoSoilDataService.CalculateResults();

            SetModel(filePattern.SheetPileModel);

            ControlUpdate.OnControlUpdate();

            UpdateWindowTitle();
        }

        /// <summary>
        /// Puts the model where every part reads it and hands it to the engine; the standard partial
        /// factors are set unless the project keeps user-defined ones, as the factors window does.
        /// </summary>
        private void SetModel(SheetPileWallModel model)
        {
            // The engine must already be stored under "ENGINE" in the application properties.
            Engine engine = (Engine)((System.Collections.IDictionary)Application.Current.Properties)["ENGINE"];

            ((System.Collections.IDictionary)Application.Current.Properties)["SheetPileWallModel"] = model;
            engine.Initialize(model);
            if (!model.CalculationCriteria.IsUserDefined)
                engine.SetCalculationParameters();
        }

        /// <summary>
        /// Fills the given model in place with the first manufacturer, its first type, first
        /// profile, first steel grade and first section class, and returns the same instance.
        /// First() throws if any of these lists is empty.
        /// </summary>
        public SheetPileWallModel SetDefaultXMLData(SheetPileWallModel model)
        {            
            var manufacturerRepository = new ManufacturerRepository();
            var Manufacturers = manufacturerRepository.Manufacturers;
            var ManufacturersUserDefined = manufacturerRepository.ManufacturersUserDefined;
            var defaultManufacturer = Manufacturers.First();
            model.WallGeometry.ManufacturerName = defaultManufacturer.Name;
            model.WallGeometry.ManufacturerType = defaultManufacturer.Types.First().Name;
            model.WallGeometry.ManufacturerProfile = defaultManufacturer.Types.First().Profiles.First().Name;
            model.WallGeometry.Wel = defaultManufacturer.Types.First().Profiles.First().Wel;
            model.WallGeometry.Wpl = defaultManufacturer.Types.First().Profiles.First().Wpl;
            model.WallGeometry.fy = defaultManufacturer.Types.First().Profiles.First().Steels.First().Fy;
            model.WallGeometry.WallProfileClass =
                defaultManufacturer.Types.First().Profiles.First().Steels.First().SectionClass.First();

            return model;
        }

        protected bool CanOpenLicense(object obj)
        {
            return true;
        }

        protected void OpenLicense(object obj)
        {
            WelvidexProtection.Show();
            if (!WelvidexProtection.ValidateFeature(Assembly.GetEntryAssembly().GetName().Version.ToString().Substring(0, 4), WelvidexProtection.FeatureName, false, System.Threading.Thread.CurrentThread.CurrentCulture.TwoLetterISOLanguageName))
                Application.Current.Shutdown();
        }

        protected bool CanOpenUpdate(object obj)
        {
            return true;
        }

        protected void OpenUpdate(object obj)
        {
            // The application icon is loaded from a resource URI taken from the string resources
            // and passed to the shared update window. OpenContact does the same for the contact
            // window.
            StreamResourceInfo iconResource = Application.GetResourceStream(new Uri(Strings.App_Icon, UriKind.RelativeOrAbsolute));
            System.Drawing.Icon appIcon = new System.Drawing.Icon(iconResource.Stream);
            UpdatesHelper.ShowUpdatesControl(null, CommonComponentsScs.Configuration.Settings.Instance(), appIcon);
        }

        protected void OpenContact(object obj)
        {
            StreamResourceInfo iconResource = Application.GetResourceStream(new Uri(Strings.App_Icon, UriKind.RelativeOrAbsolute));
            System.Drawing.Icon appIcon = new System.Drawing.Icon(iconResource.Stream);
            ContactHelper.ShowContactControl(null, CommonComponentsScs.Configuration.Settings.Instance(), appIcon);
        }

        protected bool CanOpenReset(object obj)
        {
            return true;
        }

        protected void OpenReset(object obj)
        {
        }

        protected bool CanSaveAsFile(object obj)
        {
            return true;
        }

        protected bool CanSaveFile(object obj)
        {
            // Non-short-circuit & evaluates all three operands. The result is true only with soil
            // present and a non-empty file name.
            return _geoSoilDataService.IsAnySoil & ProjectProperties.GetThis.FileNameWithPath != null & ProjectProperties.GetThis.FileNameWithPath != String.Empty;
        }    

        protected bool CanSaveToPlatform(object obj)
        {
            return true;
        }

        protected bool CanOpenFromPlatform(object obj)
        {
            return true;
        }

        protected void SaveToPlatform(object obj)
        {
            // Results are recalculated and the controls refreshed first, so the stored content
            // matches the current inputs.
            _geoSoilDataService.CalculateResults();
            ControlUpdate.OnControlUpdate();

            PlatformElement pe = new PlatformElement();
            pe.CalculationUnitId = Settings.Default.CalculationUnitId;

            // The database language is stored with the data, just as a file save does, because
            // opening passes GeoSettings' DatabaseLanguage to FilePattern.Open.
            _geoSoilDataService.GetGeoDataService.DatabaseLanguage = GeoSettings.GetThis.DatabaseLanguage;

            FilePattern _filePattern = new FilePattern();
            _filePattern.Service = _geoSoilDataService;
            _filePattern.SheetPileModel = ((System.Collections.IDictionary)Application.Current.Properties)["SheetPileWallModel"] as SheetPileWallModel;

            BinaryFormatter binForm = new BinaryFormatter();
            // The project goes into the element's content stream in the same binary format as a
            // local file, so OpenFromPlatform can read it with FilePattern.Open.
            binForm.Serialize(pe.ContentStream, _filePattern);

            Platform.Program program = new Platform.Program("TestProgram", "TestVersion");

            SheetPileWallModel model = _filePattern.SheetPileModel;

            // There are 23 metadata parameters in four groups: Project (2), Soil (6), Geometry (8)
            // and Criteria (7). The soil group describes only the first right-hand layer, with
            // LayerCount fixed at 1. Without right-hand soils it stores "-" and 0. The 0d literal
            // makes each conditional a double, so the double overload of CreateParameter is
            // chosen.
            Platform.Parameter prmProjectName = CreateParameter(ProjectProperties.GetThis.ProjectName, "ProjectName", "Project");
            Platform.Parameter prmElementName = CreateParameter(ProjectProperties.GetThis.ElementName, "ElementName", "Project");
            Platform.Parameter prmLayerCount = CreateParameter(1, "LayerCount", "Soil");
            Platform.Parameter prmLayerName = CreateParameter(model.SoilsRight.Count > 0 ? model.SoilsRight[0].LayerName : "-", "LayerName", "Soil");
            Platform.Parameter prmGammaD = CreateParameter(model.SoilsRight.Count > 0 ? model.SoilsRight[0].GammaD : 0d, "GammaD", "Soil");
            Platform.Parameter prmGammaS = CreateParameter(model.SoilsRight.Count > 0 ? model.SoilsRight[0].GammaS : 0d, "GammaS", "Soil");
            Platform.Parameter prmFi = CreateParameter(model.SoilsRight.Count > 0 ? model.SoilsRight[0].Fi : 0d, "Fi", "Soil");
            Platform.Parameter prmC = CreateParameter(model.SoilsRight.Count > 0 ? model.SoilsRight[0].C : 0d, "C", "Soil");
            Platform.Parameter prmIncludeRightWater = CreateParameter(model.WallGeometry.includeRightWater, "IncludeRightWater", "Geometry");
            Platform.Parameter prmZwP = CreateParameter(model.WallGeometry.zwP, "zwP", "Geometry");
            Platform.Parameter prmIncludeLeftWater = CreateParameter(model.WallGeometry.includeLeftWater, "IncludeLeftWater", "Geometry");
            Platform.Parameter prmZwL = CreateParameter(model.WallGeometry.zwL, "zwL", "Geometry");
            Platform.Parameter prmZA = CreateParameter(model.WallGeometry.zA, "zA", "Geometry");
            Platform.Parameter prmZD = CreateParameter(model.WallGeometry.zD, "zD", "Geometry");
            Platform.Parameter prmPk = CreateParameter(model.WallGeometry.pk, "pk", "Geometry");
            Platform.Parameter prmQk = CreateParameter(model.WallGeometry.qk, "qk", "Geometry");
            Platform.Parameter prmGammaGamma = CreateParameter(model.CalculationCriteria.gammaGamma, "gammaGamma", "Criteria");
            Platform.Parameter prmGammaPhiPrim = CreateParameter(model.CalculationCriteria.gammaPhiPrim, "gammaPhiPrim", "Criteria");
            Platform.Parameter prmGammaCPrim = CreateParameter(model.CalculationCriteria.gammaCPrim, "gammaCPrim", "Criteria");
            Platform.Parameter prmGammaGp = CreateParameter(model.CalculationCriteria.gammaGp, "gammaGp", "Criteria");
            Platform.Parameter prmGammaQp = CreateParameter(model.CalculationCriteria.gammaQp, "gammaQp", "Criteria");
            Platform.Parameter prmGammaRe = CreateParameter(model.CalculationCriteria.gammaRe, "gammaRe", "Criteria");
            Platform.Parameter prmGammaW = CreateParameter(model.CalculationCriteria.gammaW, "gammaW", "Criteria");

            program.Add(prmProjectName);
            program.Add(prmElementName);
            program.Add(prmLayerCount);
            program.Add(prmLayerName);
            program.Add(prmGammaD);
            program.Add(prmGammaS);
            program.Add(prmFi);
            program.Add(prmC);
            program.Add(prmIncludeRightWater);
            program.Add(prmZwP);
            program.Add(prmIncludeLeftWater);
            program.Add(prmZwL);
            program.Add(prmZA);
            program.Add(prmZD);
            program.Add(prmPk);
            program.Add(prmQk);
            program.Add(prmGammaGamma);
            program.Add(prmGammaPhiPrim);
            program.Add(prmGammaCPrim);
            program.Add(prmGammaGp);
            program.Add(prmGammaQp);
            program.Add(prmGammaRe);
            program.Add(prmGammaW);

            Platform.Metadata metadata = new Platform.Metadata();
            metadata.Add(program);
            pe.InitMetadata(metadata);

            // Rewinds the stream after serialization, which left it at the end, so the platform
            // reads the content from its start.
            pe.ContentStream.Position = 0;

            PlatformEntry.SaveToPlatform(pe);
        }

        protected void BrowsePlatform(object obj)
        {
            PlatformEntry.BrowsePlatform();
        }

        private bool AsSaveAsNeeded()
        {
            // Returns true when the caller must stop. Cancel gives true. No gives false. Yes gives
            // false after a completed save, but gives true when the Save As dialog is dismissed,
            // because SaveAsFile leaves _savedAndCalculated set.
            bool cancel = default(bool);

            _savedAndCalculated = false;

            // CanSaveAsFile always returns true, so the question is asked every time this runs.
            if (CanSaveAsFile(new object()))
            {
                var result = MessageBox.Show(Strings.MessageBox_SaveFile, ResultsModuleStrings.FileSave, MessageBoxButton.YesNoCancel, MessageBoxImage.Question);

                if (result == MessageBoxResult.Yes)
                {
                    // Saves to the known file when possible, otherwise asks for a file name.
                    if (CanSaveFile(new object())) SaveFile(new object());
                    else SaveAsFile(new object());
                }
                else
                    if (result == MessageBoxResult.Cancel)
                        cancel = true;
            }

            if (cancel)
                return true;
            else
                return _savedAndCalculated;
        }

        protected void ShowHelp(object obj)
        {            
        }

        protected void SaveFile(object obj)
        {
            var objFileName = ProjectProperties.GetThis.FileNameWithPath;
            // With no stored file name there is nothing to overwrite, so nothing is written.
            if (string.Compare(objFileName, string.Empty) == 0)
                return;

            SaveToFile(objFileName);
        }

        protected void SaveAsFile(object obj)
        {
            SaveFileDialog saveFileDialog;
            string fName = null;
            bool? dialogResult;

            // Set before the dialog so that a dismissed dialog leaves it true. SaveToFile clears
            // it after a write.
            _savedAndCalculated = true;

            saveFileDialog = new SaveFileDialog() { Filter = ResultsModuleStrings.FileFilter, Title = ResultsModuleStrings.FileSave };
            
            dialogResult = saveFileDialog.ShowDialog();

            if (dialogResult != true) return;
                      
            fName = saveFileDialog.FileName; 

            SaveToFile(fName);
        }

        private void SaveToFile(string fileNameWithPath)
        {
            BinaryFormatter formatter;
            System.IO.Stream stream = null;

            // The file name and title change before writing, so later saves go to this path.
            ProjectProperties.GetThis.FileNameWithPath = fileNameWithPath;
            UpdateWindowTitle();

            _geoSoilDataService.GetGeoDataService.DatabaseLanguage = GeoSettings.GetThis.DatabaseLanguage;

            FilePattern _filePattern = new FilePattern();
            _filePattern.Service = _geoSoilDataService;
            _filePattern.SheetPileModel = ((System.Collections.IDictionary)Application.Current.Properties)["SheetPileWallModel"] as SheetPileWallModel;

            formatter = new BinaryFormatter();
            // FileMode.Create truncates an existing file, and FileShare.None locks it for the
            // duration of the write.
            stream = new FileStream(fileNameWithPath, FileMode.Create, FileAccess.Write, FileShare.None);
            try
            {
                formatter.Serialize(stream, _filePattern);
            }
            finally
            {
                // The stream is closed even when serialization throws. In that case the flag below
                // stays set.
                if (stream != null)
                    stream.Dispose();
            }
            _savedAndCalculated = false;
        }

        #endregion File Commands

        #region Help and Info

        private void OpenAboutDialog(object obj)
        {
            var version = Assembly.GetEntryAssembly().GetName().Version.ToString();

            // Reads the entry assembly's title attribute. Its last four characters follow the
            // application name, so a title "Sheet X100" shows "X100".
            var productName = (Assembly.GetEntryAssembly().GetCustomAttributes(typeof(AssemblyTitleAttribute), false)[0] as AssemblyTitleAttribute).Title.Trim();

            BIMCommonUtils.About.AboutDialog aboutDialog = new BIMCommonUtils.About.AboutDialog(Strings.ApplicationNameStandAlone + " " + productName.Substring(productName.Length - 4),
                version.Substring(0, 6)
               );

            aboutDialog.Owner = Application.Current.MainWindow;

            aboutDialog.ShowDialog();
        }

        private void OpenProjectInformation(object obj)
        {
            Dialogs.View.ProjectInformationDialogView projectInformationView = new Dialogs.View.ProjectInformationDialogView();

            projectInformationView.Owner = Application.Current.MainWindow;
            projectInformationView.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            projectInformationView.ShowDialog();
        }

        private void OpenFactors(object obj)
        {
            PartialSafetyFactorsModule.View.PartialSafetyFactorsView _partialSafetyView = new PartialSafetyFactorsModule.View.PartialSafetyFactorsView();

            _partialSafetyView.Owner = Application.Current.MainWindow;
            _partialSafetyView.WindowStartupLocation = System.Windows.WindowStartupLocation.CenterOwner;

            _partialSafetyView.ShowDialog();
        }

        protected void Exit(object obj)
        {
            ((Window)Application.Current.MainWindow).Close();
        }

        protected void LanguageNote(object obj)
        {
            // The command parameter must be a string culture name. The stored language and the
            // view change only when it differs from the current value.
            string language = (string)obj;

            if (ProjectProperties.GetThis.PrintoutLanguage != language)
            {
                ProjectProperties.GetThis.PrintoutLanguage = language;

                CurrentView.CheckNoteLanguage(language);
            }
        }

        protected void LanguageWorking(object obj)
        {
            // Same pattern as LanguageNote, for the working language: nothing is stored or shown
            // again if the value is unchanged.
            string language = (string)obj;

            if (ProjectProperties.GetThis.WorkingLanguage != language)
            {
                ProjectProperties.GetThis.WorkingLanguage = language;

                CurrentView.CheckWorkingLanguage(language);
            }
        }
        #endregion Help and Info

        #endregion Execute

        private void UpdateWindowTitle()
        {
            Window mainWindow = Application.Current.MainWindow;
            // Builds "application - project - file name", adding the trial marker when the project
            // is a trial. An empty file name leaves the title ending in " - ".
            mainWindow.Title = CommonStrings.ApplicationNameStandAlone + " - " + CommonStrings.Project + " - " +
                System.IO.Path.GetFileName(ProjectProperties.GetThis.FileNameWithPath) +
                (ProjectProperties.GetThis.IsTrial ? "  " + CommonStrings.Trial : string.Empty);
        }

        /// <summary>
        /// Overloads for double, string, int and bool each convert the value with Parameter's
        /// explicit conversion, then set the name and group. The overload is chosen by the
        /// compile-time type of the value.
        /// </summary>
        private static Platform.Parameter CreateParameter(double value, string name, string group)
        {
            Platform.Parameter parameter = (Platform.Parameter)value;
            parameter.Name = name;
            parameter.Group = group;
            return parameter;
        }

        private static Platform.Parameter CreateParameter(string value, string name, string group)
        {
            Platform.Parameter parameter = (Platform.Parameter)value;
            parameter.Name = name;
            parameter.Group = group;
            return parameter;
        }

        private static Platform.Parameter CreateParameter(int value, string name, string group)
        {
            Platform.Parameter parameter = (Platform.Parameter)value;
            parameter.Name = name;
            parameter.Group = group;
            return parameter;
        }

        private static Platform.Parameter CreateParameter(bool value, string name, string group)
        {
            Platform.Parameter parameter = (Platform.Parameter)value;
            parameter.Name = name;
            parameter.Group = group;
            return parameter;
        }

        /// <summary>
        /// Looks the name up in the program's Parameters dictionary and returns null when it is
        /// missing.
        /// </summary>
        private static Platform.Parameter GetParameter(string name, Platform.Program program)
        {
            Platform.Parameter parameter = null;
            program.Parameters.TryGetValue(name, out parameter);
            return parameter;
        }

        /// <summary>
        /// Returns null for a null or missing name. The stored value is unboxed to the requested
        /// type. A mismatch, such as a boxed int 3 requested as Double, throws
        /// InvalidCastException, which is caught, so null is returned. Unlisted types are read as
        /// strings.
        /// </summary>
        private static Platform.Parameter GetParameter(string name, Platform.Program program, Platform.Parameter.ParameterType type)
        {
            Platform.Parameter parameter = null;
            object value;

            if (name == null)
                return null;

            if (!program.TryGetValue(name, out value))
                return parameter;

            try
            {
                switch (type)
                {
                    case Platform.Parameter.ParameterType.Integer:
                        parameter = (Platform.Parameter)(int)value;
                        break;
                    case Platform.Parameter.ParameterType.Double:
                        parameter = (Platform.Parameter)(double)value;
                        break;
                    case Platform.Parameter.ParameterType.Boolean:
                        parameter = (Platform.Parameter)(bool)value;
                        break;
                    case Platform.Parameter.ParameterType.String:
                        parameter = (Platform.Parameter)(string)value;
                        break;
                    default:
                        parameter = (Platform.Parameter)(string)value;
                        break;
                }
            }
            catch
            {
            }

            return parameter;
        }
    }
}
