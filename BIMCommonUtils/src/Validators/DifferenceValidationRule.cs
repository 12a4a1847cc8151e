/*
 * Rejects an integer input only when it equals ValueToCompare, reporting ErrorMessage; a separate
 * ValueToIgnore value always passes. It is a WPF ValidationRule whose three properties are set
 * before Validate runs.
 */
namespace BIMCommonUtils.Validators
{
    using System.Windows.Controls;
    using System.Globalization;
    using System.Windows;
    using BIMCommonUtils.Texts;
    
    public class DifferenceValidationRule : ValidationRule
    {
        private int valueToCompare;
        public int ValueToCompare { get 
            { return valueToCompare; }
            set { valueToCompare = value; } }
        private string errorMessage;
        public string ErrorMessage {
            get { 
                return errorMessage;  }
            set { errorMessage = value; }
        }

        private int valueToIgnore;
        public int ValueToIgnore {
            get {
                return valueToIgnore;
            }
            set {
                valueToIgnore = value;
            }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            // The direct cast requires a boxed int: null or any other type, such as a string,
            // throws instead of returning a failed result.
            int input = (int)value;
            ValidationResult result;
            // ValueToIgnore is checked first, so it wins over a match. With ValueToCompare = 5 and
            // ValueToIgnore = 5, input 5 passes. With both left at 0, every input passes.
            if((ValueToIgnore == input)) {
                result = new ValidationResult(true, null);
            }
            else if((input != ValueToCompare)) {
                result = new ValidationResult(true, null);
            }
            else {
                result = new ValidationResult(false, this.ErrorMessage);
            }
            return result;
        }
    }
}
