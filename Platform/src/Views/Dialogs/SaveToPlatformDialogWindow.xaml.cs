/*
 * Hosts the save view model. The constructor hands the view model the element, this window and a
 * close action that ends the dialog with true. The view model's Init and Close run on the window's
 * Loaded and Closed events. Changes in the owner and project lists pass straight to the view
 * model.
 */
using System.Windows;
using System.Windows.Controls;
using BIM.PlatformAccessLayer.NorvaRoPlatform;
using Platform.ViewModel;

namespace Platform.Views.Dialogs
{
    /// <summary>
    /// Saves the element to a platform document the user picks or adds.
    /// </summary>
    internal partial class SaveToPlatformDialogWindow : Window
    {
        private SaveToPlatformViewModel _model = new SaveToPlatformViewModel();

        public SaveToPlatformDialogWindow(PlatformElement element)
        {
            InitializeComponent();
            _model.ElementToSave = element;
            _model.ParentWindow = this;
            _model.CloseWindowAction = () => this.DialogResult = true;
            this.DataContext = _model;
            this.Loaded += (sender, e) => _model.Init();
            this.Closed += (sender, e) => _model.Close();
        }

        private void Owners_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Index 0 is the prompt: no owner filter.
            _model.OwnerSelectionChanged(cb_owners.SelectedIndex > 0 ? (string)cb_owners.SelectedItem : string.Empty);
        }

        private void Projects_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            // Passes the view model's SelectedProjectInfo rather than the list's selected item.
            _model.ProjectSelectionChanged(_model.SelectedProjectInfo);
        }

        private void AddDocument_Click(object sender, RoutedEventArgs e)
        {
            // Opens modally, owned by this window, and shares this dialog's view model.
            new AddDocument(_model) { Owner = this }.ShowDialog();
        }
    }
}
