/*
 * WPF binding converter that reads an attribute of an XElement, named by the converter parameter,
 * and otherwise passes the bound value through; ConvertBack returns its input unchanged.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml.Linq;

namespace BIMCommonUtils.Converters.Units
{
    public class XAttributeConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var e = value as XElement;
            var att = parameter as string;

            if (e == null || string.IsNullOrEmpty(att)) return value;

            // The attribute name must match a ResultType member name exactly, case included.
            if (!Enum.IsDefined(typeof(ResultType), att)) return value;

            var valueX = e.Attribute(att);

            return valueX != null ? valueX.Value : value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
