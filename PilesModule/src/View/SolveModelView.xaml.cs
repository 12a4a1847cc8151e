/*
 * Code-behind that creates its own SolveModelViewModel, installs it as the DataContext, and gives
 * five validation rules their unit and allowed range.
 */
using GeoCommonUtils;
using GeoCommonUtils.Resources;
using PilesModule.ViewModel;

namespace PilesModule.View
{
    public partial class SolveModelView : ISolveModelView
    {
        #region Constructor

        public SolveModelView()
        {
            InitializeComponent();

            // Passing this gives the view model a back-reference to the view, and the same
            // instance is also kept in sWM.
            sWM = new SolveModelViewModel(this);
            CurrentViewModel = sWM;

            // Each rule gets the same structure-dimension unit but its own minimum and maximum
            // from ValuesRanges.
            Utils.SetUpValidation(MaxSupportsSpanValidationRule, UnitNames.RobotStructureDimension,
                ValuesRanges.MaxSupportsSpanMin, ValuesRanges.MaxSupportsSpanMax);
            Utils.SetUpValidation(DepthOfZoneIValidationRule, UnitNames.RobotStructureDimension, 
                ValuesRanges.DepthOfZoneIMin, ValuesRanges.DepthOfZoneIMax);
            Utils.SetUpValidation(DepthOfZoneIIValidationRule, UnitNames.RobotStructureDimension, 
                ValuesRanges.DepthOfZoneIIMin, ValuesRanges.DepthOfZoneIIMax);
            Utils.SetUpValidation(MaxSpanInZoneIValidationRule, UnitNames.RobotStructureDimension, 
                ValuesRanges.MaxSpanInZoneIMin, ValuesRanges.MaxSpanInZoneIMax);
            Utils.SetUpValidation(MaxSpanInZoneIIValidationRule, UnitNames.RobotStructureDimension, 
                ValuesRanges.MaxSpanInZoneIIMin, ValuesRanges.MaxSpanInZoneIIMax);
        }

        #endregion Constructor

        #region Interface implementation

        public ISolveModelViewModel CurrentViewModel
        {
            // Returns null if the DataContext is replaced with something that is not an
            // ISolveModelViewModel, even though sWM still holds the original instance.
            get { return DataContext as ISolveModelViewModel; }
            set { DataContext = value; }
        }

        #endregion Interface implementation

        #region Fields

        private SolveModelViewModel sWM;

        #endregion Fields
    }
}
