using System;
using System.Drawing;
using System.Runtime.InteropServices;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
    /// <summary>The user32, gdi32 and winmm calls of this library.</summary>
    internal static class NativeMethods
    {
        [DllImport("user32.dll")]
        internal static extern IntPtr GetDC(HandleRef hWnd);

        [DllImport("user32.dll")]
        internal static extern int ReleaseDC(HandleRef hWnd, IntPtr hDC);

        [DllImport("gdi32.dll")]
        internal static extern int GetClipBox(HandleRef hDC, out Rectangle lpRect);

        [DllImport("user32.dll")]
        internal static extern IntPtr SendMessage(HandleRef hWnd, uint msg, IntPtr wParam, long lParam);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool GetWindowRect(HandleRef hWnd, ref Rectangle lpRect);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool PrintWindow(HandleRef hWnd, IntPtr hdcBlt, uint nFlags);

        [DllImport("winmm.dll", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool PlaySound(byte[] pszSound, IntPtr hmod, uint fdwSound);

        [DllImport("user32.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        internal static extern bool SetForegroundWindow(IntPtr hWnd);

        [DllImport("wininet.dll")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool InternetGetConnectedState(out int lpdwFlags, int dwReserved);

        /// <summary>True when the machine has a network connection (wininet; where wininet is missing, as under Mono, the network interfaces are asked).</summary>
        internal static bool IsConnectedToInternet()
        {
            try
            {
                return InternetGetConnectedState(out _, 0);
            }
            catch (DllNotFoundException)
            {
                return System.Net.NetworkInformation.NetworkInterface.GetIsNetworkAvailable();
            }
        }
    }
}
