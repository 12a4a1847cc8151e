/*
 * Computes lateral pressures at a wall's characteristic points: surcharge, active earth, water,
 * passive and design pressures, and the design soil parameters they use. CalculatePoints_e walks
 * the points in list order and carries running effective overburden sums from layer to layer.
 * Point_e_agh and Point_e_aph work on one point each, and their batch wrappers recompute only
 * those pressures. Each point stores its overburden in aboveSoilWeightK, so
 * PointsCalculation_e_agh can resume the sum at a given level. The pressure steps write into the
 * point objects they receive and into the model's water levels.
 */
using SheetPileWallClassModel.CharakteristicPoints;
using System;
using System.Collections.Generic;
using System.Linq;
using SheetPileWallAlgorithm.SoilManipulation;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        /// <summary>
        /// Points are expected in depth order, with each layer's points next to each other.
        /// Pressures at a point use the overburden gathered before it.
        /// </summary>
        private void CalculatePoints_e(ref List<CharacteristicPoint> points)
        {
            double aboveSoilWeight = 0;
            double aboveSoilWeightDesign = 0;
            double passiveSoilWeight = 0;
            double passiveSoilWeightDesign = 0;
            // Starting one below the first layer number means the first point always counts as a
            // new layer.
            int layerNumber = (points[0].layerNumber - 1);
            for (int i = 0; i < points.Count; i++)
            {
                this.Point_e_aph(points[i]);
                this.Point_e_aphd(points[i]);
                this.Point_e_agh(points[i], aboveSoilWeight, false);
                this.Point_e_aghd(points[i], aboveSoilWeightDesign, false);

                // Only the first point of a layer adds that layer's full gammaPrimk*h, after its
                // own pressure is computed. Example: layers 18x2 and 10x3 give weights 0, 36, 36,
                // 66 for top, bottom, top, bottom.
                if (layerNumber != points[i].layerNumber)
                {
                    aboveSoilWeight += points[i].SoilParameters.gammaPrimk * points[i].SoilParameters.h;
                    aboveSoilWeightDesign += points[i].SoilParameters.gammaPrimd * points[i].SoilParameters.h;
                }

                if (mSPWModel.WallGeometry.isGroundWater)
                {
                    if (!mSPWModel.WallGeometry.isWaterLevelDifference)
                    {
                        // This overwrites the model's zwL, so later points and later calls see the
                        // equalised level.
                        mSPWModel.WallGeometry.zwL = mSPWModel.WallGeometry.zwP;
                    }

                    if (mSPWModel.WallGeometry.isWaterLevelDifference
                        && Math.Abs(mSPWModel.WallGeometry.zwL) < Math.Abs(mSPWModel.WallGeometry.zwP))
                    {
                        points[i].eawhk = 0;
                        points[i].eawhd = 0;
                    }
                    else
                    {
                        this.SetPointValue_awh(points[i]);
                        this.Point_e_awhd(points[i]);
                    }
                }

                if (points[i].isUnderDredge)
                {
                    // Passive pressure uses its own sum, built from the left-hand soil and only
                    // from points under the dredge line.
                    this.SetPointValue_ph(points[i], passiveSoilWeight, false);
                    this.Point_e_phd(points[i], passiveSoilWeightDesign, false);
                    if (layerNumber != points[i].layerNumber)
                    {
                        passiveSoilWeight += points[i].LeftSoilParameters.gammaPrimk * points[i].LeftSoilParameters.h;
                        passiveSoilWeightDesign += points[i].LeftSoilParameters.gammaPrimd * points[i].LeftSoilParameters.h;
                    }
                }

                this.Point_e_ahd(points[i]);
                layerNumber = points[i].layerNumber;
            }
        }

        public bool CharacteristicValuesClearCalculation(double z1)
        {
            // The match is exact on z, and the matches are gathered first because removing from a
            // List while enumerating it throws.
            List<CharacteristicPoint> characteristicPoints = mSPWModel.CharacteristicPoints.Where(charPoint => charPoint.z == z1).ToList();
            foreach (CharacteristicPoint item in characteristicPoints)
            {
                mSPWModel.CharacteristicPoints.Remove(item);
            }

            return true;
        }

        private void CalculateDesignSoilParameters(ref CharacteristicPoint charPoint)
        {
            // Characteristic coefficients come first, then the partial factors set the design
            // values, and then the design coefficients are computed from them, for the right soil
            // and then the left.
            charPoint.SoilParameters.CalculateDeltak(mSPWModel.WallGeometry.WallType);
            charPoint.SoilParameters.CalculateKah();
            charPoint.SoilParameters.CalculateKph();
            // The design friction angle reduces tan(phi), not the angle itself; angles are in
            // degrees. For example, phi'k = 30 degrees and gamma_phi = 1.25 give atan(0.577 /
            // 1.25), about 24.8 degrees.
            charPoint.SoilParameters.phiPrimd = Math.Atan(Math.Tan(charPoint.SoilParameters.phiPrimk * Math.PI / 180) / mSPWModel.CalculationCriteria.gammaPhiPrim) * 180 / Math.PI;
            // Example: c'k = 10 with gammaCPrim = 1.25 gives c'd = 8.
            charPoint.SoilParameters.cPrimd = charPoint.SoilParameters.cPrimk / mSPWModel.CalculationCriteria.gammaCPrim;
            charPoint.SoilParameters.gammaPrimd = charPoint.SoilParameters.gammaPrimk / mSPWModel.CalculationCriteria.gammaGamma;
            charPoint.SoilParameters.CalculateKahd();
            charPoint.SoilParameters.CalculateKphd();

            charPoint.LeftSoilParameters.CalculateDeltak(mSPWModel.WallGeometry.WallType);
            charPoint.LeftSoilParameters.CalculateKah();
            charPoint.LeftSoilParameters.CalculateKph();
            charPoint.LeftSoilParameters.phiPrimd = Math.Atan(Math.Tan(charPoint.LeftSoilParameters.phiPrimk * Math.PI / 180) / mSPWModel.CalculationCriteria.gammaPhiPrim) * 180 / Math.PI;
            charPoint.LeftSoilParameters.cPrimd = charPoint.LeftSoilParameters.cPrimk / mSPWModel.CalculationCriteria.gammaCPrim;
            charPoint.LeftSoilParameters.gammaPrimd = charPoint.LeftSoilParameters.gammaPrimk / mSPWModel.CalculationCriteria.gammaGamma;
            charPoint.LeftSoilParameters.CalculateKahd();
            charPoint.LeftSoilParameters.CalculateKphd();
        }

        public bool PointsCalculation_e_agh(double level, ref List<CharacteristicPoint> points)
        {
            // The start weight comes from the point with the largest z below level, with ties
            // going to the lower layer number. With no such point it starts at zero.
            CharacteristicPoint pointAbove = points
                .Where(charPoint => charPoint.z < level)
                .OrderByDescending(charPoint => charPoint.z)
                .ThenBy(charPoint => charPoint.layerNumber)
                .FirstOrDefault();
            double aboveSoilWeight = pointAbove != null ? pointAbove.aboveSoilWeightK : 0;
            int layerNumber = (points[0].layerNumber - 1);

            for (int i = 0; i < points.Count; i++)
            {
                points[i] = this.Point_e_agh(points[i], aboveSoilWeight, false);
                if (layerNumber != points[i].layerNumber)
                {
                    aboveSoilWeight += points[i].SoilParameters.gammaPrimk * points[i].SoilParameters.h;
                }
                layerNumber = points[i].layerNumber;
            }

            return true;
        }

        public CharacteristicPoint Point_e_agh(CharacteristicPoint point, double aboveSoilWeight, bool isDownPoint)
        {
            // A down point adds its own layer's weight before the pressure is computed.
            if (isDownPoint)
            {
                aboveSoilWeight += point.SoilParameters.gammaPrimk * point.SoilParameters.h;
            }

            // When cohesion would make the pressure negative, the cohesion term is dropped rather
            // than the value being clipped to zero. Example: Kah 0.33, weight 36 and c 20 give
            // 11.88 − 22.98, which is below zero, so the stored value is 11.88.
            double e_agh = point.SoilParameters.Kah * aboveSoilWeight - 2 * point.SoilParameters.cPrimk * Math.Sqrt(point.SoilParameters.Kah);
            point.eaghk = e_agh < 0 ? point.SoilParameters.Kah * aboveSoilWeight : e_agh;
            // Storing the weight used lets PointsCalculation_e_agh restart its sum from this
            // point.
            point.aboveSoilWeightK = aboveSoilWeight;
            return point;
        }

        public bool PointsCalculation_e_aph(double level, ref List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = this.Point_e_aph(points[i]);
            }

            return true;
        }

        /// <summary>
        /// Example: Kah 0.33 with pk 10 and qk 5 gives 4.95 at every depth.
        /// </summary>
        private CharacteristicPoint Point_e_aph(CharacteristicPoint point)
        {
            // The surcharge pressure is constant with depth and depends only on Ka and the two
            // surface loads, the permanent pk and the variable qk.
            point.eaphk = point.SoilParameters.Kah * (mSPWModel.WallGeometry.pk + mSPWModel.WallGeometry.qk);
            return point;
        }
    }
}
