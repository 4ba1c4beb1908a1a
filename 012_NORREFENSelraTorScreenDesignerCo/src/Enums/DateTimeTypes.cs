/*
 * Date and time units, with 12- and 24-hour variants.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum DateTimeTypes {
        Seconds,
        Minutes,
        Hours12,
        Hours24,
        Days,
        Months
    }
}
