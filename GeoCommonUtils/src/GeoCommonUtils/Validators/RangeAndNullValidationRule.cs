/*
 * A WPF validation rule that checks a bound value lies within a numeric range and lets null and
 * unset values through. Validate parses the input with ValueConversionUtils and compares it to
 * MinimumValue and MaximumValue, allowing a tolerance from Constants. It builds the error text
 * from DisplayMinimumValue and DisplayMaximumValue, adding units when UnitDefinitionGroupName
 * names an entry in Settings.ListOfProperties. Setting a limit also overwrites its display value,
 * so set any custom display values after the limits.
 */
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using BIMCommonUtils;
using BIMCommonUtils.Converters.Units;
using BIMCommonUtils.Texts;
using BIMCommonUtils.Validators;

namespace GeoCommonUtils.Validators
{
    public class RangeAndNullValidationRule : BIMCommonValidationRule
    {
        private double m_minimumValue;
        public double MinimumValue
        {
            get { return m_minimumValue; }
            set
            {
                m_minimumValue = value;
                // Assigning a limit resets the shown limit to match it, so a DisplayMinimumValue
                // set before this is lost.
                m_displayMinimumValue = m_minimumValue;
            }
        }
        
        private double m_maximumValue;
        public double MaximumValue
        {
            get { return m_maximumValue; }
            set
            {
                m_maximumValue = value;
                m_displayMaximumValue = m_maximumValue;
            }
        }
        
        private double m_displayMinimumValue;
        public double DisplayMinimumValue
        {
            get { return m_displayMinimumValue; }
            set { m_displayMinimumValue = value; }
        }
        
        private double m_displayMaximumValue;
        public double DisplayMaximumValue
        {
            get { return m_displayMaximumValue; }
            set { m_displayMaximumValue = value; }
        }

        /// <summary>
        /// This defaults to false, so the rule reports every value as valid until Enabled is set to
        /// true.
        /// </summary>
        private bool m_enabled;
        public bool Enabled
        {
            get { return m_enabled; }
            set { m_enabled = value; }
        }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            ValidationResult validationResult = new ValidationResult(true, null);

            if (!Enabled)
                return validationResult;
                
            try
            {
                // Null and DependencyProperty.UnsetValue count as valid, so an empty field is not
                // rejected.
                if (((value == null) || (value == DependencyProperty.UnsetValue)))
                    return validationResult;

                double doubleValue = ValueConversionUtils.ParseValue(value, cultureInfo);

                // A value past a limit by less than the tolerance constant still passes. For
                // example, with MinimumValue 10, an input that falls short of 10 by less than the
                // delta is treated as 10.
                bool belowMinimum = (doubleValue < MinimumValue) && (Math.Abs(doubleValue - MinimumValue) >= Constants.DoublePrecissionDeltaInDoubleComparsion);
                bool aboveMaximum = (doubleValue > MaximumValue) && (Math.Abs(doubleValue - MaximumValue) >= Constants.DoublePrecissionDeltaInDoubleComparsion);

                if (belowMinimum || aboveMaximum)
                {
                    string errorMessage = ValidationMessages.ValueOutOfRange;
                    if (!string.IsNullOrEmpty(ErrorMessage))
                        errorMessage = ErrorMessage;

                    if (string.IsNullOrEmpty(UnitDefinitionGroupName) || !Settings.ListOfProperties.ContainsKey(UnitDefinitionGroupName))
                    {
                        // The display limits fill placeholders {0} and {1} in the message; with no
                        // known unit group they appear as plain numbers.
                        errorMessage = string.Format(errorMessage, DisplayMinimumValue, DisplayMaximumValue);
                    }
                    else
                    {
                        var element = Settings.ListOfProperties[UnitDefinitionGroupName];
                        errorMessage = string.Format(errorMessage, UnitsHelper.GetDisplayWithUnit(DisplayMinimumValue, element), UnitsHelper.GetDisplayWithUnit(DisplayMaximumValue, element));
                    }

                    validationResult = new ValidationResult(false, errorMessage);
                }
            }
            catch
            {
                // A parse or formatting failure marks the value invalid with no message.
                validationResult = new ValidationResult(false, null);
            }

            return validationResult;
        }
    }
}
