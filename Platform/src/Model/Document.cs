/*
 * A document is an item holding an observable list of child items.
 */
#region Usings

using System.Collections.ObjectModel;

#endregion

namespace Platform.Model
{
    public class Document : Item
    {
        public ObservableCollection<Item> Items { get; set; }
    }
}
