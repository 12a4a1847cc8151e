/*
 * Registers the report service, view and view model in the Unity container and attaches the report
 * view to the "ReportView" region. ReportService produces the report in two ways. PrepareReports
 * recalculates results, creates a ReportParser on the language-specific RTF template, fills its
 * markers and tables from the sheet-pile wall model, and publishes the resulting FlowDocument
 * through ReportDocument. Save reads the same embedded template as text, replaces each %MRK…%
 * token with an RTF-encoded value from the marker dictionary, and writes the result to a file
 * chosen by the user. The parser field and the marker dictionary are shared between the two paths.
 */
using System;
using System.Collections.Generic;
using System.Windows.Documents;
using System.Linq;
using System.Reflection;
using System.IO;


using System.ComponentModel;
using System.Windows.Input;

using BIMCommonUtils;
using BIMCommonUtils.ReportProcesor;
using BIMCommonUtils.ReportProcesor.Interfaces;
using BIMCommonUtils.ReportProcesor.Resources;

using Unity;
using Unity.Lifetime;
using Microsoft.Practices.Composite.Regions;
using Microsoft.Practices.Composite.Modularity;

using ReportModule.ViewModel;
using ReportModule.View;
using ReportModule;


using SheetPileWallClassModel;
using ResultsModule;
using SheetPileWallModule;

using GeoCommonUtils;
using GeoSoilProfile;

using System.Windows;
using BIMCommonUtils.Converters.Units;
using System.Windows.Documents;

using Microsoft.Win32;

namespace ReportModule
{
    public class ReportModule : IModule
    {

        private readonly IUnityContainer container;
        private readonly IRegionManager regionManager;

        /// <summary>
        /// Both dependencies come from the composite framework when the module is created.
        /// </summary>
        public ReportModule(IRegionManager regionManager, IUnityContainer container)
        {
            this.regionManager = regionManager;
            this.container = container;
        }

        public void Initialize()
        {
           
            // The container-controlled lifetime makes every resolve of IReportService return one
            // shared ReportService instance.
            this.container.RegisterType<IReportService, ReportService>(new ContainerControlledLifetimeManager());
            this.container.RegisterType<IReportView, ReportView>();
            this.container.RegisterType<IReportViewModel, ReportViewModel>();

            // The lambda resolves a view model each time the region asks for its view and returns
            // that model's CurrentView.
            this.regionManager.RegisterViewWithRegion("ReportView",
                () => this.container.Resolve<IReportViewModel>().CurrentView);

        }
    }
}

namespace ReportModule
{
    /// <summary>
    /// Builds the report document and saves RTF output; property changes are announced through
    /// INotifyPropertyChanged.
    /// </summary>
    public class ReportService : IReportService, INotifyPropertyChanged
    {
        /// <summary>
        /// Stays null until InitialReport runs; Save checks it to decide whether a report must be
        /// prepared first.
        /// </summary>
        private ReportParser parser = null;
       
        private SheetPileWallModel sheetPileWallModel;
        private ISheetPileWallService sheetPileWallService;
        private IResultsService resultsService;
        /// <summary>
        /// This counter is static, so the shared cell style below is changed only once per process,
        /// whatever the number of service instances.
        /// </summary>
        private static int isSetterUsed = 0;
        /// <summary>
        /// Keys are the full marker tokens, percent signs included; values are overwritten on each
        /// fill and kept for Save to reuse.
        /// </summary>
        Dictionary<string, string> _markers = new Dictionary<string, string>();
        #region PropertyChanged

        public event PropertyChangedEventHandler PropertyChanged;
        #endregion

        #region PropertyChanged

        private void OnPropertyChanged(string propertyName)
        {
            if (PropertyChanged != null)
            {
                PropertyChanged(this, new PropertyChangedEventArgs(propertyName));
            }
        }


        #endregion 

        IGeoDataService geoDataService = null;

        [NonSerialized]
        FlowDocument reportDocument = null;
        #region ctor

        public ReportService(IResultsService _resultsService, IGeoDataService geoDataService, ISheetPileWallService _sheetPileWallService)
        {
            this.resultsService = _resultsService;
            this.geoDataService = geoDataService;
            this.sheetPileWallService = _sheetPileWallService;
        }
        #endregion

