// Stand-in for the obfuscator's runtime: the classes that the obfuscated parts call and no file holds.
// It decodes nothing: a hidden string answers an empty string, a hidden flag answers false, and a
// metadata token is resolved in the calling assembly's module, the way BIMCommonUtils' own
// MetadataTokenResolver does.
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK
{
    public static class BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG
    {
        /// <summary>A hidden string: the stand-in holds none of them.</summary>
        public static string FFOHOPFCEFIGBDCBAJLKKNMGIHLKBOFMLEFI(int index)
        {
            return string.Empty;
        }

        /// <summary>A hidden flag: the stand-in holds none of them.</summary>
        public static bool MNGAFBCPJCAPDECEPLLFCJPMPMMLGGEELMCL(int index)
        {
            return false;
        }

        /// <summary>The hash of a signing key the tamper checks compare.</summary>
        public static string INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO(string first, string second)
        {
            return (first ?? string.Empty) + (second ?? string.Empty);
        }

        /// <summary>The tamper checks' failure call.</summary>
        public static void ce4DmfsmSrOT856tDgfrkMb()
        {
            throw new InvalidOperationException();
        }
    }
}

namespace CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK
{
    public static class IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM
    {
        /// <summary>Maps a metadata token of the calling assembly's module to a type handle.</summary>
        [MethodImpl(MethodImplOptions.NoInlining)]
        public static RuntimeTypeHandle e53w34m968awCm9P85taUZe(int token)
        {
            return Assembly.GetCallingAssembly().ManifestModule.ModuleHandle.GetRuntimeTypeHandleFromMetadataToken(token);
        }
    }
}

namespace PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH
{
    public static class OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO
    {
        /// <summary>The runtime's start-up call: the stand-in has nothing to start.</summary>
        public static void SLV0fFIsptsZtjvFft17()
        {
        }
    }
}

namespace ObfuscatorRuntime
{
    /// <summary>The hooks that obfuscated classes call on themselves: the stand-in has nothing to do in them.</summary>
    public static class Hooks
    {
        /// <summary>GeoSoilCollection's construction hook.</summary>
        public static void InitializeItems(object instance)
        {
        }
    }
}
