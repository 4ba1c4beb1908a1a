// Stand-in for the Infragistics WinForms controls: UltraColorPicker (Infragistics.Win.UltraWinEditors), a
// box that shows the colour and its name and opens the framework's ColorDialog on click.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraColorPicker : Control, ISupportInitialize
    {
        Color color = Color.Empty;

        public UltraColorPicker()
        {
            SetStyle(ControlStyles.ResizeRedraw | ControlStyles.Selectable, true);
            BackColor = SystemColors.Window;
            Size = new Size(100, 21);
        }

        public event EventHandler ValueChanged;

        public Color Color
        {
            get => color;
            set
            {
                if (color == value) return;
                color = value;
                base.Text = color.IsEmpty ? "" : color.IsNamedColor ? color.Name : $"{color.R}, {color.G}, {color.B}";
                Invalidate();
                ValueChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        /// <summary>The colour as a value (a Color).</summary>
        public object Value
        {
            get => color;
            set => Color = value is Color c ? c : value == null ? Color.Empty : Color.FromName(value.ToString());
        }

        /// <summary>The colour's name; set, it picks the colour of that name.</summary>
        public override string Text
        {
            get => base.Text;
            set => Color = string.IsNullOrEmpty(value) ? Color.Empty : Color.FromName(value);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            var swatch = new Rectangle(3, 3, Math.Max(0, Height - 7), Math.Max(0, Height - 7));
            if (!color.IsEmpty)
                using (var b = new SolidBrush(color)) e.Graphics.FillRectangle(b, swatch);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, swatch);
            TextRenderer.DrawText(e.Graphics, Text, Font, new Rectangle(swatch.Right + 4, 0, Width - swatch.Right - 4, Height), ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.Left);
            e.Graphics.DrawRectangle(SystemPens.ControlDark, 0, 0, Width - 1, Height - 1);
        }

        /// <summary>
        /// Clicking anywhere on this stub opens the framework's ColorDialog. The Infragistics
        /// picker instead has a drop-down button that opens its own colour palette.
        /// </summary>
        protected override void OnClick(EventArgs e)
        {
            base.OnClick(e);
            Focus();
            using (var dialog = new ColorDialog { Color = color, FullOpen = true })
                if (dialog.ShowDialog(FindForm()) == DialogResult.OK)
                    Color = dialog.Color;
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
