// Stand-in for the Infragistics WinForms controls: UltraLabel (Infragistics.Win.Misc), a plain WinForms
// Label that shows its appearance and switches to its hot-track appearance while the mouse is over it.
using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.Misc
{
    /// <summary>
    /// Unlike Infragistics' UltraLabel, which derives from the library's own UltraControlBase, this
    /// stub inherits the WinForms Label. It applies only colours, image, text alignment and
    /// ellipsis trimming from the appearance. While the mouse is over the label, the hot-track
    /// appearance is laid over those values.
    /// </summary>
    public class UltraLabel : Label
    {
        Infragistics.Win.Appearance appearance, hotTrackAppearance;
        bool hot;
        Color baseBack = Color.Empty, baseFore = Color.Empty;

        public UltraLabel() { }

        public Infragistics.Win.Appearance Appearance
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
                Restyle();
            }
        }

        public Infragistics.Win.Appearance HotTrackAppearance
        {
            get
            {
                if (hotTrackAppearance == null) HotTrackAppearance = new Infragistics.Win.Appearance();
                return hotTrackAppearance;
            }
            set
            {
                if (hotTrackAppearance != null) hotTrackAppearance.Changed -= OnAppearanceChanged;
                hotTrackAppearance = value;
                if (hotTrackAppearance != null) hotTrackAppearance.Changed += OnAppearanceChanged;
                Restyle();
            }
        }

        /// <summary>The back colour of the control itself (beneath the appearance).</summary>
        public Color BackColorInternal
        {
            get => base.BackColor;
            set { baseBack = value; Restyle(); }
        }

        void OnAppearanceChanged(object sender, EventArgs e) => Restyle();

        void Restyle()
        {
            Color back = baseBack, fore = baseFore;
            Image image = null;
            ContentAlignment align = ContentAlignment.TopLeft;
            foreach (var a in hot ? new[] { appearance, hotTrackAppearance } : new[] { appearance })
            {
                if (a == null) continue;
                if (!a.BackColor.IsEmpty) back = a.BackColor;
                if (!a.ForeColor.IsEmpty) fore = a.ForeColor;
                if (a.ImageValue != null) image = a.ImageValue;
                align = a.GetTextAlign(align);
                if (a.TextTrimming == TextTrimming.EllipsisCharacter) AutoEllipsis = true;
            }
            if (!back.IsEmpty) base.BackColor = back;
            if (!fore.IsEmpty) base.ForeColor = fore;
            Image = image;
            ImageAlign = ContentAlignment.MiddleLeft;
            TextAlign = align;
        }

        public override Color ForeColor
        {
            get => base.ForeColor;
            set { baseFore = value; base.ForeColor = value; Restyle(); }
        }

        public override Color BackColor
        {
            get => base.BackColor;
            set { baseBack = value; base.BackColor = value; Restyle(); }
        }

        protected override void OnMouseEnter(EventArgs e)
        {
            hot = true;
            if (hotTrackAppearance != null) Restyle();
            base.OnMouseEnter(e);
        }

        protected override void OnMouseLeave(EventArgs e)
        {
            hot = false;
            if (hotTrackAppearance != null) Restyle();
            base.OnMouseLeave(e);
        }
    }
}
