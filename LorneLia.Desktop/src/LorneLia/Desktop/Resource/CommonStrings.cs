namespace LorneLia.Desktop.Resource
{
    /// <summary>
    /// The Shell's titles, taken from the menu module's strings.
    /// </summary>
    public static class CommonStrings
    {
        public static string ApplicationName
        {
            get { return MenuModule.Resource.Strings.ApplicationName; }
        }

        public static string ApplicationNameStandAlone
        {
            get { return MenuModule.Resource.Strings.ApplicationNameStandAlone; }
        }
    }
}
