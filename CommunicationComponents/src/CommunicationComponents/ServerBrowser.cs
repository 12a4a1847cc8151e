/*
 * Hosts a WinForms WebBrowser inside a WPF control and links the page to the host in both
 * directions. A page call to window.external.Content becomes a ProviderContent that is passed to
 * the ContentProvider handlers, and the page gets the answer back only if a handler marked it
 * Valid. The extended browser connects a COM sink for NavigateError when its sink is created and
 * disconnects it when detached, so failed navigations reach NavigateErrorEvent and the log.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using System.Windows.Forms.Integration;
using CommonControls.Configuration;

namespace CommunicationComponents
{
    /// <summary>
    /// A WPF control that shows a page in a WinForms WebBrowser. The page asks the host for named
    /// values, or hands values to it, through window.external.Content(name, value); failed
    /// navigations and visited addresses are reported through events.
    /// </summary>
    public class ServerBrowser : System.Windows.Controls.UserControl
    {
        public delegate void ContentProviderDelegate(ProviderContent content);

        public delegate void NavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs e);

        public delegate void LoggerDelegate(string message);

        public event ContentProviderDelegate ContentProvider;

        public event NavigateErrorDelegate NavigateErrorEvent;

        public event LoggerDelegate LoggerEvent;

        private readonly ICommonAppSettings settings;

        private readonly ExtendedWebBrowser browser = new ExtendedWebBrowser();

        public ServerBrowser(ICommonAppSettings settings, string url)
        {
            this.settings = settings;
            browser.ScriptErrorsSuppressed = true;
            browser.ObjectForScripting = new ScriptingObject(this);
            // CreateSink passes Owner to BrowserEvents at the moment the sink is created. Owner is
            // therefore set before the browser is hosted and navigated.
            browser.Owner = this;
            // Each completed navigation is logged with its address.
            browser.Navigated += (sender, e) => Log(e.Url.ToString());
            Content = new WindowsFormsHost { Child = browser };
            browser.Navigate(url);
        }

        private void Log(string message)
        {
            // The logger is optional, and messages are dropped when no handler is attached.
            if (LoggerEvent != null)
                LoggerEvent(message);
        }

        private void OnNavigateError(WebBrowserNavigateErrorEventArgs e)
        {
            // The failure is logged as status code and address even when no NavigateErrorEvent
            // handler listens.
            Log(e.StatusCode + " " + e.Url);
            if (NavigateErrorEvent != null)
                NavigateErrorEvent(browser, e);
        }

        /// <summary>
        /// The object a page reaches as window.external.
        /// </summary>
        [ComVisible(true)]
        public class ScriptingObject
        {
            private readonly ServerBrowser owner;

            public ScriptingObject(ServerBrowser owner)
            {
                this.owner = owner;
            }

            /// <summary>
            /// Hands the host a named value and returns the host's answer, or null when no handler
            /// gives a valid one.
            /// </summary>
            public string Content(string name, string value)
            {
                ProviderContent content = new ProviderContent(name, value);
                if (owner.ContentProvider != null)
                    owner.ContentProvider(content);
                // Only Valid decides the result; Handled is not checked here. For example, a
                // handler that sets Value to "x" but leaves Valid false makes the page receive
                // null.
                return content.Valid ? content.Value : null;
            }
        }

        /// <summary>
        /// The browser's NavigateError event, which the WinForms WebBrowser does not raise.
        /// </summary>
        [ComImport, Guid("34A715A0-6587-11D0-924A-0020AFC7AC4D"), InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
        public interface DWebBrowserEvents2
        {
            /// <summary>
            /// The sink's method is matched to the event by this dispatch id, not by its name.
            /// </summary>
            [DispId(271)]
            void NavigateError([MarshalAs(UnmanagedType.IDispatch)] object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel);
        }

        [ComVisible(true), ClassInterface(ClassInterfaceType.None)]
        public class BrowserEvents : StandardOleMarshalObject, DWebBrowserEvents2
        {
            private readonly ServerBrowser owner;

            public BrowserEvents(ServerBrowser owner)
            {
                this.owner = owner;
            }

            public void NavigateError(object pDisp, ref object url, ref object frame, ref object statusCode, ref bool cancel)
            {
                // The COM arguments come in as objects; url and frame are cast to string and
                // statusCode to int.
                WebBrowserNavigateErrorEventArgs e = new WebBrowserNavigateErrorEventArgs((string)url, (string)frame, (int)statusCode, cancel);
                owner.OnNavigateError(e);
                // Writing Cancel back through the ref parameter lets a handler cancel the failed
                // navigation.
                cancel = e.Cancel;
            }
        }

        private class ExtendedWebBrowser : WebBrowser
        {
            private AxHost.ConnectionPointCookie cookie;

            public ServerBrowser Owner;

            protected override void CreateSink()
            {
                base.CreateSink();
                // The cookie keeps the connection to the DWebBrowserEvents2 connection point so
                // DetachSink can disconnect it.
                cookie = new AxHost.ConnectionPointCookie(ActiveXInstance, new BrowserEvents(Owner), typeof(DWebBrowserEvents2));
            }

            protected override void DetachSink()
            {
                // Clearing the cookie after disconnecting makes a second detach skip the
                // disconnect.
                if (cookie != null)
                {
                    cookie.Disconnect();
                    cookie = null;
                }
                base.DetachSink();
            }
        }
    }
}
