/*
 * Before the exception type can be used, its static constructor checks the signing identity of an
 * assembly. It resolves a type handle from a numeric token and takes that type's assembly public
 * key token. It Base64-encodes the token, passes it with a fixed second string to ComputeHash, and
 * compares the result with a stored string. The small helper methods each wrap one step of that
 * chain.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;

namespace BIMCommonUtils.Converters.Units
{
	public class UnitsHelperException : Exception
	{
		/// <summary>
		/// Runs once, before the first use of the type; on a mismatch it never returns, because
		/// Fail is called in an endless loop.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		static UnitsHelperException()
		{
			if (ComputeHash(ToBase64(GetPublicKeyToken(GetAssemblyName(Type.GetTypeFromHandle(ResolveTypeHandle(33554496)).Assembly))), "e6gmrQr07") != "6wJmioUXXvrfbtSDNoLUBZqKhQ+c7bm17GQ1qafZ8Gw=")
			{
				while (true)
				{
					Fail();
				}
			}
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void InitializeProtection()
		{
			PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
		}

		internal static bool ReturnTrue()
		{
			return true;
		}

		internal static bool ReturnFalse()
		{
			return false;
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static RuntimeTypeHandle ResolveTypeHandle(int token)
		{
			return CGDPJFGPFALNEKJNPJPKNMCKLDHNCOCHCFNK.IGNBMHIPGKGPLIBHBLEBKMMFFPDNGOCGGEBM.e53w34m968awCm9P85taUZe(token);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static AssemblyName GetAssemblyName(Assembly c)
		{
			return c.GetName();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static byte[] GetPublicKeyToken(AssemblyName c)
		{
			return c.GetPublicKeyToken();
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ToBase64(byte[] c)
		{
			return Convert.ToBase64String(c);
		}

		/// <summary>
		/// Returns the called member's result cast to string, so the comparison above is a plain
		/// ordinal string equality.
		/// </summary>
		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static string ComputeHash(string c, string e)
		{
			return (string)OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO(c, e);
		}

		[MethodImpl(MethodImplOptions.NoInlining)]
		internal static void Fail()
		{
			OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
		}
	}
}
