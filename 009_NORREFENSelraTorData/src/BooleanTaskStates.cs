/*
 * Off, On, and Auto at 31, the same Auto value PercentTaskValues uses.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum BooleanTaskStates
    {
        Off = 0,
        On = 1,
        Auto = 31,
    }
}
