using System.Windows.Media;

namespace LorneLia.Desktop.Resource
{
    /// <summary>
    /// The Shell's images, taken from the tab module's.
    /// </summary>
    public static class CommonImagesSources
    {
        public static ImageSource ApplicationIcon
        {
            get { return TabModule.Resource.CommonImagesSources.NorvaRo_logo_32; }
        }
    }
}
