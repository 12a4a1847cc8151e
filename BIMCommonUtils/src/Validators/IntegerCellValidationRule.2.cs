/*
 * Accepts a WPF cell value only when its text reads as a whole 32-bit integer. Null gets an
 * empty-value message, and any other failure gets a not-a-number message.
 */
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Validators
{ 
    public class IntegerCellValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            ValidationResult validationResult;
            bool result = (value == null) ? false : true;

            if (value == null)
            {
                validationResult = new ValidationResult(false, ValidationMessages.ValueNotEmpty);
            }
            else
            {
                // Any comma or period rejects the value before parsing, so "1.0" and "1,000" both
                // fail even where the culture would read them as numbers.
                result = !(value.ToString().Contains(',')) && !(value.ToString().Contains('.'));
                
                if (result)
                {
                    try
                    {
                        // This parse uses the current thread culture. Text with letters, or text
                        // outside the int range such as "3000000000", throws here, and the catch
                        // turns that into the not-a-number result.
                        int.Parse(value.ToString());

                        validationResult = new ValidationResult(true, null);
                    }
                    catch
                    {
                        validationResult = new ValidationResult(false, ValidationMessages.ValueNaN);
                    }
                }
                else
                {
                    validationResult = new ValidationResult(false, ValidationMessages.ValueNaN);
                }
            }

            return validationResult;
        }
    }
}
