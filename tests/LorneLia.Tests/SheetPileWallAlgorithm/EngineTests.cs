/*
 * Runs the sheet pile wall Engine end to end on small models and checks its results against the
 * formulas and against each other. Wall builds one sand layer on each side of a wall with
 * excavation zD, design level z0, anchor zA, surcharge qk and a steel section. TwoLayersWithWater
 * puts sand over clay behind the wall and adds water on both sides. Calculate runs Initialize,
 * SetCalculationParameters and Calculate with a 30-second limit. AssertDesigned checks the
 * conditions every design must meet. Some tests call private engine methods by reflection.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using ResultsModule;
using SheetPileWallAlgorithm;
using SheetPileWallClassModel;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.Enums;
using Xunit;

namespace LorneLia.Tests
{
    /// <summary>
    /// The engine as the program joins it: App creates the model and the engine, Initialize and
    /// SetCalculationParameters, the wall module fills soils (split at the design excavation
    /// level z0, as SplitSoils does) and geometry and calls Calculate. SI units (N, m, Pa).
    /// </summary>
    public class EngineTests
    {
        static CalculationDataModel Soil(double z, double h, double fi, double c, double gammaD, double? gammaPrim, int number)
        {
            // GammaS is fixed at 26500 for every soil built here.
            return new CalculationDataModel { Z = z, H = h, Fi = fi, C = c, GammaD = gammaD, GammaS = 26500, GammaPrim = gammaPrim, LayerNumber = number };
        }

        static SheetPileWallModel Wall(double zD, bool cantilever, double fi = 32)
        {
            var model = new SheetPileWallModel();
            model.CalculationCriteria.IsUserDefined = false;
            var g = model.WallGeometry;
            g.zD = zD;
            // delataA is 10% of the excavation depth, capped at 0.5. zD -4 gives 0.4 and z0 -4.4.
            // zD -7.5 gives 0.75, which is capped to 0.5, so z0 is -8.0.
            g.delataA = Math.Min(0.1 * Math.Abs(zD), 0.5);
            g.z0 = -(Math.Abs(zD) + g.delataA);
            g.zA = -1;
            g.qk = 10000;
            g.fy = 355000000;
            g.Wel = 0.0016;
            g.WallProfileClass = 2;
            // Only a cantilever changes the construction element. Otherwise the model's default is
            // kept, and AssertDesigned checks the anchor force.
            if (cantilever)
                model.AlgorithmSettings.ConstructionElement = ConstructionTypes.RetainingWall;
            // The right soil starts at ground level 0 and the left soil at z0, and neither has a
            // bottom.
            model.SoilsRight = new List<CalculationDataModel> { Soil(0, double.PositiveInfinity, fi, 0, 18000, null, 1) };
            model.SoilsLeft = new List<CalculationDataModel> { Soil(g.z0, double.PositiveInfinity, fi, 0, 18000, null, 1) };
            return model;
        }

        /// <summary>Sand over a cohesive clay, ground water at -2 m behind the wall.</summary>
        static SheetPileWallModel TwoLayersWithWater(bool cantilever)
        {
            var model = Wall(-4, cantilever);
            double z0 = model.WallGeometry.z0;
            // For zD -4, z0 is -4.4. The second layer's thickness 2 − z0 − 4 = 2.4 takes it from
            // -2 down to exactly z0, and the third layer continues below z0, as a split at z0
            // would.
            model.SoilsRight = new List<CalculationDataModel>
            {
                Soil(0, 2, 32, 0, 18000, null, 1),
                Soil(-2, 2 - z0 - 4, 25, 10000, 19000, 9500, 2),
                Soil(z0, double.PositiveInfinity, 25, 10000, 19000, 9500, 3)
            };
            model.SoilsLeft = new List<CalculationDataModel> { Soil(z0, double.PositiveInfinity, 25, 10000, 19000, 9500, 1) };
            model.WallGeometry.includeRightWater = true;
            model.WallGeometry.zwP = -2;
            model.WallGeometry.includeLeftWater = true;
            // The left water stands at the excavation level z0.
            model.WallGeometry.zwL = z0;
            return model;
        }

        static Engine Calculate(SheetPileWallModel model)
        {
            var engine = new Engine();
            engine.Initialize(model);
            engine.SetCalculationParameters();
            // The calculation runs on a task, so a loop that never ends fails the test after 30
            // seconds instead of blocking it.
            Assert.True(Task.Run(() => engine.Calculate()).Wait(TimeSpan.FromSeconds(30)), "Calculate must end");
            return engine;
        }

        static void AssertDesigned(SheetPileWallModel model, bool cantilever)
        {
            var results = model.Results;
            // The embedment must be positive and less than twice the excavation depth.
            Assert.True(results.t > 0 && results.t < 2 * Math.Abs(model.WallGeometry.zD));
            Assert.True(results.PartialResults.Mmax > 0);
            Assert.Equal(results.PartialResults.Mmax * model.CalculationCriteria.gammaW / (model.CalculationCriteria.gammaRh * model.WallGeometry.Wel), results.Stress, 6);
            // The flag must agree with the comparison of stress against fy/gammaM0, whichever way
            // that comparison falls.
            Assert.Equal(results.Stress <= model.WallGeometry.fy / model.WallGeometry.gammaM0, results.IsWallWellChosen);
            // The deepest layer must end at the toe, |z0| + t below ground. For example, z0 -4.4
            // with t 2 gives 6.4.
            Assert.Equal(Math.Abs(model.WallGeometry.z0) + results.t, model.Layers.Max(l => Math.Abs(l.DownPoint.z)), 6);
            // The loop ends with every layer split where its net design pressure changes sign.
            Assert.All(model.Layers, l => Assert.True(l.UpPoint.ehd * l.DownPoint.ehd >= -1e-6));
            // The layers' Ead forces are summed and then compared with the anchor force.
            double netForce = model.Layers.Sum(l => l.Ead.Force);
            if (cantilever)
            {
                // A cantilever has no anchor force.
                Assert.Equal(0, results.Sd);
            }
            else
            {
                // The anchor takes the net design force, and with it the shear closes at the toe.
                Assert.True(results.Sd > 0);
                Assert.Equal(netForce, results.Sd, 6);
                Assert.Equal(0, model.Layers.Last().DownPoint.T, 6);
            }
        }

        [Theory]
        [InlineData(false, -1)]
        [InlineData(true, -1)]
        // An anchor near the excavation: at no embedment the soil above it outweighs the rest.
        [InlineData(false, -2.8)]
        public void CalculatesAWallInOneSandLayer(bool cantilever, double zA)
        {
            var model = Wall(-4, cantilever);
            // zA of -1 places the anchor well above the excavation, and -2.8 places it close to
            // it.
            model.WallGeometry.zA = zA;
            Calculate(model);
            AssertDesigned(model, cantilever);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void CalculatesAWallInSandOverClayWithWater(bool cantilever)
        {
            var model = TwoLayersWithWater(cantilever);
            Calculate(model);
            AssertDesigned(model, cantilever);
            // Below zwP the water's net pressure grows with depth down to the left water level.
            var wet = model.CharacteristicPoints.Where(p => p.z < -2 && p.z >= model.WallGeometry.z0).OrderBy(p => p.z).First();
            Assert.Equal(model.WallGeometry.gammawd * (-2 - wet.z), wet.eawhk, 3);
        }

        [Theory]
        [InlineData(false)]
        [InlineData(true)]
        public void EmbedmentAndMomentFollowTheExcavationAndTheSoil(bool cantilever)
        {
            // The same wall at depths 3 m and 5 m, and at 3 m with a friction angle of 38 instead
            // of 32.
            var shallow = Wall(-3, cantilever);
            var deep = Wall(-5, cantilever);
            var strong = Wall(-3, cantilever, 38);
            Calculate(shallow);
            Calculate(deep);
            Calculate(strong);
            Assert.True(deep.Results.t > shallow.Results.t);
            Assert.True(deep.Results.PartialResults.Mmax > shallow.Results.PartialResults.Mmax);
            Assert.True(strong.Results.t < shallow.Results.t);
        }

        /// <summary>
        /// Depths where the net pressure of a split layer's lower point comes out 0 up to rounding,
        /// with the sign opposite to its upper point's: that part is not split again.
        /// </summary>
        [Theory]
        [InlineData(false, -3.5)]
        [InlineData(true, -7.5)]
        public void CalculateEndsWhereASplitLeavesAPressureOfZeroUpToRounding(bool cantilever, double zD)
        {
            // Friction angle 30. zD -3.5 gives z0 -3.85, and zD -7.5 gives z0 -8.0 after the 0.5
            // cap.
            var model = Wall(zD, cantilever, 30);
            Calculate(model);
            AssertDesigned(model, cantilever);
        }

        [Fact]
        public void TheMaximumMomentTakesTheMomentAtTheAnchor()
        {
            var model = Wall(-4, false, 30);
            // The chained assignment sets the model's zA and keeps -2.5 in a local variable.
            double zA = model.WallGeometry.zA = -2.5;
            Calculate(model);
            // The anchor's moment is that of the design pressure above it, taken about zA.
            double anchorMoment = model.Layers.Where(l => l.DownPoint.z >= zA).Sum(l => l.h * (l.UpPoint.ehd * (l.DownPoint.z - zA + l.h / 2) + (l.DownPoint.ehd - l.UpPoint.ehd) / 2 * (l.DownPoint.z - zA + l.h / 3)));
            Assert.True(anchorMoment > 0);
            // Mmax must reach at least the anchor moment, within 1e-6.
            Assert.True(model.Results.PartialResults.Mmax >= anchorMoment - 1e-6);
        }

        [Fact]
        public void AnOverStressedProfileIsFlagged()
        {
            var model = Wall(-5, true);
            // Wel is cut from 0.0016 to 0.00005, a thirty-second of its value, on the deepest
            // cantilever used here.
            model.WallGeometry.Wel = 0.00005;
            Calculate(model);
            Assert.False(model.Results.IsWallWellChosen);
            // Wmin then comes out larger than the section's Wel.
            Assert.True(model.Results.Wmin > model.WallGeometry.Wel);
        }

        [Fact]
        public void TheDesignApproachsFactorsChangeTheDesignValues()
        {
            var factored = Wall(-4, false);
            var unfactored = Wall(-4, false);
            unfactored.AlgorithmSettings.Approach = ComputationalApproach.AccountForOnlyUltimateLimitStatesManageLoad;
            Calculate(factored);
            Calculate(unfactored);
            // DA2 is A1 + M1 + R2: variable load 1.5, earth resistance 1.4; the other set is all 1.
            Assert.Equal(1.5, factored.CalculationCriteria.gammaQp, 6);
            Assert.Equal(1.4, factored.CalculationCriteria.gammaRe, 6);
            Assert.Equal(1.0, unfactored.CalculationCriteria.gammaRe, 6);
            // Ground-level design pressure. With no soil weight there, it scales only with the
            // variable-load factor: 1.5 against 1.
            double top(SheetPileWallModel m) => m.CharacteristicPoints.First(p => p.z == 0).ehd;
            Assert.Equal(1.5 * top(unfactored), top(factored), 3);
            Assert.True(factored.Results.t > unfactored.Results.t);
            Assert.True(factored.Results.Sd > unfactored.Results.Sd);
        }

        [Theory]
        [InlineData(ComputationalApproach.DA2, ConstructionTypes.PrestressedAncore)]
        [InlineData(ComputationalApproach.AccountFordesignApproachToGeotechnicalProblems, ConstructionTypes.PrestressedAncore)]
        [InlineData(ComputationalApproach.AccountFordesignApproachToGeotechnicalProblems, ConstructionTypes.RetainingWall)]
        [InlineData(ComputationalApproach.NotAccountForDesignApproachToGeotechnicalProblems, ConstructionTypes.AnchoredWall)]
        [InlineData(ComputationalApproach.AccountForOnlyUltimateLimitStatesManageLoad, ConstructionTypes.AnchoredWall)]
        public void EveryApproachAppliesAFactorSet(ComputationalApproach approach, ConstructionTypes element)
        {
            var model = Wall(-4, false);
            model.AlgorithmSettings.Approach = approach;
            model.AlgorithmSettings.ConstructionElement = element;
            Calculate(model);
            var c = model.CalculationCriteria;
            // For any approach and element, each listed factor is at least 0.9.
            Assert.All(new[] { c.gammaGp, c.gammaQp, c.gammaPhiPrim, c.gammaCPrim, c.gammaGamma, c.gammaRh, c.gammaRe }, f => Assert.True(f >= 0.9));
            Assert.True(model.Results.t > 0);
            Assert.True(model.Results.Stress > 0);
        }

        [Fact]
        public void EarthPressuresFollowTheFormulas()
        {
            var model = Wall(-4, false, 30);
            // Sand at 30 degrees lies over clay at 20 degrees with c 8000 from -2. The left side
            // is the clay from z0.
            model.SoilsRight = new List<CalculationDataModel> { Soil(0, 2, 30, 0, 18000, null, 1), Soil(-2, double.PositiveInfinity, 20, 8000, 19000, null, 2) };
            model.SoilsLeft = new List<CalculationDataModel> { Soil(model.WallGeometry.z0, double.PositiveInfinity, 20, 8000, 19000, null, 1) };
            Calculate(model);
            var points = model.CharacteristicPoints;
            var top = points.First(p => p.z == 0);
            var sand = top.SoilParameters;
            // Friction angles are degrees: 30 degrees gives the active and passive coefficients
            // of a rough wall, not 1 or a value from radians read as degrees.
            Assert.InRange(sand.Kah, 0.25, 0.34);
            Assert.InRange(sand.Kph, 3.0, 6.0);
            // At the surface only the surcharge acts, giving Kah × 10000.
            Assert.Equal(sand.Kah * model.WallGeometry.qk, top.eaphk, 6);
            Assert.Equal(0, top.eaghk, 6);
            // Active pressure: Ka times the weight above; cohesion takes 2c·sqrt(Ka) off it.
            var clayTop = points.First(p => p.z == -2 && p.SoilParameters.phiPrimk == 20);
            var clay = clayTop.SoilParameters;
            Assert.True(clay.Kah > sand.Kah);
            // Two points lie at -2, one for each soil. The sand's point carries Kah × 18000 × 2,
            // the weight of 2 m of sand.
            Assert.Equal(sand.Kah * 18000 * 2, points.First(p => p.z == -2 && p.SoilParameters.phiPrimk == 30).eaghk, 3);
            Assert.Equal(clay.Kah * 18000 * 2 - 2 * 8000 * Math.Sqrt(clay.Kah), clayTop.eaghk, 3);
            // Passive pressure at the toe: Kp times the left side's weight plus 2c·sqrt(Kp), and
            // the design value divided by gammaRe.
            var toe = points.OrderBy(p => p.z).First();
            // The embedment below z0, where z0 is -4.4 for zD -4.
            double embedment = model.WallGeometry.z0 - toe.z;
            var left = toe.LeftSoilParameters;
            Assert.Equal(left.Kph * 19000 * embedment + 2 * 8000 * Math.Sqrt(left.Kph), toe.ephk, 3);
            Assert.Equal((left.Kphd * 19000 * embedment + 2 * 8000 * Math.Sqrt(left.Kphd)) / model.CalculationCriteria.gammaRe, toe.ephd, 3);
            // The net design pressure is the three active parts minus the passive part.
            Assert.Equal(toe.eaghd + toe.eaphd + toe.eawhd - toe.ephd, toe.ehd, 6);
        }

        [Fact]
        public void PassivePressureRestartsFromTheStressStoredOnThePointBelowTheLevel()
        {
            var model = Wall(-4, false);
            var engine = Calculate(model);
            // Recomputed from the vertical stress it stores, the toe keeps its passive pressure.
            var toe = model.CharacteristicPoints.OrderBy(p => p.z).First();
            double stress = toe.aboveWallAncorageK, ephk = toe.ephk;
            Assert.True(stress > 0);
            var points = new List<CharacteristicPoint> { toe };
            // Recomputes the passive pressure with a level 0.01 above the toe. The vertical stress
            // stored on the toe must carry the result through unchanged.
            engine.PointsCalculation_e_ph(toe.z + 0.01, ref points);
            Assert.Equal(stress, toe.aboveWallAncorageK, 6);
            Assert.Equal(ephk, toe.ephk, 6);
        }

        [Fact]
        public void DesignPressureLoopsSkipAPointWithoutSoilParameters()
        {
            var engine = new Engine();
            engine.Initialize(new SheetPileWallModel());
            var bare = new CharacteristicPoint { SoilParameters = null };
            // A default point next to one whose SoilParameters is null. The test passes only if
            // neither loop throws.
            var points = new List<CharacteristicPoint> { new CharacteristicPoint(), bare };
            // These are private method names. If one is renamed, GetMethod returns null and Invoke
            // throws.
            foreach (string loop in new[] { "Points_e_aghd", "Points_e_aphd" })
                typeof(Engine).GetMethod(loop, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(engine, new object[] { points });
        }

        [Fact]
        public void PassiveEarthPressureIsTheThicknessWeightedForce()
        {
            var model = new SheetPileWallModel();
            var engine = new Engine();
            engine.Initialize(model);
            SoilLayer Layer(double up, double down, double force)
            {
                var layer = new SoilLayer { UpPoint = new CharacteristicPoint { z = up }, DownPoint = new CharacteristicPoint { z = down } };
                layer.Eagk.Force = force;
                return layer;
            }
            // Thicknesses 1 and 3 with Eagk forces 10 and 30.
            var layers = new List<SoilLayer> { Layer(0, -1, 10), Layer(-1, -4, 30) };
            // Invoked with the layer list and the integer 0, and the result lands in
            // model.Results.Ephd.
            typeof(Engine).GetMethod("PassiveEarthPreassureCalculation", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(engine, new object[] { layers, 0 });
            // 1 m at 10 and 3 m at 30 average (10 + 90) / 4 = 25.
            Assert.Equal(25, model.Results.Ephd, 6);
        }

        [Fact]
        public void WithoutSoilLayersCalculateEndsWithNoEmbedment()
        {
            var model = new SheetPileWallModel();
            Calculate(model);
            Assert.Equal(0, model.Results.t);
            // Layers ends empty, not null, and no moment is produced.
            Assert.Empty(model.Layers);
            Assert.Equal(0, model.Results.PartialResults.Mmax);
        }
    }
}
