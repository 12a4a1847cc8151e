/*
 * Carries a navigation's URL and frame in a cancelable event argument, both set once by the
 * constructor and read through getters. Before first use of the type, the static constructor
 * checks the assembly that holds a resolved type. It takes that assembly's public key token as
 * Base64, hashes it with a fixed salt, and compares the result with a fixed string. On any
 * difference it calls a method in a loop that has no exit. Each instance constructor calls two
 * hooks before storing its arguments.
 */
using System;
using System.ComponentModel;
using System.Reflection;
using System.Runtime.CompilerServices;
using static ObfuscatorRuntime.CommunicationComponentsHooks;

namespace CommunicationComponents
{
    public partial class WebBrowserExtendedNavigatingEventArgs : CancelEventArgs
    {
        /// <summary>
        /// Assigned only in the constructor and exposed through a getter with no setter, so the
        /// value is fixed for each instance.
        /// </summary>
        private string _url;

        public string Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._url;
            }
        }

        private string _frame;

        public string Frame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get
            {
                return this._frame;
            }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebBrowserExtendedNavigatingEventArgs(string url, string frame)
        {
            // Both calls run before the fields are assigned; url and frame are then stored as
            // given, null included, with no checks.
            InitializeProtection();
            AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)this);

            this._url = url;
            this._frame = frame;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static WebBrowserExtendedNavigatingEventArgs()
        {
            // Reads inside out: resolve a handle from the fixed token, get its Type and assembly,
            // take the public key token bytes, Base64 them, hash with the fixed salt, then compare
            // with the expected string.
            if (NotEqual(HashToken(ToBase64(GetPublicKeyToken(GetAssemblyName(Type.GetTypeFromHandle(ResolveTypeHandle(33554478)).Assembly))), "e0BblV069"), "7aAZFNmoDJ9JxbSl5tzCO0X7hpsxtQ3LQ1rjFB90LDs="))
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
        internal static object HashToken(object token, object salt)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)token, (string)salt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static bool NotEqual(object left, object right)
        {
            // Plain string inequality, so the test is ordinal and case-sensitive, and two null
            // values count as equal.
            return (string)left != (string)right;
        }
    }
}
