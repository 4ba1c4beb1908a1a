/*
 * Two ways of changing size: collapse/expand or reduce/extend.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum ExpansionModes {
        CollapseExpand,
        ReduceExtend
    }
}
