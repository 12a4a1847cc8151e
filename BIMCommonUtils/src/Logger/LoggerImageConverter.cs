/*
 * Maps a log entry's type to an icon for WPF data binding. The converter switches on the enum
 * value and reads the matching property of LoggerImagesSources, which turns an image resource into
 * an ImageSource through ImagesConverter.
 */
using System;
using System.Globalization;
using System.Windows.Data;
using System.Windows.Media;

namespace BIMCommonUtils.Logger {
  [ValueConversion( typeof( object ), typeof( string ) )]
  public class LoggerImageConverter : IValueConverter {
    public object Convert( object value, Type targetType, object parameter, CultureInfo culture ) {
      // Unboxing cast: the bound value must be a boxed LogItemTypes, otherwise it throws.
      var logItemType = (LogItemTypes)value;
      ImageSource img = null;

      switch ( logItemType ) {
        case LogItemTypes.DEBUG:
          img = LoggerImagesSources.DebugImage;
          break;
        case LogItemTypes.INFO:
          img = LoggerImagesSources.InfoImage;
          break;
        case LogItemTypes.OK:
          img = LoggerImagesSources.SuccessImage;
          break;
        case LogItemTypes.APP_ERROR:
          img = LoggerImagesSources.AppliactionErrorImage;
          break;
        case LogItemTypes.DATA_ERROR:
          img = LoggerImagesSources.DataErrorImage;
          break;
        // Any enum value not listed here leaves img null, so the binding receives null.
        default: break;
      }
      return img;
    }
    public object ConvertBack( object value, Type targetType, object parameter, CultureInfo culture ) {
      // Conversion from an image back to a log type is not supported, so null is always returned.
      return null;
    }
  }

  /// <summary>
  /// No property caches its result, so each read converts the resource again and each Convert call
  /// yields a new ImageSource.
  /// </summary>
  public static class LoggerImagesSources {

    public static ImageSource AppliactionErrorImage {
      get { return (ImageSource)ImagesConverter.BitmapSourceFromImage( LoggerImages.error ); }
    }
    public static ImageSource DataErrorImage {
      get { return (ImageSource)ImagesConverter.BitmapSourceFromImage( LoggerImages.data_error ); }
    }
    public static ImageSource InfoImage {
      get { return (ImageSource)ImagesConverter.BitmapSourceFromImage( LoggerImages.info ); }
    }
    public static ImageSource DebugImage {
      get { return (ImageSource)ImagesConverter.BitmapSourceFromImage( LoggerImages.debug ); }
    }
    public static ImageSource SuccessImage {
      get { return (ImageSource)ImagesConverter.BitmapSourceFromImage( LoggerImages.success ); }
    }

  }
}
