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

        // Names the other parts use for the same five types (same values).
        Invalid = None,
        Unknown = None,
        Bool = Boolean,
        Integer = Long,
        Int = Long,
        Int32 = Long,
        Int64 = Long,
        FloatingPoint = Double,
        Float = Double,
        FixedString = String,
        Text = String,
        Text8 = String,

        // Further types named by the screen designer controls and the editors.
        Event = 6,
        FB = 7,
        TextList32 = 8,
        BigInt = 9,
        Boolean4 = 10,
        Byte = 11,
        Float64 = 12,
        Float8 = 13,
        Integer4 = 14,
        Number = 15,
        VOString = 16,
        ViciBool = 17,
        VicoInt32 = 18,
        VicoReal32 = 19,
    }
}
