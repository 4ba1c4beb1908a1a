/*
 * Blind angles in 45-degree steps, stored as the index, with Auto at 4.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   SunBlindTaskAngles
    {
        Degrees0 = 0,
        Degrees45 = 1,
        Degrees90 = 2,
        Degrees135 = 3,
        Auto = 4,
    }
}
