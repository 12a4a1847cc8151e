using System;
using System.Collections.Generic;
using System.Linq;
using ResultsModule;
using SheetPileWallClassModel;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.Critria;
using SheetPileWallClassModel.Enums;
using SheetPileWallClassModel.Geometry;
using SheetPileWallClassModel.HardCodedData;
using SheetPileWallClassModel.Results;

namespace SheetPileWallAlgorithm
{
    /// <summary>
    /// The steps the other parts of the engine call: the first step and the loop check of
    /// Calculate, the point and layer preparation, the depth search's layer recalculation, the
    /// layer splitting, the results, the factor rows and the pressure and force helpers.
    /// </summary>
    public partial class Engine
    {
        private void ResetValues()
        {
            totalSicknessRight = 0;
            totalActCalculationsHeightRight = 0;
            totalFriPrimRight = 0;
            CantileverSheetPileWallFlag = false;
        }

        /// <summary>
        /// First step of Calculate: a retaining wall stands free (it is held by the soil alone),
        /// every other wall is anchored at zA; the depth limits take their defaults.
        /// </summary>
        private void InitializeCalculation()
        {
            CantileverSheetPileWallFlag = mSPWModel.AlgorithmSettings.ConstructionElement == ConstructionTypes.RetainingWall;
            ChangeMaxDepthValue();
            mSPWModel.Results.Sd = 0;
        }

        /// <summary>
        /// Calculate's loop check: true while a design pass must still run, that is while neither a
        /// moment point nor a shear has been computed, or a layer's net design pressure still
        /// changes sign. When the wall is designed, the results are written and the loop ends.
        /// </summary>
        private bool IsDesignPassNeeded()
        {
            if (mSPWModel.Layers.Count == 0)
                return false;
            bool designed = mPoints.Count > 0 || mSPWModel.Layers.Any(l => l.UpPoint.T != 0 || l.DownPoint.T != 0);
            if (!designed || mSPWModel.Layers.Any(l => l.h > 0 && l.UpPoint.ehd * l.DownPoint.ehd < -error))
                return true;
            CalculateResult();
            return false;
        }

        /// <summary>
        /// Writes the results the report reads: the section modulus the maximum moment needs at
        /// the design strength fy / gammaM0, the wall length and the layer forces.
        /// </summary>
        private void CalculateResult()
        {
            SheetPileWallResult results = mSPWModel.Results;
            results.Wmin = results.PartialResults.Mmax * mSPWModel.CalculationCriteria.gammaW
                / (mSPWModel.CalculationCriteria.gammaRh * mSPWModel.WallGeometry.fy / mSPWModel.WallGeometry.gammaM0);
            results.PartialResults.deltaA = mSPWModel.WallGeometry.delataA;
            results.PartialResults.Sk = Math.Abs(mSPWModel.WallGeometry.z0) + results.t;
            results.PartialResults.Eagk = mSPWModel.Layers.Select(l => l.Eagk).ToList();
            results.PartialResults.Eapk = mSPWModel.Layers.Select(l => l.Eapk).ToList();
            results.PartialResults.Eawk = mSPWModel.Layers.Select(l => l.Eawk).ToList();
            results.PartialResults.Epk = mSPWModel.Layers.Select(l => l.Epk).ToList();
            results.PartialResults.Epd = mSPWModel.Layers.Select(l => l.Ead).ToList();
        }

        /// <summary>
        /// Orders the points top-down (at equal depth the upper layer's first), marks each layer's
        /// upper (barind 1) and lower (barind 2) point, and computes their design soil
        /// parameters and pressures.
        /// </summary>
        private void FixCharacteristicPoints(ref List<CharacteristicPoint> points)
        {
            points = points.OrderByDescending(p => p.z).ThenBy(p => p.layerNumber).ToList();
            foreach (IGrouping<int, CharacteristicPoint> layer in points.GroupBy(p => p.layerNumber))
            {
                layer.First().barind = 1;
                layer.Last().barind = 2;
            }

            for (int i = 0; i < points.Count; i++)
            {
                CharacteristicPoint point = points[i];
                CalculateDesignSoilParameters(ref point);
            }

            if (points.Count > 0)
                CalculatePoints_e(ref points);
        }

        /// <summary>
        /// Only points with ground water behind the wall carry water pressure.
        /// </summary>
        private void RefreshWaterPoint(ref CharacteristicPoint point)
        {
            point.eawhk = 0;
            point.eawhd = 0;
            if (mSPWModel.WallGeometry.isGroundWater)
            {
                SetPointValue_awh(point);
                Point_e_awhd(point);
            }
        }

