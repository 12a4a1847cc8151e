/*
 * Converts numbers to display strings for a grid column's unit and parses edited text back into
 * numbers. Convert first coerces the source value into a nullable double. When the binding's
 * converter parameter is a settings object whose ListOfProperties holds an entry keyed by
 * UnitName, Convert formats the number with that entry's XElement and PrecisionMask, and
 * ConvertBack maps the parsed number through the same entry with GetBase. Both directions need
 * UnitName set and the same settings object passed as parameter; otherwise values are converted
 * without any unit mapping.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using System.Xml.Linq;

namespace BIMCommonUtils.Converters.Units
{
    [ValueConversion(typeof(double), typeof(String))]
    public class UnitsConverter : IValueConverter
    {

        #region private fields

        private string unitName;

        private string precisionMask;

        #endregion

        /// <summary>
        /// Now converter used by one column in DataGrid each time so UnitName and PrecisionMask
        /// may be implemented as public properties
        /// </summary>
        public string UnitName
        {
            get => unitName;
            set => unitName = value;
        }

        /// <summary>
        /// Allows change precision mask of double to string
        /// </summary>
        public string PrecisionMask
        {
            get => precisionMask;
            set => precisionMask = value;
        }

        #region protected methods
        /// <summary>
        /// Returns null rather than throwing when no route yields a double.
        /// </summary>
        protected double? GetDoubleValue(object value, CultureInfo info)
        {
            double? parsedValue;
            parsedValue = null;
            if (value is IConvertible)
            {
                try
                {
                    // IConvertible values, strings included, are read with the invariant culture,
                    // so "2.5" gives 2.5 and "abc" gives null.
                    parsedValue = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                    parsedValue = null;
                }
            }
            else
            {
                // Other values are tried as a boxed double, then as a boxed int, then by parsing
                // their text as a double and then as an int; a null value fails every step and
                // ends as null.
                try
                {
                    parsedValue = (double)value;
                }
                catch (Exception e)
                {
                    try
                    {
                        var message = e.Message;
                        int temp = (int)value;
                        parsedValue = temp * 1.0;
                    }
                    catch (Exception ee)
                    {
                        try
                        {
                            var message = ee.Message;
                            double temp = Double.Parse(value.ToString(), CultureInfo.InvariantCulture);
                            parsedValue = temp;
                        }
                        catch (Exception eee)
                        {
                            try
                            {
                                var message = eee.Message;
                                double temp = Int32.Parse(value.ToString(), CultureInfo.InvariantCulture);
                                parsedValue = temp * 1.0;
                            }
                            catch (Exception eeee)
                            {
                                var message = eeee.Message;
                            }
                        }
                    }
                }
            }
            return parsedValue;
        }

        #endregion
        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double? inputValue = GetDoubleValue(value, culture);
            if (inputValue.HasValue)
            {
                IAbstractSettings settings = parameter as IAbstractSettings;
                // Without settings or a UnitName, the value falls through to plain text.
                if (settings != null && this.UnitName != null)
                {
                    if (settings.ListOfProperties.ContainsKey(this.UnitName))
                    {
                        XElement unitSettings = settings.ListOfProperties[this.UnitName];
                        return inputValue.Value.GetDisplay(unitSettings, PrecisionMask);
                    }
                }
            }
            // A null result becomes an empty string, and a value with no matching unit entry is
            // written with default double formatting.
            return inputValue.ToString();
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // TryParse below uses the current culture, not the culture argument, so decimal
            // separators follow the thread's settings.
            double result = 0.0;
            Debug.WriteLine("ConvertBack input: " + value);
            // Text that does not parse is reported as a conversion failure and nothing is written back.
            if (!Double.TryParse(value.ToString(), out result))
            {
                return DependencyProperty.UnsetValue;
            }
            Debug.WriteLine("ConvertBack parsed: " + result);
            IAbstractSettings settings = parameter as IAbstractSettings;
            if (settings != null && this.UnitName != null)
            {
                if (settings.ListOfProperties.ContainsKey(this.UnitName))
                {
                    XElement unitSettings = settings.ListOfProperties[this.UnitName];
                    // Converts the parsed number with the same unit entry that Convert used for
                    // display.
                    result = result.GetBase(unitSettings);
                }
            }

            // Without settings or a matching entry, the parsed number is returned as is.
            return result;
        }
    }
}
