/*
 * Shows an About window with the application name, a version line and a logo taken from resources,
 * and opens external targets when its link buttons are clicked. The logo is a System.Drawing
 * bitmap, converted to a WPF image through an in-memory BMP.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Diagnostics;
using System.IO;
using System.Windows.Media.Imaging;
using System.Drawing.Imaging;

namespace BIMCommonUtils.About
{
  using BIMImages = global::BIMCommonUtils.Resources.BIMImages;

  public partial class AboutDialog : Window
  {
    #region Fields
    private string companyName = "QUARIRO AG";
    private string navigateUrl = "http://www.quariro.com";
    /// <summary>
    /// Each read rewrites navigateUrl: the placeholder company name selects one address, and any
    /// other value selects the fallback address.
    /// </summary>
    public string NaviUrl
    {
      get
      {
        if (companyName != null && companyName == "COMPANY_NAME")
        {
          navigateUrl = "http://www.company.example";
        }
        else
        {
          navigateUrl = "http://bimplus.net";
        }
        return navigateUrl;
      }
    }
    #endregion
    #region Construction
    public AboutDialog(string appName, string version)
    {
      InitializeComponent();
      Title = (string)BIMImages.About_ApplicationTitle;
      ApplicationName.Text = appName;
      // The version line is the localized label, a separator and the passed version, joined with
      // no added spacing.
      ApplicationVersion.Text = String.Concat(BIMImages.About_ApplicationVersion, BIMCommonUtils.Properties.Resources.AboutDialog_VersionSeparator, version);
      UEImage.Source = this.ToBitmapImage(BIMImages.EU_Logo);
    }
    #endregion
    #region Event Handlers
    private void OnOkButtonClick(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    private void OnNavigateToClick(object sender, RoutedEventArgs e)
    {
      // Joins two resource strings, company part first, and hands the result to the shell's
      // default handler.
      Process.Start(String.Concat(BIMImages.About_NavigateCompany, BIMImages.About_NavigateMail));
    }

    private void OnNavigateUrlClick(object sender, RoutedEventArgs e)
    {
      Process.Start(NaviUrl);
    }
    #endregion

    #region Methods
    private BitmapImage ToBitmapImage(System.Drawing.Bitmap bitmap)
    {
      BitmapImage returnImage;
      MemoryStream ms = new MemoryStream();
      bitmap.Save(ms, ImageFormat.Bmp);
      // Save leaves the position at the end, so rewinding lets BitmapImage read the BMP from its
      // start.
      ms.Position = 0;
      BitmapImage myBitmapImage = new BitmapImage();
      myBitmapImage.BeginInit();
      myBitmapImage.StreamSource = ms;
      myBitmapImage.EndInit();
      returnImage = myBitmapImage;
      return returnImage;
    }
    #endregion
  }
}
