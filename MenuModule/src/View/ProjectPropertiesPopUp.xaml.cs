/*
 * Builds the popup's view model, handing it this window, and binds the popup to it.
 */
namespace MenuModule.View
{
    public partial class ProjectPropertiesPopUp
    {
        public ProjectPropertiesPopUp()
        {
            InitializeComponent();
            viewModel = new global::MenuModule.ViewModel.ProjectPropertiesPopUpViewModel(this);
            DataContext = viewModel;
        }
    }
}
