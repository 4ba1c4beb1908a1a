/*
 * Sensor quantities a sensor bar can show, from air quality to temperature.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum SensorBarTypes {
        AirQuality,
        Brightness,
        DewPoint,
        Humidity,
        Movement,
        Pressure,
        Temperature
    }
}
