/*
 * Declares the view side of the pair, which holds its view model.
 */
namespace SoilsModule.View
{
    public interface ISoilsView
    {
        global::SoilsModule.ViewModel.ISoilsViewModel CurrentViewModel
        {
            set;
            get;
        }
    }
}
