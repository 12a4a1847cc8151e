using System.Windows.Media;
using System.Runtime.CompilerServices;

namespace GeoSoilProfile.SoilViewer
{
    /// <summary>
    /// Класс с общими настройками, которые не доступны при создании коллекции слоев
    /// </summary>
    public class ViewerSettings
    {
        /// <summary>
        /// Цвет для стрелочек с обозначениями уровней 
        /// </summary>
        public System.Windows.Media.SolidColorBrush arrowBrush;
        /// <summary>
        /// Цвет для оси разреза
        /// </summary>
        public System.Windows.Media.SolidColorBrush chartBrush;
        /// <summary>
        /// Цвет для штрихов на оси разреза
        /// </summary>
        public System.Windows.Media.SolidColorBrush strokeBrush;
        /// <summary>
        /// Цвет для описаний грунтов на разрезе
        /// </summary>
        public System.Windows.Media.SolidColorBrush mainTextBrush;
        /// <summary>
        /// Цвет для описаний значений на разрезе
        /// </summary>
        public System.Windows.Media.SolidColorBrush chartTextBrush;
        /// <summary>
        /// Цвет для линий уровней
        /// </summary>
        public System.Windows.Media.SolidColorBrush levelLineBrush;

        /// <summary>
        /// Offsets inside the section, kept as whole numbers.
        /// </summary>
        public int BottomInternalOffset;
        public int RightInternalOffset;

        [MethodImpl(MethodImplOptions.NoInlining)]
        public ViewerSettings()
        {
        }
    }
}
