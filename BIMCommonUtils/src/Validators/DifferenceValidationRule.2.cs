/*
 * Validation rule for WPF bindings that fails an int input only when it equals ValueToCompare, and
 * always passes an input equal to ValueToIgnore.
 */
using System.Globalization;
using System.Windows.Controls;

namespace BIMCommonUtils.Validators
{
    /// <summary>
    /// Validation rule to compare two int values - "Value to ignore", and "value to compare" and give error message as "Error message".
    /// </summary>

    public class DifferenceValidationRule : ValidationRule
    {
        #region Public Properties

        public int ValueToCompare { get; set; }
        public string ErrorMessage { get; set; }

		public int ValueToIgnore { get; set; }

		#endregion Public Properties


		#region Public Methods

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            int val;
            ValidationResult result = null;

            bool meet_condition;

            // The value must arrive as a boxed int, because a direct cast does no conversion.
            val = (int)value;
            // The ignore check runs first, so it wins over the compare: with both properties at 0,
            // an input of 0 passes.
            meet_condition = !(val == this.ValueToIgnore);

            if (meet_condition)
            {
                meet_condition = !((int)value == this.ValueToCompare);

                if (meet_condition)
                {
                    result = new ValidationResult(true, null);
                }
                else
                {
                    // This is the only failing path: with ValueToCompare 5 and ValueToIgnore 0, an
                    // input of 5 reports ErrorMessage.
                    result = new ValidationResult(false, this.ErrorMessage);
                }
            }
            else
            {
                result = new ValidationResult(true, null);
            }

            return result;
        }
        #endregion Public Methods
    }
}
