/*
 * A message box window that shows a caption, a message text, one panel of buttons and an icon
 * picked from a MessageBoxImage value. Both public constructors chain to the private one, then
 * fill the title and text and call SetMessageButtons and SetMessageIcon in that order.
 * OKButton_Click sets DialogResult to true.
 */
using Platform.Assets.Resources;
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Media.Imaging;

namespace Platform.Views.Dialogs
{
    /// <summary>
    /// Interaction logic for NorvaRoMessageBox.xaml
    /// </summary>
    public partial class NorvaRoMessageBox : Window
    {
        /// <summary>
        /// Chained by both public constructors so the named XAML elements exist before they are
        /// filled.
        /// </summary>
        private NorvaRoMessageBox()
        {
            InitializeComponent();
        }

        public NorvaRoMessageBox(string messageBoxText, string caption, MessageBoxImage icon) : this()
        {
            this.Title = caption;
            tb_message.Text = messageBoxText;

            // This overload takes no button choice and shows the OK/Cancel panel.
            SetMessageButtons(MessageBoxButton.OKCancel);
            SetMessageIcon(icon);
        }

        public NorvaRoMessageBox(string messageBoxText, string caption,
                                 MessageBoxButton messageButtons = MessageBoxButton.OKCancel,
                                 MessageBoxImage icon = MessageBoxImage.Warning) : this()
        {
            ResourceProvider rs = new ResourceProvider();
            // A null or empty caption or text falls back to the Common_UnknownError label, while
            // the other overload uses them as given.
            this.Title = string.IsNullOrEmpty(caption) ? rs.Labels["Common_UnknownError"] : caption;
            tb_message.Text = string.IsNullOrEmpty(messageBoxText) ? rs.Labels["Common_UnknownError"] : messageBoxText;

            SetMessageButtons(messageButtons);
            SetMessageIcon(icon);
        }

        /// <summary>
        /// Set buttons based on the user's choice.
        /// </summary>
        /// <param name="messageButtons"></param>
        private void SetMessageButtons(MessageBoxButton messageButtons)
        {
            // Each call makes one panel visible and hides none.
            switch (messageButtons)
            {
                // Being listed first does not change matching, so any value not named below, such
                // as MessageBoxButton.OK, shows the OK panel.
                default:
                    sp_OK.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButton.OKCancel:
                    sp_OKCancel.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButton.YesNo:
                    sp_YesNo.Visibility = Visibility.Visible;
                    break;
                case MessageBoxButton.YesNoCancel:
                    sp_YesNoCancel.Visibility = Visibility.Visible;
                    break;
            }
        }

        /// <summary>
        /// Set an icon based on user's choice, otherwise set the
        /// generic icon.
        /// </summary>
        /// <param name="icon"></param>
        private void SetMessageIcon(MessageBoxImage icon)
        {
            string iconPath = "/PlatformWPF;component/Assets/Images/gnu/";

            switch (icon)
            {
                case MessageBoxImage.Error:
                    iconPath += "dialog_error.png";
                    break;
                case MessageBoxImage.Information:
                    iconPath += "document_properties.png";
                    break;
                case MessageBoxImage.Warning:
                    iconPath += "dialog_warning.png";
                    break;
                case MessageBoxImage.Question:
                    iconPath += "help_browser.png";
                    break;
                // Aliased enum values share these cases: Hand and Stop equal Error, Asterisk
                // equals Information, Exclamation equals Warning. None and anything else fall
                // here.
                default:
                    iconPath += "list_remove.png";
                    break;
            }

            BitmapImage bi = new BitmapImage();
            // UriSource must be set between BeginInit and EndInit.
            bi.BeginInit();
            bi.UriSource = new Uri(iconPath, UriKind.RelativeOrAbsolute);
            bi.EndInit();

            this.msgIcon.Source = bi;
        }

        private void OKButton_Click(object sender, RoutedEventArgs e)
        {
            // For a window opened with ShowDialog, setting this closes it and makes ShowDialog
            // return true.
            this.DialogResult = true;
        }
    }
}
