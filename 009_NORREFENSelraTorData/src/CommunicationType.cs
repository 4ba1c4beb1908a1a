/*
 * Implicitly numbered communication kinds: PNRP is 0 and VNX is 1.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum CommunicationType
    {
        PNRP,
        VNX
    }
}
