/*
 * Code-behind for a menu user control that builds its XAML content, then passes the printout and
 * working languages from the shared ProjectProperties instance to its two language checks.
 */
using System.Windows;
using System.Windows.Controls;
using GeoCommonUtils;

namespace MenuModule.View
{
    /// <summary>
    /// Interaction logic for MenuView.xaml
    /// </summary>
    public partial class MenuView : UserControl, global::MenuModule.View.IMenuView
    {
        public MenuView()
        {
            // Required to initialize variables
            InitializeComponent();
            CheckNoteLanguage(ProjectProperties.GetThis.PrintoutLanguage);
            CheckWorkingLanguage(ProjectProperties.GetThis.WorkingLanguage);


        }

        /// <summary>
        /// Reads and writes DataContext; the getter yields null when DataContext is unset or is not
        /// an IMenuViewModel.
        /// </summary>
        public global::MenuModule.ViewModel.IMenuViewModel CurrentViewModel
        { get { return DataContext as global::MenuModule.ViewModel.IMenuViewModel; } set { DataContext = value; } }

        public void CheckNoteLanguage(string languageName)
        {
        }

        public void CheckWorkingLanguage(string languageName)
        {
        }
    }
}
