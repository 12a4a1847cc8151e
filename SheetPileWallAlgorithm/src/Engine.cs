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
        // The other generations of the engine name the same model these ways; all read mSPWModel.
        SheetPileWallModel model { get => mSPWModel; set => mSPWModel = value; }
        SheetPileWallModel _sheetPileWallModel => mSPWModel;
        SheetPileWallModel _SheetPileWallModel => mSPWModel;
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

            // Only right-side layers whose top lies above maxT are used, from the top down; with
            // no such layers nothing is added and the method returns false unless points already
            // exist.
            List<ResultsModule.CalculationDataModel> sortedLayers = mSPWModel.SoilsRight.Where(item => item.Tupper > maxT).OrderByDescending(item => item.Tlower).ToList();
            foreach (var soil in sortedLayers)
            {
                #region Left Wall generation
                first = new SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint(soil);
                // A layer reaching below maxT is cut at maxT, e.g. Tupper 5, H 4, maxT 2 gives H =
                // 3 instead of 4.
                first.SoilParameters.h = soil.Tupper - soil.H < maxT ? Math.Abs(maxT - soil.Tupper) : soil.H;

                // P2 is a clone of the top point, so both start with the same soil data before P2
                // is moved to the layer bottom.
                P2 = (SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint)first.Clone();
                // Bottom of the layer, clamped to maxT the same way as the height above.
                P2.z = soil.Tupper - soil.H < maxT ? maxT : soil.Tupper - soil.H;
                #endregion

                #region Water points
                // Both the top and bottom of the segment must be at or below the design excavation
                // level z0 for the points to count as under the dredge, with soil on both sides.
                if (first.z <= mSPWModel.WallGeometry.z0 && P2.z <= mSPWModel.WallGeometry.z0)
                {
                    first.isUnderDredge = true;
                    P2.isUnderDredge = true;

                    // Takes the first left layer that holds this right layer's top; if none matches,
                    // the points keep the right-side soil on the left side too.
                    layersSoilMeargeWAnchor = mSPWModel.SoilsLeft.Where(item => item.Tupper >= soil.Tupper && item.Tlower < soil.Tupper).FirstOrDefault();
                    // The right side's parameters are copied first, so the left layer's values
                    // replace only the left side's.
                    first.LeftSoilParameters = (SheetPileWallClassModel.CharakteristicPoints.SoilCharacteristic)first.SoilParameters.Clone();
                    P2.LeftSoilParameters = (SheetPileWallClassModel.CharakteristicPoints.SoilCharacteristic)P2.SoilParameters.Clone();
                    if (layersSoilMeargeWAnchor != null)
                    {
                        RefreshCharacteristicPoint(ref first, layersSoilMeargeWAnchor);
                        RefreshCharacteristicPoint(ref P2, layersSoilMeargeWAnchor);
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
            charakteristicPoints = mSPWModel.CharacteristicPoints.OrderByDescending(item => item.z).ThenBy(item => item.isUnderDredge ? 0 : 1).ToList();
            FixCharacteristicPoints(ref charakteristicPoints);
            mSPWModel.CharacteristicPoints = charakteristicPoints;

            return true;
        }
        #endregion

        [System.Runtime.CompilerServices.MethodImpl(System.Runtime.CompilerServices.MethodImplOptions.NoInlining)]
        private void RefreshCharacteristicPoint(ref CharacteristicPoint P2, CalculationDataModel layersSoilMeargeWAnchor)
        {
            // Writes the left side's soil. Uses GammaPrim when given, otherwise falls back to
            // GammaD, as the point's own constructor does.
            P2.LeftSoilParameters.gammaPrimk = layersSoilMeargeWAnchor.GammaPrim.HasValue ?
                (double)layersSoilMeargeWAnchor.GammaPrim : layersSoilMeargeWAnchor.GammaD;
            P2.LeftSoilParameters.phiPrimk = layersSoilMeargeWAnchor.Fi;
            P2.LeftSoilParameters.ca1 = layersSoilMeargeWAnchor.Ca1;
            P2.LeftSoilParameters.cb = layersSoilMeargeWAnchor.Cb;
            P2.LeftSoilParameters.cPrimk = layersSoilMeargeWAnchor.C;
        }
    }
}
