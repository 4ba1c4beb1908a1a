/*
 * Builds a designer block that stacks a bracket, an on/off switch, a label and a slider into a
 * fixed 180 by 130 panel. The constructor creates and places these four child controls once, and
 * the class adds nothing beyond that layout.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;
using System.ComponentModel.Design;
using NORREFEN.SelraTor.Controls.ResourceManager;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [Serializable]
    [ToolboxBitmap(typeof(BlockOnOff), "OnOff.ico")]
    [Category("Block Controls")]
    [DisplayName("OnOff Slider")]
    [Designer(typeof(ControlDesigner))]
    public class BlockOnOffSlider : BlockControl
    {
        public BlockOnOffSlider()
        {
            // Every instance creates its own four children here, and layout stays suspended until
            // all of them are added.
            InitializeComponent();
        }

        #region InitializeComponent

        private Bracket BlockElementBracket;
        private OnOff BlockElementOnOff;
        private Label BlockElementLabel;
        private Slider BlockElementSlider;


        /// <summary>
        /// Erforderliche Methode für die Designerunterstützung -
        /// der Inhalt der Methode darf nicht mit dem Code-Editor geändert werden.
        /// </summary>
        private void InitializeComponent()
        {
            this.BlockElementBracket = new Bracket();
            this.BlockElementOnOff = new OnOff();
            this.BlockElementLabel = new Label();
            this.BlockElementSlider = new Slider();

            this.SuspendLayout();

            // 
            // BlockElementBracket
            // 
            this.BlockElementBracket.BackgroundImageLayout = ImageLayout.None;
            this.BlockElementBracket.ConnectionProperties = null;
            this.BlockElementBracket.HeaderHeight = 93;
            this.BlockElementBracket.Location = new Point(0, 14);
            this.BlockElementBracket.Brackets = 1;
            this.BlockElementBracket.Name = "BlockElementBracket";
            this.BlockElementBracket.Size = new Size(9, 89);
            this.BlockElementBracket.TabIndex = 0;

            // 
            // BlockElementOnOff
            // 
            this.BlockElementOnOff.BackgroundImageLayout = ImageLayout.None;
            this.BlockElementOnOff.Location = new Point(36, 41);
            this.BlockElementOnOff.Name = "BlockElementOnOff";
            this.BlockElementOnOff.Size = new Size(59, 38);
            this.BlockElementOnOff.TabIndex = 2;
            this.BlockElementOnOff.Value = false;


            this.BlockElementSlider.BackgroundImageLayout = ImageLayout.None;
            this.BlockElementSlider.DimensionMode = ControlsStandard.Enums.DimensionModes.Custom;
            this.BlockElementSlider.Location = new Point(10, 96);
            this.BlockElementSlider.Name = "BlockElementSlider";
            this.BlockElementSlider.Size = new Size(160, 26);
            this.BlockElementSlider.TabIndex = 3;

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
            this.Controls.Add(this.BlockElementSlider);

            this.Name = "BlockOnOffSlider";
            this.Font = DrawingSettings.General.FontRegular;
            this.ForeColor = DrawingSettings.General.ForeColor;
            this.Size = new Size(180, 130);

            this.ResumeLayout(false);

        }

        #endregion

    }
}