        #region methods

        public void PrepareReports(bool isForSave)
        {
            // Results are recalculated on every call, before the soil count is checked.
            this.resultsService.CalculateResults();
            // The report is built only when there are more than one soil entry; otherwise
            // ReportDocument keeps its previous value.
            if (geoDataService.GetCollection().Count > 1)
            {
                // The wait cursor is cleared in InitialReport once the template has been
                // processed.
                Mouse.OverrideCursor = Cursors.Wait;
                this.ReportDocument = this.InitialReport(isForSave);
            }
        }

        private FlowDocument InitialReport(bool isForSave)
        {
            // Sets the third setter of the shared ReportStyles.CellStyle to zero thickness; this
            // affects every later user of that style.
            if (isSetterUsed == 0)
            {
                Style cellStyle = ReportStyles.CellStyle;
                (cellStyle.Setters[2] as Setter).Value = new Thickness(0);
                isSetterUsed++;
            }
            // A new parser is created on each call, on the template named for the current printout
            // language.
            this.parser = new ReportParser(this.noteFileName, Assembly.GetExecutingAssembly());
            if (isForSave == true)
            {
                parser.IsFontIndexForPrintChange = false;
            }
            else
            {
                parser.IsFontIndexForPrintChange = true;
            }

            // AnalizeReport runs before the markers and tables are filled, and ProcessTemplate
            // runs after; FillStaticReportMembers relies on this.parser already being set.
            parser.AnalizeReport();

            this.FillStaticReportMembers();
            FlowDocument document = parser.ProcessTemplate();
            Mouse.OverrideCursor = null;
            return document;
            
        }

