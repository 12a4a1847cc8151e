/*
 * Shortens a bound value's text for display through WPF data binding. A null value passes through
 * unchanged. Any other value becomes its string form, cut to MaxWidth characters plus a fixed
 * suffix when longer.
 */
namespace BIMCommonUtils.Logger
{
    using System;
    using System.Globalization;
    using System.Windows.Data;

    [ValueConversion(typeof(object), typeof(string))]
    public class MenuLoggerMessageConverter : IValueConverter
    {
        private const string TruncationSuffix = "<unreadable suffix>";

        /// <summary>
        /// Static, so every converter instance shares it and a change applies to all later
        /// conversions.
        /// </summary>
        public static int MaxWidth = 40;

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            string message = string.Empty;
            if (value != null)
            {
                try
                {
                    message = value.ToString();
                    if (message.Length > MaxWidth)
                    {
                        // With MaxWidth 40, a 50-character message keeps its first 40 characters
                        // followed by the suffix.
                        message = message.Substring(0, MaxWidth) + TruncationSuffix;
                    }
                }
                catch (Exception ex)
                {
                    ex.ToString();
                }

                // If ToString throws, message is still empty here, so the binding receives an
                // empty string.
                value = message;
            }

            return value;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return value;
        }
    }
}
