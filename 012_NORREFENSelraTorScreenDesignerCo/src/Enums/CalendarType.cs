/*
 * Two choices: a full calendar or a date selector.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum CalendarType {
        Calendar,
        DateSelector
    }
}
