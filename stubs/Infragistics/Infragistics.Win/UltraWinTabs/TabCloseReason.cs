// Stand-in for the Infragistics WinForms controls: why a tab is being closed (Infragistics.Win.UltraWinTabs).
namespace Infragistics.Win.UltraWinTabs
{
    public enum TabCloseReason { Other, CloseButton, MiddleClick }
}
