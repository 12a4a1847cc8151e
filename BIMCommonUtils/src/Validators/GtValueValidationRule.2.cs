using BIMCommonUtils.Converters.Units;
using BIMCommonUtils.Texts;
using System;
using System.Globalization;
using System.Windows.Controls;
using System.Xml.Linq;

namespace BIMCommonUtils.Validators {
    /// <summary>
    /// Accepts a value strictly above BottomValue, or equal to it when AcceptEqual is set; the
    /// error text shows the limit, with its unit where one is known.
    /// </summary>
    public class GtValueValidationRule : BIMCommonValidationRule {
        private bool _acceptEqual;
        private double _bottomValue;
        
        public bool AcceptEqual {
            get {
                return _acceptEqual;
            }
            set {
                _acceptEqual = value;
            }
        }
        
        public double BottomValue {
            get {
                return _bottomValue;
            }
            set {
                _bottomValue = value;
            }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo) {
            double parsedValue;
            ValidationResult result;
            String error;

            parsedValue = ValueConversionUtils.ParseValue(value, cultureInfo);

            // Strictly-greater is checked first, so the equality test only runs when AcceptEqual
            // is set and the value did not clear the limit.
            if (ValueConversionUtils.Gt(parsedValue, _bottomValue)) {
                result = new ValidationResult(true, null);
            }
            else if (!_acceptEqual) {
                // Without AcceptEqual, a value equal to the limit fails with the "larger than"
                // message.
                error = GetError(ValidationMessages.ValueLarger);
                result = new ValidationResult(false, error);
            }
            else if (ValueConversionUtils.Eq(parsedValue, _bottomValue)) {
                result = new ValidationResult(true, null);
            }
            else {
                error = GetError(ValidationMessages.ValueLargerOrEqual);
                result = new ValidationResult(false, error);
            }

            return result;
        }

        /// <summary>
        /// A non-empty ErrorMessage replaces the default text; either text is a format string whose
        /// {0} receives the limit.
        /// </summary>
        private String GetError(String message)
        {
            String res;
            XElement def;

            res = message;

            if (ErrorMessage != String.Empty) {
                res = ErrorMessage;
            }

            // If the unit group is not among the settings' properties, the limit is shown as a
            // bare number.
            if (UnitDefinitionGroupName == "<unreadable>"
                || !Settings.ListOfProperties.ContainsKey(UnitDefinitionGroupName)) {
                return String.Format(res, _bottomValue);
            }

            def = Settings.ListOfProperties[UnitDefinitionGroupName];
            return String.Format(res, UnitsHelper.GetDisplayWithUnit(_bottomValue, def));
        }
    }
}
