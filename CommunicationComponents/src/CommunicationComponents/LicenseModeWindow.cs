/*
 * Hosts a LicenseMode control inside a WPF window and turns that control's Windows Forms result
 * into the window's dialog result. The full constructors chain to the parameterless one, which
 * loads the window's component. They then set the title and icon, build the control and add it to
 * the wp panel. On closing, the window maps the control's OK into its DialogResult, and Dispose
 * releases the control and empties the panel.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Windows;
namespace CommunicationComponents
{
	public partial class LicenseModeWindow : Window, IDisposable
	{
		private LicenseMode licenseControl;
		public LicenseMode LicenseControl
		{
			get
			{
				return this.licenseControl;
			}
		}
		public LicenseModeWindow()
		{
			this._contentLoaded = true;
			AssemblyName assemblyName = this.GetType().Assembly.GetName();
			string componentName = "" + this.GetType().Name;
			Application.LoadComponent(this, new Uri(string.Format("", assemblyName.Name, assemblyName.Version, componentName), UriKind.Relative));
			this.InitializeComponent();
		}
		/// <summary>
		/// Demo or trial stays enabled unless the four-argument overload is used.
		/// </summary>
		public LicenseModeWindow(Configuration.CommonLicenseSettings.ICommonLicenseSettings Settings, string Title, System.Drawing.Icon Ico) : this(Settings, Title, Ico, true)
		{
		}
		public LicenseModeWindow(Configuration.CommonLicenseSettings.ICommonLicenseSettings Settings, string Title, System.Drawing.Icon Ico, bool EnableDemoOrTrial) : this()
		{
			this.Title = Title;
			if (Ico != null)
			{
				// A null icon keeps the default window icon but is still passed to LicenseMode.
				this.Icon = System.Windows.Interop.Imaging.CreateBitmapSourceFromHIcon(Ico.Handle, Int32Rect.Empty, System.Windows.Media.Imaging.BitmapSizeOptions.FromEmptyOptions());
			}
			this.licenseControl = new LicenseMode(Settings, Ico);
			this.licenseControl.EnableDemoOrTrial = EnableDemoOrTrial;
			this.licenseControl.SetParentWindow(this);
			this.wp.Children.Add(this.licenseControl);
		}
		protected void Window_Loaded(object sender, RoutedEventArgs e)
		{
		}
		public void Dispose()
		{
			if (this.licenseControl != null)
			{
				this.licenseControl.Dispose();
			}
			// The null check on the control lets Dispose run twice without failing, since the
			// second call only clears an empty panel.
			this.wp.Children.Clear();
			this.licenseControl = null;
		}
		private void Window_Closing(object sender, CancelEventArgs e)
		{
			if (this.licenseControl != null)
			{
				// Only OK maps to true; any other result gives false, and after Dispose the result
				// is left unset.
				base.DialogResult = new bool?(this.licenseControl.DialogResult == System.Windows.Forms.DialogResult.OK);
			}
		}
	}
}