        /// <summary>
        /// Recomputes the design force of the first count layers and the wall's tendency to rotate:
        /// an anchored wall about its anchor level zA, whose force Sd takes the layers' net force;
        /// a free-standing wall about its toe. The limit holds when the passive side's moment is
        /// at least the active side's; for an anchored wall only once its toe takes net passive
        /// pressure, since until then deepening still adds to the moment about the anchor (with an
        /// anchor near the excavation the soil above it can outweigh the rest at no embedment).
        /// </summary>
        private void RecalculateLayers(List<SoilLayer> layers, int count)
        {
            double force = 0, moment = 0;
            double pivot = CantileverSheetPileWallFlag
                ? (count > 0 ? Math.Abs(layers[count - 1].DownPoint.z) : 0)
                : Math.Abs(mSPWModel.WallGeometry.zA);

            for (int i = 0; i < count; i++)
            {
                layers[i] = GetSoilLayerWithPoints(layers[i]);
                force += layers[i].Ead.Force;
                moment += layers[i].Ead.Force * (Math.Abs(layers[i].UpPoint.z) + layers[i].Ead.h - pivot);
            }

            mSPWModel.Results.Sd = CantileverSheetPileWallFlag ? 0 : force;
            bool toePushed = !CantileverSheetPileWallFlag && count > 0 && layers[count - 1].DownPoint.ehd > 0;
            mSPWModel.DisplacementCriteria.Displacement = CantileverSheetPileWallFlag ? -moment : toePushed ? Math.Max(moment, error) : moment;
        }

        /// <summary>
        /// The layer's design force and its location from the net design pressure of its points.
        /// </summary>
        private SoilLayer GetSoilLayerWithPoints(SoilLayer layer)
        {
            return CalculateLayerForce(layer);
        }

        /// <summary>
        /// The part of a layer above the depth root (measured from its top): the design pressures
        /// at its new bottom follow the line between the layer's ends, so the net one is zero at a
        /// zero-pressure root.
        /// </summary>
        private SoilLayer DivideLayerinTwo(SoilLayer layer, double root)
        {
            CharacteristicPoint up = layer.UpPoint, down = layer.DownPoint;
            double share = root / layer.h;
            down.ehd = up.ehd + (down.ehd - up.ehd) * share;
            down.eaghd = up.eaghd + (down.eaghd - up.eaghd) * share;
            down.eaphd = up.eaphd + (down.eaphd - up.eaphd) * share;
            down.eawhd = up.eawhd + (down.eawhd - up.eawhd) * share;
            down.ephd = up.ephd + (down.ephd - up.ephd) * share;
            down.z = up.z - root;
            SetPartThickness(layer, root);
            return layer;
        }

        /// <summary>
        /// The part of a layer below the zero-pressure point, numbered as the next layer.
        /// </summary>
        private SoilLayer DivideLayerBellowZero(SoilLayer layer, double root, CharacteristicPoint zeroPoint)
        {
            double thickness = layer.h - root;
            layer.UpPoint = zeroPoint.Clone();
            SetPartThickness(layer, thickness);
            layer.UpPoint.layerNumber = layer.Number + 1;
            layer.DownPoint.layerNumber = layer.Number + 1;
            return layer;
        }

        private void SetPartThickness(SoilLayer layer, double thickness)
        {
            SetParametersDepth(layer.UpPoint.SoilParameters, thickness);
            SetParametersDepth(layer.UpPoint.LeftSoilParameters, thickness);
            SetParametersDepth(layer.DownPoint.SoilParameters, thickness);
            SetParametersDepth(layer.DownPoint.LeftSoilParameters, thickness);
        }

        /// <summary>
        /// A national factor set: the variable load factor, the favourable permanent (ground)
        /// factor and the earth resistance factor; every other factor is 1.
        /// </summary>
        private void SetNationalFactors(double loads, double ground, double groundResistance)
        {
            CalculationCriteria criteria = mSPWModel.CalculationCriteria;
            criteria.gammaGp = 1;
            criteria.gammaGn = ground;
            criteria.gammaQp = loads;
            criteria.gammaQn = 0;
            criteria.gammaPhiPrim = 1;
            criteria.gammaCPrim = 1;
            criteria.gammaGamma = 1;
            criteria.gammaRv = 1;
            criteria.gammaRh = 1;
            criteria.gammaRe = groundResistance;
            criteria.gammaA = 1;
        }

