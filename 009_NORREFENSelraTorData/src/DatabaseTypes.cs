namespace NORREFEN.SelraTor.Data
{
    public enum   DatabaseTypes
    {
        /// <summary>
        /// Explicit values keep the numbers fixed if members are reordered.
        /// </summary>
        SQL = 0,
        Vector = 1,

        // Names the database functions and the editor use for SQL Server (same value).
        SqlServer = SQL,
        MSSQL = SQL,
    }
}
