/*
 * Kinds of managed process; ReadManagementType returns one of them.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   ManagementTypes
    {
        SelraTorService = 0,
        ScreenViewer = 1,
        WebTransferService = 2,
    }
}
