namespace NORREFEN.SelraTor.Data
{
    public enum   SelraTorPoolingMode
    {
        /// <summary>
        /// Zero means no pooling; the other values name the operator used to combine inputs.
        /// </summary>
        None = 0,
        And = 1,
        Or = 2,
        NAnd = 3,
        NOr = 4,
        Max = 5,
        Min = 6,
        Avg = 7,
        ConCat = 8,
        Any = 9,
        Sum = 10,
        Sequence = 11,
        Not = 12,
        Internal = 13,

        // Name the mapping generator uses for "no pooling" (same value).
        Invalid = None,
    }
}
