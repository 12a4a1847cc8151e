namespace System
{
    /// <summary>
    /// Parts of the query string that the licence pages are opened with.
    /// </summary>
    internal static class Common
    {
        public const string RESTPOSTDATA = "?";

        public const string ARGUMENT1 = "cul=";

        public const string ARGUMENT2 = "&";
    }
}
