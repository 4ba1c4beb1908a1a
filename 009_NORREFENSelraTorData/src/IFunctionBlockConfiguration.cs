using System;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Schnittstelle zur Sammlung aller Parameter eines FB
    /// </summary>
    public interface IFunctionBlockConfiguration
    {
        /// <summary>
        /// Gibt True zurück, wenn die Konfiguration geändert wurde, ansonsten False
        /// </summary>
        bool IsChanged  { get; set; }
        /// <summary>
        /// Holt einen Pipe " seperierten String mit den Konfigurationsparametern
        /// </summary>
        string GetValuesPipeString();
    }
}
