// Stand-in for the Infragistics WinForms controls: UltraPrintPreviewDialog (Infragistics.Win.Printing),
// handed on to the framework's PrintPreviewDialog.
using System.ComponentModel;
using System.Drawing.Printing;
using System.Windows.Forms;

namespace Infragistics.Win.Printing
{
    public class UltraPrintPreviewDialog : Component
    {
        public UltraPrintPreviewDialog() { }

        public PrintDocument Document { get; set; }

        /// <summary>Whether the dialog sizes itself to the screen's working area.</summary>
        public bool AutoSize { get; set; }

        /// <summary>Whether printing shows the framework's status dialog.</summary>
        public bool DisplayPrintStatus { get; set; }

        /// <summary>Whether building the preview shows a status dialog (the framework's preview always shows one).</summary>
        public bool DisplayPreviewStatus { get; set; }

        public DialogResult ShowDialog(IWin32Window owner)
        {
            using (var dialog = new PrintPreviewDialog { Document = Document, UseAntiAlias = true })
            {
                if (AutoSize)
                {
                    var area = Screen.FromPoint(Cursor.Position).WorkingArea;
                    dialog.StartPosition = FormStartPosition.Manual;
                    dialog.Bounds = area;
                }
                if (Document != null)
                {
                    // The preview control builds its pages with its own status dialog; printing from the
                    // dialog's button goes through the document's controller.
                    PrintController print = new StandardPrintController();
                    Document.PrintController = DisplayPrintStatus ? new PrintControllerWithStatusDialog(print) : print;
                }
                return dialog.ShowDialog(owner);
            }
        }

        public DialogResult ShowDialog() => ShowDialog(null);
    }
}
