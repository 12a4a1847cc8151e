namespace TabModule.View.SideMenu.Enums
{
    /// <summary>
    /// The pages the side menu can show.
    /// </summary>
    public enum SelectionTypes
    {
        Soils,
        SheetPileWallTypes,
        SheetPileWallCharacterystics,
        Results,
        Report
    }
}
