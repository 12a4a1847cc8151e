/*
 * Code-behind for a tag-management control that keeps its tags in an observable collection and
 * binds to itself. The constructor fills the list with fixed names, repeats included, then makes
 * the control its own data context so XAML bindings resolve against AllTags. Adding a tag reads
 * the text box, shows a message on an exact duplicate, and otherwise inserts the tag at the top.
 */
#region Usings

using System.Windows;
using System.Windows.Controls;
using System.Collections.ObjectModel;
using System;
using Platform.ViewModel;
using System.Linq;

#endregion

namespace Platform.Views
{
    internal partial class ManageTags : UserControl
    {
        #region Properties

        public ObservableCollection<TagViewModel> AllTags { get; set; }

        #endregion
       
        #region Constructor

        internal ManageTags()
        {
            InitializeComponent();

            // Repeated names are accepted here; only the add button checks for duplicates.
            AllTags = new ObservableCollection<TagViewModel>() {
                new TagViewModel( "First" ),
                new TagViewModel( "Sec" ),
                new TagViewModel( "First 2 " ),
                new TagViewModel( "First32  2" ),
                new TagViewModel( "First eeee" ),
                new TagViewModel( "Double" ),
                new TagViewModel( "First" ),
                new TagViewModel( "Sec" ),
                new TagViewModel( "First 2 " ),
                new TagViewModel( "First32  2" )  ,
                new TagViewModel( "First eeee" ),
                new TagViewModel( "Double" ),
                  new TagViewModel( "First" ),
                new TagViewModel( "Sec" ),
                new TagViewModel( "First 2 " ),
                new TagViewModel( "First32  2" ),
                new TagViewModel( "First eeee" ),
                new TagViewModel( "Double" ),
                new TagViewModel( "Double" ),
                new TagViewModel( "First" ),
                new TagViewModel( "Sec" ),
                new TagViewModel( "First 2 " ),
                new TagViewModel( "First32  2" )  ,
                new TagViewModel( "First eeee" ),
                new TagViewModel( "Double" )
            };

            // Set after AllTags is filled; AllTags raises no change notice, so bindings would not
            // see a list assigned later.
            this.DataContext = this;
        }

        #endregion

        #region Events

        private void OKButton_Click( object sender, RoutedEventArgs e )
        {
            
        }

        private void CancelButton_Click( object sender, RoutedEventArgs e )
        {
            
        }

        /// <summary>
        /// Gives the resource named test this check box as its data context, then re-reads the
        /// IsChecked binding so the box reflects it.
        /// </summary>
        private void CheckBoxTarget_Initialized( object sender, EventArgs e )
        {
            var obj = (CheckBox)sender;
            ((FrameworkElement)obj.FindResource("test")).DataContext = sender;
            obj.GetBindingExpression(CheckBox.IsCheckedProperty).UpdateTarget();
        }

        private void AddTagButton_Click( object sender, RoutedEventArgs e )
        {
            // Hidden first so the warning only reflects the current attempt.
            tb_infoMsg.Visibility = Visibility.Hidden;

            var newTagName = tb_newTagName.Text;
            // String.Equals here is ordinal and case-sensitive, so "first" or "First " counts as
            // new beside "First".
            var AlreadyExists = AllTags.Where( t => t.TagName.Equals( newTagName ) ).Count() > 0;

            if ( !AlreadyExists )
            {
                AllTags.Insert( 0,
                    new TagViewModel( newTagName ) );
            }
            else
            {
                tb_infoMsg.Visibility = Visibility.Visible;
            }

        }

        #endregion
    }
}
