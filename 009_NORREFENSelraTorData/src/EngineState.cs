/*
 * Engine states; zero is Invalid, so an unset value reads as Invalid.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   EngineState
    {
        Invalid = 0,
        Stopped = 1,
        Running = 2,
        Waiting = 3,
    }
}
