/*
 * Defines a WPF window whose only behaviour is building its layout from the accompanying XAML
 * markup.
 */
using System.Windows;
using System.Windows.Controls;
using System.Data.OleDb;
using System.Windows.Threading;

namespace GeoSoilProfile
{
    /// <summary>
    /// 数据字段栏选择
    /// </summary>
    public partial class DataGridColumnsFilter : Window
    {
        public DataGridColumnsFilter()
        {
            InitializeComponent();
        }
    }
}
