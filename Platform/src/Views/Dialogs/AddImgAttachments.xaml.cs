/*
 * Runs a dialog for choosing one attachment file. The chosen file's full path is kept in
 * SelectedFileFullPath and its bare name is shown in FileSelectedTbox. Each new choice overwrites
 * the previous one. OK closes the dialog with DialogResult true, while Cancel just closes it, so
 * ShowDialog returns false and the caller can tell the two apart.
 */
namespace Platform.Views.Dialogs
{
    using System;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Media.Animation;
    using System.Windows.Shapes;
    using System.IO;
    using Microsoft.Win32;
    using Platform.Assets.Resources;

    /// <summary>
    /// Interaction logic for AddImgAttachments.xaml
    /// </summary>
    internal partial class AddImgAttachments : Window
    {
        internal AddImgAttachments(Window ownerWindow)
            : this()
        {
            this.Owner = ownerWindow;
        }

        internal AddImgAttachments()
        {
            InitializeComponent();
            this.Loaded += new RoutedEventHandler(AddImgAttachments_Loaded);
        }

        void AddImgAttachments_Loaded(object sender, RoutedEventArgs e)
        {
            ResourceProvider rp = new ResourceProvider();
            MainWindow.Title = rp.Labels["AddImgAttachments_DialogTitle"];
        }

        string _selectedFileFullPath;
        public string SelectedFileFullPath
        {
            get { return _selectedFileFullPath; }
            set { _selectedFileFullPath = value; }
        }

        private void OpenFileDialogButton_Click(object sender, RoutedEventArgs e)
        {
            ResourceProvider rp = new ResourceProvider();
            FileStream sourceStream = null;
            OpenFileDialog foldBrowser = new OpenFileDialog();
            foldBrowser.DefaultExt = "*.pdf;*.mov;*.jpg;,*.png;";
            // Five label|pattern choices are chained with "|": all files, images, documents, CAD
            // and media; only the CAD label is fixed text rather than a localized one.
            foldBrowser.Filter = rp.Labels["Filter_AllFiles"].ToString() + " (*.*)|*.*";
            foldBrowser.Filter += "|" + rp.Labels["Filter_ImageFiles"].ToString() + " (*.jpg, *.png, *.bmp, *.gif)|*.jpg;*.png;*.bmp;*.gif";
            foldBrowser.Filter += "|" + rp.Labels["Filter_DocumentFiles"].ToString() + " (*.pdf, *.txt, *.doc, *.docx, *.xls, *.xlsx, *.ppt, *.pptx, *.rtf)|*.pdf;*.txt;*.doc;*.docx;*.xls;*.xlsx;*.ppt;*.pptx;*.rtf";
            foldBrowser.Filter += "| CAD  (*.dwg, *.rvt, *.rfa, *.rtd,)|*.dwg;*.rvt;*.rfa;*.rtd";

            foldBrowser.Filter += "|" + rp.Labels["Filter_MediaFiles"].ToString() + " (*.mov, *.avi, *.mp4, *.mp3)|*.mov;*.avi;*.mp4;*.mp3";
            if (true == foldBrowser.ShowDialog())
            {
                try
                {
                    // The stream is opened only to read its Name, which is the chosen file's path,
                    // and is disposed as soon as the using block ends.
                    if ((sourceStream = foldBrowser.OpenFile() as FileStream) != null)
                    {

                        using (sourceStream)
                        {
                            this.SelectedFileFullPath = sourceStream.Name;
                            FileSelectedTbox.Text = System.IO.Path.GetFileName(sourceStream.Name);

                        }
                    }
                }
                catch (Exception)
                {
                    // Here the warning text comes straight from the static Labels properties
                    // instead of a ResourceProvider lookup.
                    NorvaRoMessageBox custom = new NorvaRoMessageBox(Platform.Assets.Resources.Labels.MessageBox_CouldnotReadFile,
                        Platform.Assets.Resources.Labels.MessageBox_FileNotFoundCapion,
                        MessageBoxButton.OK,
                        MessageBoxImage.Warning);
                    custom.ShowDialog();
                }
            }
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // On a window shown with ShowDialog, setting DialogResult closes it;
            // SelectedFileFullPath keeps the chosen path, or null if no file was picked.
            this.DialogResult = true;

        }
        private void CancelButton_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }

    }
}
