using System.Windows;

namespace Platform.Views.Dialogs
{
    /// <summary>
    /// Asks for the platform login; LoginHelper reads the fields after OK.
    /// </summary>
    internal partial class LoginDialog : Window
    {
        public LoginDialog()
        {
            InitializeComponent();
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
