/*
 * Keeps a tag combo box and an info message in step with which tags are selected. Both handlers
 * read the combo's ListCollectionView source and count TagViewModel items by their IsSelected and
 * IsVisible flags. From those counts they enable or disable the combo and show or collapse the
 * message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using Platform.ViewModel;

namespace Platform.Views
{
    /// <summary>
    /// Interaction logic for TagSelector.xaml
    /// </summary>
    internal partial class TagSelector : System.Windows.Controls.UserControl
    {
        public TagSelector()
        {
            InitializeComponent();
        }

        private void ComboBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                ComboBox currentCb = sender as ComboBox; //Making it easier to work with
                // Only the first added item is marked selected. If AddedItems is empty, the index
                // throws and the outer empty catch discards the exception.
                TagViewModel item = (TagViewModel)e.AddedItems[0];
                item.IsSelected = true;
                try
                {
                    // ItemsSource must be a ListCollectionView over TagViewModel items, otherwise
                    // this cast or the next one throws.
                    ListCollectionView myCollectionView = (ListCollectionView)cb_selectTags.ItemsSource;
                    IEnumerable<TagViewModel> myEnumerableCollection = (IEnumerable<TagViewModel>)myCollectionView.SourceCollection;
                    // The combo is disabled once no unselected tag is left to pick.
                    int notAddedTagsCount = myEnumerableCollection.Where(t => t.IsSelected == false).Count();
                    if (notAddedTagsCount == 0)
                        cb_selectTags.IsEnabled = false;
                    else
                        cb_selectTags.IsEnabled = true;
                    // The message shows only when no tag is selected and none is hidden.
                    int addedTagsCount = myEnumerableCollection.Where(t => t.IsSelected == true || t.IsVisible == false).Count();
                    if (addedTagsCount == 0)
                        tb_tagInfoMsg.Visibility = System.Windows.Visibility.Visible;
                    else
                        tb_tagInfoMsg.Visibility = System.Windows.Visibility.Collapsed;
                }
                catch (Exception ex)
                {

                    // The exception is rethrown into the outer catch, which swallows it, so errors
                    // from this handler never reach the caller.
                    throw;
                }

            }
            catch { }
        }

        private void removeitem_Click(object sender, RoutedEventArgs e)
        {
            try
            {
                ListCollectionView myCollectionView = (ListCollectionView)cb_selectTags.ItemsSource;
                IEnumerable<TagViewModel> myEnumerableCollection = (IEnumerable<TagViewModel>)myCollectionView.SourceCollection;
                // The +1 makes the count at least 1, so this handler always leaves the combo
                // enabled.
                int notAddedTagsCount = myEnumerableCollection.Where(t => t.IsSelected == false).Count() + 1;
                if (notAddedTagsCount == 0)
                    cb_selectTags.IsEnabled = false;
                else
                    cb_selectTags.IsEnabled = true;
                // For example, exactly one selected visible tag gives 1 - 1 = 0, which shows the
                // message.
                int addedTagsCount = myEnumerableCollection.Where(t => t.IsSelected == true && t.IsVisible == true).Count() - 1;
                if (addedTagsCount == 0)
                    tb_tagInfoMsg.Visibility = System.Windows.Visibility.Visible;
                else
                    tb_tagInfoMsg.Visibility = System.Windows.Visibility.Collapsed;
            }
            catch (Exception ex)
            {

                // Unlike the selection handler, failures here, such as a bad cast, propagate to
                // the caller of the click.
                throw;
            }
        }
    }
}
