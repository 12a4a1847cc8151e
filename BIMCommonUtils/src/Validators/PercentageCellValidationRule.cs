/*
 * Accepts a grid cell value only when its text parses as a double between 0 and 100 inclusive.
 * Null, unparsable text and out-of-range numbers all produce the same PercentageValueInappropriate
 * error.
 */
using BIMCommonUtils.Texts;
using System.Windows.Controls;
using System.Globalization;

namespace BIMCommonUtils.Validators
{
    public class PercentageCellValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            double resultDouble;
            ValidationResult result;
            bool isValid = value != null;
            if (isValid)
            {
                // This TryParse overload uses the current culture's number format, and an empty
                // string fails here.
                isValid = double.TryParse(value.ToString(), out resultDouble);
                if (isValid)
                {
                    // Both bounds are inclusive: 0 and 100 pass, while -0.5 fails here and 100.1
                    // fails at the next check.
                    isValid = !(resultDouble < 0);
                    if (isValid)
                    {
                        isValid = !(resultDouble > 100);
                        if (isValid)
                        {
                            // ValidResult is the shared success result, which carries no error
                            // content.
                            result = ValidationResult.ValidResult;
                        }
                        else
                        {
                            result = new ValidationResult(false, ValidationMessages.PercentageValueInappropriate);
                        }
                    }
                    else
                    {
                        result = new ValidationResult(false, ValidationMessages.PercentageValueInappropriate);
                    }
                }
                else
                {
                    result = new ValidationResult(false, ValidationMessages.PercentageValueInappropriate);
                }
            }
            else
            {
                result = new ValidationResult(false, ValidationMessages.PercentageValueInappropriate);
            }
            return result;
        }
    }
}
