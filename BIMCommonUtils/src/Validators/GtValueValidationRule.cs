/*
 * Checks that a bound value, parsed with the binding culture, lies above a configurable lower
 * bound, optionally also accepting a value equal to it. On failure, UpdateMessage builds the text:
 * a custom ErrorMessage wins over the built-in text, and the bound goes into its {0} slot, shown
 * with units when a matching unit definition is found in Settings.ListOfProperties.
 */
using System;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Windows;
using System.Globalization;
using BIMCommonUtils.Texts;
using BIMCommonUtils.Converters.Units;
using BIMCommonUtils.Controls;

namespace BIMCommonUtils.Validators
{
    /// <summary>
    /// Provides validation rule for GreaterThanRule.
    /// </summary>
    public class GtValueValidationRule : BIMCommonValidationRule
    {
        /// <summary>
        /// Sentinel group name meaning the bound is shown as a bare number with no unit lookup.
        /// </summary>
        private const string NoUnitsGroupName = "NO_UNITS_GROUP";

        #region Implementation of ValidationRule

        /// <summary>
        /// When overridden in a derived class, performs validation checks on a value.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult" /> object.
        /// </returns>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double dblValue;
            ValidationResult validationResult;

            dblValue = ValueConversionUtils.ParseValue(value, cultureInfo);

            // A value strictly above the bound always passes. Example with BottomValue 5: 6
            // passes, 5 passes only when AcceptEqual is true, and 4 fails either way.
            if (ValueConversionUtils.Gt(dblValue, bottomValue))
            {
                validationResult = new ValidationResult(true, null);
            }
            else if (acceptEqual == false)
            {
                string message = ValidationMessages.ValueLarger;
                message = UpdateMessage(message);

                validationResult =
                    new ValidationResult(false, message);
            }
            else if (ValueConversionUtils.Eq(dblValue, bottomValue))
            {
                validationResult = new ValidationResult(true, null);
            }
            else
                validationResult =
                    new ValidationResult(false, UpdateMessage(ValidationMessages.ValueLargerOrEqual));
            return validationResult;
        }

        /// <summary>
        /// Replaces {0} with the bound, so the message format must use no placeholder beyond {0} or
        /// String.Format throws.
        /// </summary>
        private string UpdateMessage(string fromMessage)
        {
            string toMessage = fromMessage;
            // A non-empty ErrorMessage replaces the built-in text entirely but is still formatted
            // with the bound.
            if (ErrorMessage != string.Empty)
            {
                toMessage = ErrorMessage;
            }

            if (UnitDefinitionGroupName == NoUnitsGroupName)
            {
                toMessage = String.Format(toMessage, bottomValue);
            }
            else
            {
                // An unknown group name falls back to the plain number instead of failing.
                if (Settings.ListOfProperties.ContainsKey(UnitDefinitionGroupName))
                {
                    XElement element = Settings.ListOfProperties[UnitDefinitionGroupName];
                    toMessage = String.Format(toMessage,
                                                BIMCommonUtils.Converters.Units.UnitsHelper.GetDisplayWithUnit(bottomValue, element));
                }
                else
                {
                    toMessage = String.Format(toMessage, bottomValue);
                }
            }
            return toMessage;
        }

        #endregion

        private bool acceptEqual;
        public bool AcceptEqual
        {
            get { return acceptEqual; }
            set { acceptEqual = value; }
        }

        private double bottomValue;
        public double BottomValue
        {
            get { return bottomValue; }
            set { bottomValue = value; }
        }
    }
}
