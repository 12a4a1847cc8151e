// Stand-in for the obfuscator's per-instance hooks that BIMCommonUtils' classes call on
// themselves. They do nothing.
namespace ObfuscatorRuntime
{
    /// <summary>Hooks that BIMCommonUtils' classes call on themselves.</summary>
    public static class BIMCommonUtilsHooks
    {
        public static void cz(object target)
        {
        }

        public static void Init(object target)
        {
        }

        public static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object target)
        {
        }
    }
}
