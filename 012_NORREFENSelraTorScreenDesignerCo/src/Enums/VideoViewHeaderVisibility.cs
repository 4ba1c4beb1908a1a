/*
 * When a video view header is shown, depending on connection state.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum VideoViewHeaderVisibility {
        Never,
        Always,
        Online,
        Offline
    }
}
