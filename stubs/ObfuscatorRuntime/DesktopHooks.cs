// Stand-in for the obfuscator's per-instance hook that the Desktop App calls on itself. It does
// nothing.
namespace ObfuscatorRuntime
{
    /// <summary>Hooks that LorneLia.Desktop's classes call on themselves.</summary>
    public static class DesktopHooks
    {
        public static void bj(object target)
        {
        }
    }
}
