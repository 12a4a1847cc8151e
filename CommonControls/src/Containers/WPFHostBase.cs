using System.Windows.Forms;
using System.Windows.Forms.Integration;

namespace CommonControls.Containers
{
	/// <summary>
	/// A WinForms form that hosts a WPF control in an ElementHost filling the form.
	/// </summary>
	public class WPFHostBase : Form
	{
		private readonly ElementHost host = new ElementHost();

		public System.Windows.Controls.Control HostedControl { get; set; }

		protected void SetHostedControl(System.Windows.Controls.Control ctl)
		{
			host.Dock = DockStyle.Fill;
			host.Child = ctl;
			if (!Controls.Contains(host))
			{
				Controls.Add(host);
			}
		}
	}
}
