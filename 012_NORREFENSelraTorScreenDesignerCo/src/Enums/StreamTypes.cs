/*
 * Two stream formats: single JPEG or MJPEG.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum StreamTypes {        
        Jpeg,
        MJpeg
    }
}
