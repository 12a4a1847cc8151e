/*
 * Maps integer metadata tokens to runtime type and field handles. The static constructor captures
 * the handle of the first module of this class's own assembly, and both resolve methods look up
 * every token against that module.
 */
using static ObfuscatorRuntime.BIMCommonUtilsHooks;
using System;
using SoilsModule.Runtime;

namespace SoilsModule.Metadata
{
    partial class MetadataResolver
    {
        internal static System.ModuleHandle moduleHandle;

        static MetadataResolver()
        {
            StartupHook.Initialize();
            // Only the first module is used, so tokens from any other module resolve wrongly or
            // fail.
            moduleHandle = typeof(MetadataResolver).Assembly.GetModules()[0].ModuleHandle;
        }

        public MetadataResolver()
        {
            StartupHook.Initialize();
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)this);
        }

        /// <summary>
        /// A token that is not valid in that module makes the runtime lookup throw.
        /// </summary>
        internal static System.RuntimeTypeHandle ResolveTypeHandle(int token)
        {
            return moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }

        internal static System.RuntimeFieldHandle ResolveFieldHandle(int token)
        {
            return moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
        }
    }
}
