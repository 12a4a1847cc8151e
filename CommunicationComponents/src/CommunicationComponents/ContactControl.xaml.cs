/*
 * A WPF user control that shows a contact page inside a ServerBrowser and falls back to a local
 * offline file when navigation fails. The constructor loads the control's XAML through a relative
 * component URI built from the assembly name, version and type name. When the container loads, the
 * handler picks an address, builds the final URL from it and adds the browser to the container. A
 * navigation error is retried once with the offline file next to the assembly; otherwise a message
 * box is shown on its own thread.
 */
namespace CommunicationComponents
{
    using System;
    using System.Runtime.CompilerServices;
    using System.CodeDom.Compiler;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Markup;
    using CommonControls.Configuration;
    using CommunicationComponents.Configuration.CommonCommunicationSettings;
    using CommunicationComponents.Properties;
    using System.IO;
    using System.Text;
    using System.Reflection;
    using System.Threading;
    using static ObfuscatorRuntime.CommunicationComponentsHooks;
    


    public partial class ContactControl : UserControl, IComponentConnector
    {
        /// <summary>
        /// Communication features only work when this object also implements
        /// ICommonCommunicationSettings; otherwise the control stays empty.
        /// </summary>
        private ICommonAppSettings _appSettings;
        public delegate string GetAddressDelegate();
        /// <summary>
        /// Subscribers may supply a contact address; with several subscribers, the multicast call
        /// returns only the last handler's result.
        /// </summary>
        public event GetAddressDelegate GetAddress;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public ContactControl(ICommonAppSettings _settings)
        {
            AssemblyName assemblyName; 
            string local; 
            String componentPath; 
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this); 
            this._appSettings = _settings; 
            this._contentLoaded = true; 
            assemblyName = this.GetType() .Assembly.GetName(); 
            componentPath = OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(742) + this.GetType() .Name; 
            // The relative URI combines assembly name, version and component path, so the XAML is
            // resolved against this exact assembly version.
            local = String.Format(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(764), assemblyName.Name, assemblyName.Version, componentPath); 
            Uri componentUri = new Uri(local, UriKind.Relative); 
            System.Windows.Application.LoadComponent(this, componentUri); 
            this.InitializeComponent(); 
        } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void Container_Loaded(Object sender, RoutedEventArgs e)
        {
            this.ContainerLoadedHandler(); 
        } 
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void ContainerLoadedHandler()
        {
            String address; 
            String randomizer; 
            String customAddress; 
            ServerBrowser browser;
            ICommonCommunicationSettings commSettings;
            // Without communication settings no browser is created and nothing is shown.
            if (this.GetCommunicationSettings() == null)
            {
                return;
            } 
            // A fresh randomizer on each load goes into the query.
            randomizer = CommunicationComponentsHelper.QueryStringRandomizer(); 
            address = this.GetCommunicationSettings().ContactAddress; 
            // The configured ContactAddress is replaced only when a handler returns a non-null
            // string.
            if (this.GetAddress != null)
            {
                customAddress = this.GetAddress(); 
                if (customAddress != null)
                {
                    address = customAddress; 
                } 
            } 
            commSettings = this.GetCommunicationSettings(); 
            // Two URL forms: if the address contains the marker string, culture, randomizer and
            // Base64 version are appended as query parts; otherwise the address is used as a
            // format string.
            if (address.Contains(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(822)))
            {
                browser = new ServerBrowser((ICommonAppSettings)commSettings, address + OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(852) + CommunicationComponentsHelper.GetCultureInfoQueryString() + OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(858) + randomizer + OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(864) + ContactControl.EncodeTo64(CommonAppSettings.ParsedVersionString(((ICommonAppSettings)commSettings).VersionInfo))); 
            } 
            else
            { 
                // An address like page?v={0}&lang={1} becomes page?v=<parsed version>&lang=en-US
                // when the UI culture is en-US.
                browser = new ServerBrowser((ICommonAppSettings)commSettings, String.Format(address, CommonAppSettings.ParsedVersionString(((ICommonAppSettings)commSettings).VersionInfo), CommunicationComponentsHelper.GetCurrentCultureUI().ToString())); 
            } 
            // Subscribed before the browser joins the visual tree so early navigation failures are
            // caught.
            browser.NavigateErrorEvent += this.browser_NavigateErrorEvent; 
            this.Container.Children.Add(browser); 
        } 


