/*
 * Shows a module's help page in an embedded web browser, with a bottom button bar and a print
 * button. SetWindowTitle sets up the bar and wires its OK button, and SetContent builds the help
 * query and starts navigation. If a loaded page's domain cannot be read and a local folder was
 * given, the browser switches to a local help file. OK raises OnHelpClosed, then closes the
 * window.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Shapes;
using System.Reflection;
using System.Windows.Navigation;
using mshtml;

namespace BIMCommonUtils.Revit.Controls
{
    /// <summary>
    /// Окно вывода страницы с описанием работы модуля
    /// </summary>
    public partial class HelpWindow : Window
    {
        public delegate void HelpClosed();

        public HelpWindow()
        {
            // Marking the content as loaded first makes InitializeComponent return without loading
            // again, so the XAML is loaded only through the versioned URI below.
            _contentLoaded = true;

            AssemblyName appEntryName = GetType().Assembly.GetName();
            // With assembly "BIMCommonUtils" and type "BIMCommonUtils.Revit.Controls.HelpWindow",
            // this gives "/Revit/Controls/HelpWindow".
            string str = GetType().FullName.Replace(appEntryName.Name, string.Empty).Replace('.', '/');
            Application.LoadComponent(this, new Uri(string.Format("/{0};v{1};component{2}.xaml", appEntryName.Name, appEntryName.Version, str), UriKind.Relative));

            InitializeComponent();
        }

        HelpClosed helpClosed;
        public void SetWindowTitle(string title)
        {
            this.Title = title;

            bottomBar.IsCancelButtonVisible = false;

            bottomBar.SetSmallLogo = true;

            printImage.Source = BIMCommonUtils.Resources.BIMImagesSources.PrintToolbarIco;

            // This window's OK handler runs only after this method has been called.
            bottomBar.OnOkClicked += new BottomControl.OnButtonClicked(bottomBar_OnOkClicked);
        }

        /// <summary>
        /// Subscribers run before Close, while the window is still open.
        /// </summary>
        protected void bottomBar_OnOkClicked(object sender, RoutedEventArgs e)
        {
            if (helpClosed != null)
            {
                helpClosed();
            }

            base.Close();
        }

        public event HelpClosed OnHelpClosed
        {
            // Lock-free add: combine with the current list and retry the compare-exchange until no
            // other thread changed the field between the read and the write.
            add
            {
                HelpClosed helpClosed;
                HelpClosed comparand = this.helpClosed;
                do
                {
                    helpClosed = comparand;
                    HelpClosed closed = (HelpClosed)Delegate.Combine(helpClosed, value);
                    comparand = Interlocked.CompareExchange<HelpClosed>(ref this.helpClosed, closed, helpClosed);
                }
                while (comparand != helpClosed);

            }
            // Same retry loop with Delegate.Remove; removing a handler that was never added leaves
            // the list unchanged.
            remove
            {
                HelpClosed helpClosed;
                HelpClosed comparand = this.helpClosed;
                do
                {
                    helpClosed = comparand;
                    HelpClosed closed = (HelpClosed)Delegate.Remove(helpClosed, value);
                    comparand = Interlocked.CompareExchange<HelpClosed>(ref this.helpClosed, closed, helpClosed);
                }
                while (comparand != helpClosed);
            }
        }

        public void SetContent(string applicationCode, string applicationVersion, string appLangCode)
        {
            // An empty location turns off the local fallback in helpWebBrowser_Navigated.
            SetContent(applicationCode, applicationVersion, appLangCode, string.Empty);
        }

        private string alternateLocation = string.Empty;

        public void SetContent(string applicationCode, string applicationVersion, string appLangCode, string alternateLocation)
        {
            StringBuilder postData = new StringBuilder("http://help.example/");

            postData.Append("?pc=").Append(applicationCode);

            postData.Append("&pv=").Append(applicationVersion);

            postData.Append("&lang=").Append(appLangCode);

            // Local help sits in a per-language subfolder, e.g. "C:\Help" and "ru" give
            // "C:\Help\ru". An empty location stays empty, so there is no local fallback.
            this.alternateLocation = alternateLocation == string.Empty ? string.Empty : System.IO.Path.Combine(alternateLocation, appLangCode);

            helpWebBrowser.Navigated += new NavigatedEventHandler(helpWebBrowser_Navigated);

            helpWebBrowser.Navigate(postData.ToString());
        }

        protected void helpWebBrowser_Navigated(object sender, NavigationEventArgs e)
        {
            HTMLDocument htmlDocument = this.helpWebBrowser.Document as HTMLDocument;

            if (htmlDocument == null)
                return;

            string domain = string.Empty;
            bool domainUnavailable = false;

            // Only whether reading the domain throws matters here; the value itself is not used.
            try
            {
                domain = htmlDocument.domain;
            }
            catch
            {
                domainUnavailable = true;
            }

            if (!domainUnavailable || alternateLocation == string.Empty)
                return;

            // Unsubscribing first keeps the local page's own Navigated event from running this
            // check again.
            helpWebBrowser.Navigated -= new NavigatedEventHandler(helpWebBrowser_Navigated);
            helpWebBrowser.Navigate(System.IO.Path.Combine(alternateLocation, "RU3DTestHelp.htm"));
        }

        protected void Button_Click(object sender, RoutedEventArgs e)
        {
            IHTMLDocument2 doc = this.helpWebBrowser.Document as IHTMLDocument2;

            if (this.helpWebBrowser.Document == null || doc == null)
                return;

            // With showUI set to true, the print dialog opens before the current page is printed.
            doc.execCommand("Print", true, null);
        }
    }
}
