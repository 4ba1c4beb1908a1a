using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    // The settings both video sources share: where the camera is, how to log in, and the rate.
    public partial class VideoView
    {
        /// <summary>The screen that hosts the view (the nearest IScreen or NORREFENForm among its parents).</summary>
        private System.Windows.Forms.Control ParentScreen
        {
            get
            {
                for (var parent = Parent; parent != null; parent = parent.Parent)
                    if (parent is NORREFEN.SelraTor.ScreenDesigner.Interfaces.IScreen || parent is NORREFEN.SelraTor.ScreenDesigner.Controls.NORREFENForm)
                        return parent;
                return null;
            }
        }

        internal partial class JPEGSource
        {
            public string VideoSource { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public FPSs FramesPerSecond { get; set; } = FPSs.FPS5;
        }

        internal partial class MJPEGSource
        {
            public string VideoSource { get; set; }
            public string Username { get; set; }
            public string Password { get; set; }
            public FPSs FramesPerSecond { get; set; } = FPSs.FPS5;
        }
    }
}
