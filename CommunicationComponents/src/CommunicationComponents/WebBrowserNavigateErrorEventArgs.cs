/*
 * Holds the URL, frame, numeric status code and a cancel flag for a failed navigation, all
 * readable and writable after construction. The constructor calls the same two hooks as the
 * navigating arguments type before copying its four arguments. The static constructor runs the
 * same public-key-token check. It resolves the Type through its own GetTypeFromHandle wrapper and
 * compares the string-cast hash inline. On a mismatch it calls OnTamperDetected in a loop with no
 * exit.
 */
using System;
using System.Reflection;
using System.Runtime.CompilerServices;
using static ObfuscatorRuntime.CommunicationComponentsHooks;

namespace CommunicationComponents
{
    public partial class WebBrowserNavigateErrorEventArgs : EventArgs
    {
        private string _url;

        private string _frame;

        /// <summary>
        /// Stored as given with no range check, so any int value is accepted, zero and negatives
        /// included.
        /// </summary>
        private int _statusCode;

        /// <summary>
        /// Kept as a plain field because the class derives from EventArgs, not CancelEventArgs; the
        /// value passed to the constructor can be overwritten later through Cancel.
        /// </summary>
        private bool _cancel;

        public string Url
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._url; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._url = value; }
        }

        public string Frame
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._frame; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._frame = value; }
        }

        public int StatusCode
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._statusCode; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._statusCode = value; }
        }

        public bool Cancel
        {
            [MethodImpl(MethodImplOptions.NoInlining)]
            get { return this._cancel; }
            [MethodImpl(MethodImplOptions.NoInlining)]
            set { this._cancel = value; }
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        public WebBrowserNavigateErrorEventArgs(string url, string frame, int statusCode, bool cancel)
        {
            // Calls the hook directly instead of through an InitializeProtection helper; it runs
            // before any field is set.
            PDPHLLHNKJMIDMCAEKLBNDDOBDBNNAPHNCKH.OOLGACIPNHKMMHEGJDGFLKCBAHHMBKHANPGO.SLV0fFIsptsZtjvFft17();
            this.AENHFKOMDOELCJJKFJCDPBLMPIFDPLMEIOHL((object)this);

            this._url = url;
            this._frame = frame;
            this._statusCode = statusCode;
            this._cancel = cancel;
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        static WebBrowserNavigateErrorEventArgs()
        {
            // The cast result is compared with != as an ordinal, case-sensitive string test; this
            // type uses its own salt and expected string, different from those in the other types.
            if ((string)HashToken(ToBase64(GetPublicKeyToken(GetAssemblyName(GetTypeFromHandle(ResolveTypeHandle(33554477)).Assembly))), "e8kaUAwBA") != "QcWBolO/Zi+4DAXIzaOdo0LEY/U1Zbi8lLe21H+GvHI=")
            {
                while (true)
                {
                    // The loop has no break; control leaves it only if the call throws.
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
            // Convert.ToBase64String throws ArgumentNullException if the token array is null.
            return Convert.ToBase64String((byte[])bytes);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static object HashToken(object token, object salt)
        {
            return OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.INJKCDKKNDMOFPELMNMAPNKJGMPPMNEOBPPO((string)token, (string)salt);
        }

        [MethodImpl(MethodImplOptions.NoInlining)]
        internal static void OnTamperDetected()
        {
            OCJMNCOPBLKPCMPFDOHJFJFPLCDKOMNBKDGK.BEEIBCCMONLOHDHGOJDAKHLPFIJHGBBNCIOG.ce4DmfsmSrOT856tDgfrkMb();
        }
    }
}
