/*
 * Shows a log in a list: each DataContext change binds an ordered LogItem sequence to the list and
 * scrolls its last entry into view.
 */
using System.Linq;
using System.Runtime.CompilerServices;
using System.Windows;
using System.Windows.Controls;

namespace BIMCommonUtils.Logger
{
	public partial class LoggerControl : UserControl
	{
		[MethodImpl(MethodImplOptions.NoInlining)]
		public LoggerControl()
		{
			this.InitializeComponent();
			base.DataContextChanged += this.LoggerControl_DataContextChanged;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		protected void LoggerControl_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
		{
			// Any other DataContext type gives null, which clears the list.
			IOrderedEnumerable<LogItem> orderedEnumerable = base.DataContext as IOrderedEnumerable<LogItem>;
			this.log.ItemsSource = orderedEnumerable;
			if (orderedEnumerable == null)
			{
				return;
			}
			try
			{
				// Last throws when the sequence is empty, and the empty catch ignores that.
				this.log.ScrollIntoView(Enumerable.Last<LogItem>(orderedEnumerable));
			}
			catch
			{
			}
		}
	}
}
