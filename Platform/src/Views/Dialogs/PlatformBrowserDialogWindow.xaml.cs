using System.Windows;
using Platform.Helpers;
using Platform.ViewModel;

namespace Platform.Views.Dialogs
{
    /// <summary>
    /// Browses the platform's projects and documents, with the documents' comments and attachments.
    /// </summary>
    internal partial class PlatformBrowserDialogWindow : Window
    {
        protected PlatformBrowserViewModel Model = new PlatformBrowserViewModel();
        private bool _filtering;

        public PlatformBrowserDialogWindow() : this(null)
        {
        }

        protected PlatformBrowserDialogWindow(string calculationUnitId)
        {
            InitializeComponent();
            WindowDispather.CurrentDispacher = this.Dispatcher;
            Model.ParentWindow = this;
            this.DataContext = Model;
            Model.PropertyChanged += (sender, e) => ShowFilterLists();
            this.Loaded += (sender, e) =>
            {
                Model.Init(calculationUnitId);
                ShowFilterLists();
            };
            this.Closed += (sender, e) => Model.Close();
        }

        /// <summary>
        /// The view model keeps the filter lists in static properties and swaps them as filters change.
        /// </summary>
        private void ShowFilterLists()
        {
            if (cb_owner.ItemsSource != PlatformBrowserViewModel.ProjectOwners)
                cb_owner.ItemsSource = PlatformBrowserViewModel.ProjectOwners;
            if (cb_project.ItemsSource != PlatformBrowserViewModel.ProjectsNames)
                cb_project.ItemsSource = PlatformBrowserViewModel.ProjectsNames;
            if (cb_author.ItemsSource != PlatformBrowserViewModel.TaskAuthors)
                cb_author.ItemsSource = PlatformBrowserViewModel.TaskAuthors;
        }

        private void Filter_Changed(object sender, RoutedEventArgs e)
        {
            // Filtering refills the lists, whose selection changes must not filter again.
            if (!this.IsLoaded || _filtering)
                return;
            _filtering = true;
            try
            {
                // Index 0 of each list is its prompt: no filter.
                Model.FilterProjects(cb_owner.SelectedIndex > 0 ? (string)cb_owner.SelectedItem : string.Empty,
                                     cb_project.SelectedIndex > 0 ? (string)cb_project.SelectedItem : string.Empty,
                                     cb_author.SelectedIndex > 0 ? (string)cb_author.SelectedItem : string.Empty,
                                     tb_search.Text);
            }
            finally
            {
                _filtering = false;
            }
        }
    }
}
