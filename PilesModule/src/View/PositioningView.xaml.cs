/*
 * WPF code-behind whose view model is simply its DataContext, read back through an interface cast.
 */
using System.Windows;
using System.Windows.Controls;

namespace PilesModule.View
{
    public partial class PositioningView : IPositioningView
    {
        public PositioningView()
        {
            InitializeComponent();
        }

        public ViewModel.IPositioningViewModel CurrentViewModel
        {
            // Returns null when the DataContext is unset or is not an IPositioningViewModel.
            get { return DataContext as ViewModel.IPositioningViewModel; }
            set { DataContext = value; }
        }
    }
}
