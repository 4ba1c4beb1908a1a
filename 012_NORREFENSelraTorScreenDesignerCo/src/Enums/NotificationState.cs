/*
 * Notification states, from None through Success and Warning to Error.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum NotificationState {
        None,
        Success,
        Warning,
        Error
    }
}
