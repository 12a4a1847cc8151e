/*
 * Tests the sheet pile wall module without a running WPF application. A counting service stands in
 * for the calculation engine, and a service built without its constructor exposes the soil
 * splitting methods. The tests cover four things: the calculate command refreshing every
 * registered control, the built-in manufacturer catalogue, and cutting the soil profile into
 * layers at a water level or at a chosen depth.
 */
using System.Linq;
using System.Runtime.Serialization;
using GeoCommonUtils.ControlUpdate;
using GeoSoilProfile;
using ResultsModule;
using ResultsModule.Component;
using SheetPileWallModule;
using SheetPileWallModule.Manufacturers;
using SheetPileWallModule.ViewModel;
using Xunit;

namespace LorneLia.Tests
{
    public class SheetPileWallModuleTests
    {
        // The wall's calculation reads the engine from WPF's Application; here it only counts.
        private sealed class CalculatingService : ISheetPileWallService
        {
            /// <summary>
            /// Counts calls to Calculate, so the test can prove the command runs the calculation
            /// exactly once.
            /// </summary>
            public int Calculations;
            public double DepthExcavation { get { return 0; } }
            public ObservableCollectionExtended<CalculationDataModel> SoilCollectionData { get; set; }
            public ObservableCollectionExtended<CalculationDataModel> SoilCollectionDataLeft { get; set; }
            public ObservableCollectionExtended<CalculationDataModel> SoilCollectionDataRight { get; set; }
            public void SplitSoils() { }
            public void Calculate() { Calculations++; }
            public ISheetPileWallViewModel SheetPileWallViewModel { get; set; }
            public IResultsService ResultsService { get; set; }
        }

        private sealed class Report : IControlUpdate
        {
            public int Preparations;
            public void ControlUpdate() { Preparations++; }
        }

        [Fact]
        public void CalculateRefreshesEveryScreenTheReportToo()
        {
            var service = new CalculatingService();
            var report = new Report();
            // Registers the report in the static ControlUpdate list, so the calculate command's
            // refresh reaches it along with the screens.
            ControlUpdate.Add(report);
            var results = new ResultsViewModel(service);
            string refreshed = null;
            results.PropertyChanged += (sender, e) => refreshed = e.PropertyName;

            results.CalculateCommand.Execute(null);

            Assert.Equal(1, service.Calculations);
            Assert.Equal(1, report.Preparations);
            // An empty property name tells WPF bindings that every property changed, which is how
            // the command refreshes each screen.
            Assert.Equal(string.Empty, refreshed);
        }

        // The constructor only reads the model from WPF's Application, which Mono lacks; the
        // splitting methods use none of it.
        private static SheetPileWallService Service(GeoDataService profile)
        {
            // Creates the service without running its constructor, so only ResultsService is set
            // and every other field stays at its default.
            var service = (SheetPileWallService)FormatterServices.GetUninitializedObject(typeof(SheetPileWallService));
            service.ResultsService = new ResultsService(profile);
            return service;
        }

        [Fact]
        public void CatalogueOffersProfilesWithTheirSectionModuliInEverySteel()
        {
            var repository = new ManufacturerRepository();

            Manufacturer maker = repository.Manufacturers.First();
            Type type = maker.Types.First(t => t.Name == "AZ");
            Profile profile = type.Profiles.First(p => p.Name == "AZ 18");
            Assert.False(maker.IsUserDefined);
            Assert.Same(type, profile.Type);
            Assert.Equal(0.0018, profile.Wel);
            Assert.Equal(0.002134, profile.Wpl);
            Steel steel = profile.Steels.First(s => s.Name == "S355GP");
            Assert.Equal(355000000, steel.Fy);
            Assert.Equal(new[] { 1, 2, 3 }, steel.SectionClass);
            // Besides the built-in makers, the user-defined list holds a single entry, Other.
            Assert.Equal(new[] { "Other" }, repository.ManufacturersUserDefined.Select(m => m.Name));
        }

        [Fact]
        public void LeftSideIsSplitAtTheSecondWaterLevelWithBuoyantWeightBelowIt()
        {
            GeoDataService profile = SoilProfile.SandClayGravel();
            profile.IsWaterPresent = true;
            profile.IsWater2Present = true;
            // Places the second water level inside the middle layer, which spans z = -2 to -6, so
            // that layer must be cut at -4.
            profile.Water2Level = -4;
            // The catalogue keeps friction angles in radians; the engine and the report read degrees.
            foreach (var soil in profile.GetCollection().Where(s => s.IsInitialized)) soil.G_FiU = System.Math.PI / 6;
            SheetPileWallService service = Service(profile);

            var left = service.SoilCollectionPreparation(profile.GetCollection());
            service.CalculateModel(left);

            Assert.Equal(new double[] { 0, -2, -4, -6 }, left.Select(l => l.Z));
            Assert.Equal(new[] { 2, 2, 2, double.PositiveInfinity }, left.Select(l => l.H));
            // Both halves of the cut middle layer keep its designation 2, and the bottom layer
            // keeps an infinite thickness.
            Assert.Equal(new[] { "1", "2", "2", "3" }, left.Select(l => l.LayerNumberDesignation));
            // Only the layers below the second water level are saturated and get a buoyant unit
            // weight; the layer above it keeps GammaPrim null.
            Assert.Equal(new[] { false, false, true, true }, left.Select(l => l.IsSaturated));
            Assert.All(left, l => Assert.Equal(30, l.Fi, 9));
            Assert.Null(left[1].GammaPrim);
            Assert.Equal((1 - 10000.0 / 27000) * 17000, left[2].GammaPrim.Value, 6);
            Assert.Equal((1 - 7500.0 / 26500) * 16500, left[3].GammaPrim.Value, 6);
        }

        [Fact]
        public void SplittingCutsOnlyTheLayerAcrossTheLevel()
        {
            SheetPileWallService service = Service(SoilProfile.SandClayGravel());
            service.ResultsService.CalculateResults();
            service.SoilCollectionData = service.ResultsService.CalculatedResults;

            // A positive 4.5 cuts at z = -4.5, and the -8 call below cuts at -8, so the sign of
            // the level does not change the depth.
            var split = service.ApplySplittingLayer(service.SoilCollectionData, 4.5);
            Assert.Equal(new double[] { 0, -2, -4.5, -6 }, split.Select(l => l.Z));
            Assert.Equal(new[] { 2, 2.5, 1.5, double.PositiveInfinity }, split.Select(l => l.H));
            // The input list is left as it was: its middle layer still spans 4, so the split
            // returns new layers.
            Assert.Equal(4, service.SoilCollectionData[1].H);

            // A level that falls on an existing boundary at -2 adds no layer.
            Assert.Equal(3, service.ApplySplittingLayer(service.SoilCollectionData, -2).Count);
            var last = service.ApplySplittingLayer(service.SoilCollectionData, -8);
            // Below the last boundary, the infinite bottom layer is cut into a layer 2 thick from
            // -6 to -8 and a new infinite one.
            Assert.Equal(new[] { 2, 4, 2, double.PositiveInfinity }, last.Select(l => l.H));
        }
    }
}
