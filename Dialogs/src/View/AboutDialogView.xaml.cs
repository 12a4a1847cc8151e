using System.Windows;
using System.Windows.Controls;
using Dialogs.Resources.Strings;
using GeoCommonUtils.Enum;
using System.Diagnostics;

namespace Dialogs.View
{
    /// <summary>
    ///  Interaction logic for AboutDialogView.xaml
    /// </summary>
    public partial class AboutDialogView : Window
    {
        /// <summary>
        /// Static, so one value serves every instance; it is read only in the constructor, so it
        /// must be set before the view is created.
        /// </summary>
        static ContextApplicationEnum m_ApplicationContext;
        
        /// <summary>
        /// Property to rotrieve the context application
        /// </summary>
        public static ContextApplicationEnum ApplicationContext
        {
            get { return m_ApplicationContext; }
            set { m_ApplicationContext = value; }
        }
        
        /// <summary>
        /// AboutDialog Constructor
        /// </summary>
        public AboutDialogView()
        {
            // Creates companyTextBlock, so it must come before the switch.
            InitializeComponent();
            switch (ApplicationContext)
            {
                case ContextApplicationEnum.AmendmentCreation:
                    companyTextBlock.Text = Texts.NameMaster;
                    break;

                // Covers every other context, including the default enum value when
                // ApplicationContext was never set.
                default:
                    companyTextBlock.Text = Texts.NameRex;
                    break;
            }
        }

        /// <summary>
        /// Event handle to navigate to mail project
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">RouteEventArgs event argument</param>
        void hlMail_Click(object sender, RoutedEventArgs e)
        {
            // The same resource text is shown in the link and passed to the shell, so it must be
            // something the shell can open.
            Process.Start(Texts.NavigateMail);
        }

        /// <summary>
        /// Event handle to navigate to site project
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">RouteEventArgs event argument</param>
        void Hyperlink_navigator_Click(object sender, RoutedEventArgs e)
        {
            Process.Start(Texts.NavigateUrl);
        }

        /// <summary>
        /// Event handle to navigate to site CEN
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">RouteEventArgs event argument</param>
        private void Hyperlink_cen_Click(object sender, RoutedEventArgs e)
        {
            Process.Start("http://www.company.example/");
        }

        /// <summary>
        /// Event handle to close dialog
        /// </summary>
        /// <param name="sender">sender object</param>
        /// <param name="e">RouteEventArgs event argument</param>
        void btnOk_Click(object sender, RoutedEventArgs e)
        {
            Close();
        }
    }
}
