/*
 * Formats a byte count as a megabyte or kilobyte string with two decimals for WPF binding, and
 * parses such a string back into bytes.
 */
using System;
using System.Windows.Data;


namespace Platform.Assets.Converters
{
  class DoubleToDiskSpaceStringConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      var val = (double)value;
      // 1048576 is 1024 squared, so both units are worked out up front and the threshold below
      // picks one.
      double mb = val / 1048576;
      double kb = val / 1024;
      string result;
      // Megabytes are shown from 0.01 MB, about 10486 bytes; 5000 bytes gives 0.0048 MB, so it
      // shows "4.88 KB".
      if (Math.Abs(mb) >= 0.01)
      {
        result = string.Format("{0:0.00} MB", mb);
      }
      else
      {
        result = string.Format("{0:0.00} KB", kb);
      }
      return result;
    }

    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      double result = 0;
      var val = (string)value;
      // Drops the last three characters, the unit suffix, so "1.50 MB" becomes 1.5 * 1024 * 1024 =
      // 1572864; if parsing fails the result stays 0.
      double.TryParse(val.Substring(0, val.Length - 3), out result);
      result *= 1024;
      if (val.Contains("M"))
        result *= 1024;
      return result;
    }
  }
}
