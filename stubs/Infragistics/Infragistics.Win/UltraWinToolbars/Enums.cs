// Stand-in for the Infragistics WinForms controls: the enumerations of Infragistics.Win.UltraWinToolbars
// that the parts set (values written from the callers).
namespace Infragistics.Win.UltraWinToolbars
{
    public enum DockedPosition { Top, Bottom, Left, Right }

    public enum FileMenuStyle { Default, ApplicationMenu, ViewDrivenInApplicationMenu }

    public enum GrabHandleStyle { Default, None, Standard }

    public enum RibbonToolSize { Default, Normal, Large, ImageOnly }

    public enum RuntimeCustomizationOptions { Default, None, All }

    public enum ToolDisplayStyle { Default, ImageAndText, TextOnlyAlways, DefaultForToolType }

    public enum ToolbarStyle { Default, Office2007, Office2010, Office2013 }

    public enum RibbonGroupLayoutAlignment { Default, Near, Far }
}
