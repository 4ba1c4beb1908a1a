/*
 * Paints the base slider, then overlays a square copy of Symbol, recoloured with SymbolColor, at
 * one end of the control; setting either property repaints.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.ScreenDesigner.Controls;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>
    /// Slider with a symbol: the Symbol image, recoloured in SymbolColor, stands at the minimum end
    /// of the bar.
    /// </summary>
    [ToolboxBitmap(typeof(Slider), "Slider.ico")]
    [Designer(typeof(ControlDesigner))]
    [Category("General")]
    [Serializable]
    public class SliderEx : Slider
    {
        private Image mSymbol;
        private Color mSymbolColor = DrawingSettings.General.ForeColor;

        [Category("Behavior"), DefaultValue(null), ControlUserMode(ControlUserModes.Expert)]
        public Image Symbol { get => mSymbol; set { mSymbol = value; Invalidate(); } }

        [Category("Appearance"), ControlUserMode(ControlUserModes.Expert)]
        public Color SymbolColor { get => mSymbolColor; set { mSymbolColor = value; Invalidate(); } }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            // Without a symbol, or during a skin change, only the base slider is drawn.
            if (mSymbol == null || SkinChanging)
                return;
            // Pixels of the Replace colour take SymbolColor; the copy is made and disposed on
            // every paint.
            using (var symbol = Drawing.GetColorSubstitution(mSymbol, DrawingSettings.General.Replace, mSymbolColor, true))
            {
                // Shorter side minus a 2-pixel margin on each side, e.g. 200 x 24 gives 20.
                int size = Math.Min(Width, Height) - 4;
                // LeftToRight picks the start end; otherwise the far end, e.g. width 200, size 20
                // gives x = 178.
                var rect = Orientation == Orientation.Horizontal
                    ? new Rectangle(LeftToRight ? 2 : Width - size - 2, 2, size, size)
                    : new Rectangle(2, LeftToRight ? 2 : Height - size - 2, size, size);
                e.Graphics.DrawImage(symbol, rect);
            }
        }
    }
}
