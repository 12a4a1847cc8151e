/*
 * A WPF ValidationRule that accepts input below TopValue, or equal to it when AcceptEqual is set.
 * The input is parsed with the culture and compared through ValueConversionUtils. On failure the
 * result carries a message naming the top value, with its unit when Unit is set.
 */
using System.Windows;
using System.Windows.Controls;
using BIMCommonUtils.Converters.Units;
using System.Globalization;
using System.Xml.Linq;
using BIMCommonUtils.Texts;
using BIMCommonUtils;

namespace BIMCommonUtils.Validators
{
    public class LtValueValidationRule : ValidationRule
    {
        public XElement Unit { get; set; }
        /** allow the value to be the same as the topValue */
        public bool AcceptEqual { get; set; }
        public double TopValue { get; set; }
        public string Message { set; private get; }

        public override ValidationResult Validate(object value, CultureInfo cultureInfo)
        {
            double converted = ValueConversionUtils.ParseValue(value, cultureInfo);

            ValidationResult retVal;
            // Strict less-than passes at once; every other case, equality included, falls to the
            // else branch, where AcceptEqual decides.
            if (ValueConversionUtils.Lt(converted, TopValue))
            {
                retVal = new ValidationResult(true, null);
            }
            else
            {
                string topValue = TopValue.ToString();
                if (Unit != null) {
                    topValue = UnitsHelper.GetDisplayWithUnit(TopValue, Unit);
                }
                string valueMessage;

                // A null or empty Message falls back to the stock text matching AcceptEqual;
                // either way it is a format string that receives topValue as its argument.
                if (Message == null || Message == string.Empty) {
                    valueMessage = AcceptEqual ? ValidationMessages.ValueSmallerOrEqual : ValidationMessages.ValueSmaller;
                } else {
                    valueMessage = Message;
                }
                if (AcceptEqual && ValueConversionUtils.Eq(converted, TopValue))
                {
                    retVal = new ValidationResult(true, null);
                }
                else
                {
                    retVal = new ValidationResult(false, string.Format(valueMessage, topValue));
                }
            }
            return retVal;
        }
    }
}
