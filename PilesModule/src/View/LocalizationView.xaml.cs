/*
 * Code-behind for a WPF user control that edits M, N and four R values (R11 to R22). It makes a
 * LocalizationViewModel built around itself the data context. It then gives the XAML validation
 * rules a unit name and min/max bounds from ValuesRanges. RefreshValidationRanges can be called
 * again later to reapply the R bounds and make the bound R values be re-read and revalidated.
 * MNControlUpdate copies an M and N of 1 from the shared pile model into the view model.
 */
using System.Windows;
using System.Windows.Controls;
using GeoCommonUtils.Resources;
using PilesModule.ViewModel;
using ResultsModule;
using BIMCommonUtils.Resources;
using BIMCommonUtils.Controls;
using BIMCommonUtils.Validators;
using GeoCommonUtils;

namespace PilesModule.View
{
    /// <summary>
    /// Interaction logic for LocalizationView.xaml
    /// </summary>
    public partial class LocalizationView : UserControl, ILocalizationView
    {

        public LocalizationView()
        {
            InitializeComponent();
            // The view model must exist before SetValidationRule runs, because
            // RefreshValidationRanges raises property changes through CurrentViewModel, which
            // would be null otherwise.
            CurrentViewModel = new LocalizationViewModel(this);
            SetValidationRule();
        }

        #region Validations

        private void SetValidationRule()
        {
            Utils.SetUpValidation(MValidationRule, GeoCommonUtils.Resources.UnitNames.NoUnitInt,
                ValuesRanges.MMin, ValuesRanges.MMax);
            Utils.SetUpValidation(NValidationRule, GeoCommonUtils.Resources.UnitNames.NoUnitInt,
                ValuesRanges.NMin, ValuesRanges.NMax);
            RefreshValidationRanges();
        }
        
        public void RefreshValidationRanges()
        {
            Utils.SetUpValidation(R11ValidationRule, GeoCommonUtils.Resources.UnitNames.RobotStructureDimension,
                ValuesRanges.RMin, ValuesRanges.RMax);
            Utils.SetUpValidation(R12ValidationRule, GeoCommonUtils.Resources.UnitNames.RobotStructureDimension,
                ValuesRanges.RMin, ValuesRanges.RMax);
            Utils.SetUpValidation(R21ValidationRule, GeoCommonUtils.Resources.UnitNames.RobotStructureDimension,
                ValuesRanges.RMin, ValuesRanges.RMax);
            Utils.SetUpValidation(R22ValidationRule, GeoCommonUtils.Resources.UnitNames.RobotStructureDimension,
                ValuesRanges.RMin, ValuesRanges.RMax);
            // Announcing the R properties makes the bindings read them again, so the values
            // already shown are checked against the bounds just set.
            CurrentViewModel.OnPropertyChanged("R11");
            CurrentViewModel.OnPropertyChanged("R12");
            CurrentViewModel.OnPropertyChanged("R21");
            CurrentViewModel.OnPropertyChanged("R22");
            R11ValidationRule.ValidatesOnTargetUpdated = true;
            R12ValidationRule.ValidatesOnTargetUpdated = true;
            R21ValidationRule.ValidatesOnTargetUpdated = true;
            R22ValidationRule.ValidatesOnTargetUpdated = true;
        }
        #endregion

        public ILocalizationViewModel CurrentViewModel
        {
            // Yields null when the data context is not an ILocalizationViewModel.
            get => DataContext as ILocalizationViewModel;
            set => DataContext = value;
        }

        public void MNControlUpdate()
        {
            if(ResultsModule.PileDataModel.GetPileModel().M==1 && ResultsModule.PileDataModel.GetPileModel().N == 1)
            {
                (CurrentViewModel as LocalizationViewModel).M = 1;
                (CurrentViewModel as LocalizationViewModel).N = 1;
            }
        }
    }
}
