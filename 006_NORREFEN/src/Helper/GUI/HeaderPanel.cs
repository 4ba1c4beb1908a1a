using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.Helper.GUI
{
    /// <summary>
    /// The header strip at the top of the dialogs: its caption in the panel's font, the image of its
    /// <see cref="HeaderType"/> on the right and a line below.
    /// </summary>
    public class HeaderPanel : Panel
    {
        private string caption = string.Empty;
        private WindowType headerType = WindowType.Ok;

        public HeaderPanel()
        {
            DoubleBuffered = true;
            ResizeRedraw = true;
        }

        /// <summary>
        /// The text shown in the header.
        /// </summary>
        public string Caption
        {
            get { return caption; }
            set
            {
                caption = value ?? string.Empty;
                Invalidate();
            }
        }

        /// <summary>
        /// The kind of the header; error, warning, question and information kinds show their image.
        /// </summary>
        public WindowType HeaderType
        {
            get { return headerType; }
            set
            {
                headerType = value;
                Invalidate();
            }
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            Icon icon = MessageImages.GetIcon(headerType);
            int textRight = Width;
            if (icon != null)
            {
                e.Graphics.DrawIcon(icon, new Rectangle(Width - 32 - 10, (Height - 32) / 2, 32, 32));
                textRight -= 32 + 20;
            }

            TextRenderer.DrawText(e.Graphics, caption, Font, new Rectangle(10, 0, textRight - 10, Height - 1), ForeColor,
                TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
            e.Graphics.DrawLine(SystemPens.ControlDark, 0, Height - 1, Width, Height - 1);
        }
    }
}
