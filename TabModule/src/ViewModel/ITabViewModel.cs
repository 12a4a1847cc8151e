/*
 * Exposes, read-only, the ITabView that an implementing view model is paired with.
 */
using TabModule.View;

namespace TabModule.ViewModel
{
    public interface ITabViewModel
    {
        ITabView CurrentView { get; }
    }
}
