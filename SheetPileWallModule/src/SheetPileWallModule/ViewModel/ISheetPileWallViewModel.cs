/*
 * Declares a view model contract that holds a settable reference to its view.
 */
namespace SheetPileWallModule.ViewModel
{
    using SheetPileWallModule.View;

    public interface ISheetPileWallViewModel
    {
        #region parameter
        ISheetPileWallView CurrentView { get; set; }
        #endregion
    }
}
