/*
 * Hosts the add-document view for a SaveToPlatformViewModel and lets that view model close the
 * window through the CloseAddDocumentWindowAction delegate handed to it in the constructor. When
 * the view model invokes it, CloseWindow marks the dialog successful, detaches itself from the
 * view model and closes the window.
 */
namespace Platform.Views.Dialogs
{
    using System.Windows;
    using Platform.ViewModel;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;

    /// <summary>
    /// Interaction logic for AddDocument.xaml
    /// </summary>
    internal partial class AddDocument : Window
    {
        public AddDocument(SaveToPlatformViewModel model)
        {
            InitializeComponent();
            model.CloseAddDocumentWindowAction = CloseWindow;
            this.DataContext = model;
            this.Loaded += AddDocument_Loaded;
        }

        void AddDocument_Loaded(object sender, RoutedEventArgs e)
        {
            Assets.Resources.ResourceProvider rp = new Assets.Resources.ResourceProvider();
            MainWindow.Title = rp.Labels["AddDocument_DialogTitle"];
        }

        private void CloseWindow()
        {
            this.DialogResult = true;
            SaveToPlatformViewModel model = this.DataContext as SaveToPlatformViewModel;
            if (model != null)
            {
                // Clearing the delegate drops the view model's reference to this window, so a
                // later call cannot reach a closed dialog.
                model.CloseAddDocumentWindowAction = null;
            }
            Close();
        }
    }
}
