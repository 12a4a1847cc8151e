using System.Collections.Generic;
using System.Linq;
using SheetPileWallClassModel;
using SheetPileWallClassModel.Critria;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.Results;
using SheetPileWallClassModel.HardCodedData;
using ResultsModule.Math;
using SheetPileWallClassModel.Geometry;
using System;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        public void setR4()
        {
            // Each tag must exist in its table. A missing tag makes FirstOrDefault return null,
            // and reading from it throws. This method must run before ProfileReviewCalculation,
            // because that method reads gammaF and gammaRh.
            OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.PartialFactors.gammaF = SafetyFactorsCollections.ActionCollOfGFactor.FirstOrDefault(o => o.TagG == 7).F.Value;
            OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.gammaRh = SafetyFactorsCollections.ResistanceColl.Where(o => o.TagR == 2).FirstOrDefault().ValueD;
            OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.lambdaY = SafetyFactorsCollections.ResistanceColl.Where(o => o.TagR == 3).FirstOrDefault().ValueD;
            OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.gammaMbt = SafetyFactorsCollections.ResistanceColl.Where(o => o.TagR == 4).FirstOrDefault().ValueD;
        }

        public bool ProfileReviewCalculation()
        {
            // With no moment points, Max would throw on an empty sequence, so Mmax, the stress and
            // the error flag are left untouched.
            if (mPoints != null && mPoints.Count() > 0)
            {
                // This takes the largest signed moment value, not the largest magnitude.
                OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Results.StepRotatedDirect.Mmax = mPoints.Max((kh) => (kh.Value));
                // The design bending stress is Mmax * gammaF / (gammaRh * WProduct). For example,
                // Mmax = 100, gammaF = 1.35, gammaRh = 1.1 and WProduct = 0.5 give 135 / 0.55 ≈
                // 245.5. That result is then compared with ResFy.
                OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Results.StateProfileLinear.Stress = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Results.StepRotatedDirect.Mmax 
                    * OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.PartialFactors.gammaF
                    /
                    (OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.gammaRh * OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.WProduct);

                OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Results.StepRotatedDirect.IsErrorMmax =
                    OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.WallProfileClass == WallProfileClassEnum.ZType3 ?
                    OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Results.StateProfileLinear.Stress > OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.ResFy
                    : (OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Results.StateProfileLinear.Stress > OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Criteria.ResFy);
            }
            return true;   
        }


        public void ResultantForceCalculation()
        {
            // The layers are rebuilt from CharacteristicPoints each time, which discards any
            // resultants computed earlier.
            OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Layers = LayersPreparation();
            OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Layers = calculateResultant(OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Layers);
        }

        private List<SoilLayer> calculateResultant(List<SoilLayer> layers)
        {
            // Each Layer* step reads only the layer's points and writes its own result field, so
            // the four steps do not depend on each other's output.
            for (int i = 0; i < layers.Count(); i++)
            { 
                layers[i] = LayerEpw(layers[i]);
                layers[i] = LayerEag(layers[i]);
                layers[i] = LayerEap(layers[i]);
                layers[i] = LayerEaw(layers[i]);
            }
            return layers;
        }

        /// <summary>
        /// Points are grouped by layerNumber. The bottom point is the one with barind 2, and the
        /// top is barind 1, falling back to barind 0. Every layer needs a top point, because
        /// reading isUnderDredge from it throws NullReferenceException otherwise. A layer with no
        /// barind 2 point gets a null DownPoint.
        /// </summary>
        public List<SoilLayer> LayersPreparation()
        {
            var uniqueChPoints = OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.CharacteristicPoints;

            var layers = uniqueChPoints.GroupBy(o => o.layerNumber)
                .Select(o => new
                {
                    valueDown = o.FirstOrDefault(p => p.barind == 2),
                    valueUp = o.FirstOrDefault(p => p.barind == 1) == null ? o.FirstOrDefault(p => p.barind == 0) : o.FirstOrDefault(p => p.barind == 1),
                    layerNumber = o.Key
                });
            var soilLayerList = new List<SoilLayer>();
            foreach (var item in layers)
            {
                soilLayerList.Add(new SoilLayer()
                {
                    DownPoint = item.valueDown,
                    UpPoint = item.valueUp,
                    Number = item.layerNumber,
                    isUnderDredge = item.valueUp.isUnderDredge
                });
            }
            return soilLayerList;
        }

        public void CalculatePartialEpw(List<SoilLayer> layers)
        {
            for (int i = 0; i < layers.Count(); i++)
            {
                layers[i] = LayerEpw(layers[i]);                
            }
        }

        public SoilLayer LayerEpw(SoilLayer layer)
        {
            ForceWithLocation individaulEpw = default;
            // Water pressure is computed only when the top point's z is <=
            // GroundWaterTableLevelAux. Otherwise Epw keeps whatever value the layer already had.
            if (layer.UpPoint.z <= OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.GroundWaterTableLevelAux)
            {
                individaulEpw = new ForceWithLocation();
                individaulEpw.Force = (layer.UpPoint.sigw + layer.DownPoint.sigw) / 2 * Math.Abs(layer.DownPoint.soildHeight);
                // This is the centroid of a trapezoidal pressure diagram, measured down from the
                // top: (a + 2b)/(a + b) * h/3. For example, a = 10, b = 20 and h = 3 give a force
                // of (10 + 20)/2 * 3 = 45, acting (10 + 40)/30 * 1 ≈ 1.67 below the top. A zero
                // pressure sum would divide by zero, so the lever arm falls back to 0.
                individaulEpw.deviationFromX0 =
                    layer.UpPoint.sigw + layer.DownPoint.sigw != 0 ?
                    (layer.UpPoint.sigw + 2 * layer.DownPoint.sigw) / (layer.UpPoint.sigw + layer.DownPoint.sigw) * Math.Abs(layer.DownPoint.soildHeight) / 3
                    : 0;
                // The lever arm is the absolute depth of the resultant, less the absolute z0 of
                // the geometry.
                individaulEpw.DistanceFromXWork = Math.Abs(layer.UpPoint.z - individaulEpw.deviationFromX0) - Math.Abs(OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.z0);
                layer.Epw = individaulEpw;
            }
            return layer;
        }

        public void CalculatePartialEag(List<SoilLayer> layers)
        {
            for (int i = 0; i < layers.Count(); i++)
            {
                layers[i] = LayerEag(layers[i]);
            }
        }

        private SoilLayer LayerEag(SoilLayer layer)
        {
            ForceWithLocation individaulEpw = default;
            individaulEpw = new ForceWithLocation();
            // The active earth force is the mean of the absolute top and bottom e1 values times
            // the layer height, so the sign of e1 is ignored.
            individaulEpw.Force = (Math.Abs(layer.UpPoint.e1) + Math.Abs(layer.DownPoint.e1)) / 2 * Math.Abs(layer.DownPoint.soildHeight);
            individaulEpw.deviationFromX0 = Math.Abs(layer.UpPoint.e1) + Math.Abs(layer.DownPoint.e1) != 0
                ? (Math.Abs(layer.UpPoint.e1) + 2 * Math.Abs(layer.DownPoint.e1)) / (Math.Abs(layer.UpPoint.e1) + layer.DownPoint.eaghd) * ((SoilCharacteristic)layer.DownPoint).h / 3
                : 0;

            individaulEpw.DistanceFromXWork = Math.Abs(layer.UpPoint.z - individaulEpw.deviationFromX0) - Math.Abs(OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.Z0);

            layer.Eag = individaulEpw;
            return layer;
        }

        public void CalculatePartialEap(List<SoilLayer> layers)
        {
            for (int i = 0; i < layers.Count(); i++)
            {
                layers[i] = LayerEap(layers[i]);
            }
        }

        private SoilLayer LayerEap(SoilLayer layer)
        {
            ForceWithLocation individaulEpw = default;
            individaulEpw = new ForceWithLocation();
            individaulEpw.Force = (Math.Abs(layer.UpPoint.ep1) + Math.Abs(layer.DownPoint.ep1)) / 2 * Math.Abs(layer.DownPoint.soildHeight);
            // This uses the same trapezoid centroid as the water pressure, applied to the absolute
            // passive pressures ep1.
            individaulEpw.deviationFromX0 = Math.Abs(layer.UpPoint.ep1) + Math.Abs(layer.DownPoint.ep1) != 0
                ? (Math.Abs(layer.UpPoint.ep1) + 2 * Math.Abs(layer.DownPoint.ep1)) / (Math.Abs(layer.UpPoint.ep1) + Math.Abs(layer.DownPoint.ep1)) * Math.Abs(layer.DownPoint.soildHeight) / 3
                : 0;
            individaulEpw.DistanceFromXWork = Math.Abs(layer.UpPoint.z - individaulEpw.deviationFromX0) - Math.Abs(OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.Z0);

            layer.Eap = individaulEpw;
            return layer;
        }

        public void CalculatePartialEaw(List<SoilLayer> layers)
        {
            for (int i = 0; i < layers.Count(); i++)
            {
                layers[i] = LayerEaw(layers[i]);
            }
        }

        
        private SoilLayer LayerEaw(SoilLayer layer)
        {
            ForceWithLocation individaulEpw = default;
            individaulEpw = new ForceWithLocation();
            individaulEpw.Force = (Math.Abs(layer.UpPoint.ew1) + Math.Abs(layer.DownPoint.ew1)) / 2 * Math.Abs(layer.DownPoint.soildHeight);
            individaulEpw.deviationFromX0 =
                Math.Abs(layer.UpPoint.eawhd + Math.Abs(layer.DownPoint.ew1)) != 0 ?
                (Math.Abs(layer.UpPoint.ew1) + 2 * Math.Abs(layer.DownPoint.ew1)) / (Math.Abs(layer.UpPoint.ew1) + layer.DownPoint.eawhd) * Math.Abs(layer.DownPoint.soildHeight) / 3
                : 0;
            individaulEpw.DistanceFromXWork = Math.Abs(layer.UpPoint.z - individaulEpw.deviationFromX0) - Math.Abs(OFHBICKEPMAHDBPKKFGAFCCGFDLCBKIEDFBI.Geometry.Z0);
            layer.Eaw = individaulEpw;
            return layer;

        }
    }
}
