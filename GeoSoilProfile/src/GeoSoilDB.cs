namespace GeoSoilProfile
{
    /// <summary>
    /// The calculation methods a layer is stamped with: A takes the soil's values as they are, B
    /// derives them from the state index by the norm (the norm soils' own method).
    /// </summary>
    public static class GeoSoilDB
    {
        public static string MethodOfLoadComputeA
        {
            get { return "A"; }
        }

        public static string MethodOfLoadComputeB
        {
            get { return GeoSoilDatabase.Resource.Strings.CalcMet_MAN; }
        }
    }
}
