/*
 * Checks a sheet-pile profile against its bending limit and builds per-layer resultant forces from
 * the model's characteristic points. setR4 copies four factors from the resistance table into the
 * calculation criteria. ProfileReviewCalculation turns the largest moment in mPoints into a design
 * stress and sets IsWallWellChosen. ResultantForceCalculation groups characteristic points into
 * layers. It then integrates the trapezoidal ephk, eaghk, eaphk and eawhk pressure ordinates of
 * each layer into a force, a lever h and a distance r. The public CalculatePartial methods repeat
 * one component at a time over an existing layer list.
 */
using System.Collections.Generic;
using System.Linq;
using SheetPileWallClassModel;
using SheetPileWallClassModel.Critria;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.Results;
using SheetPileWallClassModel.HardCodedData;
using SheetPileWallClassModel.Geometry;
using System;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        /// <summary>
        /// Each factor is found by a fixed symbol in ResistanceColl. First throws
        /// InvalidOperationException if a symbol is absent, and any assignments made before that
        /// point stay in place.
        /// </summary>
        public void setR4()
        {
            // Set R4 is the resistance table's fourth column. This method must run before
            // ProfileReviewCalculation, because that method reads gammaRh.
            mSPWModel.CalculationCriteria.gammaRv = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "148").First().ValueD;
            mSPWModel.CalculationCriteria.gammaRh = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "166").First().ValueD;
            mSPWModel.CalculationCriteria.gammaRe = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "184").First().ValueD;
            mSPWModel.CalculationCriteria.gammaA = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "202").First().ValueD;
        }

        /// <summary>
        /// Returns true on every path. When mPoints is null or empty, Mmax, Stress and
        /// IsWallWellChosen keep whatever values they held before.
        /// </summary>
        public bool ProfileReviewCalculation()
        {
            if (mPoints != null && mPoints.Count() > 0)
            {
                // This takes the largest moment by magnitude, so a cantilever's negative moments
                // count as well as an anchored wall's span moment.
                mSPWModel.Results.PartialResults.Mmax = mPoints.Max(SelectAbsoluteValue);
                // The design bending stress is Mmax * gammaW / (gammaRh * W), with the plastic
                // modulus for class 3 profiles and the elastic one otherwise. For example, Mmax =
                // 100, gammaW = 1, gammaRh = 1.1 and W = 0.5 give 100 / 0.55 ≈ 181.8. That result is
                // then compared with fy / gammaM0.
                mSPWModel.Results.Stress = mSPWModel.Results.PartialResults.Mmax 
                    * mSPWModel.CalculationCriteria.gammaW
                    /
                    (mSPWModel.CalculationCriteria.gammaRh * (mSPWModel.WallGeometry.WallProfileClass == 3 ?
                    mSPWModel.WallGeometry.Wpl : mSPWModel.WallGeometry.Wel));

                // Only a stress strictly greater than the limit fails, so equality passes. For
                // example, fy = 235 and gammaM0 = 1 give a limit of 235, and a stress of 181.8
                // passes.
                mSPWModel.Results.IsWallWellChosen =
                    !(mSPWModel.Results.Stress > mSPWModel.WallGeometry.fy / mSPWModel.WallGeometry.gammaM0);
            }
            return true;   
        }


        /// <summary>
        /// Each call rebuilds the layer list from the current characteristic points and replaces
        /// the previous list, then fills in all four force components.
        /// </summary>
        public void ResultantForceCalculation()
        {
            mSPWModel.Layers = LayersPreparation();
            mSPWModel.Layers = calculateResultant(mSPWModel.Layers);
        }

        /// <summary>
        /// Every Layer method returns the layer it was given. Assigning that result back to
        /// layers[i] keeps the list entry current whether SoilLayer is a class or a struct.
        /// </summary>
        private List<SoilLayer> calculateResultant(List<SoilLayer> layers)
        {
            for (int i = 0; i < layers.Count(); i++)
            { 
                layers[i] = LayerEpw(layers[i]);
                layers[i] = LayerEag(layers[i]);
                layers[i] = LayerEap(layers[i]);
                layers[i] = LayerEaw(layers[i]);
            }
            return layers;
        }

        public List<SoilLayer> LayersPreparation()
        {
            var uniqueChPoints = mSPWModel.CharacteristicPoints;

            // The lower point of a layer is the one with barind 2. The upper point is the barind 1
            // point, or the barind 0 point when no barind 1 point exists. Groups keep the order in
            // which each layerNumber first appears.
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
                // isUnderDredge comes from the upper point, so every group needs a barind 0 or
                // barind 1 point, or this read throws NullReferenceException.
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

        /// <summary>
        /// Runs only the ephk step over the list, for callers that need one component without
        /// rebuilding the layers.
        /// </summary>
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
            // The passive force is computed only when the top point's z is at or below the design
            // excavation level z0. Otherwise it keeps whatever value the layer already had.
            if (layer.UpPoint.z <= mSPWModel.WallGeometry.z0)
            {
                individaulEpw = new ForceWithLocation();
                // The force is the mean of the top and bottom ordinates times the layer thickness.
                // For example, ephk = 10 at the top, 20 at the bottom and thickness 3 give (10 +
                // 20) / 2 * 3 = 45.
                individaulEpw.Force = (layer.UpPoint.ephk + layer.DownPoint.ephk) / 2 * Math.Abs(layer.DownPoint.SoilParameters.h);
                // h is the centroid depth of the trapezoid below the upper point. With the same
                // numbers it is (10 + 40) / 30 * 3 / 3 ≈ 1.667. A zero ordinate sum sets h to 0
                // instead of dividing by zero.
                individaulEpw.h =
                    layer.UpPoint.ephk + layer.DownPoint.ephk != 0 ?
                    (layer.UpPoint.ephk + 2 * layer.DownPoint.ephk) / (layer.UpPoint.ephk + layer.DownPoint.ephk) * Math.Abs(layer.DownPoint.SoilParameters.h) / 3
                    : 0;
                // r is the centroid depth minus the magnitude of z0. For example, z = -5, h =
                // 1.667 and z0 = -2 give 6.667 - 2 = 4.667.
                individaulEpw.r = Math.Abs(layer.UpPoint.z - individaulEpw.h) - Math.Abs(mSPWModel.WallGeometry.z0);
                layer.Epk = individaulEpw;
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

        /// <summary>
        /// Unlike LayerEpw, this step runs for every layer whatever its depth. It uses absolute
        /// ordinates, so negative eaghk values add to the force by magnitude.
        /// </summary>
        private SoilLayer LayerEag(SoilLayer layer)
        {
            ForceWithLocation individaulEpw = default;
            individaulEpw = new ForceWithLocation();
            // With eaghk = -4 at the top, 6 at the bottom and thickness 2, the force is (4 + 6) /
            // 2 * 2 = 10.
            individaulEpw.Force = (Math.Abs(layer.UpPoint.eaghk) + Math.Abs(layer.DownPoint.eaghk)) / 2 * Math.Abs(layer.DownPoint.SoilParameters.h);
            individaulEpw.h = Math.Abs(layer.UpPoint.eaghk) + Math.Abs(layer.DownPoint.eaghk) != 0
                ? (Math.Abs(layer.UpPoint.eaghk) + 2 * Math.Abs(layer.DownPoint.eaghk)) / (Math.Abs(layer.UpPoint.eaghk) + Math.Abs(layer.DownPoint.eaghk)) * layer.DownPoint.SoilParameters.h / 3
                : 0;

            individaulEpw.r = Math.Abs(layer.UpPoint.z - individaulEpw.h) - Math.Abs(mSPWModel.WallGeometry.z0);

            layer.Eagk = individaulEpw;
            return layer;
        }

        /// <summary>
        /// Runs only the eaphk step over the list.
        /// </summary>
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
            // This is the same trapezoid integration as LayerEag, applied to the eaphk ordinates
            // and stored in Eapk.
            individaulEpw.Force = (Math.Abs(layer.UpPoint.eaphk) + Math.Abs(layer.DownPoint.eaphk)) / 2 * Math.Abs(layer.DownPoint.SoilParameters.h);
            individaulEpw.h = Math.Abs(layer.UpPoint.eaphk) + Math.Abs(layer.DownPoint.eaphk) != 0
                ? (Math.Abs(layer.UpPoint.eaphk) + 2 * Math.Abs(layer.DownPoint.eaphk)) / (Math.Abs(layer.UpPoint.eaphk) + Math.Abs(layer.DownPoint.eaphk)) * Math.Abs(layer.DownPoint.SoilParameters.h) / 3
                : 0;
            individaulEpw.r = Math.Abs(layer.UpPoint.z - individaulEpw.h) - Math.Abs(mSPWModel.WallGeometry.z0);

            layer.Eapk = individaulEpw;
            return layer;
        }

        /// <summary>
        /// Runs only the eawhk step over the list.
        /// </summary>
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
            // The eawhk ordinates are integrated by magnitude over the absolute thickness, in the
            // same way as the other components.
            individaulEpw.Force = (Math.Abs(layer.UpPoint.eawhk) + Math.Abs(layer.DownPoint.eawhk)) / 2 * Math.Abs(layer.DownPoint.SoilParameters.h);
            individaulEpw.h =
                Math.Abs(layer.UpPoint.eawhk) + Math.Abs(layer.DownPoint.eawhk) != 0 ?
                (Math.Abs(layer.UpPoint.eawhk) + 2 * Math.Abs(layer.DownPoint.eawhk)) / (Math.Abs(layer.UpPoint.eawhk) + Math.Abs(layer.DownPoint.eawhk)) * Math.Abs(layer.DownPoint.SoilParameters.h) / 3
                : 0;
            // r uses the same depth reference as the other components, so all four resultants of a
            // layer can be compared on one axis.
            individaulEpw.r = Math.Abs(layer.UpPoint.z - individaulEpw.h) - Math.Abs(mSPWModel.WallGeometry.z0);
            layer.Eawk = individaulEpw;
            return layer;

        }
    }
}
