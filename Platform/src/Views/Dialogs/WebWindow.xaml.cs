using System.Windows;

namespace Platform.Views.Dialogs
{
    /// <summary>
    /// Shows a platform web page.
    /// </summary>
    internal partial class WebWindow : Window
    {
        public WebWindow(string url)
        {
            InitializeComponent();
            browser.Navigate(url);
        }
    }
}
