/*
 * Renders WPF elements to bitmaps at 96 DPI with premultiplied BGRA pixels. One method lays the
 * element out at its current actual size, renders it and returns PNG bytes in a memory stream. The
 * other paints the element through a VisualBrush into a bitmap.
 */
using System.Windows.Media;
using System.Windows;
using System.IO;
using System.Windows.Media.Imaging;
using System.Windows.Controls;

using System.Windows.Interop;
using System.Security;
using System.Security.Permissions;

namespace BIMCommonUtils.ReportingServices
{
  public class RenderUtils
  {
    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static Stream ExportToPng(FrameworkElement source)
    {

      Size s = new Size(source.ActualWidth, source.ActualHeight);
      // Measuring and arranging at the current actual size forces a layout pass before the element
      // is rendered.
      source.Measure(s);
      source.Arrange(new Rect(s));
      RenderTargetBitmap rt = new RenderTargetBitmap((int)s.Width, (int)s.Height, 96d, 96d, PixelFormats.Pbgra32);
      rt.Render(source);

      PngBitmapEncoder enc = new PngBitmapEncoder();

      enc.Frames.Add(BitmapFrame.Create(rt));

      MemoryStream ms = new MemoryStream();
      enc.Save(ms);

      // After Save the stream's position is at its end, so a caller must rewind it before reading.
      return ms;    
    }

    [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
    public static BitmapSource RenderToBitmapSource(FrameworkElement target)
    {
      int width, height;
      // Returns null for a null target or a zero size after truncation, for example an actual
      // width of 0.6 becomes 0.
      if (target == null || (width = (int)target.ActualWidth) == 0 || (height = (int)target.ActualHeight) == 0)
      {
        return null;
      }

      DrawingVisual drawingVisual = new DrawingVisual();
      Rect bounds = VisualTreeHelper.GetDescendantBounds(target);

      using (DrawingContext context = drawingVisual.RenderOpen())
      {
        VisualBrush vb = new VisualBrush(target);
        // Painting through a VisualBrush at the origin draws the content without its offset in the
        // parent, with the rectangle sized from the descendant bounds.
        context.DrawRectangle(vb, null, new Rect(new Point(), bounds.Size));
      }
      RenderTargetBitmap rtb = new RenderTargetBitmap(width, height, 96d, 96d, PixelFormats.Pbgra32);
      rtb.Render(drawingVisual);
      BitmapSource retval = rtb;
      return retval;
    }
	}
}
