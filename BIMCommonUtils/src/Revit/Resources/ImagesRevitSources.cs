/*
 * Exposes two images from the ImagesRevit resources as WPF ImageSource values, passing each
 * through the static ImagesConverter.BitmapSourceFromImage helper whenever a property is read.
 */
using System.CodeDom.Compiler;
using System.Resources;
using System.Runtime.CompilerServices;
using System.Security;
using System.Security.Cryptography;
using System.Security.Permissions;
using System.Windows;
using System.Windows.Media;
using System.Windows.Threading;

namespace BIMCommonUtils.Revit.Resources
{
	public class ImagesRevitSources : ImagesConverter
	{
		public static ImageSource NorvaRoLogo
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Nothing is stored in this class, so every read calls the converter again.
				return ImagesConverter.BitmapSourceFromImage(ImagesRevit.NorvaRo_logo);
			}
		}

		public static ImageSource NorvaRoLogoSmall
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Same conversion as above, applied to the smaller resource.
				return ImagesConverter.BitmapSourceFromImage(ImagesRevit.NorvaRo_logo___small);
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		public ImagesRevitSources()
		{
		}
	}
}
