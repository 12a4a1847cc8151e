using System;
using System.Collections.Generic;
using System.Linq;
using SheetPileWallClassModel;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.HardCodedData;
using ResultsModule;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        #region Fields
        public Dictionary<double, double> mPoints;
        private double error = 0.001;

        #region Temporary
        private double totalSicknessRight;
        private double totalActCalculationsHeightRight;
        private double totalFriPrimRight;
        private bool CantileverSheetPileWallFlag;
        #endregion

        #region Object References
        SheetPileWallModel mSPWModel;
        #endregion

        #endregion

        #region CharakteristicValuesPreCalculation
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CharacteristicValuesPreCalculation(double maxT, double minT)
        {
            #region Variable declaration
            SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint P2 = null;
            SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint first = null;

            ResultsModule.CalculationDataModel layersSoilMeargeWAnchor = null;
            #endregion

            // Only right-side layers whose lower level lies above maxT are used, taken deepest
            // first; with no such layers nothing is added and the method returns false unless
            // points already exist.
            List<ResultsModule.CalculationDataModel> sortedLayers = mSPWModel.SoilsRight.Where(item => item.Tlower < maxT).OrderByDescending(item => item.Tlower).ToList();
            foreach (var soil in sortedLayers)
            {
                #region Left Wall generation
                first = new SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint(soil);
                // A layer reaching below maxT is cut at maxT, e.g. Tupper 5, H 4, maxT 2 gives H =
                // 3 instead of 4.
                first.SoilParameters.H = soil.Tupper - soil.H < maxT ? Math.Abs(maxT - soil.Tupper) : soil.H;

                // P2 is a clone of the top point, so both start with the same soil data before P2
                // is moved to the layer bottom.
                P2 = (SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint)first.Clone();
                // Bottom of the layer, clamped to maxT the same way as the height above.
                P2.z = soil.Tupper - soil.H < maxT ? maxT : soil.Tupper - soil.H;
                #endregion

                #region Water points
                // Both the top and bottom of the segment must be at or below Tdown for the points
                // to count as under water.
                if (first.z <= mSPWModel.SheetPileWallStructure.Tdown && P2.z <= mSPWModel.SheetPileWallStructure.Tdown)
                {
                    first.Water = true;
                    P2.Water = true;

                    // Takes the first left layer starting at or above this right layer's top and
                    // ending at or below maxT; if none matches, the points keep the right-side
                    // soil.
                    layersSoilMeargeWAnchor = mSPWModel.SoilsLeft.Where(item => item.Tupper >= soil.Tupper && item.Tupper - item.H <= maxT).FirstOrDefault();
                    if (layersSoilMeargeWAnchor != null)
                    {
                        RefreshCharacteristicPoint(ref first, layersSoilMeargeWAnchor);
                        // The refreshed parameters are copied so the left side keeps its own
                        // values independent of later changes to SoilParameters.
                        first.LeftSoilParameters = (SheetPileWallClassModel.CharakteristicPoints.SoilCharacteristic)first.SoilParameters.Clone();
                        RefreshCharacteristicPoint(ref P2, layersSoilMeargeWAnchor);
                        P2.LeftSoilParameters = (SheetPileWallClassModel.CharakteristicPoints.SoilCharacteristic)P2.SoilParameters.Clone();
                    }
                }

                // Runs for every point, under water or not.
                RefreshWaterPoint(ref first);
                RefreshWaterPoint(ref P2);
                #endregion

                mSPWModel.CharacteristicPoints.Add(first);
                mSPWModel.CharacteristicPoints.Add(P2);
            }
            // Reports whether any characteristic point exists after generation.
            if (mSPWModel.CharacteristicPoints.Count > 0)
                return true;
            return false;
        }
        #endregion

        #region FixCharacteristicPoints
        /// <summary>
        /// This function sorts correctly characteristic points 
        /// </summary>
        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        public bool CharacteristicValuesComponentsCalculation()
        {
            List<CharacteristicPoint> charakteristicPoints;
            // Deepest first (largest z); at equal depth, points flagged as water come before dry
            // ones, so FixCharacteristicPoints receives them in that order.
            charakteristicPoints = mSPWModel.CharacteristicPoints.OrderByDescending(item => item.z).ThenBy(item => item.Water ? 0 : 1).ToList();
            FixCharacteristicPoints(ref charakteristicPoints);
            mSPWModel.CharacteristicPoints = charakteristicPoints;

            return true;
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshCharacteristicPoint(ref CharacteristicPoint P2, CalculationDataModel layersSoilMeargeWAnchor)
        {
            // Uses GammaPrim when given, otherwise falls back to GammaSr.
            P2.SoilParameters.gammaPrimk = layersSoilMeargeWAnchor.GammaPrim.HasValue ?
                (double)layersSoilMeargeWAnchor.GammaPrim : layersSoilMeargeWAnchor.GammaSr;
            P2.SoilParameters.phiPrimk = layersSoilMeargeWAnchor.Fi;
            P2.SoilParameters.ca1 = layersSoilMeargeWAnchor.Ca1;
            P2.SoilParameters.cb = layersSoilMeargeWAnchor.Cb;
            P2.SoilParameters.cPrimk = layersSoilMeargeWAnchor.C;
        }
    }
}
