/*
 * Abstract base for WPF validation rules: it holds a unit group name, settings and an error
 * message for subclasses, and turns the bound input into a double by a culture-aware parse.
 */
using System.Globalization;
using System.Windows.Controls;
using BIMCommonUtils;
using BIMCommonUtils.Converters.Units;
using System.Windows;

namespace BIMCommonUtils.Validators
{
    /**
     * https://msdn.microsoft.com/en-us/library/system.windows.controls.validationrule.aspx
     * http://stackoverflow.com/questions/1268552/how-do-i-get-a-textbox-to-only-accept-numeric-input-in-wpf
     */
    public abstract class BIMCommonValidationRule : ValidationRule
    {
        protected const string NOT_DEFINED = "not_defined";

        public string UnitDefinitionGroupName { get; set; }

        public IAbstractSettings Settings { get; set; }
        public string ErrorMessage { get; set; }

        /// <summary>
        /// Virtual so a subclass can replace parsing; by default the raw object and culture go to
        /// ValueConversionUtils.ParseValue and its double is returned unchanged.
        /// </summary>
        protected virtual double GetValueFromObject(object value, System.Globalization.CultureInfo cultureInfo)
        {
            string str = value == null ? string.Empty : value.ToString();
            double val = ValueConversionUtils.ParseValue(value, cultureInfo);
            return val;
        }
    }
}
