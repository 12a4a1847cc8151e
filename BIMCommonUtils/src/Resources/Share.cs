namespace BIMCommonUtils.Resources
{
    /// <summary>
    /// Values shared by the workspace of the tools.
    /// </summary>
    public static class Share
    {
        /// <summary>
        /// The extension of the help files.
        /// </summary>
        public static string GetHelpExtension()
        {
            return ".chm";
        }
    }
}
