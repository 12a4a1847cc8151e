/*
 * Accepts a WPF cell value only when its text parses as a double from 0 to 100. Null, unparsable
 * and out-of-range input all get the same message.
 */
using System.Globalization;
using System.Windows.Controls;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Validators
{
    public class PercentageCellValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            double number;
            // Every branch below overwrites this initial valid result.
            ValidationResult validationResult = ValidationResult.ValidResult;
            bool result = false;

            if (value == null)
            {
                validationResult = new ValidationResult(false, ValidationMessages.PercentageValueInappropriate);
            }
            else
            {
                result = double.TryParse(value.ToString(), out number);

                if (result)
                {
                    // Both bounds are inclusive, so "0" and "100" pass, while "-1" and "100.5"
                    // fail.
                    if (number >= 0 && number <= 100)
                    {
                        validationResult = ValidationResult.ValidResult;
                    }
                    else
                    {
                        validationResult = new ValidationResult(false, ValidationMessages.PercentageValueInappropriate);
                    }
                }
                else
                {
                    // Text that does not parse, such as "abc" or "50%", gets the same message as
                    // an out-of-range number.
                    validationResult = new ValidationResult(false, ValidationMessages.PercentageValueInappropriate);
                }
            }

            return validationResult;
        }
    }
}
