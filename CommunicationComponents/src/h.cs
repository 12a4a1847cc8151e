/*
 * Has only static members. Before first use of the type, the static constructor hashes the Base64
 * public key token of a resolved type's assembly with a fixed salt. If the result differs from a
 * fixed string, it calls OnTamperDetected in a loop with no exit. The remaining methods are
 * single-call wrappers that the check chains together.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

internal class h
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    static h()
    {
        // Calls the hash method directly rather than through a HashToken wrapper; NotEqual takes
        // objects and casts both sides to string itself.
        if (NotEqual(OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)ToBase64(GetPublicKeyToken(GetAssemblyName(GetTypeFromHandle(ResolveTypeHandle(33554480)).Assembly))), "eFafoqEni"), "O9fxt7F9gQIa/R7VzAHDQHZ5HO2qjs2QNp9nTGt1BZ8="))
        {
            while (true)
            {
                OnTamperDetected();
            }
        }
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
        return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static Type GetTypeFromHandle(RuntimeTypeHandle handle)
    {
        return Type.GetTypeFromHandle(handle);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetAssemblyName(object assembly)
    {
        return ((Assembly)assembly).GetName();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object GetPublicKeyToken(object assemblyName)
    {
        return ((AssemblyName)assemblyName).GetPublicKeyToken();
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static object ToBase64(object bytes)
    {
        return Convert.ToBase64String((byte[])bytes);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool NotEqual(object left, object right)
    {
        return (string)left != (string)right;
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void OnTamperDetected()
    {
        OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
    }
}
