using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media;
using System.Windows.Interop;
using System.Windows.Forms.Integration;
using System.Reflection;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Security.Cryptography;

namespace CommunicationComponents
{
  #region Class LicenseMode
  /// <summary>
  /// Provides a user control offering controls to manage license attributes.
  /// </summary>
  public partial class LicenseMode : UserControl, IDisposable
  {
    #region Constructor
    /// <summary>
    /// Initializes a new instance of this class.
    /// </summary>
    /// <param name="_settings">The common application settings.</param>
    /// <param name="ico">The icon being displayed when using form or window.</param>
    public LicenseMode(CommonControls.Configuration.ICommonAppSettings _settings, System.Drawing.Icon ico)
    {
      if (ico != null)
        this.icon = ico;
      this.settings = _settings;

      _contentLoaded = true;
      // The XAML is loaded by hand through a pack URI built from this assembly's name and version,
      // so the right copy is found even when several versions are loaded side by side;
      // _contentLoaded is set first so that the generated InitializeComponent below does not load
      // the same XAML a second time.
      System.Windows.Application.LoadComponent(this,
        new Uri("/"
        + Assembly.GetAssembly(GetType()).GetName().Name + ";"
        + Assembly.GetAssembly(GetType()).GetName().Version + ";"
        + GetType().FullName.Replace('.', '/') + ".xaml", UriKind.Relative));
      InitializeComponent();
    }
    #endregion Constructor

    #region Properties
    /// <summary>
    /// Gets or sets whether the trial links are enabled.
    /// </summary>
    public bool EnableDemoOrTrial
    {
      get
      {
        // Reports true only when both trial links are enabled.
        return tbActivateTrial.IsEnabled && tbRegisterTrialLink.IsEnabled;
      }
      set
      {
        tbActivateTrial.IsEnabled = value;
        tbRegisterTrialLink.IsEnabled = value;
      }
    }

    /// <summary>
    /// Provides the license information, read once on first access.
    /// </summary>
    private LicenseInfoRecord CachedLicenseInfo
    {
      get
      {
        // Loaded lazily and cached for the life of the control. ShowLicenseStatus and
        // btnHostid_Click call GetLicenseInfo directly each time and do not use this cache.
        if (licenseInfoRecord == null)
          licenseInfoRecord = LicenseInfo.GetLicenseInfo();
        return licenseInfoRecord;
      }
    }
    #endregion Properties


    #region Events
    /// <summary>
    /// Defines delegate receiving the licence textfile contents in base64 format. 
    /// </summary>
    /// <param name="licToken">The license token.</param>
    public delegate void TrialLicenseDeliveredDelegate(string licToken);

    /// <summary>
    /// Event being called when a trial license was delivered properly. 
    /// </summary>
    public event TrialLicenseDeliveredDelegate TrialLicenseDelivered;

    /// <summary>
    /// Defines delegate receiving the licence textfile contents in  base64 format. 
    /// </summary>
    /// <param name="licToken">The license token.</param>
    public delegate void NodelockedLicenseDeliveredDelegate(string licToken);
    
    /// <summary>
    /// Event being called when a nodelocked license was delivered properly. 
    /// </summary>
    public event NodelockedLicenseDeliveredDelegate NodelockedLicenseDelivered;

    private void activateNodelockedBrowser_ContentProvider(ProviderContent args)
    {
      string base64Token = null;
      // The node-locked page must not be given a trial order number, so an ORDER_ID request is
      // marked invalid and nothing is supplied.
      if (args.Name.Equals(Statics.ORDER_ID))
        args.Valid = false;
      else if (args.Name.Equals(Statics.LICENSE_STRING))
      {
        // The token may come as Base64 or as plain text. It is decoded only when it parses as
        // Base64, and either way subscribers receive the decoded license text.
        base64Token = args.Value;
        if (CommunicationComponentsHelper.IsBase64String(base64Token))
          base64Token = CommunicationComponentsHelper.base64Decode(base64Token);
        if (NodelockedLicenseDelivered != null)  
          NodelockedLicenseDelivered(base64Token);                      
      }
    }

    /// <summary>
    /// Defines delegate describing a possible navigation error. 
    /// </summary>
    public delegate void RegisterTrialLicenseNavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs args);
    
