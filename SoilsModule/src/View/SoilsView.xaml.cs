/*
 * A WPF user control that keeps its view model in a field and also hands it to the DataContext
 * that its XAML bindings read.
 */
using System.Runtime.CompilerServices;
using System.Windows.Controls;
using SoilsModule.ViewModel;

namespace SoilsModule.View
{
	public partial class SoilsView : UserControl, ISoilsView
	{
		/// <summary>
		/// Holds the view model through its interface; the data context gets it only when it is a
		/// SoilsViewModel.
		/// </summary>
		private ISoilsViewModel currentViewModel;

		[MethodImpl(MethodImplOptions.NoInlining)]
		public SoilsView()
		{
			InitializeComponent();
		}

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
				// The view model also becomes the data context the controls bind to.
				CurrentDataContext = value as SoilsViewModel;
			}
		}

		/// <summary>
		/// Returns null whenever DataContext is not a SoilsViewModel, even if CurrentViewModel is
		/// set.
		/// </summary>
		public SoilsViewModel CurrentDataContext
		{
			[MethodImpl(MethodImplOptions.NoInlining)]
			get
			{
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
