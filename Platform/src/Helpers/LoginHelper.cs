/*
 * Signs a PlatformProxy in, first through its automatic login and, failing that, through a login
 * dialog owned by the given window. The dialog repeats until the proxy accepts the credentials or
 * the user declines to retry. Any exception along the way is reported as a connection failure and
 * yields false.
 */
using System;
using BIM.PlatformAccessLayer;
using Platform.Assets.Resources;
using Platform.Views.Dialogs;
using System.Windows;
using System.Windows.Controls;

namespace Platform.Helpers
{
    internal static class LoginHelper
    {
        internal static bool Login(PlatformProxy proxy, Window owner)
        {
            try
            {

                // When AutoLog succeeds, no dialog is shown and the method returns true at once.
                if (!proxy.AutoLog())
                {
                    

                    string login = string.Empty;
                    string pass = string.Empty;
                    bool rememberMe = true;
                    // The lambda writes into the captured locals. If the dialog is cancelled they
                    // keep their previous values, so a first cancel submits empty credentials and
                    // a later cancel resubmits the last ones entered.
                    Action acquireLoginAndPassword =
                        () =>
                        {
                            LoginDialog loginDialog = new LoginDialog();
                            loginDialog.Owner = owner;
                            if (loginDialog.ShowDialog() == true)
                            {
                                login = loginDialog.tb_login.Text;
                                pass = loginDialog.tb_password.Password;
                                rememberMe = loginDialog.cb_rememberMe.IsChecked == true;
                            }
                        };
                    bool loginResult = false;
                    do
                    {
                        acquireLoginAndPassword();
                        // Assigned before every Login call; it stays true if the dialog was
                        // cancelled on the first pass.
                        proxy.RememberMe = rememberMe;
                        loginResult = proxy.Login(login, pass);

                        if (!loginResult)
                        {
                            // Yes loops back to a fresh dialog, and No ends the attempt with
                            // false.
                            MessageBoxResult messageResult = MessageBox.Show(Labels.InvalidLoginMessage, Labels.InvalidLoginCaption, MessageBoxButton.YesNo);
                            if (messageResult == MessageBoxResult.No)
                            {
                                return false;
                            }
                        }
                    }
                    while (!loginResult);
                }
                return true;
            }
            catch
            {
                // Exceptions from AutoLog, the dialog or Login all land here. The message text
                // comes from a new ResourceProvider's Labels rather than the static Labels used
                // above.
                Assets.Resources.ResourceProvider provider = new Assets.Resources.ResourceProvider();
                MessageBox.Show(provider.Labels["ConnectionFail"], provider.Labels["Common_ErrorWindowTitle"], MessageBoxButton.OK);
                return false;
            }
        }

    }
}
