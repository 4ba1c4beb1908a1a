/*
 * Each member's numeric value equals its frames-per-second rate.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums {
    public enum FPSs {
        FPS1 = 1,
        FPS5 = 5,
        FPS10 = 10,
        FPS12 = 12,
        FPS15 = 15,
        FPS25 = 25
    }
}
