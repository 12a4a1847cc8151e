namespace MenuModule.View {
    
    
    /// <summary>
    /// ProjectPropertiesPopUp
    /// </summary>
    public partial class ProjectPropertiesPopUp : System.Windows.Window {

        private global::MenuModule.ViewModel.ProjectPropertiesPopUpViewModel viewModel;

        public global::MenuModule.ViewModel.ProjectPropertiesPopUpReturn Results {
            get {
                return viewModel.Results;
            }
        }
    }
}
