namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Schnittstelle, um an die Konfigurationsdaten via Properties zu gelangen.
    /// </summary>
    public interface  ISelraTorComponentConfiguration
    {
        /// <summary>
        /// Gibt das Interface IFunctionBlockConfiguration zurück
        /// </summary>
        IFunctionBlockConfiguration Configuration { get; }
    }
}
