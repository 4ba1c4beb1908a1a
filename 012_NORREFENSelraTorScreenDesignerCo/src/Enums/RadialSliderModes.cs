/*
 * Three radial slider modes: standard, value and animation.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum RadialSliderModes {
        Standard,
        Value,
        Animation
    }
}
