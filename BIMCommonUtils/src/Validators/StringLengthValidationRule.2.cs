/*
 * A WPF validation rule that fails any value whose text form is longer than MaxLength characters,
 * with an error message built from the ValidationMessages.ValueLength format.
 */
namespace BIMCommonUtils.Validators
{
    using System.Globalization;
    using System.Windows.Controls;
    using BIMCommonUtils.Texts;

    public class StringLengthValidationRule : ValidationRule
    {
        public StringLengthValidationRule()
        {
            this.MaxLength = 150;
        }

        public int MaxLength { get; set; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult validationResult;
            // The check is inclusive on the ToString length: with the default of 150, a
            // 150-character value passes and a 151-character one fails.
            bool valueLengthISCorrect = value.ToString().Length <= this.MaxLength;
            if (!valueLengthISCorrect)
            {
                validationResult = new ValidationResult(false, string.Format(ValidationMessages.ValueLength, this.MaxLength.ToString()));
            }
            else
            {
                validationResult = new ValidationResult(true, null);
            }

            return validationResult;
        }
    }
}
