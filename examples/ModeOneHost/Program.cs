using System;
using System.Windows.Forms;

namespace NORREFEN.Examples.ModeOneHost
{
    internal static class Program
    {
        /// <summary>
        /// Opens the host window; it loads the plug-ins found beside this program when it is shown.
        /// </summary>
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            Application.Run(new FrmModeOneHost(AppDomain.CurrentDomain.BaseDirectory));
        }
    }
}
