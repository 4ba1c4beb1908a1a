/*
 * Sort direction with two values, ascending and descending.
 */
namespace NORREFEN.SelraTor.PowerboxManager
{
    internal enum Sorting
    {
        Asc,
        Desc
    }

}
