// Stand-in for the Infragistics WinForms controls: the appearance object that the parts and designers set
// on controls, tools, nodes and cells. It holds the values and tells its owner when one changes; the
// owning control applies them to its plain WinForms parts.
using System;
using System.Drawing;

namespace Infragistics.Win
{
    public abstract class AppearanceBase
    {
        Color backColor = Color.Empty, backColor2 = Color.Empty, backColorDisabled = Color.Empty, backColorDisabled2 = Color.Empty;
        Color borderColor = Color.Empty, foreColor = Color.Empty;
        object image;
        HAlign imageHAlign, textHAlign;
        VAlign imageVAlign, textVAlign;
        GradientStyle backGradientStyle;
        GradientAlignment backGradientAlignment;
        TextTrimming textTrimming;
        FontData fontData;

        /// <summary>Raised when a value changes, so that the owner can show it.</summary>
        internal event EventHandler Changed;

        protected void OnChanged() => Changed?.Invoke(this, EventArgs.Empty);

        T Set<T>(ref T field, T value) { field = value; OnChanged(); return value; }

        public Color BackColor { get => backColor; set => Set(ref backColor, value); }
        public Color BackColor2 { get => backColor2; set => Set(ref backColor2, value); }
        public Color BackColorDisabled { get => backColorDisabled; set => Set(ref backColorDisabled, value); }
        public Color BackColorDisabled2 { get => backColorDisabled2; set => Set(ref backColorDisabled2, value); }
        public Color BorderColor { get => borderColor; set => Set(ref borderColor, value); }
        public Color ForeColor { get => foreColor; set => Set(ref foreColor, value); }
        /// <summary>An Image (the parts assign images from their resources).</summary>
        public object Image { get => image; set => Set(ref image, value); }
        public HAlign ImageHAlign { get => imageHAlign; set => Set(ref imageHAlign, value); }
        public VAlign ImageVAlign { get => imageVAlign; set => Set(ref imageVAlign, value); }
        public HAlign TextHAlign { get => textHAlign; set => Set(ref textHAlign, value); }
        public VAlign TextVAlign { get => textVAlign; set => Set(ref textVAlign, value); }
        public GradientStyle BackGradientStyle { get => backGradientStyle; set => Set(ref backGradientStyle, value); }
        public GradientAlignment BackGradientAlignment { get => backGradientAlignment; set => Set(ref backGradientAlignment, value); }
        public TextTrimming TextTrimming { get => textTrimming; set => Set(ref textTrimming, value); }

        /// <summary>
        /// TextHAlign by name ("Left", "Center", "Right"; empty for the default). A name that is
        /// none of these (a hidden string's placeholder) leaves the default.
        /// </summary>
        public string TextHAlignAsString
        {
            get => textHAlign == HAlign.Default ? "" : textHAlign.ToString();
            set => TextHAlign = Enum.TryParse(value, true, out HAlign align) ? align : HAlign.Default;
        }

        /// <summary>TextVAlign by name ("Top", "Middle", "Bottom"; empty or unknown for the default).</summary>
        public string TextVAlignAsString
        {
            get => textVAlign == VAlign.Default ? "" : textVAlign.ToString();
            set => TextVAlign = Enum.TryParse(value, true, out VAlign align) ? align : VAlign.Default;
        }

        public FontData FontData
        {
            get
            {
                if (fontData == null)
                {
                    fontData = new FontData();
                    fontData.Changed += (s, e) => OnChanged();
                }
                return fontData;
            }
        }

        public void ResetBackColor() => BackColor = Color.Empty;

        /// <summary>The image as an Image, or null.</summary>
        internal Image ImageValue => image as Image;

        /// <summary>The font to show with: the given font, made bold/italic/underlined as FontData asks.</summary>
        internal Font GetFont(Font baseFont)
        {
            if (fontData == null || baseFont == null)
                return baseFont;
            FontStyle style = baseFont.Style;
            style = Apply(style, FontStyle.Bold, fontData.Bold);
            return style == baseFont.Style ? baseFont : new Font(baseFont, style);
        }

        static FontStyle Apply(FontStyle style, FontStyle flag, DefaultableBoolean value)
        {
            if (value == DefaultableBoolean.True) return style | flag;
            if (value == DefaultableBoolean.False) return style & ~flag;
            return style;
        }

        /// <summary>The content alignment of the text for plain WinForms controls.</summary>
        internal ContentAlignment GetTextAlign(ContentAlignment fallback)
        {
            if (textHAlign == HAlign.Default && textVAlign == VAlign.Default)
                return fallback;
            int col = textHAlign == HAlign.Center ? 1 : textHAlign == HAlign.Right ? 2 : textHAlign == HAlign.Left ? 0 : ColumnOf(fallback);
            int row = textVAlign == VAlign.Middle ? 1 : textVAlign == VAlign.Bottom ? 2 : textVAlign == VAlign.Top ? 0 : RowOf(fallback);
            return (ContentAlignment)(1 << (row * 4 + col));
        }

        static int ColumnOf(ContentAlignment a)
        {
            int bit = 0; for (int v = (int)a; v > 1; v >>= 1) bit++;
            return bit % 4;
        }

        static int RowOf(ContentAlignment a)
        {
            int bit = 0; for (int v = (int)a; v > 1; v >>= 1) bit++;
            return bit / 4;
        }

        /// <summary>Copies the set colours, image and font onto a plain control.</summary>
        internal void ApplyTo(System.Windows.Forms.Control control)
        {
            if (control == null) return;
            if (!backColor.IsEmpty) control.BackColor = backColor;
            if (!foreColor.IsEmpty) control.ForeColor = foreColor;
            if (fontData != null && control.Parent != null) control.Font = GetFont(control.Parent.Font);
        }
    }

    public class Appearance : AppearanceBase
    {
        public Appearance() { }
    }

    public class FontData
    {
        DefaultableBoolean bold;

        internal event EventHandler Changed;

        public DefaultableBoolean Bold { get => bold; set { bold = value; Changed?.Invoke(this, EventArgs.Empty); } }
    }
}
