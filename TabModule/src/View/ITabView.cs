using System.ComponentModel;
using TabModule.ViewModel;

namespace TabModule.View
{
    /// <summary>
    /// The view that switches the program's pages: the side menu or the tab layout.
    /// </summary>
    public interface ITabView
    {
        ITabViewModel CurrentViewModel { get; set; }

        int TabControlIndex { get; set; }

        ICollectionView TabControlItems { get; set; }

        void RefreshItems();
    }
}
