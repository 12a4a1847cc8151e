/*
 * Keeps a WPF CollectionViewSource's sorting and grouping current when properties of its items
 * change, not only when the collection changes. Setting Source detaches the old source's
 * collection and item events and attaches the new one's. Collection changes then add or drop item
 * subscriptions as items come and go. An item property change that matches a sort or
 * property-group description refreshes the view, and subscribedItems records hooked items so a
 * Reset can detach them.
 */
using System.Collections;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Windows.Data;

namespace CommonControls.CollectionHelpers
{
    public class AutoRefreshCollectionViewSource : CollectionViewSource
    {
        /// <summary>
        /// Holds one entry per subscription, so an item listed twice in the source is hooked twice,
        /// and Remove drops only one entry.
        /// </summary>
        private readonly List<object> subscribedItems = new List<object>();

        /// <summary>
        /// Unsubscribing the old source first stops its items from refreshing this view after it is
        /// replaced.
        /// </summary>
        protected override void OnSourceChanged(object oldSource, object newSource)
        {
            if (oldSource != null)
            {
                SubscribeToChildChanges(oldSource, true);
            }
            if (newSource != null)
            {
                SubscribeToChildChanges(newSource, false);
            }
            base.OnSourceChanged(oldSource, newSource);
        }

        /// <summary>
        /// Refresh rebuilds the whole view, so it runs only for a property the view orders or
        /// groups by: with a sort on Name, a change to Name refreshes and a change to Age does not.
        /// </summary>
        private void ChildPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            bool refresh = false;

            foreach (SortDescription sd in SortDescriptions)
            {
                if (sd.PropertyName == e.PropertyName)
                {
                    refresh = true;
                    break;
                }
            }

            if (!refresh)
            {
                foreach (GroupDescription gd in GroupDescriptions)
                {
                    // Other group description types have no property name to compare, so they
                    // never trigger a refresh here.
                    PropertyGroupDescription pgd = gd as PropertyGroupDescription;
                    if (pgd != null && pgd.PropertyName == e.PropertyName)
                    {
                        refresh = true;
                        break;
                    }
                }
            }

            if (refresh)
            {
                View.Refresh();
            }
        }

        private void ChildCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Add, Remove, Replace and Reset change item subscriptions; Move leaves them as they are.
            if (e.Action == NotifyCollectionChangedAction.Add)
            {
                SubscribeToCollection(e.NewItems, false);
            }
            else if (e.Action == NotifyCollectionChangedAction.Remove)
            {
                SubscribeToCollection(e.OldItems, true);
            }
            else if (e.Action == NotifyCollectionChangedAction.Replace)
            {
                SubscribeToCollection(e.OldItems, true);
                SubscribeToCollection(e.NewItems, false);
            }
            else if (e.Action == NotifyCollectionChangedAction.Reset)
            {
                // A Reset event reports no old items, so the recorded list is used instead, copied
                // to an array because SubscribeToItem removes entries during the loop.
                foreach (object item in subscribedItems.ToArray())
                {
                    SubscribeToItem(item, true);
                }
                // The sender holds the contents after the reset, and these are subscribed afresh.
                IEnumerable current = sender as IEnumerable;
                if (current != null)
                {
                    SubscribeToCollection(current, false);
                }
            }
        }

        private void SubscribeToItem(object item, bool unsubscribe)
        {
            INotifyPropertyChanged npcChild = item as INotifyPropertyChanged;
            // Items without change notification are neither hooked nor recorded.
            if (npcChild == null)
                return;

            if (unsubscribe)
            {
                npcChild.PropertyChanged -= ChildPropertyChanged;
                subscribedItems.Remove(item);
            }
            else
            {
                npcChild.PropertyChanged += ChildPropertyChanged;
                subscribedItems.Add(item);
            }
        }

        private void SubscribeToCollection(IEnumerable observableCollection, bool unsubscribe)
        {
            foreach (object eChild in observableCollection)
            {
                SubscribeToItem(eChild, unsubscribe);
            }
        }

        /// <summary>
        /// A plain enumerable still gets its current items hooked, but later additions go unseen
        /// without collection-change events.
        /// </summary>
        private void SubscribeToChildChanges(object e, bool unsubscribe)
        {
            INotifyCollectionChanged nccChild = e as INotifyCollectionChanged;
            if (nccChild != null)
            {
                if (unsubscribe)
                {
                    nccChild.CollectionChanged -= ChildCollectionChanged;
                }
                else
                {
                    nccChild.CollectionChanged += ChildCollectionChanged;
                }
            }

            IEnumerable items = e as IEnumerable;
            if (items != null)
            {
                SubscribeToCollection(items, unsubscribe);
            }
        }
    }
}
