/*
 * Declares an attribute that may be placed on nearly every target, more than once per target, and
 * is not inherited. It carries three boolean flags, and the constructor sets all three to true.
 * Before first use, the static constructor checks the declaring assembly's identity. It reads the
 * assembly's public key token, Base64-encodes it, passes the text and a fixed key to an external
 * transform, and compares the result with a stored string. On a mismatch it calls OnTamperDetected
 * in a loop with no exit, so type initialization never finishes.
 */
using static ObfuscatorRuntime.BIMCommonUtilsHooks;
using System;
using System.Runtime.CompilerServices;
using System.Runtime.InteropServices;
using BIMCommonUtils.Protection;

namespace BIMCommonUtils.Obfuscation
{
  [AttributeUsage(AttributeTargets.Assembly | AttributeTargets.Class | AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Method | AttributeTargets.Property | AttributeTargets.Field | AttributeTargets.Event | AttributeTargets.Interface | AttributeTargets.Parameter | AttributeTargets.Delegate, AllowMultiple = true, Inherited = false)]
  [ComVisible(true)]
  internal sealed partial class ObfuscationAttribute : Attribute
  {
    /// <summary>
    /// Backing fields for the three public properties; each accessor reads or writes its field
    /// directly.
    /// </summary>
    private bool stripAfterObfuscation;
    private bool exclude;
    private bool applyToMembers;

    public bool StripAfterObfuscation
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.stripAfterObfuscation;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.stripAfterObfuscation = value;
      }
    }

    public bool Exclude
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.exclude;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.exclude = value;
      }
    }

    public bool ApplyToMembers
    {
      [MethodImpl(MethodImplOptions.NoInlining)]
      get
      {
        return this.applyToMembers;
      }
      [MethodImpl(MethodImplOptions.NoInlining)]
      set
      {
        this.applyToMembers = value;
      }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    public ObfuscationAttribute()
    {
      ProtectionRuntime.Initialize();
      // All three defaults are true, so a bare use of the attribute turns every flag on.
      this.stripAfterObfuscation = true;
      this.exclude = true;
      this.applyToMembers = true;
      AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object) this);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ObfuscationAttribute()
    {
      // The key and expected string belong to this type. A different signing key changes the token
      // and therefore the transformed text, which sends control into the loop below.
      if (ObfuscationAttribute.AreDifferent(ObfuscationAttribute.Transform(ObfuscationAttribute.ToBase64(ObfuscationAttribute.GetPublicKeyToken(ObfuscationAttribute.GetAssemblyName((object) ObfuscationAttribute.TypeFromHandle(typeof(ObfuscationAttribute).TypeHandle).Assembly))), (object) "e43Bfg6C3g"), (object) "YmoBWoR9VKpR3cUWeifEd2C5VQiGxtvxmrlPSMXCjgY="))
      {
        // With no way out of this loop, the thread stays inside the static constructor, and any
        // other thread that touches this type blocks waiting for its initialization.
        while (true)
          ObfuscationAttribute.OnTamperDetected();
      }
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
    internal static Type TypeFromHandle(RuntimeTypeHandle c)
    {
      return Type.GetTypeFromHandle(c);
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyName(object c)
    {
      return (object) ((System.Reflection.Assembly) c).GetName();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPublicKeyToken(object c)
    {
      return (object) ((System.Reflection.AssemblyName) c).GetPublicKeyToken();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64(object c)
    {
      // Convert.ToBase64String throws on a null array and otherwise returns standard padded Base64
      // text.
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
      // Uses string value equality, so equal text in separate instances counts as the same, while
      // null on only one side counts as different.
      return (string) c != (string) e;
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OnTamperDetected()
    {
      OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }
  }
}
