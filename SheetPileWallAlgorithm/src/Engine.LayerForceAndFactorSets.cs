/*
 * Computes the earth, water and passive pressures at the two points of a soil layer that the
 * wall's embedment cuts, and sums them into one resultant force with its point of action. It also
 * loads the partial safety factor sets into the model's calculation criteria. CalculationTopPoint
 * and CalculationBottomPoint each move a boundary point by the embedment and set the depth on the
 * soil parameters of both points. Each then rebuilds the pressures of the moved points through
 * PointsFromPointLoaction and finishes with CalculateLayerForce. All of them read and write the
 * shared mSPWModel and the layer object passed in.
 */
using System.Linq;
using SheetPileWallClassModel.Results;
using SheetPileWallClassModel.Critria;
using SheetPileWallClassModel.HardCodedData;
using SheetPileWallClassModel.Enums;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        /// <summary>
        /// The down point is placed the embedment below the up point, and the embedment becomes the
        /// depth on both points. Only the down point is recomputed, using the up point as the
        /// reference location.
        /// </summary>
        private SheetPileWallClassModel.CharacteristicPoints.SoilLayer CalculationTopPoint(SheetPileWallClassModel.CharacteristicPoints.SoilLayer sl, double embedment)
        {
            SetPointLevel(sl.DownPoint, GetPointLevel(sl.UpPoint) - embedment);
            SetParametersDepth(sl.DownPoint.SoilParameters, embedment);
            SetParametersDepth(sl.UpPoint.SoilParameters, embedment);
            SetParametersDepth(sl.DownPoint.LeftSoilParameters, embedment);
            SetParametersDepth(sl.UpPoint.LeftSoilParameters, embedment);

            sl.DownPoint = PointsFromPointLoaction(sl.DownPoint, sl.UpPoint, true);
            sl = CalculateLayerForce(sl);
            return sl;
        }

        private SheetPileWallClassModel.CharacteristicPoints.SoilLayer CalculationBottomPoint(SheetPileWallClassModel.CharacteristicPoints.SoilLayer sl, double embedment, SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint cp)
        {
            // The depth is taken from the layer boundary before the up point is moved. For
            // example, a boundary level of 5 with an embedment of 2 gives a depth of 3.
            double depth = GetLevelValue(GetLayerBoundary(sl)) - embedment;
            SetPointLevel(sl.UpPoint, GetPointLevel(sl.UpPoint) - embedment);

            SetParametersDepth(sl.DownPoint.SoilParameters, depth);
            SetParametersDepth(sl.UpPoint.SoilParameters, depth);
            SetParametersDepth(sl.DownPoint.LeftSoilParameters, depth);
            SetParametersDepth(sl.UpPoint.LeftSoilParameters, depth);

            // Both points take their reference values from cp. The flag is false for the up point
            // and true for the down point.
            sl.UpPoint = PointsFromPointLoaction(sl.UpPoint, cp, false);
            sl.DownPoint = PointsFromPointLoaction(sl.DownPoint, cp, true);

            // Both points get the layer's own number plus one. The layer's number is read from sl
            // rather than from the points, so the two assignments give the same value.
            sl.UpPoint.layerNumber = GetLayerNumber(sl) + 1;
            sl.DownPoint.layerNumber = GetLayerNumber(sl) + 1;

            sl = CalculateLayerForce(sl);
            return sl;
        }

        /// <summary>
        /// Builds up the point's pressure components in a fixed order, and Point_e_ahd runs after
        /// all of them are set. The up flag and the reference point only feed the active and
        /// passive depth and value terms.
        /// </summary>
        private SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint PointsFromPointLoaction(SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint Point_To_Use, SheetPileWallClassModel.CharakteristicPoints.CharacteristicPoint point_To_Location, bool up)
        {
            Point_e_aphd(Point_To_Use);
            ApplyActiveAddition(Point_To_Use);
            Point_e_aghd(Point_To_Use, GetActiveDepthValue(point_To_Location), up);
            Point_e_agh(Point_To_Use, GetActiveValue(point_To_Location), up);

            // Water is only handled when the wall geometry takes it into account.
            if (ConsidersWater(mSPWModel.WallGeometry))
            {
                // When the first water level lies below the second, both water pressures on the
                // point are zeroed instead of computed.
                if (HasWaterLevels(GetWaterConditions(mSPWModel))
                    && GetLevelValue(GetFirstWaterLevel(GetWaterConditions(mSPWModel))) < GetLevelValue(GetSecondWaterLevel(GetWaterConditions(mSPWModel))))
                {
                    SetFirstWaterPressure(Point_To_Use, 0d);
                    SetSecondWaterPressure(Point_To_Use, 0d);
                }
                else
                {
                    Point_e_awhd(Point_To_Use);
                    ApplyWaterAddition(Point_To_Use);
                }
            }

            // Passive terms are only added for points that have a passive side.
            if (HasPassiveSide(Point_To_Use))
            {
                Point_e_phd(Point_To_Use, GetPassiveDepthValue(point_To_Location), up);
                ApplyPassiveAddition(Point_To_Use, GetPassiveValue(point_To_Location), up);
            }

            Point_e_ahd(Point_To_Use);
            return Point_To_Use;
        }

        /// <summary>
        /// Treats the pressure as a trapezoid between the up and down points. The force is the mean
        /// pressure times the thickness, and the location is the trapezoid's centroid. For example,
        /// pressures of 10 and 20 over a thickness of 3 give a force of 45 and a location of
        /// (10+40)/30·3/3 ≈ 1.67.
        /// </summary>
        private SheetPileWallClassModel.CharacteristicPoints.SoilLayer CalculateLayerForce(SheetPileWallClassModel.CharacteristicPoints.SoilLayer sl)
        {
            SheetPileWallClassModel.Results.ForceWithLocation support = new SheetPileWallClassModel.Results.ForceWithLocation();
            SetForceValue(support, (GetPressure(sl.UpPoint) + GetPressure(sl.DownPoint)) / 2d * GetThickness(sl.DownPoint.SoilParameters));

            double SymmeTermRet;
            // A zero pressure sum is replaced by 1e-14 so the location formula never divides by
            // zero. When both pressures are zero, the location comes out as 0.
            if (GetPressure(sl.UpPoint) + GetPressure(sl.DownPoint) != 0d)
            {
                SymmeTermRet = GetPressure(sl.UpPoint) + GetPressure(sl.DownPoint);
            }
            else
            {
                SymmeTermRet = 1e-14;
            }
            SetForceLocation(support, (GetPressure(sl.UpPoint) + 2d * GetPressure(sl.DownPoint)) / SymmeTermRet * GetThickness(sl.DownPoint.SoilParameters) / 3d);

            SetLayerForce(sl, support);
            return sl;
        }

        public bool MaximumBendingMomentCalculation()
        {
            return true;
        }

        /// <summary>
        /// Sets the action (A), material (M) and resistance (R) partial factor sets, or the
        /// national sets named by their load (alfa), ground (alfag) and ground resistance (ggr)
        /// factors.
        /// </summary>
        public void PartialSafetyFactorsSetting(FactorsCombinations combination)
        {
            // A value that matches no case leaves the current factors unchanged. Three different
            // options all resolve to unit factors.
            switch (combination)
            {
                case FactorsCombinations.A1M1R1:
                    setA1();
                    setM1();
                    setR1();
                    break;
                case FactorsCombinations.A1M2R1:
                    setA1();
                    setM2();
                    setR1();
                    break;
                case FactorsCombinations.A2M1R4:
                    setA2();
                    setM1();
                    setR4();
                    break;
                case FactorsCombinations.A1M1R2:
                    setA1();
                    setM1();
                    setR2();
                    break;
                case FactorsCombinations.A1M2R3:
                    setA1();
                    setM2();
                    setR3();
                    break;
                case FactorsCombinations.A2M2R3:
                    setA2();
                    setM2();
                    setR3();
                    break;
                case FactorsCombinations.NotUsePartialFactors:
                case FactorsCombinations.fovp_alfa1_0__fovg_alfa1_0:
                case FactorsCombinations.fovp_alfa1_0__fovg_gribon1_0:
                    SetNationalFactors(1.0, 1.0, 1.0);
                    break;
                case FactorsCombinations.fovp_alfa1_2__fovg_alfag0_9__foggr1_1:
                    SetNationalFactors(1.2, 0.9, 1.1);
                    break;
            }
        }

        /// <summary>
        /// Reads each A1 factor from column ValueA of the first matching entry in InfluenceColl.
        /// Every predicate needs a match, because FirstOrDefault otherwise returns the default and
        /// reading ValueA on it throws.
        /// </summary>
        public void setA1()
        {
            mSPWModel.CalculationCriteria.gammaGp = (double)SafetyFactorsCollections.InfluenceColl.Where(IsA1GammaGp).FirstOrDefault().ValueA;
            SetSecondFactor(mSPWModel.CalculationCriteria, (double)SafetyFactorsCollections.InfluenceColl.Where(IsA1SecondFactor).FirstOrDefault().ValueA);
            SetThirdFactor(mSPWModel.CalculationCriteria, (double)SafetyFactorsCollections.InfluenceColl.Where(IsA1ThirdFactor).FirstOrDefault().ValueA);
            SetFourthFactor(mSPWModel.CalculationCriteria, (double)SafetyFactorsCollections.InfluenceColl.Where(IsA1FourthFactor).FirstOrDefault().ValueA);
        }

        /// <summary>
        /// Uses the same predicate pattern as setA1, but reads column ValueB for the A2 set.
        /// </summary>
        public void setA2()
        {
            mSPWModel.CalculationCriteria.gammaGp = (double)SafetyFactorsCollections.InfluenceColl.Where(IsA2GammaGp).FirstOrDefault().ValueB;
            SetSecondFactor(mSPWModel.CalculationCriteria, (double)SafetyFactorsCollections.InfluenceColl.Where(IsA2SecondFactor).FirstOrDefault().ValueB);
            SetThirdFactor(mSPWModel.CalculationCriteria, (double)SafetyFactorsCollections.InfluenceColl.Where(IsA2ThirdFactor).FirstOrDefault().ValueB);
            SetFourthFactor(mSPWModel.CalculationCriteria, (double)SafetyFactorsCollections.InfluenceColl.Where(IsA2FourthFactor).FirstOrDefault().ValueB);
        }
    }
}
