// Stand-in for the Infragistics WinForms controls: UltraPanel (Infragistics.Win.Misc), a panel whose
// child controls live in its ClientArea, drawn with the chosen border.
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
    public class UltraPanel : Control, ISupportInitialize
    {
        UIElementBorderStyle borderStyle;

        public UltraPanel()
        {
            ClientArea = new Panel { Dock = DockStyle.Fill };
            Controls.Add(ClientArea);
        }

        /// <summary>The panel that holds the child controls.</summary>
        public Panel ClientArea { get; }

        public UIElementBorderStyle BorderStyle
        {
            get => borderStyle;
            set
            {
                borderStyle = value;
                bool border = value != UIElementBorderStyle.None && value != UIElementBorderStyle.Default;
                Padding = border ? new Padding(1) : Padding.Empty;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (Padding.All == 1)
                using (var pen = new Pen(SystemColors.ControlDark) { DashStyle = borderStyle == UIElementBorderStyle.Dotted ? System.Drawing.Drawing2D.DashStyle.Dot : System.Drawing.Drawing2D.DashStyle.Solid })
                    e.Graphics.DrawRectangle(pen, 0, 0, Width - 1, Height - 1);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
