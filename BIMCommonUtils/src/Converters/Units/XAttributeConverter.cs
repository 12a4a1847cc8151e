using System;
using System.Reflection;

namespace BIMCommonUtils.Converters.Units
{
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Globalization;
    using System.Xml.Linq;

    /// <summary>
    /// Takes an XElement and returns the value of the attribute named by the converter parameter.
    /// </summary>
    public class XAttributeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            XElement element = value as XElement;
            string s = parameter as string;
            if (element != null && s != null)
            {
                // Only a parameter that exactly matches a UnitAttributes member name, case
                // included, is read as an attribute.
                if (Enum.IsDefined(typeof(UnitAttributes), s))
                {
                    XAttribute attribute = element.Attribute(XName.Get(s));
                    if (attribute != null)
                    {
                        return attribute.Value;
                    }
                }
            }
            // Non-XElement values, non-string parameters, unrecognised names and missing
            // attributes all return the input unchanged.
            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
