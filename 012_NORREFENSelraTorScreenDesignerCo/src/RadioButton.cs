/*
 * Defines a radio-button variant of the designer's OnOff control. It starts with a frame
 * background, an "on" image, no "off" image, a left-drawn image and the caption "Caption". Each
 * ResetX/ShouldSerializeX pair treats those constructor images as the defaults: reset restores
 * them, and serialize reports true only when the value differs.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [Designer(typeof(ControlDesigner))]
    [ToolboxBitmap(typeof(RadioButton),"RadioButton.ico")]
    [Category("General")]
    [ConverterAttribute("RadioButton")]
    [Serializable]
    // ReSharper disable once InconsistentNaming
    public class RadioButton : OnOff
    {
        protected override void ResetImageOn()
        {
            ImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RadioButton_Active;
        }

        /// <summary>
        /// Returns false when ImageOn is the resource image the constructor and ResetImageOn
        /// assign, so an unchanged image is not serialized.
        /// </summary>
        protected override bool ShouldSerializeImageOn()
        {
            return ImageOn != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RadioButton_Active;
        }

        protected override void ResetImageOff()
        {
            ImageOff = null;
        }

        protected override bool ShouldSerializeImageOff()
        {
            // Null is the default, so only an assigned off image is serialized.
            return ImageOff != null;
        }

        protected override void ResetImageBackground()
        {
            ImageBackground = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RadioButton_Frame;
        }

        protected override bool ShouldSerializeImageBackground()
        {
            return ImageBackground != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RadioButton_Frame;
        }

        [Category("Appearance")]
        [DefaultValue(typeof(string), "Caption")]
        [ControlUserMode(ControlUserModes.Enabled)]
        [Description("Get or sets the caption.")]
        public override string Caption
        {
            get
            {
                return base.Caption;
            }

            set
            {
                base.Caption = value;
            }
        }

        public RadioButton()
        {
            this.Caption = "Caption";

            // The minimum is 180 pixels wide and as tall as ImageOn, and the control starts at
            // exactly that size.
            this.MinimumSize = new Size(180, ImageOn.Height);
            this.Size = this.MinimumSize;

            this.TextAlign = ContentAlignment.MiddleLeft;

            this.ImageBackground = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RadioButton_Frame;
            this.ImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.RadioButton_Active;
            // A null off image matches ResetImageOff, so a new control reports ImageOff as
            // unchanged.
            this.ImageOff = null;

            this.DrawImageLeft = true;

            this.IntializeComponent();
        }

        private void IntializeComponent()
        {
            this.SuspendLayout();
            this.Name = "RadioButton";
            // Passing false applies the suspended changes without forcing an immediate layout
            // pass.
            this.ResumeLayout(false);
        }
    }
}
