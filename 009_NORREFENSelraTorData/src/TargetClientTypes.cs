/*
 * Bit flags, so Server | MiniServer (value 3) targets both client types.
 */
using System;

namespace NORREFEN.SelraTor.Data
{
    [Flags]
    public enum   TargetClientTypes
    {
        Server = 1,
        MiniServer = 2,
    }
}
