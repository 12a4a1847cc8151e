using System.Windows;

namespace Platform.Views.Dialogs
{
    /// <summary>
    /// Asks for a document's new name; the caller reads newNameTextBox after OK.
    /// </summary>
    internal partial class CreateDuplicateRename : Window
    {
        public CreateDuplicateRename()
        {
            InitializeComponent();
        }

        public CreateDuplicateRename(string title) : this()
        {
            newNameTextBox.Text = title;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            this.DialogResult = true;
        }
    }
}
