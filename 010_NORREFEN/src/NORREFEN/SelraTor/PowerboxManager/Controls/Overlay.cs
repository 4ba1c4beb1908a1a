/*
 * Provides a control that tints whatever lies beneath it with its BackColor at an adjustable
 * alpha, optionally showing a centered message in ForeColor. The WS_EX_TRANSPARENT extended style
 * and the Opaque control style together stop the control from erasing its own background, so the
 * content underneath stays visible. Only the translucent fill and the text are painted over that
 * content. Each property setter does nothing when the value is unchanged; otherwise it calls
 * InvalidateEx. InvalidateEx repaints both the overlay and the parent area it covers, so the blend
 * is always redrawn over fresh content.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.Drawing.Text;
using System.Drawing.Drawing2D;
using System.ComponentModel;


namespace NORREFEN.SelraTor.PowerboxManager.Controls
{
    internal class Overlay : UserControl
    {
        private const bool DefaultShowMessage = true;

        private const string DefaultMessage = "Overlay Message";

        private const int DefaultAlpha = 128;

        private StringFormat MessageFormat;

        private bool mShowMessage = DefaultShowMessage;

        private string mMessage = DefaultMessage;

        private int mAlpha = DefaultAlpha;

        [DefaultValue(DefaultShowMessage)]
        public bool ShowMessage
        {
            get { return mShowMessage; }
            // Returning early on an equal value avoids repainting both the overlay and the parent
            // region under it.
            set
            {
                if (mShowMessage == value)
                    return;

                mShowMessage = value;

                InvalidateEx();
            }
        }

        [DefaultValue(DefaultMessage)]
        public string Message
        {
            get { return mMessage; }
            set
            {
                if (mMessage == value)
                    return;

                mMessage = value;

                InvalidateEx();
            }
        }

        [DefaultValue(DefaultAlpha)]
        public int Alpha
        {
            get { return mAlpha; }
            set
            {
                if (mAlpha == value)
                    return;

                mAlpha = value;

                InvalidateEx();
            }
        }

        protected override CreateParams CreateParams
        {
            get
            {
                // Only the extended style is added here; the other window parameters come from the
                // base control unchanged.
                CreateParams createParams = base.CreateParams;
                createParams.ExStyle |= 0x00000020; // WS_EX_TRANSPARENT
                return createParams;
            }
        }

        public Overlay()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            // With Opaque set, WinForms paints no background, so the alpha fill in OnPaint blends
            // over the pixels already there instead of over a solid erase.
            SetStyle(ControlStyles.Opaque, true);

            // The overlay works on its own copy, centered on both axes, so DrawString places the
            // message in the middle of ClientRectangle.
            MessageFormat = (StringFormat)StringFormat.GenericDefault.Clone();
            MessageFormat.Alignment = StringAlignment.Center;
            MessageFormat.LineAlignment = StringAlignment.Center;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);

            e.Graphics.TextRenderingHint = TextRenderingHint.AntiAliasGridFit;
            e.Graphics.SmoothingMode = SmoothingMode.AntiAlias;

            // Fill the overlay
            using (System.Drawing.Brush brush = new SolidBrush(Color.FromArgb(mAlpha, BackColor)))
                e.Graphics.FillRectangle(brush, ClientRectangle);

            if (mShowMessage)
            {
                // Draw the message
                using (System.Drawing.Brush brush = new SolidBrush(ForeColor))
                    e.Graphics.DrawString(mMessage, Font, brush, ClientRectangle, MessageFormat);
            }
        }

        protected override void OnBackColorChanged(EventArgs e)
        {
            InvalidateEx();
            base.OnBackColorChanged(e);
        }

        protected override void OnParentBackColorChanged(EventArgs e)
        {
            InvalidateEx();
            base.OnParentBackColorChanged(e);
        }

        /// <summary>
        /// Invalidating the parent area under Bounds, including child controls, makes the
        /// underlying content repaint before the overlay blends over it again. Without a parent,
        /// only the overlay itself is invalidated.
        /// </summary>
        protected void InvalidateEx()
        {
            Invalidate();

            if (Parent == null)
                return;

            Parent.Invalidate(Bounds, true);
        }
    }
}
