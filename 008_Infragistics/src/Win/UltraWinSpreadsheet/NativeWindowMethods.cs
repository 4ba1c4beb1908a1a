/*
 * Exposes the user32 SetFocus call through an internal wrapper and defines the window message
 * values the spreadsheet code compares against. The extern declaration is private, so callers go
 * through SetFocusApi.
 */
using System;
using System.Runtime.InteropServices;
using System.Security;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// Under code access security, this attribute skips the runtime's unmanaged-code permission
    /// stack walk on each call into user32.
    /// </summary>
    [SuppressUnmanagedCodeSecurity]
    [SecurityCritical]
    internal static class NativeWindowMethods
    {
        [DllImport("user32", EntryPoint= "SetFocus")] 
        private static extern IntPtr SetFocus( IntPtr hWnd );
        internal static IntPtr SetFocusApi( IntPtr hWnd )
        {
            // Passes through the native result, which per the Win32 API is the handle of the
            // window that previously had focus, or zero on failure.
            return NativeWindowMethods.SetFocus( hWnd );
        }

        #region enum WindowMessages

        /// <summary>
        /// enum with the values for the native messages that we're interested in
        /// </summary>
        /// <remarks />
        internal enum WindowMessages
        {
            /// <summary>
            /// WM_KEYFIRST
            /// </summary>
            WM_KEYDOWN = 0x0100,
            WM_KEYUP = 0x101,
            WM_CHAR = 0x0102,

            /// <summary>
            /// WM_SETCURSOR
            /// </summary>
            WM_SETCURSOR = 0x0020,

            WM_CUT = 0x0300,
            WM_COPY = 0x0301,
            WM_PASTE = 0x0302,
            WM_CLEAR = 0x0303,
            WM_UNDO = 0x0304,
        }
        #endregion //enum WindowMessages
    }
}
