/*
 * Resolves metadata tokens to runtime type and field handles against one module handle, which is
 * cached the first time the class is touched. The static constructor calls
 * ProtectionRuntime.Initialize, takes the first module of this class's own assembly and stores its
 * handle in a shared static field. Both resolve methods read that field, so their results depend
 * on this setup having run first. Each reflection step sits in its own non-inlined wrapper, and
 * construction re-runs the initializer before handing the instance to an imported hook.
 */
using static ObfuscatorRuntime.BIMCommonUtilsHooks;
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using BIMCommonUtils.Protection;

namespace BIMCommonUtils.Metadata
{
  internal partial class MetadataTokenResolver
  {
    /// <summary>
    /// Set only by the static constructor and read by both resolve methods.
    /// </summary>
    internal static ModuleHandle moduleHandle;

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
      // The token is looked up in the cached module only, so a token that is not valid there makes
      // the runtime call throw rather than return a handle.
      return MetadataTokenResolver.moduleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeFieldHandle ResolveFieldHandle(int token)
    {
      return MetadataTokenResolver.moduleHandle.GetRuntimeFieldHandleFromMetadataToken(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public MetadataTokenResolver()
    {
      MetadataTokenResolver.EnsureInitialized();
      AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static MetadataTokenResolver()
    {
      ProtectionRuntime.Initialize();
      // The chain runs type handle, then Type, then Assembly, then its modules, then element 0,
      // then that module's handle.
      MetadataTokenResolver.moduleHandle = MetadataTokenResolver.GetModuleHandle(((object[]) MetadataTokenResolver.GetModules((object) MetadataTokenResolver.TypeFromHandle(typeof(MetadataTokenResolver).TypeHandle).Assembly))[0]);
    }

    internal static bool AlwaysTrue()
    {
      return true;
    }

    internal static bool AlwaysFalse()
    {
      return false;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void EnsureInitialized()
    {
      ProtectionRuntime.Initialize();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type TypeFromHandle(RuntimeTypeHandle c)
    {
      return Type.GetTypeFromHandle(c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetModules(object c)
    {
      return (object) ((Assembly) c).GetModules();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static ModuleHandle GetModuleHandle(object c)
    {
      return ((Module) c).ModuleHandle;
    }
  }
}
