using GeoSoilDatabase.DB;
using GeoSoilProfile;

namespace LorneLia.Tests
{
    internal static class SoilProfile
    {
        /// <summary>
        /// A profile as the soil screen builds it: each soil down to its bottom level, the last one
        /// marked as the last layer, then the empty row.
        /// </summary>
        internal static GeoDataService Build(params (string Name, double Bottom, double GammaD, double GammaS)[] soils)
        {
            var profile = new GeoDataService();
            GeoSoilDataModel previous = null;
            foreach (var s in soils)
            {
                var soil = new GeoSoilDataModel(previous) { G_Name = s.Name, G_GammaD = s.GammaD, G_GammaS = s.GammaS };
                soil.Z = s.Bottom;
                profile.DataTestCollection.Add(soil);
                previous = soil;
            }
            previous.IsLastLayer = true;
            profile.DataTestCollection.Add(new GeoSoilDataModel(previous));
            return profile;
        }

        internal static GeoDataService SandClayGravel()
        {
            return Build(("sand", -2, 16000, 26500), ("clay", -6, 17000, 27000), ("gravel", -10, 19000, 26500));
        }
    }
}