        /// <summary>
        /// ASCII bytes, then Base64: "1.2" gives bytes 31 2E 32 and returns "MS4y". ASCII encoding
        /// turns non-ASCII characters into '?', and a null input throws.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static String EncodeTo64(String toEncode)
        {
            byte[] toEncodeAsBytes = System.Text.Encoding.ASCII.GetBytes(toEncode);
            String returnValue = Convert.ToBase64String(toEncodeAsBytes);
            return returnValue;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        private ICommonCommunicationSettings GetCommunicationSettings()
        {
            // The is check is already false for null, so either condition alone returns null for
            // an absent settings object.
            if (this._appSettings != null && this._appSettings is ICommonCommunicationSettings)
            {
                return (ICommonCommunicationSettings)this._appSettings;
            }
            else
            {
                return null;
            }
        }
  
        [MethodImpl(MethodImplOptions.NoInlining)]
        protected void browser_NavigateErrorEvent(Object sender, WebBrowserNavigateErrorEventArgs e)
        {
            String CurrentAssemblyName;
            String FilePath;
            String QueryRandomizer;
            	
            try
            {
            	if(sender is System.Windows.Forms.WebBrowser && this.GetCommunicationSettings() != null)
            	{
            		System.Windows.Forms.WebBrowser browser = (System.Windows.Forms.WebBrowser)sender;
            		
						Assembly currAssembly = System.Reflection.Assembly.GetExecutingAssembly();
						Module[] localModuleReference = currAssembly.GetModules();
		                // The first module's assembly is the executing assembly, so the offline
		                // file is looked up in this DLL's folder.
		                Assembly contactFormAssembly = localModuleReference[0].Assembly;
						QueryRandomizer = CommunicationComponentsHelper.QueryStringRandomizer();

            			ICommonCommunicationSettings _commSettings = GetCommunicationSettings(); 
						String FileToLoad = _commSettings.OfflineContactFile;
						CurrentAssemblyName = contactFormAssembly.Location;
						CurrentAssemblyName = Path.GetDirectoryName(CurrentAssemblyName);
						FilePath= Path.Combine(CurrentAssemblyName, FileToLoad);
						// The query is dropped and file URIs become local paths so the failed
						// address can be compared with FilePath.
						String FailedPath = e.Url.Split('?')[0];
						Uri FailedUri;
						if(Uri.TryCreate(FailedPath, UriKind.Absolute, out FailedUri) && FailedUri.IsFile)
						{
							FailedPath = FailedUri.LocalPath;
						}
						// The case-insensitive match stops a loop: if the offline file itself
						// fails, the message is shown instead of navigating again.
						if(!FilePath.ToLower().Equals(FailedPath.ToLower()))
						{
            				// load the contact form if possible
							if(File.Exists(FilePath))
							{
				            	
							browser.Navigate(FilePath + OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(888) + QueryRandomizer);
							return;
							}
						}
				}
				// Reached when the sender is not a WebBrowser, settings are missing, the offline
				// file already failed or does not exist.
				this.ShowNavigateErrorMessage();
            }
            catch
            {
				// Any exception, for example a null Url or a null OfflineContactFile, also ends in
				// the message.
				this.ShowNavigateErrorMessage();
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
		private static  void ShowNavigateErrorMessageBox()
		{
	            // Exceptions on this worker thread are swallowed so they cannot end the process.
	            try { 
	                MessageBox.Show(CommunicationComponents.Properties.Resources.ContactFormNavigateErrorMessage, CommunicationComponents.Properties.Resources.ContactFormNavigateErrorMessageTitle, MessageBoxButton.OK, MessageBoxImage.Asterisk);	 					 
	            } 
	            catch {} 
		}
        [MethodImpl(MethodImplOptions.NoInlining)]
        private void ShowNavigateErrorMessage()
        {
            Thread messageThread; 
            // A separate foreground thread lets the navigation handler return without waiting for
            // the user to close the box.
            messageThread = new Thread(new ThreadStart(ContactControl.ShowNavigateErrorMessageBox)); 
            // Copying the UI culture keeps the resource texts in the same language as the calling
            // thread.
            messageThread.CurrentUICulture = Thread.CurrentThread.CurrentUICulture; 
            messageThread.Start(); 
        }

    }
}
