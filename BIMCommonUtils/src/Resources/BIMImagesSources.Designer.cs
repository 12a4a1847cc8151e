namespace BIMCommonUtils.Resources {
    using System.Windows.Media;
    
    
    /// <summary>
    ///   Exposes the images of BIMImages as WPF image sources.
    /// </summary>
    public class BIMImagesSources : ImagesConverter {
        public static System.Windows.Media.ImageSource PlIco { get { return ImagesConverter.BitmapSourceFromImage(BIMImages.pl); } }
        public static System.Windows.Media.ImageSource EnIco { get { return ImagesConverter.BitmapSourceFromImage(BIMImages.gb); } }
        public static System.Windows.Media.ImageSource FrIco { get { return ImagesConverter.BitmapSourceFromImage(BIMImages.fr); } }
        public static System.Windows.Media.ImageSource PrintToolbarIco { get { return ImagesConverter.BitmapSourceFromImage(BIMImages.TOOLBAR_print); } }
        public static System.Windows.Media.ImageSource AboutLogo { get { return ImagesConverter.BitmapSourceFromImage(BIMImages.About_logo); } }
        public static System.Windows.Media.ImageSource AboutLogoShort { get { return ImagesConverter.BitmapSourceFromImage(BIMImages.Logo_NorvaRo_Short); } }
    }
}
