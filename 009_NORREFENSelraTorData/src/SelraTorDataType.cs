using System;

namespace NORREFEN.SelraTor.Data
{
    public enum   SelraTorDataType
    {
        /// <summary>
        /// Zero means no type, so a default value carries no data type.
        /// </summary>
        None = 0,
        Boolean = 1,
        Double = 2,
        Long = 3,
        String = 4,
        Object = 5,
    }
}
