/*
 * Code-behind for a WPF user control holding section and pile parameters. It builds a
 * ParametersViewModel from the results and unit services, makes it the data context, and gives
 * each XAML validation rule a unit name and min/max bounds from ValuesRanges.
 */
using GeoCommonUtils;
using PilesModule.ViewModel;
using ResultsModule;
using System.Diagnostics.CodeAnalysis;
using System.Windows;
using System.Windows.Controls;

namespace PilesModule.View
{
    /// <summary>
    /// Interaction logic for ParametersView.xaml
    /// </summary>
    public partial class ParametersView : UserControl, IParametersView
    {
        #region Private Fields
        private ParametersViewModel pWM;
        #endregion

        public ParametersView(IResultsService resultsService, IUnitService unitService)
        {
            InitializeComponent();
            pWM = new ParametersViewModel(this, resultsService, unitService);
            CurrentViewModel = pWM;
            // Both first-value rules share the D range and use section-dimension units, while pile
            // length and cap level use structure-dimension units.
            Utils.SetUpValidation(FirstValueValidationRule, GeoCommonUtils.Resources.UnitNames.RobotSectionDimension,
                ValuesRanges.DMin, ValuesRanges.DMax);
            Utils.SetUpValidation(FirstValueValidationRule2, GeoCommonUtils.Resources.UnitNames.RobotSectionDimension,
                ValuesRanges.DMin, ValuesRanges.DMax);
            Utils.SetUpValidation(SecondValueValidationRule, GeoCommonUtils.Resources.UnitNames.RobotSectionDimension,
                ValuesRanges.BMin, ValuesRanges.BMax);
            Utils.SetUpValidation(PileLengthValidationRule, GeoCommonUtils.Resources.UnitNames.RobotStructureDimension,
                ValuesRanges.PileLengthMin, ValuesRanges.PileLengthMax);
            Utils.SetUpValidation(LevelOfCapValidationRule, GeoCommonUtils.Resources.UnitNames.RobotStructureDimension,
                ValuesRanges.LevelOfCapMin, ValuesRanges.LevelOfCapMax);
        }

        public IParametersViewModel CurrentViewModel
        {
            get => DataContext as IParametersViewModel;
            set => DataContext = value;
        }

        private void typeCmb_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // A SelectedIndex of -1 means no technology is selected, so a change of type falls
            // back to the first technology rather than leaving the combo box empty.
            if (technologyOfRealizationCmb.SelectedIndex == -1)
            {
                technologyOfRealizationCmb.SelectedIndex = 0;
            }
        }
    }
}
