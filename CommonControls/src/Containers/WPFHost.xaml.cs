/*
 * Hosts a WPF control of type T in a WPFHostBase host. The constructor sets the title and optional
 * icon, then stores the control and passes it to SetHostedControl. Any exception during that
 * hand-off is shown in a message box rather than thrown.
 */
using System;
using System.Drawing;
using System.Windows.Controls;
using System.Runtime.CompilerServices;

namespace CommonControls.Containers
{
	public class WPFHost<T> : WPFHostBase where T : Control
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public WPFHost(T control, string title, Icon ico)
		{
			Initialize(control, title, ico);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void Initialize(Control c, string text, Icon ico)
		{
			Text = text;
			if (ico != null)
			{
				Icon = ico;
			}
			// The cast through object turns the Control back into T. A control that is not a T
			// throws here, outside SetControl's try block.
			SetControl((T)(object)c);
		}

		public new T HostedControl
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return (T)(object)base.HostedControl;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.HostedControl = value;
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		private void SetControl(T ctl)
		{
			try
			{
				HostedControl = ctl;
				if (HostedControl != null)
				{
					SetHostedControl(ctl);
				}
			}
			catch (Exception e)
			{
				System.Windows.Forms.MessageBox.Show(e.Message, "", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
			}
		}
	}
}
