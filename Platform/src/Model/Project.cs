/*
 * A project is an item owning an observable collection of documents, the middle level between the
 * project list and items.
 */
#region Usings

using System.Collections.ObjectModel;

using BIM.PlatformAccessLayer.NorvaRoPlatform;
using System.Windows;

#endregion

namespace Platform.Model
{
    public class Project : Item
    {
        public ObservableCollection<Document> Documents { get; set; }

        private void GetUserComplete( object sender, GetUserProjectsCompletedEventArgs args )
        {
        }
    }
}
