// Stand-in for the Infragistics WinForms controls: UltraButton (Infragistics.Win.Misc), a plain WinForms
// Button that shows the colours, image and alignment of its Infragistics appearance.
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Unlike Infragistics' UltraButtonBase, which derives from the library's own UltraControlBase,
    /// this stub inherits the WinForms Button. It maps only the appearance's back and fore colours,
    /// image, image alignment and text alignment onto that Button.
    /// </summary>
    public abstract class UltraButtonBase : Button
    {
        Infragistics.Win.Appearance appearance;

        protected UltraButtonBase() { UseVisualStyleBackColor = true; }

        public new Infragistics.Win.Appearance Appearance
        {
            get
            {
                if (appearance == null) Appearance = new Infragistics.Win.Appearance();
                return appearance;
            }
            set
            {
                if (appearance != null) appearance.Changed -= OnAppearanceChanged;
                appearance = value;
                if (appearance != null) appearance.Changed += OnAppearanceChanged;
                OnAppearanceChanged(this, System.EventArgs.Empty);
            }
        }

        void OnAppearanceChanged(object sender, System.EventArgs e)
        {
            if (appearance == null) return;
            if (!appearance.BackColor.IsEmpty) { BackColor = appearance.BackColor; UseVisualStyleBackColor = false; }
            if (!appearance.ForeColor.IsEmpty) ForeColor = appearance.ForeColor;
            Image = appearance.ImageValue;
            if (Image != null)
            {
                ImageAlign = appearance.ImageHAlign == HAlign.Left ? ContentAlignment.MiddleLeft
                    : appearance.ImageHAlign == HAlign.Right ? ContentAlignment.MiddleRight : ContentAlignment.MiddleCenter;
                TextImageRelation = string.IsNullOrEmpty(Text) ? TextImageRelation.Overlay : TextImageRelation.ImageBeforeText;
            }
            TextAlign = appearance.GetTextAlign(ContentAlignment.MiddleCenter);
        }
    }

    public class UltraButton : UltraButtonBase
    {
        public UltraButton() { }
    }
}
