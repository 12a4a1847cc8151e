/*
 * Holds a static string-to-int map and four private explicit-layout structs of 32, 16, 18 and 15
 * bytes that declare no fields. Each struct's static constructor runs the same identity check with
 * its own key and expected string. The check Base64-encodes the assembly's public key token,
 * transforms the text, compares it with the stored string, and loops forever on the handler when
 * the two differ. Each struct also forwards token lookups to MetadataTokenResolver, so the first
 * lookup also runs that class's static setup, which caches the module handle.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using BIMCommonUtils.Metadata;
using System.Runtime.InteropServices;
using System.Runtime.CompilerServices;

internal class StaticDataBlocks
{
  /// <summary>
  /// Has no initializer, so it reads as null until something assigns it.
  /// </summary>
  internal static Dictionary<string, int> map;

  /// <summary>
  /// Pack = 1 with an explicit Size gives exactly 32 bytes and no padding, so with no fields the
  /// type is just a block of raw bytes of that length.
  /// </summary>
  [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 32)]
  private struct Block32
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Block32()
    {
      // The check is the same as in the other blocks, and only the key and the expected string
      // differ. If the signing key changes, initialization of this struct never returns.
      if (Block32.AreDifferent(Block32.Transform(Block32.ToBase64(Block32.GetPublicKeyToken(Block32.GetAssemblyName((object) Block32.TypeFromHandle(typeof(Block32).TypeHandle).Assembly))), (object) "eahBgpOe1I"), (object) "7OjCTPFQIFB3BymjSdP5NMXWrC3tsT/mCNbWa1GwYQI="))
      {
        while (true)
          Block32.OnTamperDetected();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
      // The first call here triggers MetadataTokenResolver's static constructor, which stores the
      // module handle that the lookup then uses.
      return MetadataTokenResolver.ResolveTypeHandle(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type TypeFromHandle(RuntimeTypeHandle c)
    {
      return Type.GetTypeFromHandle(c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyName(object c)
    {
      return (object) ((Assembly) c).GetName();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPublicKeyToken(object c)
    {
      return (object) ((AssemblyName) c).GetPublicKeyToken();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64(object c)
    {
      return (object) Convert.ToBase64String((byte[]) c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Transform(object c, object e)
    {
      return (object) OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) c, (string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreDifferent(object c, object e)
    {
      // Compares by string value, so two different instances holding the same text count as a
      // match.
      return (string) c != (string) e;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OnTamperDetected()
    {
      OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }

    internal static bool AlwaysTrue()
    {
      return true;
    }

    internal static bool AlwaysFalse()
    {
      return false;
    }
  }

  /// <summary>
  /// A 16-byte block. Its static constructor calls Type.GetTypeFromHandle and Assembly.GetName
  /// inline instead of through helpers, so this struct declares no TypeFromHandle or
  /// GetAssemblyName members.
  /// </summary>
  [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 16)]
  private struct Block16
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Block16()
    {
      // The inline GetName result goes straight into GetPublicKeyToken, and from there the steps
      // match the other blocks.
      if (Block16.AreDifferent(Block16.Transform(Block16.ToBase64(Block16.GetPublicKeyToken((object) Type.GetTypeFromHandle(typeof(Block16).TypeHandle).Assembly.GetName())), (object) "ecUBhXwQ3D"), (object) "62VgMgWH2C+sGIxJ2w6W446GCJ/6Su/ooLa0cLyg9Zs="))
      {
        while (true)
          Block16.OnTamperDetected();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
      return MetadataTokenResolver.ResolveTypeHandle(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPublicKeyToken(object c)
    {
      return (object) ((AssemblyName) c).GetPublicKeyToken();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64(object c)
    {
      return (object) Convert.ToBase64String((byte[]) c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Transform(object c, object e)
    {
      return (object) OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) c, (string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreDifferent(object c, object e)
    {
      return (string) c != (string) e;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OnTamperDetected()
    {
      OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }

    internal static bool AlwaysTrue()
    {
      return true;
    }

    internal static bool AlwaysFalse()
    {
      return false;
    }
  }

  /// <summary>
  /// An 18-byte block whose helpers and check mirror the 32-byte struct apart from its own key and
  /// expected string.
  /// </summary>
  [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 18)]
  private struct Block18
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Block18()
    {
      // A mismatch here sends control into the endless loop below, just as in the other blocks.
      if (Block18.AreDifferent(Block18.Transform(Block18.ToBase64(Block18.GetPublicKeyToken(Block18.GetAssemblyName((object) Block18.TypeFromHandle(typeof(Block18).TypeHandle).Assembly))), (object) "eDtBidw6k8"), (object) "lOvzGvztKN3QJl7soonBRF/7y7xtb7oQMdsg1UFCNpI="))
      {
        while (true)
          Block18.OnTamperDetected();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
      return MetadataTokenResolver.ResolveTypeHandle(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type TypeFromHandle(RuntimeTypeHandle c)
    {
      return Type.GetTypeFromHandle(c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyName(object c)
    {
      return (object) ((Assembly) c).GetName();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPublicKeyToken(object c)
    {
      return (object) ((AssemblyName) c).GetPublicKeyToken();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64(object c)
    {
      return (object) Convert.ToBase64String((byte[]) c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Transform(object c, object e)
    {
      return (object) OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) c, (string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreDifferent(object c, object e)
    {
      return (string) c != (string) e;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OnTamperDetected()
    {
      OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }

    internal static bool AlwaysTrue()
    {
      return true;
    }

    internal static bool AlwaysFalse()
    {
      return false;
    }
  }

  /// <summary>
  /// A 15-byte block with the same packing and field-free layout, and its own key and expected
  /// string.
  /// </summary>
  [StructLayout(LayoutKind.Explicit, Pack = 1, Size = 15)]
  private struct Block15
  {
    [MethodImpl(MethodImplOptions.NoInlining)]
    static Block15()
    {
      // The expected string must match what the external transform produces for this assembly's
      // token and this key, or the loop below runs forever.
      if (Block15.AreDifferent(Block15.Transform(Block15.ToBase64(Block15.GetPublicKeyToken(Block15.GetAssemblyName((object) Block15.TypeFromHandle(typeof(Block15).TypeHandle).Assembly))), (object) "euNBjxHvc4"), (object) "e1tUffLzFaeNp1O5SXJ5mPLA6DjHMEYZqAWwM5USXIU="))
      {
        while (true)
          Block15.OnTamperDetected();
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
      // Resolves against the single module cached by MetadataTokenResolver, so tokens from any
      // other module do not resolve correctly.
      return MetadataTokenResolver.ResolveTypeHandle(token);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type TypeFromHandle(RuntimeTypeHandle c)
    {
      return Type.GetTypeFromHandle(c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyName(object c)
    {
      return (object) ((Assembly) c).GetName();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPublicKeyToken(object c)
    {
      return (object) ((AssemblyName) c).GetPublicKeyToken();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64(object c)
    {
      return (object) Convert.ToBase64String((byte[]) c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object Transform(object c, object e)
    {
      return (object) OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string) c, (string) e);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool AreDifferent(object c, object e)
    {
      return (string) c != (string) e;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OnTamperDetected()
    {
      OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }

    internal static bool AlwaysTrue()
    {
      return true;
    }

    internal static bool AlwaysFalse()
    {
      return false;
    }
  }
}
