using System.Linq;
using System.Runtime.CompilerServices;
using SheetPileWallClassModel.HardCodedData;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        /// <summary>
        /// Writes only the three soil factors, gammaPhiPrim, gammaEpsilonUp and gammaEpsilonDown.
        /// The resistance factors keep whatever an R setter last stored, so one M setter and one R
        /// setter must both run to fill a design set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setM1()
        {
            // Each lookup takes the first table entry whose key matches, so a duplicate key later
            // in the table is never read. If no key matches, FirstOrDefault yields the element
            // type's default before .two is read.
            _SheetPileWallModel.SafetyFactorsData.gammaPhiPrim = SafetyFactorsCollections.SoilParameterColl.Where(current => current.one == SoilCoefficientsCollect.ForPhi_M1).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaEpsilonUp = SafetyFactorsCollections.SoilParameterColl.Where(current => current.one == SoilCoefficientsCollect.ForEpsilonOffset_M1).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaEpsilonDown = SafetyFactorsCollections.SoilParameterColl.Where(current => current.one == SoilCoefficientsCollect.ForDelta_M1).FirstOrDefault().two;
        }

        /// <summary>
        /// Writes the same three fields as setM1 from the M2 keys. Whichever of the two runs last
        /// decides the soil factors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setM2()
        {
            _SheetPileWallModel.SafetyFactorsData.gammaPhiPrim = SafetyFactorsCollections.SoilParameterColl.Where(current => current.one == SoilCoefficientsCollect.ForPhi_M2).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaEpsilonUp = SafetyFactorsCollections.SoilParameterColl.Where(current => current.one == SoilCoefficientsCollect.ForEpsilonOffset_M2).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaEpsilonDown = SafetyFactorsCollections.SoilParameterColl.Where(current => current.one == SoilCoefficientsCollect.ForDelta_M2).FirstOrDefault().two;
        }

        /// <summary>
        /// Writes only the four resistance factors, gammaRv, gammaRe, gammaRs and gammaRp. The soil
        /// factors stay as the last M setter left them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR1()
        {
            _SheetPileWallModel.SafetyFactorsData.gammaRv = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForHandleDrivingResistance_R1).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRe = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForHandleEffects_R1).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRs = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForTopResistance_R1).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRp = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForBottomResistance_R1).FirstOrDefault().two;
        }

        /// <summary>
        /// Overwrites all four resistance factors, so a value set by setR1 or setR3 does not
        /// survive this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR2()
        {
            _SheetPileWallModel.SafetyFactorsData.gammaRv = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForHandleDrivingResistance_R2).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRe = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForHandleEffects_R2).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRs = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForTopResistance_R2).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRp = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForBottomResistance_R2).FirstOrDefault().two;
        }

        /// <summary>
        /// NoInlining keeps each setter as its own call frame, as on the other setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR3()
        {
            _SheetPileWallModel.SafetyFactorsData.gammaRv = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForHandleDrivingResistance_R3).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRe = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForHandleEffects_R3).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRs = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForTopResistance_R3).FirstOrDefault().two;
            _SheetPileWallModel.SafetyFactorsData.gammaRp = SafetyFactorsCollections.ResistanceColl.Where(current => current.one == ResistancesCoefficientsCollect.ForBottomResistance_R3).FirstOrDefault().two;
        }
    }
}
