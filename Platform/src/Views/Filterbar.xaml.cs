/*
 * WPF user control code-behind whose constructor only builds its XAML-defined content.
 */
namespace Platform.Views {

    /// <summary>
    /// Filterbar
    /// </summary>
    internal partial class FilterBar : System.Windows.Controls.UserControl {

        public FilterBar() {
            InitializeComponent();
        }
    }
}
