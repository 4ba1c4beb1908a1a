/*
 * Two weather icon styles: Normal and Metro.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum WeatherIconStyle {
        Normal,
        Metro
    }
}
