/*
 * Computes the passive resistance averages, picks partial safety factor sets by computational
 * approach, rebuilds the characteristic points from the soil layers and finds the embedment depth
 * t. Every method reads and writes shared state in _sheetPileWallModel. The settings choose the
 * branch, the layers feed the sums, and the outputs land in Results and CharacteristicPoints.
 * WallAnchorageLengthCalculation applies factor sets one after another and calls CalculateDepth
 * under each. It leaves the winning set active, so later steps run under that set.
 * TensionCalculation and UpdateCharacteristicPointsFromLayers each clear CharacteristicPoints and
 * refill them with two points per layer.
 */
using System;
using System.Collections.Generic;
using SheetPileWallClassModel;
using SheetPileWallClassModel.CharacteristicPoints;
using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.Enums;
using SheetPileWallClassModel.Results;
using System.Linq;
using SheetPileWallClassModel.Criteria;


#pragma warning disable 659
namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {

        #region Public methods

        #region Calculation Stage Passive

        private void PassiveEarthPreassureCalculation(List<SoilLayer> layersToCalc, int lastNumber)
        {
            // Keeps only layers whose DownPoint.z is at most lastNumber. Where and ToList build a
            // new list, so the caller's list is not altered.
            layersToCalc = layersToCalc.Where(item => item.DownPoint.z <= lastNumber).ToList();
            var layerthickness = layersToCalc.Sum(item => item.h);

            // Thickness-weighted mean of Eapk plus Eagk. For example, a layer with h 2 and a force
            // sum of 10 and a layer with h 3 and a sum of 20 give (20 + 60) / 5 = 16. When no
            // layer is kept the thickness is zero and the mean is set to 0 instead of dividing.
            var ePhlsr = layerthickness == 0
                ? 0
                : layersToCalc.Sum(item => item.h * (item.Eapk.Force + item.Eagk.Force)) / layerthickness;

            var height = ePhlsr;
            // Adds the distance between |z0| and |zA| to the mean. With z0 = -6 and zA = -2 this
            // adds 4, so the mean of 16 becomes a height of 20.
            height += System.Math.Abs(System.Math.Abs(_sheetPileWallModel.WallGeometry.z0) - System.Math.Abs(_sheetPileWallModel.WallGeometry.zA));

            // Ephd keeps the mean before the geometric term is added.
            _sheetPileWallModel.Results.Ephd = ePhlsr;

            // When height is zero the three partial forces keep their earlier values, and RBd
            // below is built from those.
            if (height != 0)
            {
                _sheetPileWallModel.Results.PartialResults.RBg.Force = layersToCalc.Sum(e => e.RBg) / height;
                _sheetPileWallModel.Results.PartialResults.RBp.Force = layersToCalc.Sum(e => e.RBp) / height;
                _sheetPileWallModel.Results.PartialResults.RBw.Force = layersToCalc.Sum(e => e.RBw) / height;
            }

            var rBgk = _sheetPileWallModel.Results.PartialResults.RBg.Force;
            var rBpk = _sheetPileWallModel.Results.PartialResults.RBp.Force;
            var rBd = _sheetPileWallModel.Results.PartialResults.RBw.Force;

            // The local rBd holds the RBw part, so RBd is the sum of RBg, RBp and RBw.
            _sheetPileWallModel.Results.RBd = rBgk + rBpk + rBd;
        }

        #endregion

        #region Dependent Classes

        /// <summary>
        /// Applies the factor set for the approach without comparing sets. Anchored walls, with or
        /// without prestressed anchors, and retaining walls receive the same set here.
        /// </summary>
        public void SetCalculationParameters()
        {
            // An approach not listed here leaves the active factor set unchanged.
            switch (_sheetPileWallModel.AlgorithmSettings.Approach)
            {
                case ComputationalApproach.AccountFordesignApproachToGeotechnicalProblems:
                    // Under this approach, construction types other than anchored, prestressed or
                    // retaining walls get no factor set.
                    if (_sheetPileWallModel.AlgorithmSettings.ConstructionElement.Equals(ConstructionTypes.AnchoredWall)
                        || _sheetPileWallModel.AlgorithmSettings.ConstructionElement.Equals(ConstructionTypes.PrestressedAncore))
                    {
                        PartialSafetyFactorsSetting(FactorsCombinations.fovp_alfa1_0__fovg_alfa1_0);
                    }
                    else if (_sheetPileWallModel.AlgorithmSettings.ConstructionElement.Equals(ConstructionTypes.RetainingWall))
                    {
                        PartialSafetyFactorsSetting(FactorsCombinations.fovp_alfa1_0__fovg_alfa1_0);
                    }
                    break;
                case ComputationalApproach.NotAccountForDesignApproachToGeotechnicalProblems:
                    PartialSafetyFactorsSetting(FactorsCombinations.NotUsePartialFactors);
                    break;
                case ComputationalApproach.AccountForOnlyUltimateLimitStatesManageLoad:
                    PartialSafetyFactorsSetting(FactorsCombinations.fovp_alfa1_0__fovg_gribon1_0);
                    break;
                // Design approach 2 of the Eurocode: A1 + M1 + R2.
                case ComputationalApproach.DA2:
                    PartialSafetyFactorsSetting(FactorsCombinations.A1M1R2);
                    break;
            }
        }

        /// <summary>
        /// With z0 negative, above ImpassableMaximumValue and deeper than zD, returns |z0| - |zD|.
        /// For example, z0 = -8, zD = -3 and a limit of -20 give 5. Otherwise it returns |zD| -
        /// |zA|.
        /// </summary>
        private double tildeH()
        {
            if (_sheetPileWallModel.WallGeometry.z0 < 0 &&
                _sheetPileWallModel.WallGeometry.z0 > _sheetPileWallModel.AlgorithmSettings.ImpassableMaximumValue &&
                System.Math.Abs(_sheetPileWallModel.WallGeometry.zD) < System.Math.Abs(_sheetPileWallModel.WallGeometry.z0))
                return System.Math.Abs(_sheetPileWallModel.WallGeometry.z0) -
                       System.Math.Abs(_sheetPileWallModel.WallGeometry.zD);

            return System.Math.Abs(_sheetPileWallModel.WallGeometry.zD) -
                   System.Math.Abs(_sheetPileWallModel.WallGeometry.zA);
        }

        /// <summary>
        /// Rebuilds the characteristic points and RjGk from the layers in list order. RjGk is reset
        /// first, so repeated calls do not accumulate. Each layer adds its driving forces (Eagk,
        /// Eapk, Eawk) and subtracts its passive force Epk.
        /// </summary>
        public bool TensionCalculation()
        {
            _sheetPileWallModel.CharacteristicPoints.Clear();
            ((SheetPileWallResult)_sheetPileWallModel.Results).RjGk = 0;

            // RjGk was reset above, so each call gives the sum for the current layers only. For
            // example, Eagk 10, Eapk 5, Eawk 2 and Epk 4 add 13.
            for (var counter = 0; counter < _sheetPileWallModel.Layers.Count(); counter++)
            {
                var layerUp = _sheetPileWallModel.Layers[counter];
                _sheetPileWallModel.CharacteristicPoints.Add(layerUp.UpPoint);
                _sheetPileWallModel.CharacteristicPoints.Add(layerUp.DownPoint);
                ((SheetPileWallResult)_sheetPileWallModel.Results).RjGk += layerUp.Eagk.Force + layerUp.Eapk.Force +
                                                                                  layerUp.Eawk.Force - layerUp.Epk.Force;
            }

            return true;
        }

        /// <summary>
        /// Rebuilds the same point list as TensionCalculation but leaves RjGk untouched. It always
        /// returns true.
        /// </summary>
        public bool UpdateCharacteristicPointsFromLayers()
        {
            _sheetPileWallModel.CharacteristicPoints.Clear();

            int layerNumber;
            for (layerNumber = 0;
                 layerNumber < _sheetPileWallModel.Layers.Count();
                 layerNumber++)
            {
                _sheetPileWallModel.CharacteristicPoints.Add(_sheetPileWallModel.Layers[layerNumber].UpPoint);
                _sheetPileWallModel.CharacteristicPoints.Add(_sheetPileWallModel.Layers[layerNumber].DownPoint);
            }

            return true;
        }

        #endregion

        #region Anchor

        public bool WallAnchorageLengthCalculation()
        {
            double t1, t2, tHigh, tLow;

            // t is written only for the listed approaches. Any other approach keeps the previous
            // t, and the return value then reflects that old value.
            switch (_sheetPileWallModel.AlgorithmSettings.Approach)
            {
                case ComputationalApproach.AccountFordesignApproachToGeotechnicalProblems:
                    if (_sheetPileWallModel.AlgorithmSettings.ConstructionElement.Equals(ConstructionTypes.AnchoredWall)
                        || _sheetPileWallModel.AlgorithmSettings.ConstructionElement.Equals(ConstructionTypes.PrestressedAncore))
                    {
                        PartialSafetyFactorsSetting(FactorsCombinations.fovp_alfa1_0__fovg_alfa1_0);
                        // t depends on the active factor set, so each candidate is computed right
                        // after its set is applied. Both candidates are measured from |z0|.
                        tHigh = CalculateDepth() - System.Math.Abs(_sheetPileWallModel.WallGeometry.z0);

                        PartialSafetyFactorsSetting(FactorsCombinations.NotUsePartialFactors);
                        tLow = CalculateDepth() - System.Math.Abs(_sheetPileWallModel.WallGeometry.z0);

                        // A tie selects NotUsePartialFactors. The chosen set is applied again
                        // because the set last applied may not be the winner. For example, tHigh
                        // 4.2 and tLow 3.8 reapply the alfa1_0 set and store t = 4.2.
                        _sheetPileWallModel.CalculationCriteria.Combination = tHigh > tLow ? FactorsCombinations.fovp_alfa1_0__fovg_alfa1_0 : FactorsCombinations.NotUsePartialFactors;
                        PartialSafetyFactorsSetting(_sheetPileWallModel.CalculationCriteria.Combination);

                        ((SheetPileWallResult)_sheetPileWallModel.Results).t = System.Math.Max(tHigh, tLow);
                    }
                    else if (_sheetPileWallModel.AlgorithmSettings.ConstructionElement.Equals(ConstructionTypes.RetainingWall))
                    {
                        // Retaining walls compare the alfa1_0 set against the alfa1_2 / alfag0_9 /
                        // foggr1_1 set instead of the unfactored one.
                        PartialSafetyFactorsSetting(FactorsCombinations.fovp_alfa1_0__fovg_alfa1_0);
                        t1 = CalculateDepth() - System.Math.Abs(_sheetPileWallModel.WallGeometry.z0);

                        PartialSafetyFactorsSetting(FactorsCombinations.fovp_alfa1_2__fovg_alfag0_9__foggr1_1);
                        t2 = CalculateDepth() - System.Math.Abs(_sheetPileWallModel.WallGeometry.z0);

                        // A tie selects the second set, and t takes the larger of the two depths.
                        _sheetPileWallModel.CalculationCriteria.Combination = t1 > t2 ? FactorsCombinations.fovp_alfa1_0__fovg_alfa1_0 : FactorsCombinations.fovp_alfa1_2__fovg_alfag0_9__foggr1_1;
                        PartialSafetyFactorsSetting(_sheetPileWallModel.CalculationCriteria.Combination);

                        ((SheetPileWallResult)_sheetPileWallModel.Results).t = System.Math.Max(t1, t2);
                    }
                    break;
                // This branch measures from |zD| rather than |z0| and applies no factor set here.
                // It relies on whichever set is already active.
                case ComputationalApproach.NotAccountForDesignApproachToGeotechnicalProblems:
                    ((SheetPileWallResult)_sheetPileWallModel.Results).t = CalculateDepth() - System.Math.Abs(_sheetPileWallModel.WallGeometry.zD);
                    break;
                case ComputationalApproach.AccountForOnlyUltimateLimitStatesManageLoad:
                // Both approaches share one depth formula measured from |z0|. It uses whichever
                // factor set is active, such as the one applied by SetCalculationParameters.
                case ComputationalApproach.DA2:
                    ((SheetPileWallResult)_sheetPileWallModel.Results).t = CalculateDepth() - System.Math.Abs(_sheetPileWallModel.WallGeometry.z0);
                    break;
            }

            // Returns false only when t is exactly zero, so a negative depth still counts as
            // success.
            return ((SheetPileWallResult)_sheetPileWallModel.Results).t != 0;
        }
        #endregion

        #endregion
    }
}
