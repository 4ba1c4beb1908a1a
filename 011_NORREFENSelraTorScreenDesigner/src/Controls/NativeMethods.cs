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

        [DllImport("winmm.dll", EntryPoint = "PlaySound", SetLastError = true)]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool PlaySoundNative(byte[] pszSound, IntPtr hmod, uint fdwSound);

        private static System.Media.SoundPlayer soundPlayer;

        /// <summary>
        /// Plays wav bytes from memory (winmm; where winmm is missing, as under Mono, the framework's
        /// SoundPlayer plays them asynchronously, and null stops it).
        /// </summary>
        internal static bool PlaySound(byte[] pszSound, IntPtr hmod, uint fdwSound)
        {
            try
            {
                return PlaySoundNative(pszSound, hmod, fdwSound);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                soundPlayer?.Stop();
                soundPlayer = null;
                if (pszSound == null)
                    return true;
                soundPlayer = new System.Media.SoundPlayer(new System.IO.MemoryStream(pszSound));
                soundPlayer.Play();
                return true;
            }
        }

        [DllImport("user32.dll", EntryPoint = "SetForegroundWindow")]
        [return: MarshalAs(UnmanagedType.Bool)]
        private static extern bool SetForegroundWindowNative(IntPtr hWnd);

        /// <summary>Brings the window to the front (user32; where user32 lacks it, as under Mono, the form of that handle is activated).</summary>
        internal static bool SetForegroundWindow(IntPtr hWnd)
        {
            try
            {
                return SetForegroundWindowNative(hWnd);
            }
            catch (Exception ex) when (ex is EntryPointNotFoundException || ex is DllNotFoundException)
            {
                var form = System.Windows.Forms.Control.FromHandle(hWnd) as System.Windows.Forms.Form;
                if (form == null)
                    return false;
                form.Activate();
                return true;
            }
        }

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
