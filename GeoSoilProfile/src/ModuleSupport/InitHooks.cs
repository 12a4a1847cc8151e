/*
 * Holds the static EnsureInitialized and Notify hooks, which have empty bodies, plus the
 * constructors. All of them are marked NoInlining, so each stays a real call, and the instance
 * constructor passes the new object to Register.
 */
using System.Runtime.CompilerServices;

namespace ModuleSupport
{
    internal partial class InitHooks
    {
        static bool initialized = false;

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void EnsureInitialized()
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Notify(string value)
        {
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public InitHooks()
        {
            Register(this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static InitHooks()
        {
        }
    }
}
