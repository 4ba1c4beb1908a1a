// Stand-in for the Infragistics WinForms controls: UltraCheckEditor (Infragistics.Win.UltraWinEditors), the
// framework's CheckBox showing its appearance, and its checked appearance while checked.
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Infragistics.Win;

namespace Infragistics.Win.UltraWinEditors
{
    public class UltraCheckEditor : CheckBox, ISupportInitialize
    {
        Infragistics.Win.Appearance appearance, checkedAppearance;
        EditCheckStyle style;
        System.Drawing.Color baseBack = System.Drawing.Color.Empty, baseFore = System.Drawing.Color.Empty;

        public UltraCheckEditor() { }

        public new Infragistics.Win.Appearance Appearance
        {
            get => appearance ?? (Appearance = new Infragistics.Win.Appearance());
            set { Hook(ref appearance, value); }
        }

        public Infragistics.Win.Appearance CheckedAppearance
        {
            get => checkedAppearance ?? (CheckedAppearance = new Infragistics.Win.Appearance());
            set { Hook(ref checkedAppearance, value); }
        }

        /// <summary>
        /// This stub stores the value but never reads it, so it does not change how the box or
        /// button is drawn. In Infragistics it sets the button's drawing style.
        /// </summary>
        public UIElementButtonStyle ButtonStyle { get; set; }

        /// <summary>Check shows a check box; Button shows a push button that stays down while checked.</summary>
        public EditCheckStyle Style
        {
            get => style;
            set { style = value; base.Appearance = value == EditCheckStyle.Button ? System.Windows.Forms.Appearance.Button : System.Windows.Forms.Appearance.Normal; }
        }

        void Hook(ref Infragistics.Win.Appearance field, Infragistics.Win.Appearance value)
        {
            if (field != null) field.Changed -= OnAppearanceChanged;
            field = value;
            if (field != null) field.Changed += OnAppearanceChanged;
            Restyle();
        }

        void OnAppearanceChanged(object sender, EventArgs e) => Restyle();

        void Restyle()
        {
            if (baseBack.IsEmpty) baseBack = base.BackColor;
            if (baseFore.IsEmpty) baseFore = base.ForeColor;
            var back = baseBack;
            var fore = baseFore;
            System.Drawing.Image image = null;
            foreach (var a in Checked ? new[] { appearance, checkedAppearance } : new[] { appearance })
            {
                if (a == null) continue;
                if (!a.BackColor.IsEmpty) back = a.BackColor;
                if (!a.ForeColor.IsEmpty) fore = a.ForeColor;
                if (a.ImageValue != null) image = a.ImageValue;
            }
            base.BackColor = back;
            base.ForeColor = fore;
            Image = image;
        }

        protected override void OnCheckedChanged(EventArgs e)
        {
            if (checkedAppearance != null) Restyle();
            base.OnCheckedChanged(e);
        }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
