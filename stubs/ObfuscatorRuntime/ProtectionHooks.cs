// Stand-in for the obfuscator's protection check that a class calls on itself before it starts
// (PartialSafetyFactorsModule's window): it checks nothing.
namespace ObfuscatorRuntime
{
    public static class ProtectionHooks
    {
        public static void CheckProtection(object target)
        {
        }
    }
}
