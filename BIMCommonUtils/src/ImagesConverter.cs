/*
 * Converts a System.Drawing image to a WPF BitmapSource by encoding it as PNG in memory and
 * decoding the first frame.
 */
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows.Media.Imaging;

namespace BIMCommonUtils
{
	public class ImagesConverter
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public static BitmapSource BitmapSourceFromImage(System.Drawing.Image img)
		{
			MemoryStream memoryStream = new MemoryStream();
			img.Save(memoryStream, System.Drawing.Imaging.ImageFormat.Png);
			// The stream is not disposed because, with the default cache option, the decoder may
			// read pixels from it only when they are first used.
			BitmapDecoder bitmapDecoder = new PngBitmapDecoder(memoryStream, BitmapCreateOptions.PreservePixelFormat, BitmapCacheOption.Default);
			BitmapSource bitmapSource = bitmapDecoder.Frames[0];
			return bitmapSource;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImagesConverter()
		{
		}
	}
}
