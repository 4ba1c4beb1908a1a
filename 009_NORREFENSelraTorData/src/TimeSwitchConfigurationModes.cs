/*
 * Device kinds a time switch can be set up for, numbered 0 to 4.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   TimeSwitchConfigurationModes
    {
        Heater = 0,
        Light = 1,
        PowerSocket = 2,
        SunBlind = 3,
        Ventilator = 4,
    }
}
