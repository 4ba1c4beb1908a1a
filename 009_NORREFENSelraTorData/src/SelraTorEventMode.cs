namespace NORREFEN.SelraTor.Data
{
    public enum SelraTorEventMode
    {
        /// <summary>
        /// Kein Transport der Datenpunkte
        /// </summary>
        None,
        /// <summary>
        /// Transport aller Datenpunkte
        /// </summary>
        All,
        /// <summary>
        /// Transport der gezielten Datenpunkte
        /// </summary>
        Selected
    }
}
