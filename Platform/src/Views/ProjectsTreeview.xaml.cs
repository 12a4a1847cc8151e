using System.Windows;
using System.Windows.Controls;

namespace Platform.Views
{
    /// <summary>
    /// Interaction logic for ProjectsTreeview.xaml
    /// </summary>
    internal partial class ProjectsTreeview : UserControl
    {
        /// <summary>
        /// Project tree view; the code-behind only loads its XAML.
        /// </summary>
        public ProjectsTreeview()
        {
            InitializeComponent();
        }
    }
}
