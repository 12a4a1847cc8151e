/*
 * Checks that a grid cell value is a whole number within Int32 range. Null is reported as empty.
 * Text containing a comma or dot, text that int.Parse rejects, and numbers beyond Int32 limits are
 * all reported as not a number.
 */
using BIMCommonUtils.Texts;
using System;
using System.Linq;
using System.Windows.Controls;
using System.Globalization;

namespace BIMCommonUtils.Validators
{
    public class IntegerCellValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            ValidationResult result;
            bool isValid = value != null;
            if (isValid)
            {
                // Commas and dots are rejected before parsing, so "1.0" or "1,5" fail with
                // ValueNaN without ever reaching int.Parse.
                if (value.ToString().Contains(','))
                {
                    isValid = false;
                }
                else if (value.ToString().Contains('.'))
                {
                    isValid = false;
                }
            }
            else
            {
                return new ValidationResult(false, ValidationMessages.ValueNotEmpty);
            }

            if (isValid)
            {
                try
                {
                    // An empty string or "3000000000" throws here and is caught below, giving
                    // ValueNaN rather than the empty-value message.
                    int i = int.Parse(value.ToString());
                    result = new ValidationResult(true, null);
                }
                catch
                {
                    result = new ValidationResult(false, ValidationMessages.ValueNaN);
                }
            }
            else
            {
                result = new ValidationResult(false, ValidationMessages.ValueNaN);
            }

            return result;
        }
    }
}
