/*
 * Size modes; Custom is the zero default value.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum DimensionModes {
        Custom,
        Small,
        Normal,
        Large
    }
}
