using System.Windows;
using System.Windows.Controls;
using System.Runtime.InteropServices;

namespace Platform.Views
{
    /// <summary>
    /// Interaction logic for LoginStatusBar.xaml
    /// </summary>
    internal partial class LoginStatusBar : UserControl
    {
        /// <summary>
        /// Writes a cookie into the WinINet cookie store for the given URL; returns false on
        /// failure, with the error code kept for GetLastError.
        /// </summary>
        [DllImport("wininet.dll", SetLastError = true, CharSet = CharSet.Auto)]
        static extern bool InternetSetCookie(string lpszUrl, string lpszCookieName, string lpszCookieData);

        public LoginStatusBar()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Manage the Account link click.
        /// The user token is added as a cookie to the url in order to provide automatic login to the user.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hl_accountSettings_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.BaseViewModel viewModel = this.DataContext as ViewModel.BaseViewModel;
            if (viewModel != null)
            {
                BIM.PlatformAccessLayer.PlatformProxy proxy = viewModel.GetProxy();
                if (proxy != null)
                {
                    // The token is expected as "name=value": the part before the first '=' becomes
                    // the cookie name, the next part its data.
                    var token = proxy.GetToken().Split('=');
                    var nav = hl_accountSettings.NavigateUri;
                    var url = nav.ToString();
                    InternetSetCookie(url.Replace(nav.PathAndQuery, string.Empty), token[0], token[1]);

                    Assets.Resources.ResourceProvider rp = new Assets.Resources.ResourceProvider();
                    // Modal and topmost, so the handler blocks until the account window closes.
                    var ww = new Dialogs.WebWindow(url) { Topmost = true };
                    ww.Title = rp.Labels["StatusBar_ChangeAccountSettings"];
                    ww.ShowDialog();
                }
                else
                {
                    System.Windows.MessageBox.Show(viewModel.ToString());
                }
            }
        }

        /// <summary>
        /// Manage the Help link click.
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void hl_help_Click(object sender, RoutedEventArgs e)
        {
            var uri = hl_accountSettings.NavigateUri;
            string url = uri.AbsoluteUri.Replace(uri.PathAndQuery, "/manual/faq");

            Assets.Resources.ResourceProvider rp = new Assets.Resources.ResourceProvider();
            System.Diagnostics.Process.Start(url);
        }
    }
}
