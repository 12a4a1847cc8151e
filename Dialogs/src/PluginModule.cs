namespace Dialogs
{
    /// <summary>
    /// Names under which the program's parts share objects in Application.Current.Properties.
    /// </summary>
    public static class PluginModule
    {
        /// <summary>
        /// The key of the sheet pile wall model.
        /// </summary>
        public const string SHEETPILEWALL_KEY_NAME = "SheetPileWallModel";
    }
}
