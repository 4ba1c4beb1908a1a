/*
 * Designer actions for two controls: one swaps an OnOff control's on and off images through
 * SetProperty and refreshes the action panel, and the other reloads a Weather control's data and
 * then hides the panel.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using System.Windows.Forms.Design;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class ControlActionList : DesignerActionList
    {
        #region Internal Procedures

        private void SwapOnOffImages()
        {
            var onOff = designer.Control as OnOff;
            if (onOff == null)
            {
                return;
            }
            var hasImageOff = onOff.ImageOff != null;
            Image imageOff = null;
            // The off image is cloned before the first SetProperty call, so the second call still
            // has the earlier image; a null ImageOff passes null on.
            if (hasImageOff)
            {
                imageOff = onOff.ImageOff.Clone() as Image;
            }
            SetProperty(onOff.ImageOn, Module.ai("144f"));
            SetProperty(imageOff, Module.ai("148f"));
            var uiService = _designerActionSvc;
            uiService?.Refresh(onOff);
        }

        private void RefreshWeather()
        {
            try
            {
                var weather = designer.Control as Weather;
                weather?.RefreshData();
            }
            finally
            {
                // Sits in finally so the panel is hidden even when RefreshData throws.
                var uiService = _designerActionSvc;
                uiService?.HideUI(designer.Control);
            }
        }

        #endregion      
    }
}
