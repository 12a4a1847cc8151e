using System.Windows;
using BIMCommonUtils;
using GeoCommonUtils.Resources;
using GeoCommonUtils.Validators;
using BIMCommonUtils.Validators;
using System.Windows.Controls;
using BIMCommonUtils.Converters.Units;

namespace GeoCommonUtils
{
    public class Utils : BIMCommonUtils.Utils
    {
        /// <summary>
        /// Shows a MessageBox with GeoCommonUtils-specific application name as its title and Error icon.
        /// </summary>
        /// <param name="error">Content to be shown in the MessageBox, it should contain some description and the full path of the data source having raised an error.</param>
        public static void ShowErrorMessageBox(string error)
        {
            MessageBox.Show(error, CommonStrings.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Shows MessageBox with information about missing report file
        /// </summary>
        public static void ReportFileMissing(string reportName)
        {
            // The report name fills the format placeholder in the localized ReportFileMissing
            // text.
            MessageBox.Show(string.Format(CommonStrings.ReportFileMissing, reportName), CommonStrings.ApplicationName, MessageBoxButton.OK, MessageBoxImage.Error);
        }

        /// <summary>
        /// Sets up RangeValidationRule for length values (in meters)
        /// </summary>
        /// <param name="unit">Name of unit definition group with Length unit that will be used for validating source data (e.g. longitudinal and radius station range).</param>
        /// <param name="min">Minimum value that ILength can have, in meters.</param>
        /// <param name="max">Maximum value that ILength can have, in meters.</param>
        public static void SetUpValidation(RangeValidationRule rule, string unit, double min, double max)
        {
            // ConvertedProposedValue runs the rule after the converter, so the rule checks the
            // unit-converted value and not the raw text.
            rule.ValidationStep = System.Windows.Controls.ValidationStep.ConvertedProposedValue;
            // Each call assigns a new RobotUnitSettings, so rules never share one settings
            // instance.
            rule.Settings = new RobotUnitSettings();
            // The group name picks which length unit the rule uses to read the value.
            rule.UnitDefinitionGroupName = unit;
            // Bounds are given in meters, e.g. min 0 and max 1000 accept any length up to 1000 m,
            // whatever unit is displayed.
            rule.MinimumValue = min;
            rule.MaximumValue = max;
        }

        /// <summary>
        /// Sets up RangeAndNullValidationRule for length values (in meters)
        /// </summary>
        /// <param name="unit">Name of unit definition group with Length unit that will be used for validating source data (e.g. longitudinal and radius station range).</param>
        /// <param name="min">Minimum value that ILength can have, in meters.</param>
        /// <param name="max">Maximum value that ILength can have, in meters.</param>
        public static void SetUpValidation(RangeAndNullValidationRule rule, string unit, double min, double max)
        {
            // Same setup as the RangeValidationRule overload; this rule type is the one that also
            // deals with empty values.
            rule.ValidationStep = System.Windows.Controls.ValidationStep.ConvertedProposedValue;
            rule.Settings = new RobotUnitSettings();
            rule.UnitDefinitionGroupName = unit;
            rule.MinimumValue = min;
            rule.MaximumValue = max;
        }

        /// <summary>
        /// Sets up RangeValidationRule with <see cref="RobotUnitSettings"/> and given unit for length values (in meters)
        /// </summary>
        /// <param name="unit">Name of unit definition group with Length unit that will be used for validating source data (e.g. longitudinal and radius station range).</param>
        public static void SetUpValidation(RangeValidationRule rule, string unit)
        {
            // Only the unit is set here; the minimum and maximum stay at whatever values the rule
            // already holds.
            rule.ValidationStep = System.Windows.Controls.ValidationStep.ConvertedProposedValue;
            rule.Settings = new RobotUnitSettings();
            rule.UnitDefinitionGroupName = unit;
        }

        /// <summary>
        /// Sets up RangeAndNullValidationRule with <see cref="RobotUnitSettings"/> and given unit for length values
        /// </summary>
        /// <param name="unit">Name of unit definition group with Length unit that will be used for validating source data (e.g. longitudinal and radius station range).</param>
        public static void SetUpValidation(RangeAndNullValidationRule rule, string unit)
        {
            // Minimum and maximum are left unchanged, so they must be set elsewhere if a range
            // check is needed.
            rule.ValidationStep = System.Windows.Controls.ValidationStep.ConvertedProposedValue;
            rule.Settings = new RobotUnitSettings();
            rule.UnitDefinitionGroupName = unit;
        }
    }

}
