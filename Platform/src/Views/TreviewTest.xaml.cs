/*
 * Hosts a tree view whose item Selected and preview double-click events are marked handled, which
 * stops them from routing further up the element tree.
 */
using System.Windows;
using System.Windows.Controls;

namespace Platform.Views
{
    /// <summary>
    /// Interaction logic for TreviewTest.xaml
    /// </summary>
    public partial class TreviewTest : System.Windows.Controls.UserControl
    {
        public TreviewTest()
        {
            InitializeComponent();
        }

        private void TreeViewItem_Selected(object sender, RoutedEventArgs e)
        {
            e.Handled = true;
        }

        /// <summary>
        /// Marking the preview event handled also keeps the bubbling MouseDoubleClick from reaching
        /// ordinary handlers.
        /// </summary>
        private void TreeViewItem_PreviewMouseDoubleClick(object sender, System.Windows.Input.MouseButtonEventArgs e)
        {
            int readClicks = e.ClickCount;
            e.Handled = true;
        }
    }
}
