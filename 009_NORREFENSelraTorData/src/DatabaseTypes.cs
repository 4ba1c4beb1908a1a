namespace NORREFEN.SelraTor.Data
{
    public enum   DatabaseTypes
    {
        /// <summary>
        /// Explicit values keep the numbers fixed if members are reordered.
        /// </summary>
        SQL = 0,
        Vector = 1,
    }
}
