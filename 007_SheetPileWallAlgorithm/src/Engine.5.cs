using System.Linq;
using System.Runtime.CompilerServices;
using SheetPileWallClassModel.HardCodedData;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        /// <summary>
        /// Writes only the three soil factors, gammaPhiPrim, gammaCPrim and gammaGamma, from the
        /// rows of the soil parameter table (friction angle, cohesion, unit weight). The resistance
        /// factors keep whatever an R setter last stored, so one M setter and one R setter must
        /// both run to fill a design set.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setM1()
        {
            // Set M1 is the table's first column.
            _SheetPileWallModel.CalculationCriteria.gammaPhiPrim = SafetyFactorsCollections.SoilParameterColl[0].ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaCPrim = SafetyFactorsCollections.SoilParameterColl[1].ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaGamma = SafetyFactorsCollections.SoilParameterColl[2].ValueA;
        }

        /// <summary>
        /// Writes the same three fields as setM1 from the second column. Whichever of the two runs
        /// last decides the soil factors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setM2()
        {
            _SheetPileWallModel.CalculationCriteria.gammaPhiPrim = SafetyFactorsCollections.SoilParameterColl[0].ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaCPrim = SafetyFactorsCollections.SoilParameterColl[1].ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaGamma = SafetyFactorsCollections.SoilParameterColl[2].ValueB;
        }

        /// <summary>
        /// Writes only the three resistance factors, gammaRv, gammaRh and gammaRe, from the rows of
        /// the resistance table (bearing, sliding, earth resistance); columns A to D are the sets
        /// R1 to R4. The soil factors stay as the last M setter left them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR1()
        {
            _SheetPileWallModel.CalculationCriteria.gammaRv = SafetyFactorsCollections.ResistanceColl[0].ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaRh = SafetyFactorsCollections.ResistanceColl[1].ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaRe = SafetyFactorsCollections.ResistanceColl[2].ValueA;
        }

        /// <summary>
        /// Overwrites all three resistance factors, so a value set by setR1 or setR3 does not
        /// survive this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR2()
        {
            _SheetPileWallModel.CalculationCriteria.gammaRv = SafetyFactorsCollections.ResistanceColl[0].ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaRh = SafetyFactorsCollections.ResistanceColl[1].ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaRe = SafetyFactorsCollections.ResistanceColl[2].ValueB;
        }

        /// <summary>
        /// NoInlining keeps each setter as its own call frame, as on the other setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR3()
        {
            _SheetPileWallModel.CalculationCriteria.gammaRv = SafetyFactorsCollections.ResistanceColl[0].ValueC;
            _SheetPileWallModel.CalculationCriteria.gammaRh = SafetyFactorsCollections.ResistanceColl[1].ValueC;
            _SheetPileWallModel.CalculationCriteria.gammaRe = SafetyFactorsCollections.ResistanceColl[2].ValueC;
        }
    }
}
