using System.Runtime.CompilerServices;
using System.Windows.Controls;
using SoilsModule.ViewModel;

namespace SoilsModule.View
{
	public partial class SoilsView : UserControl, ISoilsView
	{
		/// <summary>
		/// Held separately from DataContext, so setting one never updates the other.
		/// </summary>
		private ISoilsViewModel currentViewModel;

		public ISoilsViewModel CurrentViewModel
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				return currentViewModel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				currentViewModel = value;
			}
		}

		public SoilsViewModel CurrentDataContext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
				// Yields null when the data context is not a SoilsViewModel.
				return base.DataContext as SoilsViewModel;
			}
			[MethodImpl(MethodImplOptions.NoInlining)]
			set
			{
				base.DataContext = value;
			}
		}
	}
}
