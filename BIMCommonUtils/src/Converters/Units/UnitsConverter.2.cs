/*
 * Converts numbers to display text and back for WPF bindings, using a unit definition looked up by
 * UnitName in the IAbstractSettings passed as the converter parameter. Convert first normalizes
 * the incoming value to a nullable double with GetDoubleValue, then formats it through
 * UnitsHelper.GetDisplay with PrecisionMask. ConvertBack parses the edited text and converts it
 * with UnitsHelper.GetBase. Without settings, a UnitName or a matching entry, numbers pass through
 * with no unit conversion.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Xml.Linq;
using System.Diagnostics;
namespace BIMCommonUtils.Converters.Units
{
    [ValueConversion(typeof(double), typeof(string))]
    public class UnitsConverter : IValueConverter
    {
        private string unitName;
		private string precisionMask;
        public string UnitName
        {
            get => unitName;
            set => unitName = value;
        }
        public string PrecisionMask
        {
            get => precisionMask;
            set => precisionMask = value;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        protected double? GetDoubleValue(
            object
            value,
            CultureInfo info)
        {
            double? ret;
            ret = null;
            // IConvertible values such as strings and numeric types are converted with the
            // invariant culture, so "2.5" gives 2.5, while unconvertible text like "abc" throws,
            // is caught, and leaves null.
            if(value is IConvertible)
            {
                try
                {
                    ret = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                catch(Exception)
                {
                }
            }
            else
            {
                try
                {
                    // Other values are tried in turn as a boxed double, a boxed int, then their
                    // ToString text parsed as double and as int; each failure is swallowed and
                    // moves on to the next attempt.
                    ret = (double)value;
                }
                catch(Exception)
                {
					try
					{
						int ret_i = (int)value;
						ret = ret_i *  1.0d;
					}
					catch (Exception)
					{
                        double ret_d;
						try
						{
							ret_d = double.Parse(value.ToString(), CultureInfo.InvariantCulture);
							ret = ret_d ;
						}
						catch (Exception)
						{
							try
							{
							    ret_d = int.Parse(value.ToString(), CultureInfo.InvariantCulture);
							    ret = ret_d *  1.0d;

							}
							catch (Exception)
							{
							}
						}
					}
                }
            }
            // A null value fails every attempt and yields null.
            return ret;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual object Convert(object value, 
            Type targetType, 
            object parameter, 
            CultureInfo culture)
        {
            double? dbl = GetDoubleValue(value, culture);
            IAbstractSettings conv = parameter as IAbstractSettings;
            XElement unit;
            object _ret;
            // Unit conversion happens only when the parameter implements IAbstractSettings,
            // UnitName is set, and the settings hold an entry under that name.
            if(conv != null && UnitName != null && conv.ListOfProperties.ContainsKey(UnitName))
            {
                unit = conv.ListOfProperties[UnitName];
                if (dbl.HasValue)
                {
                    _ret = UnitsHelper.GetDisplay(dbl.Value, 
                        unit, PrecisionMask);
                }
                else
                {
                    // When no number could be read, Nullable's ToString returns an empty string.
                    _ret = dbl.ToString();
                }
            }
            else
            {
                // Falls back to ToString with the current culture and no unit or precision
                // applied.
                _ret = dbl.ToString();
            }
            return _ret;
        }
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public virtual object ConvertBack(object value, 
            Type targetType, 
            object parameter, 
            CultureInfo culture)
        {
            double _value;
            // Debug.WriteLine output appears only in builds with DEBUG defined.
            Debug.WriteLine(" value =" + value);
            // Text that does not parse is reported as a conversion failure and nothing is written back.
            if (!double.TryParse(value.ToString(), out _value))
                return System.Windows.DependencyProperty.UnsetValue;
            Debug.WriteLine(" _value =" + _value);
			IAbstractSettings conv = parameter as IAbstractSettings;
            XElement unit;
            object _ret;

            if (conv != null)
            {
                if (UnitName != null && conv.ListOfProperties.ContainsKey(UnitName))
                {
                    unit = conv.ListOfProperties[UnitName];
                    // Turns the number typed in the displayed unit back into the base value stored
                    // on the source.
                    _value =
                        UnitsHelper.GetBase(_value, unit);
                    _ret = _value;
                }
                else
                {
                    _ret = _value;
                }
            }
            else
            {
                _ret = _value;

            }
            // Whichever branch ran, the result is a boxed double.
            return _ret;
        }
    }
}
