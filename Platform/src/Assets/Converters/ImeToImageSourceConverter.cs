/*
 * Maps a file extension string to the pack URI of an icon image in the PlatformWPF assembly, so
 * bound file lists can show a type icon.
 */
using System;
using System.Windows.Data;


namespace Platform.Assets.Converters
{
  class ImeToImageSourceConverter : IValueConverter
  {
    public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      string result;
      // Values that are not strings become null here and fall to the default icon. Matching is
      // exact and case-sensitive, so ".JPG" also gets the default, and the leading dot is
      // required.
      switch (value as string)
      {
        case ".jpg":
        case ".gif":
        case ".png":
        case ".bmp":
          result = "/PlatformWPF;component/Assets/Images/files/picture.png";
          break;
        case ".mov":
        case ".mp4":
        case ".avi":
          result = "/PlatformWPF;component/Assets/Images/files/film.png";
          break;
        case ".mp3":
          result = "/PlatformWPF;component/Assets/Images/files/document_music.png";
          break;
        case ".doc":
        case ".docx":
          result = "/PlatformWPF;component/Assets/Images/files/document_word.png";
          break;
        case ".xls":
        case ".xlsx":
          result = "/PlatformWPF;component/Assets/Images/files/document_word.png";
          break;
        case ".ppt":
        case ".pptx":
          result = "/PlatformWPF;component/Assets/Images/files/document_powerpoint.png";
          break;
        case ".pdf":
          result = "/PlatformWPF;component/Assets/Images/files/document_pdf_text.png";
          break;

        // These extensions get their own small icons rather than a generic document image.
        case ".rtd":
          result = "/PlatformWPF;component/Assets/Images/files/auto_robot_sm.png";
          break;
        case ".rvt":
        case ".rfa":
          result = "/PlatformWPF;component/Assets/Images/files/auto_revit_sm.png";
          break;
        case ".dwg":
          result = "/PlatformWPF;component/Assets/Images/files/auto_autocad_sm.png";
          break;
        // Any extension not listed above, including empty or null, uses this fallback icon.
        default:
          result = "/PlatformWPF;component/Assets/Images/files/document_hf.png";
          break;
      }
      return result;
    }

    /// <summary>
    /// The converter is one-way, so binding an icon back to an extension is refused.
    /// </summary>
    public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
    {
      throw new NotSupportedException();
    }
  }
}