        // Rows of the action table by their symbol, as the factor window picks them: permanent
        // unfavourable, permanent favourable, variable unfavourable, variable favourable; sets A1
        // and A2 are its two columns.
        private static bool IsA1GammaGp(TwoValuesElement element) => element.Symbol == "0";
        private static bool IsA1SecondFactor(TwoValuesElement element) => element.Symbol == "18";
        private static bool IsA1ThirdFactor(TwoValuesElement element) => element.Symbol == "36";
        private static bool IsA1FourthFactor(TwoValuesElement element) => element.Symbol == "54";
        private static bool IsA2GammaGp(TwoValuesElement element) => IsA1GammaGp(element);
        private static bool IsA2SecondFactor(TwoValuesElement element) => IsA1SecondFactor(element);
        private static bool IsA2ThirdFactor(TwoValuesElement element) => IsA1ThirdFactor(element);
        private static bool IsA2FourthFactor(TwoValuesElement element) => IsA1FourthFactor(element);

        private static void SetSecondFactor(CalculationCriteria criteria, double value) => criteria.gammaGn = value;
        private static void SetThirdFactor(CalculationCriteria criteria, double value) => criteria.gammaQp = value;
        private static void SetFourthFactor(CalculationCriteria criteria, double value) => criteria.gammaQn = value;

        // Point and layer accessors of the pressure and force calculation.
        private static void SetPointLevel(CharacteristicPoint point, double level) => point.z = level;
        private static double GetPointLevel(CharacteristicPoint point) => point.z;
        private static void SetParametersDepth(SoilCharacteristic soil, double depth) => soil.h = depth;
        private static double GetLevelValue(double level) => Math.Abs(level);
        private static double GetLayerBoundary(SoilLayer layer) => layer.DownPoint.z;
        private static int GetLayerNumber(SoilLayer layer) => layer.Number;
        private static double GetPressure(CharacteristicPoint point) => point.ehd;
        private static double GetThickness(SoilCharacteristic soil) => soil.h;
        private static void SetForceValue(ForceWithLocation force, double value) => force.Force = value;
        private static void SetForceLocation(ForceWithLocation force, double location) => force.h = location;
        private static void SetLayerForce(SoilLayer layer, ForceWithLocation force) => layer.Ead = force;
        private static double GetActiveValue(CharacteristicPoint point) => point.aboveSoilWeightK;
        private static double GetActiveDepthValue(CharacteristicPoint point) => point.aboveSoilWeightD;
        private static double GetPassiveValue(CharacteristicPoint point) => point.aboveWallAncorageK;
        private static double GetPassiveDepthValue(CharacteristicPoint point) => point.aboveWallAncorageD;
        private static bool HasPassiveSide(CharacteristicPoint point) => point.isUnderDredge;
        private static bool ConsidersWater(Geometry geometry) => geometry.isGroundWater;
        private static Geometry GetWaterConditions(SheetPileWallModel model) => model.WallGeometry;
        private static bool HasWaterLevels(Geometry geometry) => geometry.isWaterLevelDifference;
        private static double GetFirstWaterLevel(Geometry geometry) => geometry.zwL;
        private static double GetSecondWaterLevel(Geometry geometry) => geometry.zwP;
        private static void SetFirstWaterPressure(CharacteristicPoint point, double value) => point.eawhk = value;
        private static void SetSecondWaterPressure(CharacteristicPoint point, double value) => point.eawhd = value;
        private void ApplyActiveAddition(CharacteristicPoint point) => Point_e_aph(point);
        private void ApplyWaterAddition(CharacteristicPoint point) => SetPointValue_awh(point);
        private void ApplyPassiveAddition(CharacteristicPoint point, double value, bool up) => SetPointValue_ph(point, value, up);

        static Func<CharacteristicPoint, double> firstOrderingValueSelector;
        static Func<CharacteristicPoint, double> lastOrderingValueSelector;

        static double GetTlower(CalculationDataModel soil) => soil.Tlower;
        static int GetPointLayerNumber(CharacteristicPoint point) => point.layerNumber;
        static CharacteristicPoint GetDownPoint(SoilLayer layer) => layer.DownPoint;
        static object GetSymbol(TwoValuesElement element) => element.Symbol;
        static object GetSymbol(FourValuesElement element) => element.Symbol;
        static bool SymbolEquals(object symbol, string value) => (string)symbol == value;

        private sealed class LayerPointRange<TFirst, TLast, TKey>
        {
            public TFirst first;
            public TLast last;
            public TKey key;

            public LayerPointRange(TFirst first, TLast last, TKey key)
            {
                this.first = first;
                this.last = last;
                this.key = key;
            }
        }

        private sealed partial class SameLayerMatch
        {
            public CalculationDataModel soil;
        }
    }
}
