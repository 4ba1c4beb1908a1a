/*
 * Blind positions in 25 percent steps, stored as the index 0 to 4.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   SunBlindTaskPositions
    {
        Percent0 = 0,
        Percent25 = 1,
        Percent50 = 2,
        Percent75 = 3,
        Percent100 = 4,
    }
}
