/*
 * Copies list box selection changes onto each tag view model's IsSelected flag. It then raises
 * SelectedFilterChanged so subscribers can react to the new selection.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using Platform.ViewModel;

namespace Platform.Views
{
    /// <summary>
    /// Interaction logic for TagSelectorFilter.xaml
    /// </summary>
    internal partial class TagSelectorFilter : System.Windows.Controls.UserControl
    {
        public TagSelectorFilter()
        {
            InitializeComponent();
        }

        private void ListBox_SelectionChanged(object sender, SelectionChangedEventArgs e)
        {
            try
            {
                var currentCb = sender as System.Windows.Controls.ListBox; //Making it easier to work with
                TagViewModel item;
                foreach (var selectedItem in e.AddedItems)
                {
                    item = (TagViewModel)selectedItem;
                    item.IsSelected = true;
                }
                // Removed items are processed after added ones, so a tag present in both lists
                // ends up unselected.
                foreach (var selectedItem in e.RemovedItems)
                {
                    item = (TagViewModel)selectedItem;
                    item.IsSelected = false;
                }
                try
                {
                    // Any exception, whether from a cast or from a subscriber's handler, is
                    // rethrown to the outer catch and discarded there.
                    OnSelectedFilterChanged(new SelectedFilterEventArgs());
                }
                catch (Exception ex)
                {

                    throw;
                }
            }
            catch { }
        }

        protected virtual void OnSelectedFilterChanged(SelectedFilterEventArgs e)
        {
            // Copying the delegate to a local stops a concurrent unsubscribe from nulling it
            // between the check and the call.
            EventHandler<SelectedFilterEventArgs> handler = SelectedFilterChanged;
            if (handler != null)
            {
                handler(this, e);
            }
        }

        public event EventHandler<SelectedFilterEventArgs> SelectedFilterChanged;
    }

    /// <summary>
    /// Carries no data and only signals that the selection changed.
    /// </summary>
    public class SelectedFilterEventArgs : EventArgs
    { }
}
