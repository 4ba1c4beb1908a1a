using System;
using System.Windows.Forms;

namespace NORREFEN.Examples.ScreenDesigner
{
    internal static class Program
    {
        /// <summary>
        /// Shows the screen beside the property grid. With --run the example sets the values,
        /// saves, loads and exports once, prints what it did and closes.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            var form = new FrmScreenDesigner();
            if (Array.IndexOf(args, "--run") >= 0)
            {
                form.Shown += (sender, e) =>
                {
                    form.SetValues();
                    form.SaveAndLoad();
                    form.ExportXml();
                    form.Close();
                };
            }
            Application.Run(form);
        }
    }
}
