/*
 * A WPF ValidationRule that accepts any non-null value whose text parses as a double and rejects
 * null with ValidationMessages.ValueNotEmpty.
 */
namespace BIMCommonUtils.Validators
{
    using System.Windows.Controls;
    using System.Globalization;
    using BIMCommonUtils.Texts;

    public class NumericCellValidationRule : ValidationRule
    {
        public override ValidationResult Validate(object value, CultureInfo culture)
        {
            ValidationResult result;

            // Writes every value it checks to debug output.
            System.Diagnostics.Debug.WriteLine("value is of " + value);
            if (value == null)
            {
                result = new ValidationResult(false, ValidationMessages.ValueNotEmpty);
            }
            else
            {
                try
                {
                    double number;
                    // Parses ToString() with the thread's current culture, not the culture
                    // parameter. "3.5" then passes under en-US but may fail under a comma-decimal
                    // culture.
                    if (double.TryParse(value.ToString(), out number))
                    {
                        result = new ValidationResult(true, null);
                    }
                    else
                    {
                        // Unparseable text fails with no error content.
                        result = new ValidationResult(false, null);
                    }
                }
                catch
                {
                    // Reached only if ToString() throws.
                    result = new ValidationResult(false, ValidationMessages.ValueNaN);
                }
            }
            return result;
        }
    }
}