        private void FillStaticReportMembers()
        {
            // This repeats the check from PrepareReports because Save calls this method directly.
            // With too few soil entries no marker or table is set.
            if (geoDataService.GetCollection().Count > 1)
            {
                RobotUnitSettings robotUnits = new RobotUnitSettings();
                // The model must be stored in application properties under this key; the "as" cast
                // yields null when it is absent.
                sheetPileWallModel = Application.Current.Properties["SheetPileWallModel"] as SheetPileWallModel;

                // An empty project name yields an empty marker; otherwise the marker holds a
                // newline, "{bu}", the label, another newline and the value.
                _markers["%MRK.ProjectName%"] = string.IsNullOrEmpty(sheetPileWallModel.Metadata.ProjectName) ? ""
                    : System.Environment.NewLine + @"{bu}" + Resource.RaportTexts.ProjectName + System.Environment.NewLine + sheetPileWallModel.Metadata.ProjectName;
                _markers["%MRK.ElementName%"] = string.IsNullOrEmpty(sheetPileWallModel.Metadata.ElementName) ? ""
                    : System.Environment.NewLine + @"{bu}" + Resource.RaportTexts.ElementName + System.Environment.NewLine + sheetPileWallModel.Metadata.ElementName;
                _markers["%MRK.Description%"] = string.IsNullOrEmpty(sheetPileWallModel.Metadata.Description) ? ""
                     : System.Environment.NewLine + @"{bu}" + Resource.RaportTexts.Description + System.Environment.NewLine + sheetPileWallModel.Metadata.Description;

                // "N2" gives two decimals with group separators in the current culture, for
                // example 1234.5 becomes "1,234.50" under en-US.
                string decimaNumber = "N2";
                _markers["%MRK.Nr1%"] = "1";
                _markers["%MRK.Nr2%"] = "2";
                _markers["%MRK.Nr3%"] = "3";
                _markers["%MRK.Nr22%"] = "2";
                _markers["%MRK.PROD%"] = sheetPileWallModel.WallGeometry.ManufacturerName;
                _markers["%MRK.TYP%"] = sheetPileWallModel.WallGeometry.ManufacturerProfile;
                _markers["%MRK.WEL%"] = UnitsHelper.GetDisplay(sheetPileWallModel.WallGeometry.Wel, robotUnits.VolumeUnit);
                _markers["%MRK.WPL%"] = UnitsHelper.GetDisplay(sheetPileWallModel.WallGeometry.Wpl, robotUnits.VolumeUnit);  
                _markers["%MRK.KLAPRZ%"] = sheetPileWallModel.WallGeometry.WallProfileClass.ToString();
                _markers["%MRK.FY%"] = UnitsHelper.GetDisplay((double)sheetPileWallModel.WallGeometry.fy, robotUnits.RobotStress);
                // Depths are shown as absolute values, so a zA of −3.5 prints as 3.5 in the
                // structure-dimension unit.
                _markers["%MRK.HA%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.WallGeometry.zA), robotUnits.RobotStructureDimension);
                _markers["%MRK.HD%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.WallGeometry.zD), robotUnits.RobotStructureDimension);
                _markers["%MRK.PK%"] = UnitsHelper.GetDisplay(sheetPileWallModel.WallGeometry.pk, robotUnits.RobotStress);
                _markers["%MRK.QK%"] = UnitsHelper.GetDisplay(sheetPileWallModel.WallGeometry.qk, robotUnits.RobotStress);
                // A water level that is not included is printed as "-".
                _markers["%MRK.ZWP%"] = sheetPileWallModel.WallGeometry.includeRightWater ? UnitsHelper.GetDisplay(sheetPileWallModel.WallGeometry.zwP, robotUnits.RobotStructureDimension) : "-";
                _markers["%MRK.ZWL%"] = sheetPileWallModel.WallGeometry.includeLeftWater ? UnitsHelper.GetDisplay(sheetPileWallModel.WallGeometry.zwL, robotUnits.RobotStructureDimension) : "-";
                _markers["%MRK.DESIGNAP%"] = sheetPileWallModel.AlgorithmSettings.Approach.ToString();
                _markers["%MRK.GAMMAGN%"] = sheetPileWallModel.CalculationCriteria.gammaGn.ToString(decimaNumber);
                _markers["%MRK.GAMMAQN%"] = sheetPileWallModel.CalculationCriteria.gammaQn.ToString(decimaNumber);
                _markers["%MRK.GAMMARE%"] = sheetPileWallModel.CalculationCriteria.gammaRe.ToString(decimaNumber);
                _markers["%MRK.GAMMAGM%"] = sheetPileWallModel.CalculationCriteria.gammaGamma.ToString(decimaNumber);
                _markers["%MRK.GAMMAPHI%"] = sheetPileWallModel.CalculationCriteria.gammaPhiPrim.ToString(decimaNumber);
                _markers["%MRK.GAMMAC%"] = sheetPileWallModel.CalculationCriteria.gammaCPrim.ToString(decimaNumber);
                _markers["%MRK.GAMMAM0%"] = sheetPileWallModel.WallGeometry.gammaM0.ToString(decimaNumber);
                _markers["%MRK.BETAB%"] = sheetPileWallModel.WallGeometry.BetaB.ToString(decimaNumber);
                _markers["%MRK.DELTAA%"] = sheetPileWallModel.WallGeometry.delataA.ToString(decimaNumber);
                _markers["%MRK.H0%"] = Math.Abs(sheetPileWallModel.WallGeometry.z0).ToString(decimaNumber);
                _markers["%MRK.T%"] = Math.Abs(sheetPileWallModel.Results.t).ToString(decimaNumber);
                _markers["%MRK.SFORCE%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.Results.Sd), robotUnits.Force);
                _markers["%MRK.MMAX%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.Results.PartialResults.Mmax), robotUnits.RobotMoment);
                _markers["%MRK.WMIN%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.Results.Wmin), robotUnits.VolumeUnit);
                _markers["%MRK.WMIN2%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.Results.Wmin), robotUnits.VolumeUnit);

                if (sheetPileWallModel.Results.Wmin != 0.0)
                {
                    // Class 3 profiles are compared against Wpl, and all others against Wel; for
                    // example, Wmin 500 and Wel 1000 give "0.50", and a zero Wx gives 0.
                    var Wx = sheetPileWallModel.WallGeometry.WallProfileClass == 3 ? sheetPileWallModel.WallGeometry.Wpl : sheetPileWallModel.WallGeometry.Wel;
                    var coeff = Wx == 0.0 ? 0.0 : sheetPileWallModel.Results.Wmin / Wx;
                    _markers["%MRK.COEFFPL%"] = coeff.ToString(decimaNumber);
                }
                else
                {
                    // When Wmin is zero the coefficient marker shows zero formatted as a volume
                    // instead of as a plain ratio.
                    _markers["%MRK.COEFFPL%"] = UnitsHelper.GetDisplay(0.0, robotUnits.VolumeUnit);
                }
                // The section-modulus labels and value follow the same class-3 choice as the
                // coefficient above.
                if (sheetPileWallModel.WallGeometry.WallProfileClass == 3)
                {
                    _markers["%MRK.Wx%"] = Resource.RaportTexts.pl;
                    _markers["%MRK.Wy%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.WallGeometry.Wpl), robotUnits.VolumeUnit);
                    _markers["%MRK.Wz%"] = Resource.RaportTexts.pl;

                }
                else
                {
                    _markers["%MRK.Wx%"] = Resource.RaportTexts.el;
                    _markers["%MRK.Wy%"] = UnitsHelper.GetDisplay(Math.Abs(sheetPileWallModel.WallGeometry.Wel), robotUnits.VolumeUnit);
                    _markers["%MRK.Wz%"] = Resource.RaportTexts.el;
                }
                if (sheetPileWallModel.Results.IsWallWellChosen)
                {
                    _markers["%MRK.CONCOMMENT%"] = Resource.RaportTexts.ConditionFullFilled;
                }
                else
                {
                    _markers["%MRK.CONCOMMENT%"] = Resource.RaportTexts.ConditionFullUnfilled;
                }

                // Tables are added to the parser here, between AnalizeReport and ProcessTemplate
                // in the preview path; the Save path calls this again on the existing parser.
                Report.PrepareTables.ReportTables(this.parser, this.resultsService.PileParameters, sheetPileWallModel.SoilsLeft,
                                                sheetPileWallModel.SoilsRight, sheetPileWallModel.Results.BaseSoils, sheetPileWallModel.CharacteristicPoints);

                // Each L and P key is a separate template token that receives the same unit name.
                string lUnit = UnitsHelper.GetDisplayNameUnit(robotUnits.RobotStructureDimension);
                string pUnit = UnitsHelper.GetDisplayNameUnit(robotUnits.RobotStress);

                _markers["%MRK.L1%"] = lUnit;
                _markers["%MRK.L2%"] = lUnit;
                _markers["%MRK.L3%"] = lUnit;
                _markers["%MRK.L4%"] = lUnit;
                _markers["%MRK.L5%"] = lUnit;
                _markers["%MRK.L6%"] = lUnit;
                _markers["%MRK.L7%"] = lUnit;


                _markers["%MRK.P1%"] = pUnit;
                _markers["%MRK.P2%"] = pUnit;
                _markers["%MRK.P3%"] = pUnit;
                _markers["%MRK.P4%"] = pUnit;
                _markers["%MRK.P5%"] = pUnit;
                _markers["%MRK.P6%"] = pUnit;

                // Marker values are copied into the parser, while _markers keeps them for the text
                // replacement in Save.
                if (parser != null)
                {
                    foreach (var key in _markers.Keys)
                    {
                        parser[key] = _markers[key];
                    }
                }
            }
        }

        public void Save()
        {
            // The tables and markers are filled through a prepared report, so one is prepared
            // first; when none can be built (too few soils or no results) nothing is saved.
            if (this.parser == null)
            {
                // PrepareReports sets the parser only when there is more than one soil entry, so
                // the second check can still find it null.
                this.PrepareReports(true);
            }
            if (this.parser == null)
            {
                return;
            }
            try
            {
                var saveFileDialog = new SaveFileDialog();
                saveFileDialog.Filter = Resource.RaportTexts.FilterFilesRTF;
                saveFileDialog.Title = Resource.RaportTexts.TitleFilesRTF;
                // ShowDialog returns a nullable bool, and only an explicit true continues.
                var result = saveFileDialog.ShowDialog();
                if (result == true)
                {
                    var fileName = saveFileDialog.FileName;
                    if (!string.IsNullOrEmpty(fileName))
                    {
                        var executingAssimbly = System.Reflection.Assembly.GetExecutingAssembly();
                        string fileNameWithFullPath = null;
                        var allNamesFiles = executingAssimbly.GetManifestResourceNames();
                        // The first embedded resource whose name contains the template file name
                        // is used; if none matches, nothing is written and no message appears.
                        if ((fileNameWithFullPath = allNamesFiles.FirstOrDefault(n => n.Contains(noteFileName))) != null)
                        {
                            using (Stream executableFileStream = executingAssimbly.GetManifestResourceStream(fileNameWithFullPath))
                            using (StreamReader sr = new StreamReader(executableFileStream, true))
                            {
                                // A WinForms RichTextBox is used only to turn each plain marker
                                // value into RTF text.
                                System.Windows.Forms.RichTextBox rtb = new System.Windows.Forms.RichTextBox();
                                // Refreshes _markers from the current model before the template
                                // text is scanned.
                                FillStaticReportMembers();
                                string outputFileText = sr.ReadToEnd();
                                sr.Close();
                                int i = 0;
                                int k = -1;
                                List<string> markers = new List<string>();
                                // Scans for tokens: find "%MRK" after the last closing percent
                                // sign, then the next "%"; in "a %MRK.T% b" this gives i=2, k=8
                                // and the token "%MRK.T%". A token with no closing "%" ends the
                                // scan.
                                while (true)
                                {
                                    i = outputFileText.IndexOf("%MRK", k + 1);
                                    if (i < 0)
                                    {
                                        break;
                                    }

                                    k = outputFileText.IndexOf("%", i + 1);
                                    if (k < 0)
                                    {
                                        break;
                                    }

                                    markers.Add(outputFileText.Substring(i, k - i + 1));
                                }

                                // Tokens not found in the dictionary stay in the text unchanged,
                                // and tokens with empty values are removed.
                                foreach (var m in markers)
                                {
                                    if (_markers.ContainsKey(m))
                                    {
                                        var markerValue = _markers[m];
                                        if (string.IsNullOrEmpty(markerValue))
                                        {
                                            outputFileText = outputFileText.Replace(m, string.Empty);
                                        }
                                        else
                                        {
                                            // SelectedRtf yields a complete RTF fragment for the
                                            // value, and Replace puts it in place of every
                                            // occurrence of the token.
                                            rtb.Text = markerValue;
                                            rtb.SelectAll();
                                            string ts = rtb.SelectedRtf;
                                            outputFileText = outputFileText.Replace(m, ts);
                                        }
                                    }
                                }
                                // FileMode.Create overwrites an existing file, and StreamWriter
                                // writes in UTF-8 by default.
                                using (StreamWriter outfile = new StreamWriter(new FileStream(fileName, FileMode.Create)))
                                {
                                    outfile.Write(outputFileText);
                                    outfile.Flush();
                                    outfile.Close();
                                }

                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Any failure in the dialog, reading or writing steps ends up here and is only
                // shown as a message box.
                MessageBox.Show(ex.Message);
            }
        }

        /// <summary>
        /// Maps the printout language to a template name; any value other than the three listed
        /// languages falls back to "Raport.rtf".
        /// </summary>
        private string noteFileName
        {
            get
            {
                switch (GeoCommonUtils.ProjectProperties.GetThis.PrintoutLanguage)
                {
                    case "en-US":
                        return "Raport_en-US.rtf";
                    case "pl-PL":
                        return "Raport_pl-PL.rtf";
                    case "fr-FR":
                        return "Raport_fr-FR.rtf";
                    default:
                        return "Raport.rtf";
                }
            }
        }
        #endregion


        #region properties public

        public IGeoDataService GeoDataService
        {
            get { return geoDataService; }
        }


        /// <summary>
        /// The setter raises PropertyChanged on every assignment, even when the value is unchanged,
        /// so bound views refresh after each preparation.
        /// </summary>
        public FlowDocument ReportDocument
        {
            get { return this.reportDocument; }
            set
            {
                this.reportDocument = value;
                this.OnPropertyChanged("ReportDocument");

            }
        }

        public ISheetPileWallService SheetPileWallService
        {
            get { return sheetPileWallService; }
            set { sheetPileWallService = value; }
        }

        public IResultsService ResultsService
        {
            get { return resultsService; }
            set { resultsService = value; }
        }
        #endregion
    } // class end
} //namespace end
