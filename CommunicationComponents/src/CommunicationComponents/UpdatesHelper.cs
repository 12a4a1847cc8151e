using CommonControls.Configuration;
using CommonControls.Containers;
using CommunicationComponents.Configuration.CommonCommunicationSettings;
using CommunicationComponents.Properties;
using System;
using System.Drawing;
using System.IO;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;

namespace CommunicationComponents
{
    public class UpdatesHelper
    {
        /// <summary>
        /// This single window is shared by every caller. It is reset only when the previous one has
        /// been disposed. It holds the host as a plain form; the hosted control is reached through
        /// the host while the form is built.
        /// </summary>
        private static Form updatesForm;
        /// <summary>
        /// Shows the updates form.
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> that presents the window owner.</param>
        /// <param name="settings">A <see cref="ICommonAppSettings"/> that presents the settings.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowUpdatesControl(IWin32Window owner, ICommonAppSettings settings)
        {
            ShowUpdatesForm(owner, settings, null, null);
        }

        /// <summary>
        /// Shows the updates form.
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> that presents the window owner.</param>
        /// <param name="settings">A <see cref="ICommonAppSettings"/> that presents the settings.</param>
        /// <param name="ico">A <see cref="Icon"/> that specifies the icon of the window.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowUpdatesControl(IWin32Window owner, ICommonAppSettings settings, Icon ico)
        {
            ShowUpdatesForm(owner, settings, ico, null);
        }
        /// <summary>
        /// Shows the updates form.
        /// </summary>
        /// <param name="owner">A <see cref="IWin32Window"/> that presents the window owner.</param>
        /// <param name="settings">A <see cref="ICommonAppSettings"/> that presents the settings.</param>
        /// <param name="ico">A <see cref="Icon"/> that specifies the icon of the window.</param>
        /// <param name="title">The title of the form.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void ShowUpdatesControl(IWin32Window owner, ICommonAppSettings settings, Icon ico, string title)
        {
            ShowUpdatesForm(owner, settings, ico, title);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void ShowUpdatesForm(IWin32Window owner, ICommonAppSettings settings, Icon ico, string title)
        {
            var addressProvider = new UpdatesAddressProvider();
            addressProvider.settings = settings;
            // Only one updates window exists at a time. If it is still open, it is brought to the
            // front and the new owner, icon and title are ignored.
            if (updatesForm != null && !updatesForm.IsDisposed)
            {
                updatesForm.BringToFront();
                return;
            }
            ContactControl cc = new ContactControl(addressProvider.settings);
            WPFHost<ContactControl> host = new WPFHost<ContactControl>(cc, Properties.Resources.UpdatesFormTitle, ico);
            updatesForm = host;

            if (host.HostedControl != null)
            {
                ContactControl hc = host.HostedControl;
                // The address is resolved each time the control asks for it, so it reflects the
                // settings at that moment.
                hc.GetAddress += new ContactControl.GetAddressDelegate(addressProvider.GetUpdatesAddress);
            }
            updatesForm.Width = 690; updatesForm.Height = 250;
            updatesForm.StartPosition = FormStartPosition.CenterScreen;
            updatesForm.Padding = new Padding(0);

            // A blank or whitespace title keeps the resource title set above.
            if (string.IsNullOrWhiteSpace(title) == false) updatesForm.Text = title;
            updatesForm.Show(owner);
            return;
        }

        private sealed class UpdatesAddressProvider
        {
            public ICommonAppSettings settings;
            [MethodImpl(MethodImplOptions.NoInlining)]
            public string GetUpdatesAddress()
            {
                // Settings without communication support give a null address.
                if (settings != null && (settings is ICommonCommunicationSettings))
                {
                    return (settings as ICommonCommunicationSettings).UpdatesAddress;
                }
                return null;
            }
        }

        /// <summary>
        /// Checks if any update is available.
        /// </summary>
        /// <param name="settings">A <see cref="ICommonAppSettings"/> object containing settings.</param>
        /// <param name="callmeback">A <see cref="Action"/> that receives whether a new version is available.</param>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static void CheckIfNewVersionIsAvailable(ICommonAppSettings settings, Action<bool> callmeback)
        {
            Func< ICommonAppSettings, bool> work = CheckForUpdate;
            // CheckForUpdate runs on a thread-pool thread. The callback is passed as the async
            // state so OnCheckCompleted can recover it.
            work.BeginInvoke(settings, OnCheckCompleted, callmeback);
        }
        
        [MethodImpl(MethodImplOptions.NoInlining)]
        private static void OnCheckCompleted(IAsyncResult res)
        {
            // This cast recovers the original delegate so EndInvoke can be called on it, which
            // collects the result of CheckForUpdate.
            var asyncobj = res as System.Runtime.Remoting.Messaging.AsyncResult;
            Func<ICommonAppSettings, bool> work = asyncobj.AsyncDelegate as Func<ICommonAppSettings, bool>;
            bool isAvailable = work.EndInvoke(res);
            Action<bool> callmeback = asyncobj.AsyncState as Action<bool>;
            // This runs on the worker thread, not the UI thread. A callback that touches controls
            // has to marshal back to the UI thread itself, and a null callback throws here.
            callmeback(isAvailable);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private static bool CheckForUpdate(ICommonAppSettings settings)
        {
            try
            {
                string updatefilename = null;
                if (settings != null && settings is ICommonCommunicationSettings)
                {
                    var communicationSettings = settings as ICommonCommunicationSettings;
                    // UpdatesAddress is used as a format string, with {0} for the parsed version
                    // and {1} for the UI culture name. For example, "upd_{0}_{1}" with version
                    // "2.1" and culture "de-DE" gives "upd_2.1_de-DE.txt".
                    updatefilename = string.Format(communicationSettings.UpdatesAddress, CommonAppSettings.ParsedVersionString(settings.VersionInfo), CommunicationComponentsHelper.GetCurrentCultureUI().ToString()) + ".txt";
                }

                // If the settings do not implement ICommonCommunicationSettings, the file name
                // stays null, Create throws, and the catch below reports false.
                WebRequest updatewechecken = WebRequest.Create(updatefilename);

                WebResponse we = updatewechecken.GetResponse();
                Stream responsestream = we.GetResponseStream();
                StreamReader sr = new StreamReader(responsestream);
                string updatecontent = sr.ReadToEnd();
                sr.Close();
                we.Close();

                // The whole response must equal the YES resource exactly. There is no trimming or
                // case folding, so any other content means no update.
                if (updatecontent == Properties.Resources.YES)
                {
                    return true;
                }

                return false;
            }
            catch
            {
                return false;
            }
        }
    }
}
