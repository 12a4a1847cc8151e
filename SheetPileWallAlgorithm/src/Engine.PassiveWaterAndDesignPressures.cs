/*
 * Computes characteristic and design pressures at the wall's characteristic points and stores them
 * on those points: passive earth pressure from an overburden summed layer by layer, the water
 * pressure difference that ramps linearly between zwP − zwH and zwP, the surcharge pressure, and
 * the net design pressure ehd. The Point_ methods handle one point, and the Points_ loops apply
 * them to a list. The loops expect points ordered top-down, as DesignValuesPreCalculation sorts
 * them, with each layer's points next to each other, since the running sums change only when the
 * layer number changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using SheetPileWallClassModel;
using SheetPileWallClassModel.CharakteristicPoints;

namespace SheetPileWallAlgorithm
{
    /// <summary>
    /// Главный класс модуля. Класс для расчета.
    /// </summary>
    public partial class Engine
    {
        /// <summary>
        /// Расчет значений e_ph для характерных точек.
        /// </summary>
        public bool PointsCalculation_e_ph(double level, ref List<CharacteristicPoint> points)
        {
            CharacteristicPoint maxPoint_ph = null;
            double sum = 0;
            int layer = 0;

            if (points.Count > 0)
            {
                // The stress carried down starts from the highest point strictly above the level.
                // At equal depth, the upper layer's point is taken first. If no point lies above
                // the level, the start is 0.
                maxPoint_ph = points.Where(p => p.z < level).OrderByDescending(p => p.z).ThenBy(p => p.layerNumber).FirstOrDefault();
                // The start value reuses aboveWallAncorageK, the overburden that SetPointValue_ph
                // stored on the chosen point in an earlier pass.
                sum = maxPoint_ph == null ? 0 : maxPoint_ph.aboveWallAncorageK;
                layer = points[0].layerNumber;
            }

            for (int i = 0; i < points.Count; i++)
            {
                // Points without soil parameters are skipped and do not update the tracked layer.
                if (points[i].SoilParameters == null)
                {
                    continue;
                }

                // Each point is set before the sum grows, so the first point of a new layer gets
                // the earlier layers' sum, and its later points include that layer's h·γ'k. The
                // first listed layer adds nothing, since layer starts equal to it. Example: layers
                // 1 and 2, layer 2 with h 2 and γ'k 10, start 0: both layer-1 points and the top
                // of layer 2 get 0, and the bottom of layer 2 gets 20.
                points[i] = SetPointValue_ph(points[i], sum);

                if (layer != points[i].layerNumber)
                {
                    sum += points[i].SoilParameters.h * points[i].SoilParameters.gammaPrimk;
                }
                layer = points[i].layerNumber;
            }
            return true;
        }

        private CharacteristicPoint SetPointValue_ph(
            CharacteristicPoint currentPoint, double epsilon, bool b = false)
        {
            if (currentPoint.SoilParameters == null)
            {
                return currentPoint;
            }

            // With b set, the point's own left layer weight is added, which gives the overburden
            // at that layer's bottom.
            if (b)
            {
                epsilon += currentPoint.LeftSoilParameters.gammaPrimk * currentPoint.LeftSoilParameters.h;
            }

            // The passive side's soil: e_ph = Kp·σ + 2c'·√Kp. For example, Kp 3, σ 30 and c' 0
            // give 90.
            currentPoint.ephk = currentPoint.LeftSoilParameters.Kph * epsilon +
                2 * currentPoint.LeftSoilParameters.cPrimk * Math.Sqrt(currentPoint.LeftSoilParameters.Kph);
            // The overburden used is kept so a later PointsCalculation_e_ph call can start from
            // it.
            currentPoint.aboveWallAncorageK = epsilon;
            return currentPoint;
        }

        public bool PointsCalculation_e_awh(double level, ref List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                // Every point is set, with or without soil parameters.
                points[i] = SetPointValue_awh(points[i]);
            }
            return true;
        }

        private CharacteristicPoint SetPointValue_awh(CharacteristicPoint currentPoint)
        {
            double e_aw = 0;
            double e_awh = 0, width = 0, high = 0;

            width = mSPWModel.WallGeometry.zwH;
            e_aw = mSPWModel.WallGeometry.gammawd * width;

            // Example with zwP 10, zwH 4 and gammawd 10: the full value is 40, z 11 gives 0, z 8
            // gives 2·40/4 = 20, and z 6 or lower gives 40.
            if (currentPoint.z > mSPWModel.WallGeometry.zwP)
            {
                e_awh = 0;
            }
            else if (currentPoint.z <= mSPWModel.WallGeometry.zwP - width)
            {
                e_awh = e_aw;
            }
            else
            {
                high = mSPWModel.WallGeometry.zwP - currentPoint.z;
                // The guard avoids a division by zero. With zwH 0 the full value is 0 anyway.
                e_awh = width != 0 ? high * e_aw / width : 0;
            }
            currentPoint.eawhk = e_awh;
            return currentPoint;
        }

        public bool DesignValuesPreCalculation()
        {
            List<CharacteristicPoint> allPoints = new List<CharacteristicPoint>();

            // Points are sorted top-down by z. At equal z, the upper layer's point comes first.
            allPoints = mSPWModel.CharacteristicPoints.OrderByDescending(p => p.z).ThenBy(p => p.layerNumber).ToList();
            // An empty list is left alone, and the model keeps its own list.
            if (allPoints.Count > 0)
            {
                CalculatePoints_e(ref allPoints);
                // The model's list is replaced by the sorted copy, so later passes see the
                // top-down order.
                mSPWModel.CharacteristicPoints = allPoints;
            }
            return true;
        }

        private void Points_e_ahd(List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                // Reads eaghd, eaphd, eawhd and ephd, so those passes must run before this one.
                Point_e_ahd(points[i]);
            }
        }

        public void Point_e_ahd(CharacteristicPoint point)
        {
            // The design value is the net pressure: active earth, surcharge and water less the
            // passive ephd, so ephd must already be computed.
            point.ehd = point.eaghd + point.eaphd + point.eawhd - point.ephd;
        }

        private void Points_e_phd(ref List<CharacteristicPoint> points)
        {
            double sum = 0;
            // Reads points[0], so the list must not be empty. As in PointsCalculation_e_ph, the
            // first layer's weight is never added.
            int layer = points[0].layerNumber;

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].SoilParameters == null)
                {
                    continue;
                }

                // The running sum grows with γ'k. Because isDownPoint is false, each point gets
                // that sum unchanged, with no γ'd term.
                Point_e_phd(points[i], sum, false);

                if (layer != points[i].layerNumber)
                {
                    sum += points[i].SoilParameters.gammaPrimk * points[i].SoilParameters.h;
                }
                layer = points[i].layerNumber;
            }
        }

        public void Point_e_phd(CharacteristicPoint point, double aboveWallAncorage, bool isDownPoint)
        {
            if (point.SoilParameters == null)
            {
                return;
            }

            if (isDownPoint)
            {
                // For a bottom point, the design weight of the point's own left layer is added.
                aboveWallAncorage += point.LeftSoilParameters.gammaPrimd * point.LeftSoilParameters.h;
            }

            // The passive side's resistance is divided by the resistance factor gammaRe of the
            // active R set.
            point.ephd = (point.LeftSoilParameters.Kphd * aboveWallAncorage + 2 *
                             point.LeftSoilParameters.cPrimd * Math.Sqrt(point.LeftSoilParameters.Kphd))
                         / mSPWModel.CalculationCriteria.gammaRe;
            // The overburden used for the design value is kept on the point, next to the
            // characteristic one.
            point.aboveWallAncorageD = aboveWallAncorage;
        }

        private void Points_e_awhd(ref List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                Point_e_awhd(points[i]); 
            }
        }

        public void Point_e_awhd(CharacteristicPoint point)
        {
            double e_aw = 0;
            double e_ahd = 0, width = 0, high = 0;

            width = mSPWModel.WallGeometry.zwH;
            // Same ramp as SetPointValue_awh, with the full value also multiplied by gammaGp. For
            // example, gammawd 10, gammaGp 1.35 and zwH 2 give 27.
            e_aw = mSPWModel.WallGeometry.gammawd * mSPWModel.CalculationCriteria.gammaGp * width;

            if (point.z > mSPWModel.WallGeometry.zwP)
            {
                e_ahd = 0;
            }
            else if (point.z <= mSPWModel.WallGeometry.zwP - width)
            {
                e_ahd = e_aw;
            }
            else                                                     
            {
                high = mSPWModel.WallGeometry.zwP - point.z;
                e_ahd = width != 0 ? high * e_aw / width : 0;
            }
            point.eawhd = e_ahd;
        }

        private void Points_e_aphd(ref List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                // Skipped, because Point_e_aphd reads SoilParameters.Kahd.
                if (points[i].SoilParameters == null)
                {
                    continue;
                }

                Point_e_aphd(points[i]);
            }
        }

        public void Point_e_aphd(CharacteristicPoint point)
        {
            // The design surcharge pressure: the permanent load pk and the variable load qk, each
            // with its action factor, times the design Ka.
            point.eaphd = point.SoilParameters.Kahd * (mSPWModel.WallGeometry.pk * mSPWModel.CalculationCriteria.gammaGp
                                                   + mSPWModel.WallGeometry.qk * mSPWModel.CalculationCriteria.gammaQp);
        }

        private void Points_e_aghd(ref List<CharacteristicPoint> points)
        {
            double sum = 0;
            // Starting one below the first layer number makes the first point count as a layer
            // change. Its layer's h·γ'k is then added right after that point is set, unlike the
            // passive loops.
            int layer = points[0].layerNumber - 1;

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].SoilParameters == null)
                {
                    continue;
                }

                // Each point receives the sum of the layers reached before it, computed with
                // characteristic γ'k.
                Point_e_aghd(points[i], sum, false);

                if (layer != points[i].layerNumber)
                {
                    sum += points[i].SoilParameters.gammaPrimk * points[i].SoilParameters.h;
                }
                layer = points[i].layerNumber;
            }
        }
    }
}
