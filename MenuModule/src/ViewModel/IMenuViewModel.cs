/*
 * The menu view model's contract: it holds its current view.
 */
using MenuModule.View;

namespace MenuModule.ViewModel
{
    public interface IMenuViewModel
    {
        IMenuView CurrentView { get; set; }
    }
}
