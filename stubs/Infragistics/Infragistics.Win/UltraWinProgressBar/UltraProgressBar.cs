// Stand-in for the Infragistics WinForms controls: UltraProgressBar (Infragistics.Win.UltraWinProgressBar),
// the framework's ProgressBar.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinProgressBar
{
    public enum ProgressBarStyle { Default, Continuous, Segmented }

    public class UltraProgressBar : ProgressBar, ISupportInitialize
    {
        public UltraProgressBar() { }

        /// <summary>The text shown on the bar.</summary>
        public override string Text { get => base.Text; set { base.Text = value; Invalidate(); } }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
