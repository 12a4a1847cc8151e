using System;
using System.Collections.Generic;
using System.Linq;

using SheetPileWallClassModel;
using SheetPileWallClassModel.Excavation;
using SheetPileWallClassModel.Vertex;
using SheetPileWallClassModel.CharakteristicLines;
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
                // At equal depth, drained SigmaPrim points sort last, so another point at that
                // depth is taken first. If no point lies above the level, the start is 0.
                maxPoint_ph = points.Where(p => p.Z < level).OrderByDescending(p => p.Z).ThenBy(p => p.CharacteristicPointType == CharacteristicPointType.SigmaPrim && p.SoilParameters != null && p.SoilParameters.IsDrained).FirstOrDefault();
                sum = maxPoint_ph == null ? 0 : maxPoint_ph.e_ph;
                // Starting from the first point's layer means the first point never adds a layer
                // weight. Only a change of layer further down does.
                layer = points[0].LayerNumber;
            }

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].SoilParameters == null)
                {
                    continue;
                }

                // The value is set before this point's layer weight is added. A point where a new
                // layer begins therefore gets the stress from the layers above it only.
                points[i] = SetPointValue_ph(points[i], sum);

                if (layer != points[i].LayerNumber)
                {
                    // One layer adds DeltaH times Gamma_prim, for example 2 m at 10 kN/m³ adds 20
                    // kPa.
                    sum += points[i].SoilParameters.DeltaH * points[i].SoilParameters.Gamma_prim;
                }
                layer = points[i].LayerNumber;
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

            if (b)
            {
                epsilon += currentPoint.SoilParameters.gammaPrimk * currentPoint.SoilParameters.DeltaH;
            }

            // e_ph = Ka·σ + 2c'·√Ka. For example, Ka 0.33, σ 30 and c' 0 give 9.9.
            currentPoint.e_ph = currentPoint.SoilParameters.GetKa() * epsilon +
                2 * currentPoint.SoilParameters.c_prim * Math.Sqrt(currentPoint.SoilParameters.GetKa());
            currentPoint.Sigma_ph = epsilon;
            return currentPoint;
        }

        public bool PointsCalculation_e_awh(double level, ref List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                points[i] = SetPointValue_awh(points[i]);
            }
            return true;
        }

        private CharacteristicPoint SetPointValue_awh(CharacteristicPoint currentPoint)
        {
            double e_aw = 0;
            double e_awh = 0, width = 0, high = 0;

            width = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwH;
            e_aw = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.GammaW * width;

            // Water pressure is 0 above zwP and the full GammaW·zwH at or below zwP − zwH. In
            // between it grows linearly. For example, zwP 10, zwH 4 and GammaW 10 give 40 in full,
            // and Z 8 gives 2·40/4 = 20.
            if (currentPoint.Z > OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwP)
            {
                e_awh = 0;
            }
            else if (currentPoint.Z <= OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwP - width)
            {
                e_awh = e_aw;
            }
            else
            {
                high = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwP - currentPoint.Z;
                // With a zero water height there is no linear zone, and 0 is used instead of
                // dividing by zero.
                e_awh = width != 0 ? high * e_aw / width : 0;
            }
            currentPoint.e_awh = e_awh;
            return currentPoint;
        }

        public bool DesignValuesPreCalculation()
        {
            List<CharacteristicPoint> allPoints = new List<CharacteristicPoint>();

            // Points are sorted top-down by z. At equal z, SigmaPrim points come first.
            allPoints = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.CharacteristicPoints.OrderByDescending(p => p.z).ThenBy(p => p.CharacteristicPointType != CharacteristicPointType.SigmaPrim).ToList();
            // With no points, the stored list is left as it is.
            if (allPoints.Count > 0)
            {
                LJNDPIFFPIMMMBNCEPMMHJNLEIHNHIMGOOFH(ref allPoints);
                OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.CharacteristicPoints = allPoints;
            }
            return true;
        }

        private void Points_e_ahd(List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                Point_e_ahd(points[i]);
            }
        }

        public void Point_e_ahd(CharacteristicPoint point)
        {
            // The design value is the sum of the three pressure terms less ephd, so ephd must
            // already be computed.
            point.e_ahd = point.e_ph + point.e_pd + point.e_pk - point.ephd;
        }

        private void Points_e_phd(ref List<CharacteristicPoint> points)
        {
            double sum = 0;
            // This needs a non-empty list, because points[0] is read without a check.
            int layer = points[0].LayerNumber;

            for (int i = 0; i < points.Count; i++)
            {
                if (points[i].SoilParameters == null)
                {
                    continue;
                }

                Point_e_phd(points[i], sum, false);

                if (layer != points[i].LayerNumber)
                {
                    sum += points[i].SoilParameters.Gamma_prim * points[i].SoilParameters.DeltaH;
                }
                layer = points[i].LayerNumber;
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
                aboveWallAncorage += point.SoilParameters.Gamma_prim * point.SoilParameters.DeltaH;
            }

            // The pressure is divided by the cosine of the wall inclination. A vertical wall, with
            // angle 0, leaves it unchanged.
            point.ephd = (point.SoilParameters.GetKa() * aboveWallAncorage + 2 *
                             point.SoilParameters.cPrimd * Math.Sqrt(point.LeftSoilParameters.GetKa()))
                         / Math.Cos(OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Excavation.AngleOfWallInclinationRadians);
            // The vertical stress used is kept on the point alongside the pressure.
            point.Sigma_phd = aboveWallAncorage;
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

            width = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwH;
            // This is the design counterpart of the characteristic water pressure, scaled by the
            // excavation partial factor and spread by the same piecewise rule.
            e_aw = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.GammaW * OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Excavation.PartialFactor * width;

            if (point.Z > OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwP)
            {
                e_ahd = 0;
            }
            else if (point.Z <= OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwP - width)
            {
                e_ahd = e_aw;
            }
            else                                                     
            {
                high = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.zwP - point.z;
                e_ahd = width != 0 ? high * e_aw / width : 0;
            }
            point.e_awhd = e_ahd;
        }

        private void Points_e_aphd(ref List<CharacteristicPoint> points)
        {
            for (int i = 0; i < points.Count; i++)
            {
                Point_e_aphd(points[i]);
            }
        }

        public void Point_e_aphd(CharacteristicPoint point)
        {
            // The point's Gamma_prim scales a weighted sum of the two heights, using the A
            // coefficients from the calculation criteria.
            point.e_aphd = point.Gamma_prim * (OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.CalculationCriteria.MSigmaPrim_A * OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.AHeight
                                                   + OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.CalculationCriteria.NSigmaPrim_A * OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.BHeight);
        }

        private void Points_e_aghd(ref List<CharacteristicPoint> points)
        {
            double sum = 0;
            // The layer starts one below the first point's layer, so the first point always adds
            // its own layer weight after its value is set.
            int layer = points[0].LayerNumber - 1;

            for (int i = 0; i < points.Count; i++)
            {
                Point_e_aghd(points[i], sum, false);

                if (layer != points[i].LayerNumber)
                {
                    sum += points[i].SoilParameters.Gamma_prim * points[i].SoilParameters.DeltaH;
                }
                layer = points[i].LayerNumber;
            }
        }
    }
}
