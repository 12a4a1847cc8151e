namespace SheetPileWallModule.View
{
    using SheetPileWallModule.ViewModel;

    /// <summary>
    /// The view half of the two-way link with ISheetPileWallViewModel.
    /// </summary>
    public interface ISheetPileWallView
    {
        /// <summary>
        /// Gets or sets the current view model.
        /// </summary>
        /// <value>The current view model.</value>
        ISheetPileWallViewModel CurrentViewModel { get; set; }
    }
}
