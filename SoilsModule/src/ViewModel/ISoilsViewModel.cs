/*
 * Lets a view model hold its ISoilsView, which exposes the view model in turn.
 */
namespace SoilsModule.ViewModel
{
    public interface ISoilsViewModel
    {
        global::SoilsModule.View.ISoilsView CurrentView
        {
            get;
            set;
        }
    }
}
