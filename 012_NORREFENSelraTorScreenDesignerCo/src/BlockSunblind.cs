/*
 * Defines a sunblind block for the screen designer as one fixed-size composite control whose
 * children are all created, placed and added in the constructor. The block is split into two
 * columns of equal width. The left column holds a bracket, a label prefixed with the position text
 * and a RaffstoreEx, and the right column holds a bracket, a label prefixed with the tilt text and
 * a RadialSlider. Layout is suspended while the children are set up and resumed afterwards without
 * forcing an immediate layout pass.
 */
using System;
using System.ComponentModel;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
	/// <summary>
	/// ToolboxBitmap resolves Raffstore.ico as a resource embedded alongside this type in its
	/// assembly, and the Designer attribute hands design-time behaviour to ControlDesigner.
	/// </summary>
	[Serializable, Designer(typeof(ControlDesigner))]
	
	[System.Drawing.ToolboxBitmap(typeof(BlockSunblind), "Raffstore.ico")]
	[System.ComponentModel.Category("Block Controls")]
	[System.ComponentModel.DisplayName("Sunblind")]
	public class BlockSunblind : BlockControl
	{
		#region » Members                        

		// ### Block Elements ################################
		Bracket BlockElementBracket1;
		Label BlockElementLabel1;
		Bracket BlockElementBracket2;
		Label BlockElementLabel2;
		/// <summary>
		/// RaffstoreEx and RadialSlider carry the content of the left and right columns; nothing in
		/// this class reads these fields after the constructor has configured them.
		/// </summary>
		RaffstoreEx BlockElementRaffstoreEx;
		RadialSlider BlockElementRadialSlider;

		#endregion                              

		#region » Constructor                    

		public BlockSunblind()
			: base()
		{
			#region » Properties                 

			// ### Base ##########################################

			this.SuspendLayout();

			// BlockSunblind
			this.Name = ControlNames.Controls.Standard.Block.Sunblind;
			// A width of 360 gives two columns of 180, so the second bracket and label start at x
			// 180 and 196, the same 0 and 16 offsets as the first column shifted by 180.
			this.Size = new System.Drawing.Size(360, 173);

			this.Font = DrawingSettings.General.FontRegular;
			this.ForeColor = DrawingSettings.General.ForeColor;

			// ### Block Element ################################
			// BlockSunblindBracket1
			this.BlockElementBracket1 = new Bracket();
			this.BlockElementBracket1.Brackets = 1;
			this.BlockElementBracket1.Name = ControlNames.Controls.Standard.Block.SunblindBracket1;
			this.BlockElementBracket1.Size = new System.Drawing.Size(9, 91);
			this.BlockElementBracket1.TabIndex = 0;
			// The bracket starts 14 below the top and is 91 high, so it spans y 14 to 105 down the
			// left edge of its column.
			this.BlockElementBracket1.Location = new System.Drawing.Point(0, 14);
			this.BlockElementBracket1.HeaderHeight = 88; ;
			this.BlockElementBracket1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementBracket1);

			// BlockSunblindLabel1
			this.BlockElementLabel1 = new Label();
			this.BlockElementLabel1.ShowValue = false;
			this.BlockElementLabel1.Name = ControlNames.Controls.Standard.Block.SunblindLabel1;
			this.BlockElementLabel1.Size = new System.Drawing.Size(149, 21);
			this.BlockElementLabel1.TabIndex = 1;
			this.BlockElementLabel1.PreText = ControlNames.Text.Position;
			this.BlockElementLabel1.Location = new System.Drawing.Point(16, 6);
			this.BlockElementLabel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementLabel1);

			// BlockSunblindBracket2
			this.BlockElementBracket2 = new Bracket();
			this.BlockElementBracket2.Brackets = 1;
			this.BlockElementBracket2.Name = ControlNames.Controls.Standard.Block.SunblindBracket2;
			this.BlockElementBracket2.Size = new System.Drawing.Size(9, 91);
			this.BlockElementBracket2.TabIndex = 0;
			this.BlockElementBracket2.Location = new System.Drawing.Point(180, 14);
			this.BlockElementBracket2.HeaderHeight = 88; ;
			this.BlockElementBracket2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementBracket2);

			// BlockSunblindLabel2
			this.BlockElementLabel2 = new Label();
			this.BlockElementLabel2.ShowValue = false;
			this.BlockElementLabel2.Name = ControlNames.Controls.Standard.Block.SunblindLabel2;
			this.BlockElementLabel2.Size = new System.Drawing.Size(149, 21);
			this.BlockElementLabel2.TabIndex = 1;
			this.BlockElementLabel2.PreText = ControlNames.Text.Tilt;
			this.BlockElementLabel2.Location = new System.Drawing.Point(196, 6);
			this.BlockElementLabel2.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementLabel2);

			// BlockSunblindRaffstore
			this.BlockElementRaffstoreEx = new RaffstoreEx();
			this.BlockElementRaffstoreEx.Name = ControlNames.Controls.Standard.Block.SunblindSunblind;
			this.BlockElementRaffstoreEx.Size = new System.Drawing.Size(125, 138);
			this.BlockElementRaffstoreEx.TabIndex = 2;
			// At y 27 the RaffstoreEx sits just under the 21-high label placed at y 6, and its 138
			// height ends at y 165, inside the block's height of 173.
			this.BlockElementRaffstoreEx.Location = new System.Drawing.Point(16, 27);
			this.BlockElementRaffstoreEx.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
			
			this.Controls.Add(this.BlockElementRaffstoreEx);

			// BlockSunblindDialSlider1
			this.BlockElementRadialSlider = new RadialSlider();
			this.BlockElementRadialSlider.Mode = RadialSliderModes.Animation;
			this.BlockElementRadialSlider.Caption = string.Empty;
			this.BlockElementRadialSlider.Name = ControlNames.Controls.Standard.Block.SunblindRadialSlider;
			this.BlockElementRadialSlider.Size = new System.Drawing.Size(124, 124);
			this.BlockElementRadialSlider.TabIndex = 8;
			// The slider occupies x 196 to 320 and y 35 to 159, which keeps it inside the right
			// column and the block's 173 height.
			this.BlockElementRadialSlider.Location = new System.Drawing.Point(196, 35);
			this.BlockElementRadialSlider.Maximum = 70;
			// The range runs from -80 up to 70, a span of 150, so values below zero are accepted.
			this.BlockElementRadialSlider.Minimum = -80;
			this.BlockElementRadialSlider.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

			this.Controls.Add(this.BlockElementRadialSlider);

			// Passing false resumes layout without running a layout pass now, so the children keep
			// the explicit locations set above.
			this.ResumeLayout(false);

			#endregion
		}

		#endregion                               
	}
}
