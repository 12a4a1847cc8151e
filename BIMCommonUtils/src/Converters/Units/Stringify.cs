namespace BIMCommonUtils.Converters.Units
{
    /// <summary>
    /// Debug texts of the units catalogue lookups.
    /// </summary>
    internal static class Stringify
    {
        public static string UnitNotFound(string groupName, string unitName)
        {
            return "Unit " + unitName + " not found in group " + groupName;
        }

        public static string UnitNotFound(string element)
        {
            return "Unit not found: " + element;
        }
    }
}
