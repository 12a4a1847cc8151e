/*
 * Code-behind for a WPF user control whose constructor only loads its XAML-defined layout.
 */
using System.Windows;
using System.Windows.Controls;

namespace Platform.Views
{
    /// <summary>
    /// CommentTmp.xaml 的交互逻辑
    /// </summary>
    public partial class CommentTmp : UserControl
    {
        public CommentTmp()
        {
            InitializeComponent();
        }
    }
}
