/*
 * Repeat settings, from Off (0) up to Always (3).
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   Repetitions
    {
        Off = 0,
        OneTime = 1,
        TwoTimes = 2,
        Always = 3,
    }
}
