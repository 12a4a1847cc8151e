using System;
using System.Collections.Generic;
using System.Linq;
using SheetPileWallClassModel;
using SheetPileWallClassModel.Helpers;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.CharakteristicPoints;
using ResultsModule;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        /// <summary>
        /// konstruktor
        /// </summary>
        public Engine()
        {
            mPoints = new Dictionary<double, double>();
            ResetValues();
        }

        /// <summary>
        /// inicjalizacja obliczeń
        /// </summary>
        /// <param name="model">pełny model obliczeń</param>
        public void Initialize(SheetPileWallModel model)
        {
            if (model == null) throw new ArgumentNullException("model");
            this.model = model;
        }
        
        /// <summary>
        /// Wywołanie funkcji rozpoczyna proces obliczeniowy
        /// </summary>
        /// <returns>Obliczona głębokość wbicia ścianki szczelnej</returns>
        private double CalculateDepth()
        {
            model.CharacteristicPoints.Clear();
            model.Layers.Clear();
            // If the precalculation fails, the depth is reported as 0 and nothing else is
            // computed.
            if (!CharacteristicValuesPreCalculation(model.WallGeometry.z0, 0d))
            {
                return 0d;
            }

            CharacteristicValuesComponentsCalculation();
            ResultantForceCalculation();

            #region Pętla sprawdzająca warunek oddolny
            int takenLayers = model.Layers.Count();
            RecalculateLayers(model.Layers, takenLayers);
            bool belowCriteriaSatisfied = IsDisplacementCriteriaSatisfied();
            // Layers are dropped from the bottom while the displacement limit still holds. The
            // loop ends at the first count that fails the limit, or at zero layers.
            while (belowCriteriaSatisfied && takenLayers > 0)
            {
                takenLayers--;
                RecalculateLayers(model.Layers, takenLayers);
                belowCriteriaSatisfied = IsDisplacementCriteriaSatisfied();
            }
            #endregion

            // Only layers kept by the loop above are used. With none kept, zone falls back to 0
            // and deepening starts from the surface.
            var allLayers = model.Layers.Where(x => x.Number <= takenLayers).OrderByDescending(x => x.UpPoint.z).ToList();  //lista warstw gruntów
            // Without a deepening trial the kept layers stay the model's layers.
            var allLayersClone = allLayers;
            double zone;
            if (allLayers.Count > 0) {
                zone = ((CharacteristicPoint)allLayers.Last().DownPoint).z;
            } 
            else {
                zone = 0;
            }
            double tStep = 0.01;
            double mainTstep = 1;

            // Each pass deepens the wall by one more 0.01 step below the last kept layer. The
            // search stops without a result once the added depth reaches |maxT| of the algorithm settings.
            while (!belowCriteriaSatisfied && tStep * mainTstep < Math.Abs(model.AlgorithmSettings.maxT))
            {
                // Each trial starts from a fresh clone of allLayers, so layers added by an
                // earlier, shallower trial never pile up under the next one.
                allLayersClone = GenHelper<SoilLayer>.ListCloneHelper<SoilLayer>(allLayers);

                LookForTUnderLayer(ref allLayersClone, tStep * mainTstep);
                RecalculateLayers(allLayersClone, allLayersClone.Count());
                belowCriteriaSatisfied = IsDisplacementCriteriaSatisfied();
                mainTstep++;
            }

            // The last trial's layers become the model's layers. They are recalculated so the
            // stored results match them.
            model.Layers = allLayersClone;
            RecalculateLayers(model.Layers, model.Layers.Count);

            // The loop increments mainTstep once more after the trial that met the limit, so the
            // last used step is mainTstep - 1. For example, with zone -6 and the limit met on the
            // third trial, depth = 6 + 0.01 * 3 = 6.03.
            return Math.Abs(zone) + (tStep * (mainTstep - 1));
        }

        private bool IsDisplacementCriteriaSatisfied()
        {
            return model.DisplacementCriteria.Displacement <= model.DisplacementCriteria.MaxDisplacement;
        }
        
        /// <summary>
        /// Metoda wykonuje poszukiwanie głębokości T pod ostatnią warstwą i dodaje nowe warstwy
        /// </summary>
        /// <param name="layersList">lista warstw</param>
        /// <param name="Tstep">krok zagłębienia T</param>
        public void LookForTUnderLayer(ref List<SoilLayer> layersList, double Tstep)
        {
            int layersCount = layersList.Count();
            if (layersCount <= 0)
            {
                return;
            }

            SoilLayer lastLayer = layersList[layersCount - 1];
            double minT = ((CharacteristicPoint)lastLayer.DownPoint).z;
            // Depths are negative z values going downward, so the new bottom lies Tstep lower. For
            // example, minT -5 and Tstep 0.03 give maxT -5.03.
            double maxT = minT - Tstep;

            // Only the soils between the last layer's bottom and the new bottom, from the top down.
            var soilsRight = model.SoilsRight.Where(r => r.Z > maxT && r.Z - r.H < minT).OrderByDescending(r => r.Z).ToList();

            foreach (var soil in soilsRight)
            {
                var above = new CharacteristicPoint(soil);
                // The upper point takes the lower of the last layer's bottom and this soil's top.
                above.z = minT < soil.Z ? minT : soil.Z;
                // The lower point is the new bottom, or this soil's bottom when it ends above it.
                double bottom = Math.Max(maxT, soil.Z - soil.H);
                above.SoilParameters.h = above.z - bottom;
                above.layerNumber = lastLayer.Number + 1;

                var below = (CharacteristicPoint)above.Clone();
                below.z = bottom;

                // Left-side soil is applied only when both points lie at or below the excavation
                // level.
                if (above.z <= model.WallGeometry.z0 && below.z <= model.WallGeometry.z0)
                {
                    above.isUnderDredge = true;
                    below.isUnderDredge = true;

                    // The left soil that holds the upper point; without one the right soil stands
                    // on both sides.
                    var leftSoil = model.SoilsLeft.Where(left => left.Z >= above.z && left.Z - left.H < above.z).FirstOrDefault();
                    above.LeftSoilParameters = (SoilCharacteristic)above.SoilParameters.Clone();
                    below.LeftSoilParameters = (SoilCharacteristic)below.SoilParameters.Clone();
                    if (leftSoil != null)
                    {
                        RefreshCharacteristicPoint(ref above, leftSoil);
                        above.LeftSoilParameters.h = above.SoilParameters.h;
                        RefreshCharacteristicPoint(ref below, leftSoil);
                        below.LeftSoilParameters.h = below.SoilParameters.h;
                    }
                }

                CalculateDesignSoilParameters(ref above);
                CalculateDesignSoilParameters(ref below);
                CalculatePointValues(ref above, lastLayer, false);
                CalculatePointValues(ref below, lastLayer, true);

                SoilLayer theNewLayer = new SoilLayer();
                theNewLayer.DownPoint = below;
                theNewLayer.UpPoint = above;
                theNewLayer.Number = lastLayer.Number + 1;
                theNewLayer.isUnderDredge = above.isUnderDredge;

                CalculateLayer(ref theNewLayer);
                layersList.Add(theNewLayer);
                // A next soil continues from this layer's bottom.
                lastLayer = theNewLayer;
            }
        }

        private void CalculateLayer(ref SoilLayer layer)
        {
            // Each step works on the layer returned by the one before it, so pressures must come
            // before forces and forces before Epw.
            layer = LayerEag(layer);
            layer = LayerEap(layer);
            layer = LayerEaw(layer);
            layer = GetSoilLayerWithPoints(layer);
            layer = LayerEpw(layer);
        }

        private void CalculatePointValues(ref CharacteristicPoint point, SoilLayer lastLayer, bool isBelow)
        {
            var lastPoint = (CharacteristicPoint)lastLayer.DownPoint;

            Point_e_aph(point);
            Point_e_aphd(point);
            // The weights carry on from the bottom point of the previous layer.
            Point_e_agh(point, lastPoint.aboveSoilWeightK, isBelow);
            Point_e_aghd(point, lastPoint.aboveSoilWeightD, isBelow);

            if (model.WallGeometry.isGroundWater)
            {
                // With a level difference and a left water level shallower than the right one, both
                // water pressures on the point are set to zero.
                if (model.WallGeometry.isWaterLevelDifference && Math.Abs(model.WallGeometry.zwL) < Math.Abs(model.WallGeometry.zwP))
                {
                    point.eawhk = 0d;
                    point.eawhd = 0d;
                }
                else
                {
                    SetPointValue_awh(point);
                    Point_e_awhd(point);
                }
            }

            if (point.isUnderDredge)
            {
                // Below the excavation the passive pressure continues from the values at the bottom
                // point of the previous layer.
                SetPointValue_ph(point, lastPoint.aboveWallAncorageK, isBelow);
                Point_e_phd(point, lastPoint.aboveWallAncorageD, isBelow);
            }

            Point_e_ahd(point);
        }

        /// <summary>
        /// ustawienie domyślnych wartości dla dna wykopu
        /// </summary>
        private void ChangeMaxDepthValue()
        {
            // The search limit is set to twice the wall depth.
            model.AlgorithmSettings.maxT = model.WallGeometry.zD * 2;
            model.AlgorithmSettings.ImpassableMaximumValue = -100;
        }
    }
}
