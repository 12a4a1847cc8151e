/*
 * Provides gammawk, a public mutable static field that the static constructor sets to 10 before
 * first use.
 */
namespace SheetPileWallClassModel.HardCodedData
{
    using System;
    using System.Runtime.CompilerServices;

    [Serializable]
    public static class DefaultValues
    {
        public static double gammawk;

        [MethodImpl(MethodImplOptions.NoInlining)]
        static DefaultValues()
        {
            gammawk = 10;
        }
    }
}
