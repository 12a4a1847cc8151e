using System.Windows.Forms;
using CommonControls.Configuration;
using CommonControls.Containers;

// ReSharper disable once CheckNamespace
namespace CommunicationComponents
{
	/// <summary>
	///  Helper class for ContactControl
	/// </summary>
	public class ContactHelper
	{
		/// <summary>
		///  Show feedback form
		/// </summary>
		/// <param name="owner">Owner</param>
		/// <param name="settings">Settings of the host application</param>
		public static void ShowContactControl(IWin32Window owner, ICommonAppSettings settings)
		{
			// A null icon is passed on to the host unchanged.
			ShowContactControl(owner, settings, null);
		}

		/// <summary>
		///  Show feedback form
		/// </summary>
		/// <param name="owner">Owner</param>
		/// <param name="settings">Settings of the host application</param>
		/// <param name="ico">Icon</param>
		public static void ShowContactControl(IWin32Window owner, ICommonAppSettings settings, System.Drawing.Icon ico)
		{
			// A closed form is disposed but the field still holds it, so IsDisposed is checked as
			// well as null; only one window exists at a time.
			if (DisposableForm == null || DisposableForm.IsDisposed)
			{
				ContactControl ctrl = new ContactControl(settings);

				DisposableForm = new WPFHost<ContactControl>(ctrl, global::CommunicationComponents.Properties.Resources.ContactFormTitle, ico);
				DisposableForm.Width = 800;
				DisposableForm.Height = 440;
				DisposableForm.StartPosition = FormStartPosition.CenterScreen;
				DisposableForm.Padding = new Padding(0);
				// Show with an owner keeps the window modeless and above its owner.
				DisposableForm.Show(owner);
			}
			else
			{
				DisposableForm.BringToFront();
			}
		}

		/// <summary>
		/// Static, so the single window is shared across all callers.
		/// </summary>
		private static WPFHost<ContactControl> DisposableForm;
	}
}
