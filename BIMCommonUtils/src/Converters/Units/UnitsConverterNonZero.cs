/*
 * A WPF value converter that shows a number as text in a chosen unit and reads edited text back
 * into a base value, never letting a magnitude below minValue through. Convert reads the bound
 * value with GetDoubleValue and clamps it. If the converter parameter is an IAbstractSettings
 * holding an entry for UnitName, it formats that value with UnitsHelper.GetDisplay. ConvertBack
 * parses the text, applies UnitsHelper.GetBase under the same lookup and clamps the result.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using BIMCommonUtils.Units;
using System.Windows.Data;
using System.Globalization;

namespace BIMCommonUtils.Converters.Units
{
    [ValueConversion(typeof(Double), typeof(String))]
    public class UnitsConverterNonZero : IValueConverter
    {
        /// <summary>
        /// Минимально допустимое по модулю значение
        /// </summary>
        public const double minValue = 0.00001;
        /// <summary>
        /// Название единицы измерения в IAbstractSettings.ListOfProperties
        /// </summary>
        public string UnitName { get; set; }

        /// <summary>
        /// Маска, определяющая точность округления
        /// </summary>
        public string PrecisionMask { get; set; }
        
        /// <summary>
        /// Конвертирует значение в double; значения, меньшие minValue по модулю, заменяются на minValue
        /// </summary>
        protected double? GetDoubleValue( object value, CultureInfo info )
        {
            // Starting at minValue means that any value none of the steps below can read, null
            // included, comes out as minValue.
            double result = minValue;

            // Numbers and strings take this path; strings are read with the invariant culture, so
            // "2.5" gives 2.5 whatever the UI culture.
            if( value is IConvertible )
            {
                result = System.Convert.ToDouble(value, CultureInfo.InvariantCulture);
            }
            else
            {
                // Other values are tried in turn: unboxed as double, then as int, then their
                // ToString text parsed as double, then as int. Each failure falls through to the
                // next attempt.
                try
                {
                    result = (double)value;
                }
                catch( Exception ex )
                {
                    String s = ex.Message;
                    try
                    {
                        s = ex.Message;
                        int intResult = (int)value;
                        result = intResult;
                    }
                    catch( Exception ex2 )
                    {
                        s = ex2.Message;
                        try
                        {
                            s = ex2.Message;
                            double doubbleResult = double.Parse(value.ToString(), CultureInfo.InvariantCulture);
                            result = doubbleResult;
                        }
                        catch( Exception ex3 )
                        {
                            s = ex3.Message;
                            try
                            {
                                s = ex3.Message;
                                int intResult = int.Parse(value.ToString(), CultureInfo.InvariantCulture);
                                result = intResult;
                            }
                            catch( Exception ex4 )
                            {
                                s = ex4.Message;
                            }
                        }

                    }
                }
            }

            // The clamp also replaces small negatives with the positive bound, for example
            // -0.000001 or 0 both become 0.00001.
            if( Math.Abs(result) < minValue )
                result = minValue;

            return result;
        }


        public virtual object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            object result;
            double? dValue = GetDoubleValue(value, culture);
            if( dValue != null )
            {
                if( Math.Abs(dValue.GetValueOrDefault(0)) < minValue )
                    dValue = minValue;
                IAbstractSettings data = parameter as IAbstractSettings;
                // A unit conversion happens only when the parameter is settings containing
                // UnitName. Otherwise the number is shown by ToString in the current culture.
                if( data != null && UnitName != null && data.ListOfProperties.ContainsKey(UnitName) == true )
                {
                    XElement element = data.ListOfProperties[UnitName];
                    // The XElement stored under UnitName describes the unit, and PrecisionMask
                    // controls rounding.
                    result = UnitsHelper.GetDisplay(dValue.Value, element, PrecisionMask);
                }
                else
                {
                    result = dValue.ToString();
                }
            }
            else
            {
                result = String.Empty;
            }

            return result;
        }


        public virtual object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            double result = 0;

            // Parses with the current culture. Unparsable text is rejected and nothing is written back.
            if (!double.TryParse(value.ToString(), out result))
                return System.Windows.DependencyProperty.UnsetValue;

            // Mirrors Convert, turning the displayed unit back into the base unit only when the
            // same settings lookup succeeds.
            if( UnitName != null )
                if( parameter is IAbstractSettings data )
                    if( data.ListOfProperties.ContainsKey(UnitName) == true )
                        result = UnitsHelper.GetBase(result, data.ListOfProperties[UnitName]);

            // Clamped after the unit conversion, so the value written back also keeps magnitude at
            // least minValue.
            if( Math.Abs(result) < minValue )
                result = minValue;

            return result;
        }
    }
}
