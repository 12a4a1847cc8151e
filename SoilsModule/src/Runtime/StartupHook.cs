/*
 * Provides Initialize and Trace as entry points that other classes call, but both have empty
 * bodies, so those calls do nothing.
 */
using static ObfuscatorRuntime.BIMCommonUtilsHooks;
namespace SoilsModule.Runtime
{
    partial class StartupHook
    {
        private static bool initialized;

        internal static void Initialize()
        {
        }

        internal static void Trace(string message)
        {
        }

        public StartupHook()
        {
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
        }
    }
}
