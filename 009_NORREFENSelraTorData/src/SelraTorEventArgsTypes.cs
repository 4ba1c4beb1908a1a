/*
 * Event argument kinds, from Input at 0 up to STRING_TYPE at 7, marked Serializable.
 */
using System;

namespace NORREFEN.SelraTor.Data
{
    [Serializable()]
    public enum   SelraTorEventArgsTypes
    {
        Input = 0,
        Output = 1,
        Client = 2,
        KeepAlive = 3,
        Command = 4,
        Setup = 5,
        Value = 6,
        STRING_TYPE = 7,
    }
}
