/*
 * Checks that a bound input parses to a number within a minimum/maximum range and, if not, builds
 * an error message showing the range. Setting MinimumValue or MaximumValue also overwrites the
 * matching display bound, so custom display bounds must be set after the real bounds. While
 * Enabled is false, every value passes. The message shows the bounds with units when a unit group
 * for UnitDefinitionGroupName exists in Settings.ListOfProperties, and as plain numbers otherwise.
 */
using BIMCommonUtils.Converters.Units;
using System;
using System.Globalization;
using System.Windows;
using System.Windows.Controls;
using System.Xml.Linq;
using BIMCommonUtils.Texts;

namespace BIMCommonUtils.Validators
{
   public class RangeValidationRule : BIMCommonValidationRule
   {
      #region fields

      /// <summary>
      /// Hold value that represent minimum value
      /// </summary>
      private double _minimumValue;

      /// <summary>
      /// Hold value that represent maximum value
      /// </summary>
      private double _maximumValue;

      /// <summary>
      /// Hold value that represent minimum value to display
      /// </summary>
      private double _displayMinimumValue;

      /// <summary>
      /// Hold value that represent maximum value to display
      /// </summary>
      private double _displayMaximumValue;

      /// <summary>
      /// Specified if user want to enabled validation rules
      /// </summary>
      private bool _enabled;

      #endregion

      #region properties

      public double MinimumValue
      {
         get
         {
            return _minimumValue;
         }
         set
         {
            _minimumValue = value;
            // Keeps the displayed bound equal to the checked bound unless DisplayMinimumValue is
            // assigned afterwards.
            _displayMinimumValue = _minimumValue;
         }
      }

      public double MaximumValue
      {
         get
         {
            return _maximumValue;
         }
         set
         {
            _maximumValue = value;
            // Same reset as the minimum: assign DisplayMaximumValue after this to show a different
            // maximum.
            _displayMaximumValue = _maximumValue;
         }
      }

      /// <summary>
      /// Display bounds only appear in the error text and never take part in the range check.
      /// </summary>
      public double DisplayMinimumValue
      {
         get
         {
            return _displayMinimumValue;
         }
         set
         {
            _displayMinimumValue = value;
         }
      }

      public double DisplayMaximumValue
      {
         get
         {
            return _displayMaximumValue;
         }
         set
         {
            _displayMaximumValue = value;
         }
      }

      /// <summary>
      /// Defaults to false, so the rule accepts everything until this is set.
      /// </summary>
      public bool Enabled
      {
         get
         {
            return _enabled;
         }
         set
         {
            _enabled = value;
         }
      }

      #endregion
      #region methods

      public override ValidationResult Validate(object value, CultureInfo cultureInfo)
      {
         // Starts valid; this result is returned unchanged when the rule is disabled or the value
         // is unset.
         ValidationResult result = new ValidationResult(true, null);

         if (Enabled)
         {
            try
            {
               if (value != DependencyProperty.UnsetValue)
               {
                  double doubleValue = ValueConversionUtils.ParseValue(value, cultureInfo);
                  bool isValid = true;

                  // A value outside a bound by less than the precision delta still passes, so a
                  // near-miss from rounding is not reported.
                  if ((doubleValue < MinimumValue) && (Math.Abs(doubleValue - MinimumValue) >= Constants.DoublePrecissionDeltaInDoubleComparsion))
                  {
                     isValid = false;
                  }
                  else if ((doubleValue > MaximumValue) && (Math.Abs(doubleValue - MaximumValue) >= Constants.DoublePrecissionDeltaInDoubleComparsion))
                  {
                     isValid = false;
                  }

                  if (!isValid)
                  {
                     string errorMessage = ValidationMessages.ValueOutOfRange;

                     // A custom message replaces the default; placeholder {0} receives the minimum
                     // and {1} the maximum.
                     if (ErrorMessage != string.Empty)
                     {
                        errorMessage = ErrorMessage;
                     }

                     if ((UnitDefinitionGroupName != Constants.NonApplicableValue) && Settings.ListOfProperties.ContainsKey(UnitDefinitionGroupName))
                     {
                        XElement unitFormat = Settings.ListOfProperties[UnitDefinitionGroupName];

                        errorMessage = string.Format(errorMessage, UnitsHelper.GetDisplayWithUnit(DisplayMinimumValue, unitFormat), UnitsHelper.GetDisplayWithUnit(DisplayMaximumValue, unitFormat));
                     }
                     else
                     {
                        errorMessage = string.Format(errorMessage, DisplayMinimumValue, DisplayMaximumValue);
                     }

                     result = new ValidationResult(false, errorMessage);
                  }
               }
            }
            catch
            {
               // Any exception, such as a parse failure, makes the value invalid with no message
               // text.
               result = new ValidationResult(false, null);
            }
         }

         return result;
      }

      #endregion
   }
}
