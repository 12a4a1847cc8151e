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
            CharacteristicValuesClearCalculation(0d);
            model.Layers.Clear();
            // If the precalculation fails, the depth is reported as 0 and nothing else is
            // computed.
            if (!CharacteristicValuesPreCalculation(model.MainCriteria.InitialDepth, 0d))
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
            var allLayers = model.Layers.Where(x => x.Number <= takenLayers).OrderByDescending(x => x.H).ToList();  //lista warstw gruntów
            var allLayersClone = new List<SoilLayer>();
            double zone;
            if (allLayers.Count > 0) {
                zone = ((CharacteristicPoint)allLayers.Last().Below).z;
            } 
            else {
                zone = 0;
            }
            double tStep = 0.01;
            double mainTstep = 1;

            // Each pass deepens the wall by one more 0.01 step below the last kept layer. The
            // search stops without a result once the added depth reaches |MaxDepth|.
            while (!belowCriteriaSatisfied && tStep * mainTstep < Math.Abs(model.MainCriteria.MaxDepth))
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
            double minT = ((CharacteristicPoint)lastLayer.Below).z;
            // Depths are negative z values going downward, so the new bottom lies Tstep lower. For
            // example, minT -5 and Tstep 0.03 give maxT -5.03.
            double maxT = minT - Tstep;

            var soilsRight = model.SoilsRight.Where(r => r.Layer.Count() > 0).OrderByDescending(r => r.Layer.First().z).ThenBy(r => r.procedureFlag).ToList();

            foreach (var soil in soilsRight)
            {
                var above = new CharacteristicPoint(soil);
                // The upper point takes the lower of the last layer's bottom and this soil's top.
                above.z = minT < soil.z ? minT : soil.z;
                above.SoilParameters.h = soil.z - soil.H < minT ? Math.Abs(Math.Abs(maxT) - Math.Abs(soil.z)) : soil.H;

                var below = (CharacteristicPoint)above.Clone();
                below.z = maxT;

                // Left-side soil is applied only when both points lie at or below the excavation
                // level.
                if (above.z <= model.Parameters.ExcavationLevel && below.z <= model.Parameters.ExcavationLevel)
                {
                    above.BelowExcavation = true;
                    below.BelowExcavation = true;

                    var leftSoil = model.SoilsLeft.Where(left => left.z >= soil.z - soil.H && left.z - left.H <= minT).FirstOrDefault();
                    if (leftSoil != null)
                    {
                        ApplyLeftSoil(ref above, leftSoil);
                        above.LeftSoilParameters.h = above.SoilParameters.h;
                        ApplyLeftSoil(ref below, leftSoil);
                        ((SoilCharacteristic)below.RightSoilParameters).h = below.SoilParameters.h;
                    }
                }

                PreparePoint(ref above);
                PreparePoint(ref below);
                CalculatePointValues(ref above, lastLayer, false);
                CalculatePointValues(ref below, lastLayer, true);

                SoilLayer theNewLayer = new SoilLayer();
                theNewLayer.Below = below;
                theNewLayer.Above = above;
                theNewLayer.Number = lastLayer.Number + 1;
                theNewLayer.HasAnchorage = above.HasAnchorage;

                CalculateLayer(ref theNewLayer);
                layersList.Add(theNewLayer);
            }
        }

        private void CalculateLayer(ref SoilLayer layer)
        {
            // Each step works on the layer returned by the one before it, so pressures must come
            // before forces and forces before Epw.
            layer = PrepareLayer(layer);
            layer = UpdateLayerPressures(layer);
            layer = UpdateLayerForces(layer);
            layer = LayerEpw(layer);
        }

        private void CalculatePointValues(ref CharacteristicPoint point, SoilLayer lastLayer, bool isBelow)
        {
            var lastPoint = (CharacteristicPoint)lastLayer.Below;

            CalculatePointParameters(point);
            Point_e_aphd(point);
            Point_e_agh(point, lastPoint.e_agh, isBelow);
            Point_e_aghd(point, lastPoint.e_aghd, isBelow);

            if (model.Parameters.WaterEnabled)
            {
                // With balanced water and a left water level shallower than the right one, both
                // water pressures on the point are set to zero.
                if (model.Parameters.WaterBalanced && Math.Abs(model.Parameters.WaterLevelLeft) < Math.Abs(model.Parameters.WaterLevelRight))
                {
                    point.WaterPressureLeft = 0d;
                    point.WaterPressureRight = 0d;
                }
                else
                {
                    CalculateWaterPressure(point);
                    Point_e_awhd(point);
                }
            }

            if (point.HasAnchorage)
            {
                // Anchorage and its pressure continue from the values at the bottom point of the
                // previous layer.
                CalculateAnchorage(point, lastPoint.aboveWallAncorageK, isBelow);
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
            model.MainCriteria.MaxDepth = model.Parameters.Depth * 2;
            model.MainCriteria.ImpassableMaximumValue = -100;
        }
    }
}
