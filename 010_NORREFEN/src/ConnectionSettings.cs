/*
 * Holds a connector's id, data type and connection string together.
 */
using NORREFEN.SelraTor.Data;

internal class ConnectionSettings
{
    public int ConnectorId { get; set; }

    public SelraTorDataType DataType { get; set; }

    public string ConnectionString { get; set; }
}
