using BIMCommonUtils.Texts;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace BIMCommonUtils.Validators {
    public class NotNullValidationRule : ValidationRule {
        public override ValidationResult Validate(Object value, CultureInfo cultureInfo) {
            String valueAsString;
            Boolean isEmpty;
            ValidationResult result;

            // Anything that is not a string becomes null here, so it fails as empty;
            // whitespace-only text passes.
            valueAsString = value as String;
            isEmpty = String.IsNullOrEmpty(valueAsString);

            if (isEmpty)
            {
                result = new ValidationResult(false, ValidationMessages.ValueNotEmpty);
            }
            else
            {
                result = new ValidationResult(true, null);
            }

            return result;
        }
    }
}
