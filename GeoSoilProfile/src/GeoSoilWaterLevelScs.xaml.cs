/*
 * Sets up a user control for water levels. After the XAML loads, the rules for the two level
 * inputs get the same dimension unit and the same cap-level minimum and maximum.
 */
using BIMCommonUtils.Controls;
using BIMCommonUtils.Validators;
using GeoCommonUtils;
using GeoCommonUtils.Resources;
using System.Windows;
using System.Windows.Controls;

namespace GeoSoilProfile
{
    /// <summary>
    /// Interaction logic for GeoSoilWaterLevelScs.xaml
    /// </summary>
    public partial class GeoSoilWaterLevelScs : UserControl
    {
        public GeoSoilWaterLevelScs()
        {
            // Must run first, since it creates the rule objects used by the calls below.
            InitializeComponent();
            Utils.SetUpValidation(WaterLevelValidationRule, UnitNames.RobotStructureDimension,
                                  ValuesRanges.LevelOfCapMin, ValuesRanges.LevelOfCapMax);
            Utils.SetUpValidation(Water2LevelValidationRule, UnitNames.RobotStructureDimension,
                                  ValuesRanges.LevelOfCapMin, ValuesRanges.LevelOfCapMax);
        }

        private void CheckBox1_Checked(object sender, RoutedEventArgs e)
        {
        }
    }
}
