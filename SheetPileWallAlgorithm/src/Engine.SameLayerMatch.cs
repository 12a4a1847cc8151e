/*
 * Checks whether a calculation item is in the same layer as the class's soil field by comparing
 * LayerNumber values, both read through one static helper.
 */
using System.Runtime.CompilerServices;

using SheetPileWallClassModel.CharakteristicPoints;
using SheetPileWallClassModel.Enums;

using ResultsModule;


using SheetPileWallAlgorithm.SoilManipulation;

namespace SheetPileWallAlgorithm
{
    public partial class Engine
    {
        private sealed partial class SameLayerMatch
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            public bool IsSameLayer(CalculationDataModel item)
            {
                return GetLayerNumber(item) == GetLayerNumber(soil);
            }

            [MethodImpl(MethodImplOptions.NoInlining)]
            internal static int GetLayerNumber(object calculationData)
            {
                // The cast throws if the argument is not a CalculationDataModel, and reading
                // LayerNumber fails on null.
                return ((CalculationDataModel)calculationData).LayerNumber;
            }
        }
    }
}
