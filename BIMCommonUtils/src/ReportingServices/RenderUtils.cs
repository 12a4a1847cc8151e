/*
 * Renders a laid-out WPF element to an image, either re-laying it out at its current size and
 * PNG-encoding it into a memory stream, or painting it through a visual brush into a bitmap, both
 * at 96 DPI in premultiplied BGRA.
 */
using System.IO;
using System.Windows;
using System.Windows.Media;
using System.Windows.Media.Imaging;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.ReportingServices{
    public class RenderUtils{
	[MethodImpl(MethodImplOptions.NoInlining)]
	    public static Stream ExportToPng(FrameworkElement source){ 
		Size size = new Size(source.ActualWidth, source.ActualHeight);
		source.Measure(size);
		source.Arrange(new Rect(size));

		// Casting truncates, so an ActualWidth of 120.7 gives a 120-pixel-wide bitmap.
		RenderTargetBitmap renderBitmap = new RenderTargetBitmap((int)size.Width, (int)size.Height, 96, 96, PixelFormats.Pbgra32);
		renderBitmap.Render(source);

		MemoryStream stream = new MemoryStream();
		PngBitmapEncoder pngImage = new PngBitmapEncoder();
		pngImage.Frames.Add(BitmapFrame.Create(renderBitmap));
		pngImage.Save(stream);
		return stream;
	    }
	[MethodImpl(MethodImplOptions.NoInlining)]
	    public static BitmapSource RenderToBitmapSource(FrameworkElement target) {
		if (target == null) {
		    return null;
		}
		int width = (int)target.ActualWidth;
		int height = (int)target.ActualHeight;
		if (width == 0 || height == 0) {
		    return null;
		}
		Rect b = VisualTreeHelper.GetDescendantBounds(target);
		RenderTargetBitmap bmp = new RenderTargetBitmap(width, height, 96, 96, PixelFormats.Pbgra32);
		DrawingVisual drawingVisual = new DrawingVisual();
		using (DrawingContext drawingContext = drawingVisual.RenderOpen()) {
		    VisualBrush v_brush = new VisualBrush(target);
		    // Drawing the brush at the origin, sized to the descendant bounds, places the content
		    // at (0,0) whatever the element's offset in its parent; anything past width by height
		    // is cut off.
		    drawingContext.DrawRectangle(v_brush, null, new Rect(default(Point), b.Size));
		}
		bmp.Render(drawingVisual);
		return bmp;
	    }
    }
}
