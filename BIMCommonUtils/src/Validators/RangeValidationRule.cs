using System;
using System.Globalization;
using System.Windows.Controls;
using System.Xml.Linq;
using BIMCommonUtils.Converters.Units;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Validators
{
    /// <summary>
    /// The RangeValidationRule class is used to validate whether an input value lies between a given minimumValue 
    /// and maximumValue. If thats not the case, it will highlight the border of the field containing the value. 
    /// </summary>
    public class RangeValidationRule : BIMCommonValidationRule
    {
        private double minimumValue;
        private double maximumValue;
        /// <summary>
        /// Each setter of MinimumValue and MaximumValue overwrites its display value, so set
        /// DisplayMinimumValue and DisplayMaximumValue after the limits, or they are lost.
        /// </summary>
        private double displayMinimumValue;
        private double displayMaximumValue;
        private bool enabled;

        /// <summary>
        /// The minimum value, the given input can be.
        /// </summary>
        public double MinimumValue { get { return this.minimumValue; } set { this.minimumValue = value; this.displayMinimumValue = this.minimumValue; } }

        /// <summary>
        /// The maximum value, the given input can be.
        /// </summary>
        public double MaximumValue { get { return this.maximumValue; } set { this.maximumValue = value; this.displayMaximumValue = this.maximumValue; } }

        /// <summary>
        /// The value displayed by the range validation rule as the minimum value. Is neccessary if we do
        /// not want to display the raw input value.
        /// </summary>
        public double DisplayMinimumValue { get { return this.displayMinimumValue; } set { this.displayMinimumValue = value; } }

        /// <summary>
        /// The value displayed by the range validation rule as the maximum value. Is neccessary if we do
        /// not want to display the raw input value.
        /// </summary>
        public double DisplayMaximumValue { get { return this.displayMaximumValue; } set { this.displayMaximumValue = value; } }

        /// <summary>
        /// Can be used to enable or disable the range validation rule.
        /// </summary>
        public bool Enabled { get { return enabled; } set { enabled = value; } }

        /// <summary>
        /// The Validate methode from the inherited ValidationRule class. This is the heart of the validation.
        /// </summary>
        /// <param name="value">The bimnding value which we want to validate.</param>
        /// <param name="cultureInfo">The current culture in which we need to operate. Mostly for parsing doubles.</param>
        public override System.Windows.Controls.ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult result = ValidationResult.ValidResult;
            object input;
            String valueString;
            double val;
            string messageTemplate;

            // A disabled rule accepts every value, including ones that would not parse.
            if (!enabled)
            {
                return result;
            }
            try
            {
                input = value;
                if (input == null) { input = String.Empty; }
                valueString = input.ToString();
                // An unset binding value is accepted without parsing.
                if (value == System.Windows.DependencyProperty.UnsetValue)
                {
                    return result;
                }
                val = ValueConversionUtils.ParseValue(value, cultureInfo);
                if (val < minimumValue)
                {
                    // A value below the minimum by less than
                    // Constants.DoublePrecissionDeltaInDoubleComparsion still counts as valid, so
                    // rounding noise at the limit is not reported.
                    if (Math.Abs(val - minimumValue) < Constants.DoublePrecissionDeltaInDoubleComparsion)
                    {
                        result = new ValidationResult(true, null);
                    }
                    else
                    {
                        // The template takes the minimum as {0} and the maximum as {1}. Both
                        // limits are shown whichever side was crossed.
                        messageTemplate = ErrorMessage == String.Empty ? ValidationMessages.ValueOutOfRange : ErrorMessage;
                        // Units are added only when a group name is set and Settings holds a
                        // definition for it. Otherwise the display values are formatted as plain
                        // numbers.
                        if (UnitDefinitionGroupName != null && Settings.ListOfProperties.ContainsKey(this.UnitDefinitionGroupName))
                        {
                            XElement definition = Settings.ListOfProperties[this.UnitDefinitionGroupName];
                            messageTemplate = String.Format(messageTemplate, UnitsHelper.GetDisplayWithUnit(this.displayMinimumValue, definition), UnitsHelper.GetDisplayWithUnit(this.displayMaximumValue, definition));
                        }
                        else
                        {
                            // No format provider is passed, so these numbers follow the current
                            // thread culture, not cultureInfo.
                            messageTemplate = String.Format(messageTemplate, this.displayMinimumValue, this.displayMaximumValue);
                        }
                        result = new ValidationResult(false, messageTemplate);
                    }
                }
                else if (val > maximumValue)
                {
                    // Same tolerance as at the minimum, applied above the maximum.
                    if (Math.Abs(val - maximumValue) < Constants.DoublePrecissionDeltaInDoubleComparsion)
                    {
                        result = new ValidationResult(true, null);
                    }
                    else
                    {
                        messageTemplate = ErrorMessage == String.Empty ? ValidationMessages.ValueOutOfRange : ErrorMessage;
                        if (UnitDefinitionGroupName != null && Settings.ListOfProperties.ContainsKey(this.UnitDefinitionGroupName))
                        {
                            XElement definition = Settings.ListOfProperties[this.UnitDefinitionGroupName];
                            messageTemplate = String.Format(messageTemplate, UnitsHelper.GetDisplayWithUnit(this.displayMinimumValue, definition), UnitsHelper.GetDisplayWithUnit(this.displayMaximumValue, definition));
                        }
                        else
                        {
                            messageTemplate = String.Format(messageTemplate, this.displayMinimumValue, this.displayMaximumValue);
                        }
                        result = new ValidationResult(false, messageTemplate);
                    }
                }
                return result;
            }
            catch
            {
                // Any exception, such as a value that cannot be parsed, makes the input invalid
                // with no message.
                return new ValidationResult(false, null);
            }
        }
    }
}
