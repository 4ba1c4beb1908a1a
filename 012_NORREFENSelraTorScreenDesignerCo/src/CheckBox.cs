/*
 * Turns the OnOff control into a check box with its own defaults: a frame resource as background,
 * an active resource as the on image, no off image, and images drawn left of the caption. Each
 * Reset and ShouldSerialize pair lets the designer restore those defaults and persist an image
 * only when it differs from them.
 */
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using System;
using System.ComponentModel;
using System.Drawing;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [Serializable]
    [Category("General")]
    [ToolboxBitmap(typeof(CheckBox), "CheckBox.ico")]
    [Designer(typeof(ControlDesigner))]
    [Converter("CheckBox")]
    public class CheckBox : OnOff
    {
        protected override void ResetImageOn()
        {
            ImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBox_Active;
        }

        protected override bool ShouldSerializeImageOn()
        {
            return ImageOn != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBox_Active;
        }

        protected override void ResetImageOff()
        {
            ImageOff = null;
        }

        protected override bool ShouldSerializeImageOff()
        {
            return ImageOff != null;
        }

        protected override void ResetImageBackground()
        {
            ImageBackground = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBox_Frame;
        }

        protected override bool ShouldSerializeImageBackground()
        {
            return ImageBackground != NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBox_Frame;
        }


        /// <summary>
        /// Overridden only to attach designer attributes, with "Caption" as the declared default
        /// and user mode None; get and set pass straight to the base.
        /// </summary>
        [Category("Appearance")]
        [Description("Get or sets the caption.")]
        [DefaultValue(typeof(string), "Caption")]
        [ControlUserModeAttribute(ControlUserModes.None)]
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

        public CheckBox()
        {
            // The caption is set from a resource, which can differ from the "Caption" declared as
            // DefaultValue.
            Caption = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBoxDefault;
            TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            DrawImageLeft = true;
            ImageOn = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBox_Active;
            ImageOff = null;
            ImageBackground = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBox_Frame;
            // Height follows the active image so it is never clipped; the starting size equals
            // this minimum.
            MinimumSize = new System.Drawing.Size(180, ImageOn.Height);
            this.Size = MinimumSize;

            this.InitializeComponent();
        }

        /// <summary>
        /// Sets the control Name from a resource inside a suspended layout; ResumeLayout(false)
        /// skips an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();
            // CheckBox
            this.Name = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.CheckBox;
            this.ResumeLayout(false);
        }
    }
}
