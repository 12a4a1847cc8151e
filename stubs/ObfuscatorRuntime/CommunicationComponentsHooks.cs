// Stand-in for the obfuscator's per-instance hook that CommunicationComponents' classes call on
// themselves. It does nothing.
namespace ObfuscatorRuntime
{
    /// <summary>Hooks that CommunicationComponents' classes call on themselves.</summary>
    public static class CommunicationComponentsHooks
    {
        /// <summary>The per-instance hook: nothing to register.</summary>
        public static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(object target)
        {
        }

        /// <summary>The same hook, called through the instance.</summary>
        public static void AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this object self, object target)
        {
        }
    }
}
