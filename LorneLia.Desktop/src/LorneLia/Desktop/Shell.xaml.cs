using System;
using System.Windows;
using System.Xml.Linq;
using System.Windows.Controls;
using System.Windows.Input;
using GeoCommonUtils;
using LorneLia.Desktop.Resource;
using Microsoft.Practices.Composite.Presentation.Regions;
using Unity;
using Microsoft.Practices.Composite.UnityExtensions;
using Microsoft.Practices.Composite.Presentation;
using BIMCommonUtils.Converters.Units;

namespace LorneLia.Desktop
{
  public partial class Shell : Window, IShellView
  {

    /// <summary>
    /// Represent the name of the route event Resize
    /// </summary>
    public static readonly RoutedEvent ResizeRoutedEvent;

    /// <summary>
    /// Prepares the window before its XAML is loaded; nothing needs preparing.
    /// </summary>
    partial void PrepareShell(Window window);

    /// <summary>
    /// Create a new instance of the shell window
    /// </summary>
    public Shell()
    {
      // Runs before InitializeComponent, so no element defined in XAML exists yet.
      PrepareShell(this);

      InitializeComponent();

      Application.Current.MainWindow = this;

      // The default name applies to every context except StandAlone.
      string tabRegionName = "TabContentRegion";
      if (ProjectProperties.GetThis.ContextApplication == GeoCommonUtils.Enum.ContextApplicationEnum.StandAlone)
        tabRegionName = TabModule.Constants.SidebarMenu.RegionName;

      // Must follow InitializeComponent, which creates TabRegion. The region name depends on how
      // the program was started, so the tab region is found under the name matching that mode.
      Microsoft.Practices.Composite.Presentation.Regions.RegionManager.SetRegionName(TabRegion, tabRegionName);

      // Icon or title failures are ignored so the window still opens. For a context other than
      // StandAlone or Integrated, the title is left unchanged.
      try
      {
        Icon = CommonImagesSources.ApplicationIcon;

        if (ProjectProperties.GetThis.ContextApplication == GeoCommonUtils.Enum.ContextApplicationEnum.StandAlone)
          Title = Resource.CommonStrings.ApplicationNameStandAlone;
        else if (ProjectProperties.GetThis.ContextApplication == GeoCommonUtils.Enum.ContextApplicationEnum.Integrated)
          Title = Resource.CommonStrings.ApplicationName;
      }
      catch
      {
      }
    }

    public RobotUnitSettings ApplicationSettings
    {
        get { return this.FindResource("ApplSettings") as RobotUnitSettings; }
        set { this.FindResource("ApplSettings"); }
    }
    /// <summary>
    /// Get the xml
    /// </summary>
    /// <param name="sTmp">string to get path from</param>
    /// <returns>string with path</returns>
    private XElement GetSettings(string sTmp)
    {
      XElement settings = null;
      try
      {
        string Tmp = LorneLia.Desktop.Properties.Settings.Default[sTmp].ToString();
        // Returns null when the setting is empty or no setting has that name.
        if (Tmp != string.Empty)
          settings = (XElement)XElement.Parse(Tmp);
      }
      catch (System.Configuration.SettingsPropertyNotFoundException ex)
      {
        string message = ex.Message;
      }
      catch (System.Windows.Markup.XamlParseException ex)
      {
        string message = ex.Message;
      }
      catch (System.Xml.XmlException ex)
      {
        string message = ex.Message;
      }
      return settings;
    }

    #region show the WPF-form
    /// <summary>
    /// Show the View
    /// </summary>
    public void ShowView()
    {
      Show();
    }
    #endregion

    /// <summary>
    /// Handles the left mouse button press on the window
    /// </summary>
    /// <param name="sender"></param>
    /// <param name="e"></param>
    private void Window_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
    {
    }

  }
}
