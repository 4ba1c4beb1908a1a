/*
 * Color ring kinds: RGB, RGBW, or brightness only.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum ColorRingType {
        RGB,
        RGBW,
        Brightness
    }
}
