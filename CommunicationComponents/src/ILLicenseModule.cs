/*
 * Before first use of the type, runs a check on the assembly of a resolved type. It hashes that
 * assembly's public key token, as Base64, with a fixed salt and compares the result with a fixed
 * string. On a mismatch it calls a method in an endless loop. Each instance constructor then calls
 * InitializeProtection, and the class holds no instance state.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;


internal class ILLicenseModule
{
    [MethodImpl(MethodImplOptions.NoInlining)]
    public ILLicenseModule()
    {
        // Runs on every construction; by this point the static check has completed, since an
        // instance cannot be built while the static constructor is still looping.
        InitializeProtection();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    static ILLicenseModule()
    {
        // Unlike the other types, calls Assembly.GetName directly instead of going through a
        // GetAssemblyName wrapper.
        if (NotEqual(HashToken(ToBase64(GetPublicKeyToken(Type.GetTypeFromHandle(ResolveTypeHandle(33554481)).Assembly.GetName())), "et8g6rI8A"), "lgTQhjGpdgKvxD+jbut9lYA9uud4PR5iOAihJXeoq00="))
        {
            while (true)
            {
                OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
            }
        }
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static void InitializeProtection()
    {
        PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
    }

    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static RuntimeTypeHandle ResolveTypeHandle(int token)
    {
        return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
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
    internal static object HashToken(object token, object salt)
    {
        return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)token, (string)salt);
    }
    [MethodImpl(MethodImplOptions.NoInlining)]
    internal static bool NotEqual(object left, object right)
    {
        return (string)left != (string)right;
    }
}
