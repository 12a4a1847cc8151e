/*
 * Checks that a bound value, parsed with the binding culture, lies below TopValue, optionally
 * accepting a value equal to it. Unlike the greater-than rule, it takes the unit definition
 * directly as an XElement and the custom message through a write-only Message property. Both
 * failure branches format the chosen text with the bound, shown with its unit when Unit is set.
 */
using System;
using System.Windows.Controls;
using System.Xml.Linq;
using System.Globalization;
using BIMCommonUtils.Converters.Units;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Validators
{
    /// <summary>
    /// Provides validation rule for LowerThanRule.
    /// </summary>
    public class LtValueValidationRule : ValidationRule
    {
        private double topValue;
        public double TopValue
        {
            get { return topValue; }
            set { topValue = value; }
        }

        /// <summary>
        /// Set only through Message and null until assigned, which the checks below treat the same
        /// as empty.
        /// </summary>
        private string errorMessage;
        public string Message
        {
            set { errorMessage = value; }
        }

        #region Implementation of ValidationRule

        /// <summary>
        /// When overridden in a derived class, performs validation checks on a value.
        /// </summary>
        /// <returns>
        /// A <see cref="T:System.Windows.Controls.ValidationResult" /> object.
        /// </returns>
        /// <param name="value">The value from the binding target to check.</param>
        /// <param name="cultureInfo">The culture to use in this rule.</param>
        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double dblValue;
            ValidationResult validationResult;

            dblValue = ValueConversionUtils.ParseValue(value, cultureInfo);

            // A value strictly below the bound always passes. With TopValue 10 and AcceptEqual
            // false, 10 fails with the ValueSmaller text; with AcceptEqual true, 10 passes and 11
            // fails with the ValueSmallerOrEqual text.
            if (ValueConversionUtils.Lt(dblValue, topValue))
            {
                validationResult = new ValidationResult(true, null);
            }
            else
            {
                // The bound text is built once and shared by both failure messages. Without Unit
                // it uses the current culture's ToString, not cultureInfo.
                var toString = topValue.ToString();
                if (Unit != null)
                {
                    toString = UnitsHelper.GetDisplayWithUnit(topValue, Unit);
                }

                if (acceptEqual == false)
                {
                    string message = String.Format(ValidationMessages.ValueSmaller, toString);
                    // A null or empty custom message keeps the built-in text; otherwise the custom
                    // text replaces it and gets the same {0} argument.
                    if (errorMessage != null && errorMessage != String.Empty)
                        message = String.Format(errorMessage, toString);
                    validationResult = new ValidationResult(false, message);
                }
                else if (ValueConversionUtils.Eq(dblValue, topValue))
                {
                    validationResult = new ValidationResult(true, null);
                }
                else
                {
                    string message = String.Format(BIMCommonUtils.Texts.ValidationMessages.ValueSmallerOrEqual, toString);
                    if (errorMessage != null && errorMessage != String.Empty)
                        message = String.Format(errorMessage, toString);
                    validationResult = new ValidationResult(false, message);
                }
            }
            return validationResult;
        }

        #endregion

        private bool acceptEqual;
        public bool AcceptEqual
        {
            get { return acceptEqual; }
            set { acceptEqual = value; }
        }

        /// <summary>
        /// Unit definition element passed to UnitsHelper.GetDisplayWithUnit; when null, the bound
        /// is shown as a bare number.
        /// </summary>
        private XElement unit;
        public XElement Unit
        {
            get { return unit; }
            set { unit = value; }
        }
    }
}
