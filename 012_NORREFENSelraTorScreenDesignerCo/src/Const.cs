/*
 * Holds string constants whose values spell control property names, grouped in one nested class
 * and kept in alphabetical order.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    /// <summary>Names the design-time action list uses for the controls' properties.</summary>
    internal static class Const
    {
        /// <summary>
        /// Every value here equals its own field name, so renaming a property means changing both
        /// the field and its string together, and the compiler does not catch a mismatch between
        /// them.
        /// </summary>
        internal static class PropertyCaption
        {
            /// <summary>
            /// Being const, these values are copied into each place that reads them when that code
            /// is compiled.
            /// </summary>
            internal const string Anchor = "Anchor";
            internal const string AutoSize = "AutoSize";
            internal const string BackColor = "BackColor";
            internal const string BackgroundEffect = "BackgroundEffect";
            internal const string BackgroundImage = "BackgroundImage";
            internal const string BackgroundImageLayout = "BackgroundImageLayout";
            internal const string CameraType = "CameraType";
            internal const string Caption = "Caption";
            internal const string City = "City";
            internal const string DrawingMode = "DrawingMode";
            internal const string EnabledPopup = "EnabledPopup";
            internal const string FixedTabWidth = "FixedTabWidth";
            internal const string Font = "Font";
            internal const string ForeColor = "ForeColor";
            /// <summary>
            /// The Active and Outline variants sit beside ForeColor because the list is sorted by
            /// name, not grouped by meaning.
            /// </summary>
            internal const string ForeColorActive = "ForeColorActive";
            internal const string ForeColorOutline = "ForeColorOutline";
            internal const string ForeColorOutlineActive = "ForeColorOutlineActive";
            internal const string LineColor = "LineColor";
            internal const string LineStyle = "LineStyle";
            internal const string MenuListItems = "MenuListItems";
            internal const string PlayAudioOnClick = "PlayAudioOnClick";
            internal const string PopupCaption = "PopupCaption";
            internal const string SensorType = "SensorType";
            internal const string TabPages = "TabPages";
            internal const string TabSizeMode = "TabSizeMode";
            internal const string Url = "Url";
            internal const string WeatherIconStyle = "WeatherIconStyle";
            internal const string ZipCode = "ZipCode";
        }
    }
}
