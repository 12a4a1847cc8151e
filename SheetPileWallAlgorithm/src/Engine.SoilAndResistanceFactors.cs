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
            // Rows are picked by their symbol, as the factor window does; set M1 is the first
            // column.
            _SheetPileWallModel.CalculationCriteria.gammaPhiPrim = SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "72").First().ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaCPrim = SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "100").First().ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaGamma = SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "124").First().ValueA;
        }

        /// <summary>
        /// Writes the same three fields as setM1 from the second column. Whichever of the two runs
        /// last decides the soil factors.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setM2()
        {
            _SheetPileWallModel.CalculationCriteria.gammaPhiPrim = SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "72").First().ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaCPrim = SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "100").First().ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaGamma = SafetyFactorsCollections.SoilParameterColl.Where(item => item.Symbol == "124").First().ValueB;
        }

        /// <summary>
        /// Writes only the four resistance factors, gammaRv, gammaRh, gammaRe and the anchor's
        /// gammaA, from the rows of the resistance table; columns A to D are the sets R1 to R4.
        /// The soil factors stay as the last M setter left them.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR1()
        {
            _SheetPileWallModel.CalculationCriteria.gammaRv = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "148").First().ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaRh = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "166").First().ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaRe = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "184").First().ValueA;
            _SheetPileWallModel.CalculationCriteria.gammaA = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "202").First().ValueA;
        }

        /// <summary>
        /// Overwrites all four resistance factors, so a value set by setR1 or setR3 does not
        /// survive this call.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR2()
        {
            _SheetPileWallModel.CalculationCriteria.gammaRv = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "148").First().ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaRh = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "166").First().ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaRe = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "184").First().ValueB;
            _SheetPileWallModel.CalculationCriteria.gammaA = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "202").First().ValueB;
        }

        /// <summary>
        /// NoInlining keeps each setter as its own call frame, as on the other setters.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public void setR3()
        {
            _SheetPileWallModel.CalculationCriteria.gammaRv = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "148").First().ValueC;
            _SheetPileWallModel.CalculationCriteria.gammaRh = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "166").First().ValueC;
            _SheetPileWallModel.CalculationCriteria.gammaRe = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "184").First().ValueC;
            _SheetPileWallModel.CalculationCriteria.gammaA = SafetyFactorsCollections.ResistanceColl.Where(item => item.Symbol == "202").First().ValueC;
        }
    }
}
