/*
 * Wraps Win32 calls to get a path's short form through a fixed 256-character buffer and to move or
 * hide a window.
 */
using System;
using System.Runtime.InteropServices;
using System.Text;

namespace CommonControls.IOHelper
{
    public static class NativeMethods
    {
        [DllImport("kernel32.dll", CharSet = CharSet.Auto, SetLastError = true)]
        static extern uint GetShortPathName([MarshalAs(UnmanagedType.LPTStr)] string lpszLongPath, [MarshalAs(UnmanagedType.LPTStr)] StringBuilder lpszShortPath, uint cchBuffer);

        [DllImport("user32.dll")]
        public static extern int SetWindowPos(IntPtr hwnd, IntPtr hWndInsertAfter,
       int x, int y, int cx, int cy, int wFlags);

        /// <summary>
        /// Passed as SetWindowPos wFlags to hide the window.
        /// </summary>
        public const int SWP_HIDEWINDOW = 0x0080;

        public static string ToShortPathName(string longName)
        {
            uint length = 256;

            StringBuilder l = new StringBuilder((int)length);

            // The returned length is not read; the result is whatever the buffer holds afterwards.
            GetShortPathName(longName, l, length);

            return l.ToString();
        }
    }
}
