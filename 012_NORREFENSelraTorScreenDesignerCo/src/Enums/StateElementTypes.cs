/*
 * State element kinds: window or door.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum StateElementTypes {
        Window,
        Door
    }
}
