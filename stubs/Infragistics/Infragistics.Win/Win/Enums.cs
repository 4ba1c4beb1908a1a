// Stand-in for the Infragistics WinForms controls: the enumerations of the Infragistics.Win namespace
// that the parts set (values written from the callers).
namespace Infragistics.Win
{
    public enum DefaultableBoolean { Default, True, False }

    public enum TextTrimming { Default, None, Character, Word, EllipsisCharacter, EllipsisWord, EllipsisPath }

    public enum UIElementBorderStyle { Default, None, Solid, Dotted, Dashed, Inset, Raised }

    public enum DropDownStyle { Default, DropDown, DropDownList }

    public enum HAlign { Default, Left, Center, Right }

    public enum VAlign { Default, Top, Middle, Bottom }

    public enum HeaderStyle { Default, Standard, WindowsXPCommand, WindowsVista }

    /// <summary>
    /// Only four GradientStyle values here; the Infragistics enumeration has more, diagonal and
    /// circular styles among them, so the underlying numbers may differ.
    /// </summary>
    public enum GradientStyle { Default, None, Vertical, Horizontal }

    public enum GradientAlignment { Default, Element, Client, Container, Form }

    public enum ValueListDisplayStyle { Default, DisplayText, DisplayTextAndPicture, Picture }

    public enum ToolTipImage { Default, None, Info, Warning, Error }

    public enum ButtonDisplayStyle { Always, OnMouseEnter, OnMouseHover, Never }

    public enum AlphaBlendMode { Default, Disabled, Optimized }

    public enum EditCheckStyle { Default, Check, Button }

    public enum UIElementButtonStyle { Default, Button, VisualStudio2005Button, Flat }
}
