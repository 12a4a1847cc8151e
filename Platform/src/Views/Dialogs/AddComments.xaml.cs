/*
 * Runs a comment dialog that collects attachment files and requires a comment title before it
 * reports success. The window is its own DataContext, so its XAML can bind to SelectedFiles, which
 * holds display names, while ContentPaths holds the matching full paths at the same indices.
 * Adding and removing touch both lists together to keep them aligned. OK sets DialogResult only
 * when CommentTitle holds non-blank text; otherwise a localized warning is shown and the dialog
 * stays open.
 */
namespace Platform.Views.Dialogs
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.IO;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Documents;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using Platform.Assets.Resources;
    using Microsoft.Win32;

    /// <summary>
    /// Interaction logic for AddComments.xaml
    /// </summary>
    internal partial class AddComments : Window
    {
        ObservableCollection<string> _selectedFiles = new ObservableCollection<string>();
        List<string> _contentPaths = new List<string>();
        /// <summary>
        /// Chains to the parameterless constructor so InitializeComponent runs before Owner is set.
        /// </summary>
        internal AddComments(Window ownerWindow)
            : this()
        {
            this.Owner = ownerWindow;
        }

        internal AddComments()
        {

            InitializeComponent();
            this.DataContext = this;
            this.Loaded+=new RoutedEventHandler(AddComments_Loaded);
        }

        void AddComments_Loaded(object sender, RoutedEventArgs e)
        {
            ResourceProvider rp = new ResourceProvider();
            // The title is taken from the localized labels once the window has loaded.
            MainWindow.Title = rp.Labels["AddComments_DialogTitle"];
        }

        private void btn_addAttachment_Click(object sender, RoutedEventArgs e)
        {
            ResourceProvider rp = new ResourceProvider();
            FileStream sourceStream = null;
            OpenFileDialog foldBrowser = new OpenFileDialog();
            // The filter is label|pattern pairs joined by "|", giving three choices; All Files
            // comes first, so it is the one shown unless the user picks another.
            foldBrowser.DefaultExt = "*.pdf;*.mov;*.jpg;,*.png;";
            foldBrowser.Filter = rp.Labels["Filter_AllFiles"].ToString() + " (*.*)|*.*";
            foldBrowser.Filter += "|" + rp.Labels["Filter_DocumentFiles"].ToString() + " (*.pdf, *.txt, *.doc, *.docx, *.xls, *.xlsx, *.ppt, *.pptx, *.rtf)|*.pdf;*.txt;*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.rtf";
            foldBrowser.Filter += "|" + rp.Labels["Filter_MediaFiles"].ToString() + " (*.mov, *.avi, *.jpg, *.png, *.bmp, *.gif)|*.mov;*.avi;*.jpg;*.png;*.bmp;*.gif";
            if (true == foldBrowser.ShowDialog())
            {
                try
                {
                    // The file is opened only to learn its path; a stream that is not a FileStream
                    // adds nothing, and the using block disposes the stream right after both lists
                    // are updated.
                    if ((sourceStream = foldBrowser.OpenFile() as FileStream) != null)
                    {
                        using (sourceStream)
                        {
                            SelectedFiles.Add(System.IO.Path.GetFileName(sourceStream.Name));
                            ContentPaths.Add(System.IO.Path.GetFullPath(sourceStream.Name));
                        }
                    }
                }
                catch (Exception)
                {
                    // A failure to open the chosen file ends here with a warning instead of
                    // propagating out of the click handler.
                    NorvaRoMessageBox custom = new NorvaRoMessageBox(rp.Labels["MessageBox_CouldnotReadFile"],
                        rp.Labels["MessageBox_FileNotFoundCapion"],
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    custom.ShowDialog();
                }
            }
        }

        public ObservableCollection<string> SelectedFiles
        {
            get { return _selectedFiles; }
            set { _selectedFiles = value; }
        }

        public List<string> ContentPaths
        {
            get { return _contentPaths; }
            set { _contentPaths = value; }
        }

        private void RemoveAttachment_Click(object sender, RoutedEventArgs e)
        {
            Button btn = e.OriginalSource as Button;
            string color = btn.DataContext as string;
            // The display name and its full path leave together, as they were added at the same
            // index; if two files share a name, the first match is removed.
            int index = SelectedFiles.IndexOf(color);
            SelectedFiles.RemoveAt(index);
            ContentPaths.RemoveAt(index);
        }

        /// <summary>
        /// On a window shown with ShowDialog, setting DialogResult closes it and makes ShowDialog
        /// return true.
        /// </summary>
        public void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // A title made only of spaces counts as empty.
            if (string.IsNullOrWhiteSpace(CommentTitle.Text))
            {
                ResourceProvider rp = new ResourceProvider();
                NorvaRoMessageBox custom = new NorvaRoMessageBox(rp.Labels["AddComment_EmptyComment"],
                rp.Labels["Common_WarningWindowTitle"],
                MessageBoxButton.OK,
                MessageBoxImage.Warning);
                custom.ShowDialog();
            }
            else
                this.DialogResult = true;
        }

    }
}
