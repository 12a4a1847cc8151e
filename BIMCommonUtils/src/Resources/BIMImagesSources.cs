using System.Windows.Media;

namespace BIMCommonUtils.Resources
{
    ///<summary>Holds image sources used throughout the BIM framework.</summary>
    public class BIMImagesSources : ImagesConverter
    {
        ///<summary>Returns PlIco logo.</summary>
        public static ImageSource PlIco
        {
            // Every read runs the conversion again, because nothing is stored in this class.
            // Callers that need the same image many times should keep the returned source.
            get { return BitmapSourceFromImage(BIMImages.pl); }
        }
        ///<summary>Returns EnIco logo.</summary>
        public static ImageSource EnIco
        {
            // The English icon comes from the resource named gb, not en.
            get { return BitmapSourceFromImage(BIMImages.gb); }
        }
        ///<summary>Returns FrIco logo.</summary>
        public static ImageSource FrIco
        {
            get { return BitmapSourceFromImage(BIMImages.fr); }
        }
        ///<summary>Returns PrintToolbarIco image icon.</summary>
        public static ImageSource PrintToolbarIco
        {
            get { return BitmapSourceFromImage(BIMImages.TOOLBAR_print); }
        }
        ///<summary>Returns AboutLogo image logo.</summary>
        public static ImageSource AboutLogo
        {
            get { return BitmapSourceFromImage(BIMImages.About_logo); }
        }
        ///<summary>Returns AboutLogoShort icon.</summary>
        public static ImageSource AboutLogoShort
        {
            // The short logo comes from a differently named resource than AboutLogo, so the two
            // can change independently.
            get { return BitmapSourceFromImage(BIMImages.Logo_NorvaRo_Short); }
        }

    }
}
