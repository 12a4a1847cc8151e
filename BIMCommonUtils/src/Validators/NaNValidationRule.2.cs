/*
 * WPF validation rule that accepts a value only when it converts to a double with the given
 * culture, and otherwise reports ValidationMessages.ValueLength.
 */
using BIMCommonUtils.Texts;
using System;
using System.Globalization;
using System.Windows.Controls;

namespace BIMCommonUtils.Validators {
	public class NaNValidationRule : ValidationRule {
		public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
			double parsedValue;
			ValidationResult result;
			bool isNaN;

			try {
				// Only FormatException is caught, so text such as "abc" fails validation; the text
				// "NaN" also fails, because it parses to NaN.
				parsedValue = Convert.ToDouble(value, cultureInfo);
			}
			catch (FormatException) {
				parsedValue = Double.NaN;
			}
			isNaN = Double.IsNaN(parsedValue);

			if (isNaN) {
				result = new ValidationResult(false,
			ValidationMessages.ValueLength);
			}
			else {
				result = new ValidationResult(true, null);
			}

			return result;
		}
    }
}
