using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Base of the toolbox blocks (BlockOnOff, BlockOnOffSlider, BlockUpDownSlider, BlockSunblind):
    /// a transparent container whose parts are ordinary controls; GetControls hands out the leaf
    /// controls so that each part is connected and exported on its own.
    /// </summary>
    [Serializable]
    [ToolboxItem(false)]
    public class BlockControl : UserControl, IBlockControl
    {
        public BlockControl()
        {
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            BackColor = Color.Transparent;
            Font = DrawingSettings.General.FontRegular;
            ForeColor = DrawingSettings.General.ForeColor;
        }

        /// <summary>Gets all controls which are leaf controls.</summary>
        public IEnumerable<Control> GetControls()
        {
            return GetLeafControls(this);
        }

        private static IEnumerable<Control> GetLeafControls(Control parent)
        {
            foreach (Control control in parent.Controls)
            {
                if (control is IBlockControl block)
                {
                    foreach (var leaf in block.GetControls())
                        yield return leaf;
                }
                else
                {
                    yield return control;
                }
            }
        }
    }
}
