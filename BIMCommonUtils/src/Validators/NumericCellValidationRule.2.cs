/*
 * Accepts a WPF cell value when its text parses as a double. Null is rejected with an empty-value
 * message, and unparsable text is rejected with no message.
 */
using System.Diagnostics;
using System.Globalization;
using System.Windows.Controls;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Validators
{
    public class NumericCellValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            bool result = false;

            ValidationResult validationResult;

            // Logs every value checked, but only in builds where the DEBUG symbol is defined.
            Debug.WriteLine("Numeric validation: " + value);

            if (value == null)
            {
                validationResult = new ValidationResult(false, ValidationMessages.ValueNotEmpty);
            }
            else
            {
                try
                {
                    double number;

                    // TryParse uses the current thread culture and reports failure instead of
                    // throwing. For example, "12.5" passes wherever that culture reads "." as the
                    // decimal separator.
                    result = double.TryParse(value.ToString(), out number);

                    if (result)
                    {
                        validationResult = new ValidationResult(true, null);
                    }
                    else
                    {
                        // The error content here is null, unlike the null-input case.
                        validationResult = new ValidationResult(false, null);
                    }
                }
                catch
                {
                    validationResult = new ValidationResult(false, ValidationMessages.ValueNaN);
                }
            }

            return validationResult;
        }
    }
}
