/*
 * Double-clicks on the bottom panel set showOverride, so the header paints an extra caption.
 */
using NORREFEN.Helper.GUI;

internal partial class ElementOverviewForm : System.Windows.Forms.Form
{




    private void ctlTemp_DoubleClick(object sender, System.EventArgs e)
    {
        showOverride = true;

        // Invalidating triggers headerPanel1_Paint now instead of at the next natural repaint.
        this.headerPanelTop.Invalidate();
    }

}
