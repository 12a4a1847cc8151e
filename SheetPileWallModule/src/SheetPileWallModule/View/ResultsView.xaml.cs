using System.Windows.Controls;
using SheetPileWallModule.ViewModel;

namespace SheetPileWallModule.View
{
    /// <summary>
    /// The results tab: the calculation command and the results of the model.
    /// </summary>
    public partial class ResultsView : UserControl
    {
        public ResultsView(ResultsViewModel viewModel)
        {
            InitializeComponent();
            DataContext = viewModel;
        }
    }
}
