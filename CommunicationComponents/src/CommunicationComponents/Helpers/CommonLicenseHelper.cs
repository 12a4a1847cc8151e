using System;
using System.Windows.Forms;
using CommonControls.Containers;
using System.IO;
using CommunicationComponents.Configuration.CommonLicenseSettings;
using CommonControls.Configuration;
using CommunicationComponents.Properties;

namespace CommunicationComponents.Helpers
{
    /// <summary>
    /// This class is a license helper class. Use this class for all licensing issues. Implement the missing members and you are ready.
    /// </summary>
    public abstract class CommonLicenseHelper
    {
        #region Fields

        /// <summary>
        /// Search pattern for existing license files that are replaced by a delivered nodelocked license.
        /// </summary>
        private const string LicenseFileSearchPattern = "LICENSE_FILE_PATTERN";

        /// <summary>
        /// Static host window.
        /// </summary>
        private static WPFHost<LicenseMode> hostWindow;

        /// <summary>
        /// Common license settings that add common settings to the default settings object.
        /// </summary>
        private ICommonAppSettings commonLicenseSettings;

        #endregion

        #region Constructors

        /// <summary>
        /// Initializes a new instance of the <see cref="CommonLicenseHelper"/> class.
        /// </summary>
        public CommonLicenseHelper(ICommonAppSettings settings)
        {
            // Stored as given, null included. Only the ICommonLicenseSettings view of it is used,
            // through CommonLicenseSettings.
            this.commonLicenseSettings = settings;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets the working folder path.
        /// </summary>
        public abstract string WorkingFolderPath { get; }

        /// <summary>
        /// Gets the license folder path.
        /// </summary>
        public virtual string LicenseFolderPath
        {
            // The path follows overrides of WorkingFolderPath. For example, working folder C:\App
            // with LicenseFolder "Lic" gives C:\App\Lic.
            get { return Path.Combine(WorkingFolderPath, CommonLicenseSettings.LicenseFolder); }
        }

        /// <summary>
        /// Gets the trial license folder path.
        /// </summary>
        public virtual string TrialLicenseFolderPath
        {
            // The trial folder sits under the working folder, next to the licence folder, not
            // inside it.
            get { return Path.Combine(WorkingFolderPath, CommonLicenseSettings.TrialLicenseFolder); }
        }

        /// <summary>
        /// Gets the license file path.
        /// </summary>
        public virtual string LicenseFilePath
        {
            // This is built from the LicenseFolderPath property, not the field values, so
            // overriding the folder also moves the file. For example, C:\App\Lic plus "a.lic"
            // gives C:\App\Lic\a.lic.
            get { return Path.Combine(LicenseFolderPath, CommonLicenseSettings.LicenseFilename); }
        }

        /// <summary>
        /// Gets the trial license file path.
        /// </summary>
        public virtual string TrialLicenseFilePath
        {
            // Trial licences never share a path with LicenseFilePath unless the settings give both
            // the same folder and file name.
            get { return Path.Combine(TrialLicenseFolderPath, CommonLicenseSettings.TrialLicenseFilename); }
        }

        #endregion

        #region Methods

        /// <summary>
        /// Shows the license mode dialog base.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="enableDemoOrTrial">if set to <c>true</c> if demo and trial mode are enabled.</param>
        /// <returns>The result</returns>
        public virtual DialogResult ShowLicenseModeDialogBase(string title, IWin32Window parent, System.Drawing.Icon ico, bool enableDemoOrTrial)
        {
            // Callers who pass false hide the demo and trial choices. All shorter overloads enable
            // them.
            return ShowLicenseModeWindow(title, parent, ico, enableDemoOrTrial);
        }

        /// <summary>
        /// Shows the license mode dialog base.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="parent">The parent.</param>
        /// <returns>The dialog result.</returns>
        public virtual DialogResult ShowLicenseModeDialogBase(string title, IWin32Window parent, System.Drawing.Icon ico)
        {
            return ShowLicenseModeWindow(title, parent, ico, true);
        }

        /// <summary>
        /// Shows the license mode dialog base.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="parent">The parent.</param>
        /// <returns>The dialog result.</returns>
        public virtual DialogResult ShowLicenseModeDialogBase(string title, IWin32Window parent)
        {
            return ShowLicenseModeWindow(title, parent, null, true);
        }

        /// <summary>
        /// Shows the license mode dialog base.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <returns>The dialog result.</returns>
        public virtual DialogResult ShowLicenseModeDialogBase(string title)
        {
            // Both nulls here resolve to the four-argument overload: no owner and no icon.
            return ShowLicenseModeDialogBase(title, null, null, true);
        }

        /// <summary>
        /// Shows the license mode window.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="parent">The parent.</param>
        /// <param name="ico">The icon for the window.</param>
        /// <param name="enableDemoOrTrial">if set to <c>true</c> if demo and trial mode are enabled.</param>
        /// <returns>The result</returns>
        private DialogResult ShowLicenseModeWindow(string title, IWin32Window parent, System.Drawing.Icon ico, bool enableDemoOrTrial)
        {
            LicenseModeWindow licenseModeWindow = null;

            try
            {
                licenseModeWindow = new LicenseModeWindow(CommonLicenseSettings,
                    title, ico, enableDemoOrTrial);

                if (licenseModeWindow != null && licenseModeWindow.LicenseControl != null)
                {
                    // Handlers are attached only when the window exposes a control. The finally
                    // block checks the same condition before detaching.
                    licenseModeWindow.LicenseControl.TrialLicenseDelivered += new LicenseMode.TrialLicenseDeliveredDelegate(HandleTrialLicenseDelivered);
                    licenseModeWindow.LicenseControl.NodelockedLicenseDelivered += new LicenseMode.NodelockedLicenseDeliveredDelegate(OnNodelockedLicenseDelivered);
                    licenseModeWindow.LicenseControl.RegisterTrialLicenseLoggerEvent += new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(HandleRegisterTrialLicenseWebBrowserLoggerEvent);
                    licenseModeWindow.LicenseControl.RegisterTrialLicenseNavigateError += new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(HandleRegisterTrialLicenseWebBrowserNavigateError);
                    licenseModeWindow.LicenseControl.ActivateTrialLicenseLoggerEvent += new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(HandleActivateTrialLicenseWebBrowserLoggerEvent);
                    licenseModeWindow.LicenseControl.ActivateTrialLicenseNavigateError += new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(HandleActivateTrialLicenseWebBrowserNavigateError);
                    licenseModeWindow.LicenseControl.ActivateNodelockedLicenseLoggerEvent += new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(HandleActivateNodelockedLicenseWebBrowserLoggerEvent);
                    licenseModeWindow.LicenseControl.ActivateNodelockedLicenseNavigateError += new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(HandleActivateNodelockedLicenseWebBrowserNavigateError);
                }

                licenseModeWindow.ShowDialog();
                // The WPF DialogResult is a bool?. Only an explicit true maps to OK. False, null,
                // closing the window and any swallowed exception all fall through to None, never
                // Cancel.
                if (licenseModeWindow.DialogResult != null && licenseModeWindow.DialogResult == true)
                    return DialogResult.OK;
            }
            catch { } // Eat it
            finally
            {
                // Removal uses new delegate instances. This works because delegates compare equal
                // by target and method, so each line detaches the handler added above. The check
                // on LicenseControl matches the attach condition.
                if (licenseModeWindow != null)
                {
                    if (licenseModeWindow.LicenseControl != null)
                    {
                        licenseModeWindow.LicenseControl.TrialLicenseDelivered -= new LicenseMode.TrialLicenseDeliveredDelegate(HandleTrialLicenseDelivered);
                        licenseModeWindow.LicenseControl.NodelockedLicenseDelivered -= new LicenseMode.NodelockedLicenseDeliveredDelegate(OnNodelockedLicenseDelivered);
                        licenseModeWindow.LicenseControl.RegisterTrialLicenseLoggerEvent -= new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(HandleRegisterTrialLicenseWebBrowserLoggerEvent);
                        licenseModeWindow.LicenseControl.RegisterTrialLicenseNavigateError -= new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(HandleRegisterTrialLicenseWebBrowserNavigateError);
                        licenseModeWindow.LicenseControl.ActivateTrialLicenseLoggerEvent -= new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(HandleActivateTrialLicenseWebBrowserLoggerEvent);
                        licenseModeWindow.LicenseControl.ActivateTrialLicenseNavigateError -= new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(HandleActivateTrialLicenseWebBrowserNavigateError);
                        licenseModeWindow.LicenseControl.ActivateNodelockedLicenseLoggerEvent -= new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(HandleActivateNodelockedLicenseWebBrowserLoggerEvent);
                        licenseModeWindow.LicenseControl.ActivateNodelockedLicenseNavigateError -= new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(HandleActivateNodelockedLicenseWebBrowserNavigateError);
                    }

                    // A failing Dispose is ignored so cleanup still finishes and the reference is
                    // cleared.
                    try { licenseModeWindow.Dispose(); }
                    catch { } // Eat it
                    licenseModeWindow = null;
                }
            }

            // Reached after cancel or after any exception, since errors in this method are
            // swallowed and not shown.
            return DialogResult.None;
        }

        /// <summary>
        /// Shows the license mode dialog with demo and trial enabled.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="parent">The parent window.</param>
        /// <param name="ico">The icon for the window.</param>
        /// <returns>The dialog result.</returns>
        private DialogResult ShowLicenseModeDialog(string title, IWin32Window parent, System.Drawing.Icon ico)
        {
            return ShowLicenseModeDialog(title, parent, ico, true);
        }

        /// <summary>
        /// Shows the license mode dialog. Attention: The host window is static and will not be destroyed until the control will not change.
        /// </summary>
        /// <param name="title">The title.</param>
        /// <param name="parent">The parent window.</param>
        /// <param name="ico">The icom for the window.</param>
        /// <param name="enableDemoOrTrial"><c>true</c> if enable demo or trial otherwise <c>false</c>.</param>
        /// <returns>The dialog result.</returns>
        private DialogResult ShowLicenseModeDialog(string title, IWin32Window parent, System.Drawing.Icon ico, bool enableDemoOrTrial)
        {
            LicenseMode licenseMode = null;

            try
            {
                // Any host left by an earlier call is disposed first. After this, hostWindow is
                // null, so a fresh LicenseMode and host are built on every call.
                if (hostWindow != null)
                {
                    // A failing Dispose must not stop the new dialog from opening.
                    try { hostWindow.Dispose(); }
                    catch { } // Eat it
                    hostWindow = null;
                }

                if (hostWindow == null || hostWindow.IsDisposed == true)
                {
                    licenseMode = new LicenseMode(CommonLicenseSettings, ico);
                    licenseMode.EnableDemoOrTrial = enableDemoOrTrial;
                    hostWindow = new WPFHost<LicenseMode>(licenseMode, title, ico);

                    // Handlers are attached before ShowDialog so deliveries and errors raised
                    // while the modal dialog runs reach this helper. The finally block detaches
                    // the same eight.
                    licenseMode.TrialLicenseDelivered += new LicenseMode.TrialLicenseDeliveredDelegate(HandleTrialLicenseDelivered);
                    licenseMode.NodelockedLicenseDelivered += new LicenseMode.NodelockedLicenseDeliveredDelegate(OnNodelockedLicenseDelivered);
                    licenseMode.RegisterTrialLicenseLoggerEvent += new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(HandleRegisterTrialLicenseWebBrowserLoggerEvent);
                    licenseMode.RegisterTrialLicenseNavigateError += new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(HandleRegisterTrialLicenseWebBrowserNavigateError);
                    licenseMode.ActivateTrialLicenseLoggerEvent += new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(HandleActivateTrialLicenseWebBrowserLoggerEvent);
                    licenseMode.ActivateTrialLicenseNavigateError += new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(HandleActivateTrialLicenseWebBrowserNavigateError);
                    licenseMode.ActivateNodelockedLicenseLoggerEvent += new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(HandleActivateNodelockedLicenseWebBrowserLoggerEvent);
                    licenseMode.ActivateNodelockedLicenseNavigateError += new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(HandleActivateNodelockedLicenseWebBrowserNavigateError);

                    // Fixed 351 x 580 dialog. With AutoScroll and a 10 x 10 margin, content larger
                    // than the client area scrolls and is not clipped.
                    hostWindow.Width = 351;
                    hostWindow.Height = 580;
                    hostWindow.AutoScroll = true;
                    hostWindow.MaximizeBox = false;
                    hostWindow.MinimizeBox = false;
                    hostWindow.SetAutoScrollMargin(10, 10);
                    hostWindow.FormBorderStyle = FormBorderStyle.FixedDialog;
                    hostWindow.StartPosition = FormStartPosition.CenterParent;

                    // With a parent, CenterParent centres on it and the dialog is owned by it.
                    // Without one, ShowDialog() uses the active window as owner.
                    if (parent != null)
                        return hostWindow.ShowDialog(parent);

                    return hostWindow.ShowDialog();
                }

                return DialogResult.None;
            }
            catch (Exception ex)
            {
                // Errors are shown as an information message and reported as None, the same result
                // as "no choice made".
                System.Windows.Forms.MessageBox.Show(ex.Message, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                return DialogResult.None;
            }
            finally
            {
                // This runs after the ShowDialog result has been returned from try. The static
                // host is disposed and cleared only when this call created a LicenseMode, so a
                // failure before line 232 leaves hostWindow as the cleared value from above.
                if (licenseMode != null)
                {
                    licenseMode.TrialLicenseDelivered -= new LicenseMode.TrialLicenseDeliveredDelegate(HandleTrialLicenseDelivered);
                    licenseMode.NodelockedLicenseDelivered -= new LicenseMode.NodelockedLicenseDeliveredDelegate(OnNodelockedLicenseDelivered);
                    licenseMode.RegisterTrialLicenseLoggerEvent -= new LicenseMode.RegisterTrialLicenseLoggerEventDelegate(HandleRegisterTrialLicenseWebBrowserLoggerEvent);
                    licenseMode.RegisterTrialLicenseNavigateError -= new LicenseMode.RegisterTrialLicenseNavigateErrorDelegate(HandleRegisterTrialLicenseWebBrowserNavigateError);
                    licenseMode.ActivateTrialLicenseLoggerEvent -= new LicenseMode.ActivateTrialLicenseLoggerEventDelegate(HandleActivateTrialLicenseWebBrowserLoggerEvent);
                    licenseMode.ActivateTrialLicenseNavigateError -= new LicenseMode.ActivateTrialLicenseNavigateErrorDelegate(HandleActivateTrialLicenseWebBrowserNavigateError);
                    licenseMode.ActivateNodelockedLicenseLoggerEvent -= new LicenseMode.ActivateNodelockedLicenseLoggerEventDelegate(HandleActivateNodelockedLicenseWebBrowserLoggerEvent);
                    licenseMode.ActivateNodelockedLicenseNavigateError -= new LicenseMode.ActivateNodelockedLicenseNavigateErrorDelegate(HandleActivateNodelockedLicenseWebBrowserNavigateError);
                    licenseMode = null;

                    if (hostWindow != null)
                    {
                        try { hostWindow.Dispose(); }
                        catch { } // Eat it
                        hostWindow = null;
                    }
                }
            }
        }

        /// <summary>
        /// Gets the settings of the license file system.
        /// </summary>
        /// <value>The license file system settings.</value>
        private ICommonLicenseSettings CommonLicenseSettings
        {
            get
            {
                // This returns null whenever the stored settings do not also implement
                // ICommonLicenseSettings. The dialog constructors then receive null settings.
                if (commonLicenseSettings != null && (commonLicenseSettings as ICommonLicenseSettings) != null)
                    return (commonLicenseSettings as ICommonLicenseSettings);

                return null;
            }
        }

        #endregion

        #region Navigation Events

        /// <summary>
        /// Handles the register trial license web browser navigate error.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="WebBrowserNavigateErrorEventArgs"/> instance containing the event data.</param>
        private void HandleRegisterTrialLicenseWebBrowserNavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            // The failing URL is appended directly after the resource text, with no separator
            // added here.
            System.Windows.Forms.MessageBox.Show(Properties.Resources.NavigationProblem + e.Url, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles the activate trial license web browser logger event.
        /// </summary>
        /// <param name="message">The message.</param>
        private void HandleActivateTrialLicenseWebBrowserLoggerEvent(string message)
        {
        }

        /// <summary>
        /// Handles the activate trial license web browser navigate error.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="WebBrowserNavigateErrorEventArgs"/> instance containing the event data.</param>
        private void HandleActivateTrialLicenseWebBrowserNavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(Properties.Resources.NavigationProblem + e.Url, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles the register trial license web browser logger event.
        /// </summary>
        /// <param name="message">The message.</param>
        private void HandleRegisterTrialLicenseWebBrowserLoggerEvent(string message)
        {
        }
        
        #endregion

        #region License Events

        /// <summary>
        /// Handles the trial license delivered event.
        /// </summary>
        /// <param name="license">The license.</param>
        private void HandleTrialLicenseDelivered(string license)
        {
            try
            {
                // Whitespace-only text counts as empty and is not written.
                if (license != null && license.Trim().Length > 0)
                {
                    // File.WriteAllText does not create folders, so the folder must exist before
                    // the write.
                    if (!Directory.Exists(TrialLicenseFolderPath))
                        Directory.CreateDirectory(TrialLicenseFolderPath);

                    // Any earlier trial licence at this path is overwritten. No other files are
                    // touched.
                    File.WriteAllText(TrialLicenseFilePath, license);

                    System.Windows.Forms.MessageBox.Show(Properties.Resources.LicenseDelivered, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.LicenseDeliveredEmpty, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Failures are shown to the user and swallowed, so the dialog keeps running.
                System.Windows.Forms.MessageBox.Show(ex.Message, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        /// <summary>
        /// Handles the nodelocked license delivered event.
        /// </summary>
        /// <param name="license">The license.</param>
        public virtual void HandleNodelockedLicenseDelivered(string license)
        {
            // Public entry for storing a machine-bound licence outside the dialog. It applies the
            // same empty check, replacement and messages as a delivery from the control.
            OnNodelockedLicenseDelivered(license);
        }

        /// <summary>
        /// Stores a delivered nodelocked license.
        /// </summary>
        /// <param name="license">The license.</param>
        private void OnNodelockedLicenseDelivered(string license)
        {
            try
            {
                // Null, empty and whitespace-only licences are all treated as empty. The user gets
                // LicenseDeliveredEmpty and nothing on disk changes.
                if (license != null && license.Trim().Length > 0)
                {
                    if (!Directory.Exists(LicenseFolderPath))
                        Directory.CreateDirectory(LicenseFolderPath);

                    // Path.GetDirectoryName(LicenseFilePath) is LicenseFolderPath unless a
                    // subclass overrides LicenseFilePath to point somewhere else. Search and
                    // delete then follow the file's real folder.
                    DirectoryInfo dir = new DirectoryInfo(Path.GetDirectoryName(LicenseFilePath));
                    // This is a snapshot taken before the new licence is written. Files that
                    // appear after this call are not deleted.
                    FileInfo[] files = dir.GetFiles(LicenseFileSearchPattern);

                    // Existing licence files were listed before this write, so the list holds only
                    // files that were there earlier. If LicenseFileSearchPattern also matches
                    // LicenseFilePath, the loop below deletes the file just written, and the
                    // second write after the loop puts it back.
                    File.WriteAllText(LicenseFilePath, license);

                    foreach (FileInfo file in files)
                    {
                        // A file that cannot be deleted, for example because it is locked, is
                        // skipped. The remaining files are still processed and the licence is
                        // still stored.
                        try { file.Delete(); }
                        catch { } // Eat it
                    }

                    // This write comes after the deletions, so the delivered licence is the one
                    // left on disk, even when the pattern matched it.
                    File.WriteAllText(LicenseFilePath, license);

                    System.Windows.Forms.MessageBox.Show(Properties.Resources.LicenseDelivered, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                else
                    System.Windows.Forms.MessageBox.Show(Properties.Resources.LicenseDeliveredEmpty, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            catch (Exception ex)
            {
                // Any IO or access error is reported as an information box and not rethrown. The
                // caller of the event sees no failure.
                System.Windows.Forms.MessageBox.Show(ex.Message, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }

        #endregion

        #region Activation Events

        /// <summary>
        /// Handles the activate nodelocked license web browser navigate error.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="WebBrowserNavigateErrorEventArgs"/> instance containing the event data.</param>
        private void HandleActivateNodelockedLicenseWebBrowserNavigateError(object sender, WebBrowserNavigateErrorEventArgs e)
        {
            System.Windows.Forms.MessageBox.Show(Properties.Resources.NavigationProblem + e.Url, CommunicationComponents.Properties.Resources.InformationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Handles the activate nodelocked license web browser logger event.
        /// </summary>
        /// <param name="message">The message.</param>
        private void HandleActivateNodelockedLicenseWebBrowserLoggerEvent(string message)
        {
        }

        #endregion
    }
}
