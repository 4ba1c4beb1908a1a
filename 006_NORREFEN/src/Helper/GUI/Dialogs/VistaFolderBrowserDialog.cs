using System;
using System.Windows.Forms;

namespace NORREFEN.Helper.GUI.Dialogs
{
    /// <summary>
    /// Lets the user choose a folder; <see cref="SelectedPath"/> holds the choice.
    /// </summary>
    public class VistaFolderBrowserDialog : CommonDialog
    {
        /// <summary>
        /// The folder chosen (and the folder selected when the dialog opens).
        /// </summary>
        public string SelectedPath { get; set; } = string.Empty;

        public override void Reset()
        {
            SelectedPath = string.Empty;
        }

        protected override bool RunDialog(IntPtr hwndOwner)
        {
            using (FolderBrowserDialog dialog = new FolderBrowserDialog { SelectedPath = SelectedPath, ShowNewFolderButton = true })
            {
                Control owner = Control.FromHandle(hwndOwner);
                if ((owner != null ? dialog.ShowDialog(owner) : dialog.ShowDialog()) != DialogResult.OK)
                    return false;

                SelectedPath = dialog.SelectedPath;
                return true;
            }
        }
    }
}
