/*
 * Two access levels; Private is zero, so it is the default value.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   CodeAccessLevel
    {
        Private = 0,
        Public = 1,
    }
}
