/*
 * Builds a fixed 180 by 90 block from a bracket, an OnOff switch that starts off, and a caption
 * label that stretches with the block's width.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Block with one OnOff switch under a bracket and caption (BlockOnOffSlider without the slider).
    /// </summary>
    [Serializable]
    [ToolboxBitmap(typeof(BlockOnOff), "OnOff.ico")]
    [Category("Block Controls")]
    [DisplayName("OnOff")]
    [Designer(typeof(ControlDesigner))]
    public class BlockOnOff : BlockControl
    {
        private Bracket BlockElementBracket;
        private OnOff BlockElementOnOff;
        private Label BlockElementLabel;

        public BlockOnOff()
        {
            InitializeComponent();
        }

        /// <summary>
        /// ResumeLayout(false) ends the suspended setup without forcing an immediate layout pass.
        /// </summary>
        private void InitializeComponent()
        {
            this.BlockElementBracket = new Bracket();
            this.BlockElementOnOff = new OnOff();
            this.BlockElementLabel = new Label();

            this.SuspendLayout();

            this.BlockElementBracket.BackgroundImageLayout = ImageLayout.None;
            this.BlockElementBracket.ConnectionProperties = null;
            this.BlockElementBracket.HeaderHeight = 63;
            this.BlockElementBracket.Location = new Point(0, 14);
            this.BlockElementBracket.Brackets = 1;
            this.BlockElementBracket.Name = "BlockElementBracket";
            this.BlockElementBracket.Size = new Size(9, 59);
            this.BlockElementBracket.TabIndex = 0;

            this.BlockElementOnOff.BackgroundImageLayout = ImageLayout.None;
            this.BlockElementOnOff.Location = new Point(36, 41);
            this.BlockElementOnOff.Name = "BlockElementOnOff";
            this.BlockElementOnOff.Size = new Size(59, 38);
            this.BlockElementOnOff.TabIndex = 2;
            this.BlockElementOnOff.Value = false;

            this.BlockElementLabel.Anchor = AnchorStyles.Top | AnchorStyles.Left | AnchorStyles.Right;
            this.BlockElementLabel.BackgroundImageLayout = ImageLayout.None;
            this.BlockElementLabel.Location = new Point(16, 6);
            this.BlockElementLabel.Name = "BlockElementLabel";
            this.BlockElementLabel.PreText = "";
            this.BlockElementLabel.ShowValue = false;
            this.BlockElementLabel.Size = new Size(161, 21);
            this.BlockElementLabel.TabIndex = 1;

            this.Controls.Add(this.BlockElementBracket);
            this.Controls.Add(this.BlockElementOnOff);
            this.Controls.Add(this.BlockElementLabel);

            this.Name = "BlockOnOff";
            this.Font = DrawingSettings.General.FontRegular;
            this.ForeColor = DrawingSettings.General.ForeColor;
            this.Size = new Size(180, 90);

            this.ResumeLayout(false);
        }
    }
}
