using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.PowerboxManager
{
  /// <summary>
  /// Simple class to hold connector information
  /// </summary>
  internal class ConnectorInformation
  {
    /// <summary>
    /// Connector id
    /// </summary>
    public int ConnectorId { get; set; }

    /// <summary>
    /// Data type
    /// </summary>
    public SelraTorDataType DataType { get; set; }

    /// <summary>
    /// Connection string
    /// </summary>
    public string ConnectionString { get; set; }
  }
}