    /// <summary>
    /// Event being called in case of a navigation error. 
    /// </summary>
    public event RegisterTrialLicenseNavigateErrorDelegate RegisterTrialLicenseNavigateError;

    /// <summary>
    /// Defines delegate receiving logging information. 
    /// </summary>
    /// <param name="str">The log message.</param>
    public delegate void RegisterTrialLicenseLoggerEventDelegate(string str);
    
    /// <summary>
    /// Event being provided the logging information by common control component. 
    /// </summary>
    public event RegisterTrialLicenseLoggerEventDelegate RegisterTrialLicenseLoggerEvent;
        
    private void registerTrialBrowser_ContentProvider(ProviderContent args)
    {
      // Registration and activation answer the same ORDER_ID and LICENSE_STRING requests, so one
      // handler serves both and a registration that returns a license also raises
      // TrialLicenseDelivered.
      activateTrialBrowser_ContentProvider(args);
    }

    private void registerTrialBrowser_Logger(string str)
    {
      if (RegisterTrialLicenseLoggerEvent != null)
        RegisterTrialLicenseLoggerEvent(Statics.LLOG_WINDOW + str);
    }
        
    protected void registerTrialBrowser_NavigateErrorEvent(object sender, WebBrowserNavigateErrorEventArgs e)
    {
      if (RegisterTrialLicenseNavigateError!= null)
        RegisterTrialLicenseNavigateError(sender, e);
    }
    
