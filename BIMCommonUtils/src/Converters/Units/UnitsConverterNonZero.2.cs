/*
 * Formats a double as display text for a WPF binding and parses text back into a double, keeping
 * every result's magnitude at or above minValue. Convert reads the bound value through
 * GetDoubleValue, then formats it with UnitsHelper.GetDisplay and PrecisionMask when the converter
 * parameter is an IAbstractSettings whose ListOfProperties has an entry for UnitName. ConvertBack
 * parses the text and, after the same lookup, maps it to base units with UnitsHelper.GetBase
 * before applying the lower bound. UnitName and PrecisionMask are instance settings shared by both
 * directions.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows;

namespace BIMCommonUtils.Converters.Units
{ 
    [ValueConversion(typeof(double), typeof(string))]
    public class UnitsConverterNonZero : IValueConverter
    {
        /// <summary>
        /// Smallest magnitude allowed. Any smaller value, including a small negative one such as
        /// -0.000005, is replaced by this positive value.
        /// </summary>
        public const double minValue = 0.00001;

        public string UnitName { get; set; }
        public string PrecisionMask { get; set; }

        protected double? GetDoubleValue(object value, CultureInfo info)
        {
            // Starting at minValue means any input that no conversion below can read ends up as
            // 0.00001 rather than 0.
            double result = minValue;
            if (value is IConvertible)
            {
                try
                {
                    result = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
                }
                catch (Exception)
                {
                }
            }
            else
            {
                try
                {
                    // Other types try, in order, unboxing as double, unboxing as int, then parsing
                    // ToString() as double and as int. A null value fails every step and keeps
                    // minValue.
                    result = (double)value;
                }
                catch (Exception ex)
                {
                    try
                    {
                        string exMsg = ex.Message;
                        int ii = (int)value;
                        result = ii * 1.0;
                    }
                    catch(Exception exx)
                    {
                        try
                        {
                            string exMsg = exx.Message;
                            var dd = double.Parse(value.ToString(), CultureInfo.InvariantCulture);
                            result = dd;
                        }
                        catch (Exception exxx)
                        {
                            try
                        {
                            string exMsg = exxx.Message;
                            var dd = int.Parse(value.ToString(), CultureInfo.InvariantCulture);
                            result = dd * 1.0;
                        }
                        catch (Exception exxxx)
                            {
                                string exMsg = exxxx.Message;
                            }
                        }
                    }
                }
            }

            if (Math.Abs(result) < minValue)
                result = minValue;


            return result;
        }

        #region IValueConverter Members

        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double? d;
            d = GetDoubleValue(value, culture);
            bool b = !d.HasValue;
            if (b)
                return string.Empty;
            b = Math.Abs(d.Value) < minValue;
            if (b)
                d = minValue;
            var pars = parameter as IAbstractSettings;
            // Without settings, a unit name or a matching entry, the number is shown unformatted
            // with ToString().
            b = null == pars || null == UnitName || !pars.ListOfProperties.ContainsKey(UnitName);
            if (b)
                return d.ToString();
            var xx = pars.ListOfProperties[UnitName];
            var xs = UnitsHelper.GetDisplay(d.Value, xx, PrecisionMask);
            return xs;
            
        }

        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double i;

            System.Diagnostics.Debug.WriteLine($"ZNUL: {value}");
            // If the parse fails, the input is rejected and nothing is written back to the source.
            if (!double.TryParse(value.ToString(), out i))
                return DependencyProperty.UnsetValue;
            System.Diagnostics.Debug.WriteLine($"CB: {i}");
            var sss = parameter as IAbstractSettings;

            bool b = null == sss || null == UnitName || !sss.ListOfProperties.ContainsKey(UnitName);
            if (!b)
            {
                var aaa = sss.ListOfProperties[UnitName];
                i = UnitsHelper.GetBase(i, aaa);
            }

            // The bound is applied after conversion to base units, so text "0" returns 0.00001 in
            // base units.
            b = Math.Abs(i) < minValue;
            if (b)
                i = minValue;

            return i;
        }
        #endregion
    }
}
