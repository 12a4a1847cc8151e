/*
 * Resolves metadata tokens into runtime type and field handles through the ModuleHandle of this
 * assembly's first module. The static constructor captures that handle once. Both constructors
 * first call Register, which forwards to InitHooks.EnsureInitialized.
 */
using System;
using GeoCommonUtils;
using GeoSoilDatabase.DB;
using System.Windows;
using GeoSoilProfile.SoilViewer;

using System.Reflection;
using System.Runtime.CompilerServices;

namespace TokenSupport
{
    internal partial class TokenResolver
    {
        /// <summary>
        /// The token must resolve within the module held in moduleHandle, because that handle
        /// performs the lookup.
        /// </summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeTypeHandle ResolveTypeHandle(int token) { return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token); }
        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static RuntimeFieldHandle ResolveFieldHandle(int token) { return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token); }
        internal static ModuleHandle moduleHandle;
        [MethodImpl(MethodImplOptions.NoInlining)]
        public TokenResolver()
        {
            Register();
            Register((object)this);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static TokenResolver()
        {
            Register();
            // GetModules returns object, so its result is cast back to Module[]. Element 0 is the
            // first module, and its handle serves both resolve methods.
            moduleHandle = ((Module[])GetModules(typeof(TokenResolver).Assembly))[0].ModuleHandle;
        }
        internal static bool AlwaysTrue() { return true; }
        internal static bool AlwaysFalse() { return false; }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void Register()
        {
            ModuleSupport.InitHooks.EnsureInitialized();
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object GetModules(object assembly)
        {
            // The argument is cast to Assembly, so passing any other object throws
            // InvalidCastException.
            return ((Assembly)assembly).GetModules();
        }
    }
}