    /// <summary>
    /// Defines delegate describing a possible navigation error. 
    /// </summary>
    public delegate void ActivateTrialLicenseNavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs args);
    
    /// <summary>
    /// Event being called in case of a navigation error. 
    /// </summary>
    public event ActivateTrialLicenseNavigateErrorDelegate ActivateTrialLicenseNavigateError;

    /// <summary>
    /// Defines delegate receiving logging information. 
    /// </summary>
    /// <param name="str">The log message.</param>
    public delegate void ActivateTrialLicenseLoggerEventDelegate(string str);
    
    /// <summary>
    /// Event being provided the logging information by common control component. 
    /// </summary>
    public event ActivateTrialLicenseLoggerEventDelegate ActivateTrialLicenseLoggerEvent;

    private void activateTrialBrowser_ContentProvider(ProviderContent args)
    {
      string base64Token = null;
      // For ORDER_ID the page receives the stored trial order number, or an empty string if there
      // are no license settings. Handled and Valid are both set so the browser takes this value.
      if (args.Name.Equals(Statics.ORDER_ID))
      {
        args.Value = string.Empty;
        if (GetLicenseSettings() != null)
          args.Value = GetLicenseSettings().TrialLicenseOrderNumber;
        args.Valid = true;
        args.Handled = true;
      }
      else if (args.Name.Equals(Statics.LICENSE_STRING))
      {
        base64Token = args.Value;
        if (CommunicationComponentsHelper.IsBase64String(base64Token))
          base64Token = CommunicationComponentsHelper.base64Decode(base64Token);
        if (TrialLicenseDelivered != null)  
          TrialLicenseDelivered(base64Token);                      
      }
    }

    private void activateTrialBrowser_Logger(string str)
    {
      if (ActivateTrialLicenseLoggerEvent != null)
        ActivateTrialLicenseLoggerEvent(Statics.LLOG_WINDOW + str);
    }
    
    protected void activateTrialBrowser_NavigateErrorEvent(object sender, WebBrowserNavigateErrorEventArgs e)
    {
      if (ActivateTrialLicenseNavigateError != null)
        ActivateTrialLicenseNavigateError(sender, e);
    }
    
    /// <summary>
    /// Defines delegate describing a possible navigation error. 
    /// </summary>
    public delegate void ActivateNodelockedLicenseNavigateErrorDelegate(object sender, WebBrowserNavigateErrorEventArgs args);
    /// <summary>
    /// Event being called in case of a navigation error. 
    /// </summary>
    public event ActivateNodelockedLicenseNavigateErrorDelegate ActivateNodelockedLicenseNavigateError;
    /// <summary>
    /// Defines delegate receiving logging information. 
    /// </summary>
    /// <param name="str">The log message.</param>
    public delegate void ActivateNodelockedLicenseLoggerEventDelegate(string str);
    /// <summary>
    /// Event being provided the logging information by common control component. 
    /// </summary>
    public event ActivateNodelockedLicenseLoggerEventDelegate ActivateNodelockedLicenseLoggerEvent;


    private void activateNodelockedBrowser_Logger(string str)
    {
      if (ActivateNodelockedLicenseLoggerEvent != null)
        ActivateNodelockedLicenseLoggerEvent(Statics.LLOG_WINDOW + str);
    }
    
    protected void activateNodelockedBrowser_NavigateErrorEvent(object sender,
      WebBrowserNavigateErrorEventArgs e)
    {
      if (ActivateNodelockedLicenseNavigateError != null)
        ActivateNodelockedLicenseNavigateError(sender, e);
    }
    
    #endregion Events

    #region Events handling
    /// <summary>
    /// Handles click on hyperlink "register for trial license".
    /// </summary>
    /// <param name="sender">Reference to the sender.</param>
    /// <param name="e">Routed event args.</param>
    protected void RegisterTrialHyperlink_Click(object sender, RoutedEventArgs e)
    {
      if (GetLicenseSettings() == null)
        return;

      // The random query argument makes each request URL unique, so the server page is fetched
      // fresh and not taken from a cache.
      string opt = CommunicationComponentsHelper.QueryStringRandomizer();
      // URL layout: address + RESTPOSTDATA + ARGUMENT1 + culture name + ARGUMENT2 + random value.
      // With the culture "de-DE" the language part reads ARGUMENT1 + "de-DE".
      ServerBrowser browser = new ServerBrowser(settings, GetLicenseSettings().RegisterTrialAddress
            + System.Common.RESTPOSTDATA + GetLanguageArgument() + System.Common.ARGUMENT2 + opt);
         
      // These handlers are attached before the modal dialog opens, because the page can ask for
      // content and report errors as soon as it starts to load.
      browser.ContentProvider += registerTrialBrowser_ContentProvider;
      browser.NavigateErrorEvent += registerTrialBrowser_NavigateErrorEvent;
      browser.LoggerEvent += registerTrialBrowser_Logger;

      showBrowserCtrledWindow(
                              browser,
                              Properties.Resources.LicenseMode_RegisterTrial
                      );
    }
    
    /// <summary>
    /// Handles click on hyperlink "Activate trial license".
    /// </summary>
    /// <param name="sender">Reference to the sender.</param>
    /// <param name="e">Routed event args.</param>
    protected void ActivateTrialHyperlink_Click(object sender, RoutedEventArgs e)
    {
      if (GetLicenseSettings() == null)
        return;

      string opt = CommunicationComponentsHelper.QueryStringRandomizer();
      ServerBrowser browser = new ServerBrowser(settings, GetLicenseSettings().ActivateTrialAddress
            + System.Common.RESTPOSTDATA + GetLanguageArgument() + System.Common.ARGUMENT2 + opt);
        
      browser.ContentProvider += activateTrialBrowser_ContentProvider;
      browser.NavigateErrorEvent += activateTrialBrowser_NavigateErrorEvent;
      browser.LoggerEvent += activateTrialBrowser_Logger;

      showBrowserCtrledWindow(
                              browser,
                              Properties.Resources.LicenseMode_ActivateTrialTitle
                      );
    }

    /// <summary>
    /// Handles click on hyperlink "Activate nodelocked license".
    /// </summary>
    /// <param name="sender">Reference to the sender.</param>
    /// <param name="e">Routed event args.</param>
    protected void ActivateNodelockedHyperlink_Click(object sender, RoutedEventArgs e)
    {
      if (GetLicenseSettings() == null)
        return;

      string opt = CommunicationComponentsHelper.QueryStringRandomizer();
      ServerBrowser browser = new ServerBrowser(settings,
        GetLicenseSettings().ActivateNodelockedAddress
        + System.Common.RESTPOSTDATA + GetLanguageArgument() + System.Common.ARGUMENT2 + opt);

      browser.ContentProvider += activateNodelockedBrowser_ContentProvider;
      browser.NavigateErrorEvent += activateNodelockedBrowser_NavigateErrorEvent;
      browser.LoggerEvent += activateNodelockedBrowser_Logger;

      showBrowserCtrledWindow(
                              browser,
                              Properties.Resources.LicenseMode_ActivateNodelockedTitle
                      );
    }
    
    protected void btnApply_Click(object sender, RoutedEventArgs e)
    {
      // Only the server address is saved here. The mode choice is left untouched until Apply or OK
      // in the lower button row is pressed.
      if (GetLicenseSettings() != null && txtServerAddress != null)
      {
        GetLicenseSettings().ServerAddress = txtServerAddress.Text.Trim();

        GetLicenseSettings().SaveMemberOnly(() => GetLicenseSettings().ServerAddress);
      }
    }
    
    protected void btnBorrow_Click(object sender, RoutedEventArgs e)
    {
      MessageBox.Show(Properties.Resources.cl_MessageBox_CurrentlyNotAvailable);
    }
    
    private void CloseParentWindow()
    {
      if (parentWindow != null)
        parentWindow.Close();
    }
    
    protected void btnApply2_Click(object sender, RoutedEventArgs e)
    {
      if (GetLicenseSettings() != null)
      {
        // Unlike btnApply_Click, the address is stored here without Trim. Only ProtMode is passed
        // to SaveMemberOnly, so the address set here is not saved by this call.
        GetLicenseSettings().ServerAddress = txtServerAddress.Text;

        // If no radio button is checked, ProtMode keeps its old value and that value is saved
        // again.
        if (rbTrial.IsChecked == true)
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.TrialMode;
        else if (rbNetwork.IsChecked == true)
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.NetworkMode;
        else if (rbNodelocked.IsChecked == true)
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.StandAloneMode;
        else if (rbDongle.IsChecked == true)
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.DongleMode;

        GetLicenseSettings().SaveMemberOnly(() => GetLicenseSettings().ProtMode);
      }
    }
    
    protected void btnOK_Click(object sender, RoutedEventArgs e)
    {
      if (GetLicenseSettings() != null)
      {
        GetLicenseSettings().ServerAddress = txtServerAddress.Text;

        if (rbTrial.IsChecked == true)
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.TrialMode;
        else if (rbNetwork.IsChecked == true)
        {
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.NetworkMode;
        }
        else if (rbNodelocked.IsChecked == true)
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.StandAloneMode;
        else if (rbDongle.IsChecked == true)
          GetLicenseSettings().ProtMode = CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.DongleMode;

        GetLicenseSettings().SaveMemberOnly(() => GetLicenseSettings().ProtMode);
      }

      // A new mode takes effect only after the application restarts. This message is shown even
      // when there are no license settings and nothing was saved.
      MessageBox.Show(Properties.Resources.LicenseMode_RestartMessage, Properties.Resources.LicenseMode_Title,
        MessageBoxButton.OK, MessageBoxImage.Information);
      // when this function is called, IsModal will be set to false, Close() does not work, need DialogResult for that
      SetDialogResult(System.Windows.Forms.DialogResult.OK);
      // The dialog result is set first, so a WinForms host closes its form; CloseParentWindow then
      // handles a WPF parent given through SetParentWindow.
      CloseParentWindow();
    }

    protected void btnCancel_Click(object sender, RoutedEventArgs e)
    {
      // when this function is called, IsModal will be set to false, Close() does not work, need DialogResult for that
      SetDialogResult(System.Windows.Forms.DialogResult.Cancel);
      CloseParentWindow();
    }
    #endregion Events


    #region Event helper functions
    /// <summary>
    /// Returns true only when a hosting WinForms form was found and its DialogResult was set. Any
    /// exception is shown to the user and reported as false, so the caller still goes on to close
    /// the parent window.
    /// </summary>
    private bool SetDialogResult(System.Windows.Forms.DialogResult result)
    {
      try
      {
        this.DialogResult = result;
        // The WPF control is hosted in a Windows Forms form through an ElementHost, and closing
        // that form needs its DialogResult; setting only the field above does not end the dialog.
        var hostForm = Window;
        if (hostForm != null)
        {
          hostForm.DialogResult = result;
          return true;
        }
      }
      catch (Exception error)
      {
        MessageBox.Show(error.Message, "Error setting DialogResult", MessageBoxButton.OK, MessageBoxImage.Information);
      }
      return false;
    }
    
    private System.Windows.Forms.Form Window
    {
      get
      {
        // Walks up from this control's HwndSource to its ElementHost, then up the WinForms parent
        // chain to the first Form. It returns null when the control is not yet shown, or is shown
        // in a plain WPF window.
        HwndSource source = PresentationSource.FromVisual(this) as HwndSource;
        if (source != null)
        {
          ElementHost host = System.Windows.Forms.Control.FromChildHandle(source.Handle) as ElementHost;
          if (host != null)
          {
            var p = host.Parent;
            while (p != null)
            {
              if (p is System.Windows.Forms.Form)
                return (System.Windows.Forms.Form)p;
              p = p.Parent;
            }
          }
        }
        return null;
      }
    }

    private void ShowLicenseStatus()
    {
      // If no license info is available, the status box keeps its earlier text.
      LicenseInfoRecord licInfo = LicenseInfo.GetLicenseInfo();
      if (licInfo != null)
      {
        licenseStatus.Text = licInfo.TextInfo;
      }
    }

    protected void rbNetwork_Checked(object sender, RoutedEventArgs e)
    {
      SetSections();
    }

    protected void rbTrial_Checked(object sender, RoutedEventArgs e)
    {
      SetSections();
    }

    protected void rbNodelocked_Checked(object sender, RoutedEventArgs e)
    {
      SetSections();
    }

    protected void rbDongle_Checked(object sender, RoutedEventArgs e)
    {
      SetSections();
    }

    protected void SetDongleSection()
    {
    }

    protected void SetNodelockedSection()
    {
    }

    /// <summary>
    /// Sets the network section.
    /// </summary>
    protected void SetNetworkSection()
    {
      // Checked events can fire while the XAML is still being loaded, before the control has
      // finished initializing; this guard skips the work until then.
      if (this.IsInitialized && GetLicenseSettings() != null)
      {
        // The text box is refilled from the stored settings every time the mode changes, so an
        // address that was typed but never applied is lost.
        txtServerAddress.Text = GetLicenseSettings().ServerAddress;
        if (rbNetwork.IsChecked == true)
        {
          txtServerAddress.IsEnabled = true;
          btnApply.IsEnabled = true;
          // Borrow stays disabled in every mode; its click handler only shows a "not available"
          // message.
          btnBorrow.IsEnabled = false;
        }
        else
        {
          txtServerAddress.IsEnabled = false;
          btnApply.IsEnabled = false;
          btnBorrow.IsEnabled = false;
        }
      }
    }

    /// <summary>
    /// Set/Unset the sections, License Mode, Network Mode, etc according to the mode selection.
    /// </summary>
    protected void SetSections()
    {
      SetNodelockedSection();
      SetNetworkSection();
      SetDongleSection();
    }

    /// <summary>
    /// Handles click on button to get hostid.
    /// </summary>
    /// <param name="sender">Reference to the sender.</param>
    /// <param name="e">Routed event args.</param>
    protected void btnHostid_Click(object sender, RoutedEventArgs e)
    {
      LicenseInfoRecord licInfo = LicenseInfo.GetLicenseInfo();
      MessageBox.Show(
              Properties.Resources.LicenseMode_HostidButton
              + ": "
              + (licInfo == null ? "(unset)" : licInfo.HostId)
              , Properties.Resources.LicenseMode_HostidButton
        );
    }

    protected void btnDeactivate_Click(object sender, RoutedEventArgs e)
    {
    }
    #endregion Event helper functions

    #region Page helper functions
    /// <summary>
    /// Provides accessor to the settings object, if there is one.
    /// </summary>
    /// <returns>The settings object reference if having one, otherwise null.</returns>
    private CommunicationComponents.Configuration.CommonLicenseSettings.ICommonLicenseSettings GetLicenseSettings()
    {
      // Returns the settings only when the given app settings also implement the license settings
      // interface. Otherwise every license action above does nothing.
      return settings != null && (settings) is CommunicationComponents.Configuration.CommonLicenseSettings.ICommonLicenseSettings ?
                ((CommunicationComponents.Configuration.CommonLicenseSettings.ICommonLicenseSettings)settings) : null;
    }

    /// <summary>
    /// Provides the culture of the resources or, if unset, the current UI culture.
    /// </summary>
    private System.Globalization.CultureInfo GetCulture()
    {
      // Resources.Culture, when set, takes priority over the thread's UI culture, so the server
      // page uses the same language as this panel.
      return Properties.Resources.Culture ?? System.Threading.Thread.CurrentThread.CurrentUICulture;
    }

    /// <summary>
    /// Provides the query argument passing the current language to the server.
    /// </summary>
    private string GetLanguageArgument()
    {
      return System.Common.ARGUMENT1 + GetCulture().ToString();
    }

    /// <summary>
    /// Cleans up resources.
    /// </summary>
    public void Dispose()
    {
      // Clearing the event fields releases subscribers, so a disposed panel keeps no outside
      // objects alive through its events.
      TrialLicenseDelivered = null;
      NodelockedLicenseDelivered = null;
      RegisterTrialLicenseNavigateError = null;
      ActivateTrialLicenseNavigateError = null;
      ActivateNodelockedLicenseNavigateError = null;
      RegisterTrialLicenseLoggerEvent = null;
      ActivateTrialLicenseLoggerEvent = null;
      ActivateNodelockedLicenseLoggerEvent = null;
      settings = null;
      licenseInfoRecord = null;
      parentWindow = null;
    }

    protected void UserControl_Loaded(object sender, RoutedEventArgs e)
    {
      InitializeModeSelection();
    }

    private void InitializeModeSelection()
    {
      ShowLicenseStatus();

      if (GetLicenseSettings() != null)
      {
        // Checking a radio button raises its Checked handler, which runs SetSections. An unknown
        // mode leaves every button unchecked.
        switch (GetLicenseSettings().ProtMode)
        {
          case CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.TrialMode:
            rbTrial.IsChecked = true;
            break;
          case CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.NetworkMode:
            rbNetwork.IsChecked = true;
            break;
          case CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.StandAloneMode:
            rbNodelocked.IsChecked = true;
            break;
          case CommunicationComponents.Configuration.CommonLicenseSettings.ProtectionMode.DongleMode:
            rbDongle.IsChecked = true;
            break;
        }

        // Network controls start disabled. The SetSections call below enables them again when
        // network mode is selected.
        txtServerAddress.IsEnabled = false;
        btnApply.IsEnabled = false;
        btnBorrow.IsEnabled = false;
        SetSections();
      }
    }    
    #endregion Page helper functions
    
  
  #region Member
  /// <summary>
  /// Pass this to the license components, so provision components may have access to.
  /// </summary>
  private CommonControls.Configuration.ICommonAppSettings settings;
  /// <summary>
  /// The license information, read once on first access.
  /// </summary>
  private LicenseInfoRecord licenseInfoRecord;
  /// <summary>
  /// The parent window being closed when the dialog is finished.
  /// </summary>
  private System.Windows.Window parentWindow;
  /// <summary>
  /// The result of the dialog.
  /// </summary>
  public System.Windows.Forms.DialogResult DialogResult = System.Windows.Forms.DialogResult.Cancel;
  /// <summary>
  /// The icon being displayed when using window or form.
  /// </summary>
  private System.Drawing.Icon icon;

  #region MethodDispatchers

  private System.Windows.Forms.DialogResult showBrowserCtrledWindow(ServerBrowser browser, string title)
  {
    // The host form's icon is preferred over the one given to the constructor, so the browser
    // dialog matches the window it opens from.
    System.Drawing.Icon icon = this.icon;
    System.Windows.Forms.Form w = Window;
    if (w != null)
      icon = w.Icon;
    
    CommonControls.Containers.WPFHost<ServerBrowser> wpfElementHosting =
            new CommonControls.Containers.WPFHost<ServerBrowser>(browser, title, icon);
    wpfElementHosting.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
    
    // Blocks until the browser window closes. License delivery takes place inside this call,
    // through the ContentProvider events.
    return wpfElementHosting.ShowDialog();
  }

  /// <summary>
  /// Sets the parent window in order to be able to close properly.
  /// </summary>
  /// <param name="window">The parent window.</param>
  public void SetParentWindow(System.Windows.Window window)
  {
    parentWindow = window;
  }
  #endregion MethodDispatchers
  #endregion Member
  }
  #endregion Class LicenseMode
}
