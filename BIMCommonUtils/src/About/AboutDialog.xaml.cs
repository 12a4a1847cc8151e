using System;
using System.Diagnostics;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;
using BIMCommonUtils.Resources;

namespace BIMCommonUtils.About
{
  public class AboutDialog : Window, System.Windows.Markup.IComponentConnector
  {
    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    private void btnOk_Click(object sender, RoutedEventArgs e)
    {
      this.Close();
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    private void hlMail_Click(object sender, RoutedEventArgs e)
    {
      Process.Start("" + BIMImages.About_NavigateMail);
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    private void url_Click(object sender, RoutedEventArgs e)
    {
      Process.Start(this.NaviUrl);
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    private void url_RequestNavigate(object sender, RoutedEventArgs e)
    {
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    private BitmapImage GetBitmapImage(System.Drawing.Bitmap logoBitmap)
    {
      MemoryStream memoryStream = new MemoryStream();
      logoBitmap.Save(memoryStream, ImageFormat.Bmp);
      memoryStream.Position = 0L;
      BitmapImage bitmapImage = new BitmapImage();
      bitmapImage.BeginInit();
      bitmapImage.StreamSource = memoryStream;
      bitmapImage.EndInit();
      return bitmapImage;
    }

    public string NaviUrl
    {
      [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        if (this.naviTarget != null && this.naviTarget == "@")
        {
          this.naviUrl = BIMImages.About_Application_Mail;
        }
        else
        {
          this.naviUrl = BIMImages.About_ApplicationUrl;
        }
        return this.naviUrl;
      }
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    public void InitializeComponent()
    {
      if (this._contentLoaded)
      {
        return;
      }
      this._contentLoaded = true;
      Uri resourceLocator = new Uri("/BIM360.Client.AddIn;component/about/aboutdialog.xaml", UriKind.Relative);
      Application.LoadComponent(this, resourceLocator);
    }

    [System.Runtime.CompilerServices.MethodImpl(MethodImplOptions.NoInlining)]
    [System.ComponentModel.EditorBrowsable(System.ComponentModel.EditorBrowsableState.Never)]
    [System.CodeDom.Compiler.GeneratedCode("PresentationBuildTasks", "4.0.0.0")]
    [System.Diagnostics.DebuggerNonUserCode]
    void System.Windows.Markup.IComponentConnector.Connect(int connectionId, object target)
    {
      switch (connectionId)
      {
        case 1:
          this.ApplicationImage = (Image)target;
          return;
        case 2:
          this.ApplicationName = (TextBlock)target;
          return;
        case 3:
          this.ApplicationVersion = (TextBlock)target;
          return;
        case 4:
          this.url = (System.Windows.Documents.Hyperlink)target;
          this.url.Click += this.url_Click;
          return;
        case 5:
          this.HyperlinkText = (System.Windows.Documents.Run)target;
          return;
        case 6:
          this.hlMail = (System.Windows.Documents.Hyperlink)target;
          this.hlMail.Click += this.hlMail_Click;
          return;
        case 7:
          this.UEImage = (Image)target;
          return;
        case 8:
          this.btnOk = (Button)target;
          this.btnOk.Click += this.btnOk_Click;
          return;
      }
      this._contentLoaded = true;
    }

    private string naviTarget;

    private string naviUrl;

    internal Image ApplicationImage;

    internal TextBlock ApplicationName;

    internal TextBlock ApplicationVersion;

    internal System.Windows.Documents.Hyperlink url;

    internal System.Windows.Documents.Run HyperlinkText;

    internal System.Windows.Documents.Hyperlink hlMail;

    internal Image UEImage;

    internal Button btnOk;

    private bool _contentLoaded;
  }
}
