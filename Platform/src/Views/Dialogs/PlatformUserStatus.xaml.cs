/*
 * WPF window code-behind; the constructor only loads the layout declared in XAML.
 */
namespace Platform.Views.Dialogs {

    /// <summary>
    /// PlatformUserStatus
    /// </summary>
    internal partial class PlatformUserStatus : System.Windows.Window {

        public PlatformUserStatus() {
            InitializeComponent();
        }
    }
}
