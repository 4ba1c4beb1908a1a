/*
 * Camera kinds, with Unknown as the zero default value.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum CameraTypes {
        Unknown,
        Axis,
        AxisM7001VideoEncoder,
        Panasonic,
        DLink,
        MOBOTIXT24
    }
}
