/*
 * Offers Initialize and Log as entry points that other classes call before their own setup. Both
 * bodies are empty, so a call has no effect beyond running this type's empty static constructor
 * the first time.
 */
using static ObfuscatorRuntime.BIMCommonUtilsHooks;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.Protection
{
  internal partial class ProtectionRuntime
  {
    private static bool flag;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Initialize()
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void Log(string c)
    {
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ProtectionRuntime()
    {
      // Hands the new instance to an imported hook.
      AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL(this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ProtectionRuntime()
    {
    }
  }
}
