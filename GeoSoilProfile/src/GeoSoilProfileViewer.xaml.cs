/*
 * Defines a WPF user control with no logic beyond loading its XAML-declared layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace GeoSoilProfile
{
    /// <summary>
    /// 提供可视化土层柱状图
    /// </summary>
    public partial class GeoSoilProfileViewer : UserControl
    {
        public GeoSoilProfileViewer()
        {
            InitializeComponent();
        }
    }
}
