// Stand-in for the obfuscator's per-instance hook that SheetPileWallAlgorithm's protection class
// calls on itself. It does nothing.
namespace ObfuscatorRuntime
{
    public static class SheetPileWallAlgorithmHooks
    {
        public static void ii(object target)
        {
        }
    }
}
