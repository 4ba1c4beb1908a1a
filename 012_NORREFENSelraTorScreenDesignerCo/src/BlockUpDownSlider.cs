/*
 * Defines an up/down slider block as a composite control with a bracket, a label, two icon buttons
 * and a horizontal slider. The constructor first merges the up and down icons with a round frame
 * image. It then calls Build to create, place and add every child, and only afterwards assigns the
 * merged images to the two buttons, because the button fields stay null until Build has run. Build
 * suspends layout for the block while the children are configured and resumes it without an
 * immediate layout pass.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	[Serializable]
	[System.Drawing.ToolboxBitmap(typeof(BlockUpDownSlider), "OnOff.ico")]
	[System.ComponentModel.Category("Block Controls")]
	[System.ComponentModel.DisplayName("Up/Down Slider")]
	[System.ComponentModel.Designer(typeof(ControlDesigner))]

	public class BlockUpDownSlider : BlockControl
	{
		#region » Members                        

		// ### Block Elements ################################
		Bracket	    BlockElementBracket;
		Label	    BlockElementLabel;
		Slider	    BlockElementSlider;
		OnOff		BlockElementDown;
		OnOff		BlockElementUp;

		#endregion                              

		#region » Constructor                    
		public BlockUpDownSlider()
			: base()
		{
			#region » Build Control              

			// Each merge combines a 35x35 arrow icon with the 35x35 frame resource, which matches
			// the 35x35 size that Build gives both buttons.
			Image up = Drawing.GetMergedImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Up_35x35, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Radial_Frame_35x35, true);
			Image down = Drawing.GetMergedImage(NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Down_35x35, NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_Radial_Frame_35x35, true);

			Build();

			// The same image is set for both the on and the off state, so each button looks the
			// same whichever Value it holds.
			BlockElementUp.ImageOn = up;
			BlockElementUp.ImageOff = up;
			BlockElementDown.ImageOn = down;
			BlockElementDown.ImageOff = down;

			#endregion
		}

		#endregion             

		#region » Methods								 

		private void Build()                       
		{
			#region » Properties                 

			// ### Base ##########################################

			BlockElementSlider = new Slider();

			this.SuspendLayout();

			// BlockUpDownSlider
			this.Name = ControlNames.Controls.Standard.Block.UpDownSlider;
			// At 180 by 130, the label at x 16 with width 161 ends at 177 and the slider at x 10
			// with width 160 ends at 170, both inside the 180 width.
			this.Size = new System.Drawing.Size(180, 130);

			this.Font = DrawingSettings.General.FontRegular;
			this.ForeColor = DrawingSettings.General.ForeColor;

			// ### Block Element ###########################
			// BlockUpDownSliderBracket
			this.BlockElementBracket = new Bracket();
			this.BlockElementBracket.Brackets = 1;
			this.BlockElementBracket.Name = ControlNames.Controls.Standard.Block.UpDownSliderBracket;
			this.BlockElementBracket.Size = new System.Drawing.Size(9, 79);
			this.BlockElementBracket.TabIndex = 0;
			this.BlockElementBracket.Location = new System.Drawing.Point(0, 14);
			this.BlockElementBracket.HeaderHeight = 93;
			this.BlockElementBracket.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementBracket);

			// BlockUpDownSliderLabel
			this.BlockElementLabel = new Label();
			this.BlockElementLabel.ShowValue = false;
			this.BlockElementLabel.Name = ControlNames.Controls.Standard.Block.UpDownSliderLabel;
			this.BlockElementLabel.Size = new System.Drawing.Size(161, 21);
			this.BlockElementLabel.TabIndex = 1;
			this.BlockElementLabel.PreText = ControlNames.Text.Buttons;
			this.BlockElementLabel.Location = new System.Drawing.Point(16, 6);
			this.BlockElementLabel.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			// Anchoring to left and right makes the label widen or narrow with the block when it
			// is resized, keeping the 3-pixel gap between its right edge at 177 and the block edge
			// at 180.
			this.BlockElementLabel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;

			this.Controls.Add(this.BlockElementLabel);

			// BlockUpDownSliderSlider
			this.BlockElementSlider.DimensionMode = DimensionModes.Custom;
			this.BlockElementSlider.Name = ControlNames.Controls.Standard.Block.UpDownSliderSlider;
			this.BlockElementSlider.Size = new System.Drawing.Size(160, 26);
			this.BlockElementSlider.TabIndex = 6;
			// At y 96 and 26 high the slider ends at y 122, below the buttons that span y 43 to 78
			// and inside the block's 130 height.
			this.BlockElementSlider.Location = new System.Drawing.Point(10, 96);
			this.BlockElementSlider.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementSlider);

			// BlockUpDownSliderDown
			this.BlockElementDown = new OnOff();
			this.BlockElementDown.Value = false;
			this.BlockElementDown.Name = ControlNames.Controls.Standard.Block.UpDownSliderDown;
			this.BlockElementDown.Size = new System.Drawing.Size(35, 35);
			// TabIndex 8 for Down and 7 for Up puts Up first in tab order, even though Down is
			// added to Controls first.
			this.BlockElementDown.TabIndex = 8;
			// Down is placed left of Up: Down covers x 36 to 71 and Up starts at 85, leaving a
			// 14-pixel gap between them.
			this.BlockElementDown.Location = new System.Drawing.Point(36, 43);
			this.BlockElementDown.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementDown);

			// BlockUpDownSliderUp
			this.BlockElementUp = new OnOff();
			this.BlockElementUp.Value = false;
			this.BlockElementUp.Name = ControlNames.Controls.Standard.Block.UpDownSliderUp;
			this.BlockElementUp.Size = new System.Drawing.Size(35, 35);
			this.BlockElementUp.TabIndex = 7;
			this.BlockElementUp.Location = new System.Drawing.Point(85, 43);
			this.BlockElementUp.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementUp);

			// Passing false resumes layout without an immediate layout pass, so the explicit
			// locations above stand until the next layout.
			this.ResumeLayout(false);

			#endregion                           
		}	
		#endregion
	}
}
