/*
 * Checks ResultsService over the sand-clay-gravel profile. It tests how CalculateResults turns
 * catalogue soils into calculation layers when ground water crosses one of them, and how
 * ResetSoilCollectionData rebuilds those layers without water. It also checks that a service and a
 * wall model survive a BinaryFormatter round trip and still calculate.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.Serialization.Formatters.Binary;
using GeoSoilProfile;
using ResultsModule;
using SheetPileWallClassModel;
using Xunit;

namespace LorneLia.Tests
{
    public class ResultsServiceTests
    {
        [Fact]
        public void CalculateResultsSplitsTheSoilTheWaterLevelCrosses()
        {
            GeoDataService profile = SoilProfile.SandClayGravel();
            profile.IsWaterPresent = true;
            // The water at -3 lies inside the clay, which runs from -2 to -6. The clay therefore
            // splits into a dry part from -2 to -3 and a saturated part from -3 to -6.
            profile.WaterLevel = -3;
            profile.GetCollection()[1].G_FiU = Math.PI / 6;
            var service = new ResultsService(profile);

            service.CalculateResults();

            var layers = service.CalculatedResults;
            Assert.Equal(new double[] { 0, -2, -3, -6 }, layers.Select(l => l.Z));
            // Thicknesses 2, 1 and 3 follow from the levels 0, -2, -3 and -6, and the last layer
            // has no bottom.
            Assert.Equal(new[] { 2, 1, 3, double.PositiveInfinity }, layers.Select(l => l.H));
            Assert.Equal(new[] { 1, 2, 3, 4 }, layers.Select(l => l.LayerNumber));
            // Numbers run from 1 to 4, but both clay parts keep the designation 2.
            Assert.Equal(new[] { "1", "2", "2", "3" }, layers.Select(l => l.LayerNumberDesignation));
            Assert.Equal(new[] { "sand", "clay", "clay", "gravel" }, layers.Select(l => l.LayerName));
            Assert.Equal(new[] { false, false, true, true }, layers.Select(l => l.IsSaturated));
            // The catalogue's friction angle in radians, in degrees as the engine reads it.
            Assert.Equal(30, layers[2].Fi, 9);
            Assert.Null(layers[1].GammaPrim);
            // Traced: 1 − 10000/27000 ≈ 0.6296, times the clay's 17000, gives about 10704.
            Assert.Equal((1 - 10000.0 / 27000) * 17000, layers[2].GammaPrim.Value, 6);
            Assert.True(service.IsAnySoil);

            // Without water the soils stay whole and dry.
            profile.IsWaterPresent = false;
            service.ResetSoilCollectionData();
            // layers still refers to the list read before the reset, so the reset rebuilt that
            // same collection into three layers.
            Assert.Equal(new double[] { 2, 4, double.PositiveInfinity }, layers.Select(l => l.H));
            Assert.All(layers, l => Assert.False(l.IsSaturated));
        }

        [Fact]
        public void ResultsServiceAndModelComeBackFromTheProjectFile()
        {
            GeoDataService profile = SoilProfile.SandClayGravel();
            var service = new ResultsService(profile);
            service.CalculateResults();
            var model = new SheetPileWallModel();
            model.SoilsRight = service.CalculatedResults.ToList();
            model.WallGeometry.zD = -4.5;

            var stream = new MemoryStream();
            // Both objects are serialized in one graph and read back from position 0.
            new BinaryFormatter().Serialize(stream, new object[] { service, model });
            stream.Position = 0;
            var read = (object[])new BinaryFormatter().Deserialize(stream);

            var readService = (IResultsService)read[0];
            var readModel = (SheetPileWallModel)read[1];
            Assert.Equal(new[] { "sand", "clay", "gravel" }, readService.GetGeoDataService.GetCollection().Where(s => s.IsInitialized).Select(s => s.G_Name));
            Assert.Equal(service.CalculatedResults.Select(l => l.H), readService.CalculatedResults.Select(l => l.H));
            Assert.Equal(new[] { "sand", "clay", "gravel" }, readModel.SoilsRight.Select(l => l.LayerName));
            Assert.Equal(-4.5, readModel.WallGeometry.zD);
            // The deserialized service still calculates, giving the three dry layers because the
            // profile has no water.
            readService.CalculateResults();
            Assert.Equal(3, readService.CalculatedResults.Count);
        }
    }
}
