/*
 * Refines a data type: zero means no subtype, one means a byte array.
 */
namespace NORREFEN.SelraTor.Data
{
    public enum   SelraTorDataSubType
    {
        None = 0,
        ByteArray = 1,
    }
}
