/*
 * Turns fault location IDs, error type IDs and (type, location) pairs into display text, using a
 * fault-memory definition read from the client. Initialize must run first: when the read returns a
 * definition, BuildLookups fills three ushort-keyed dictionaries and the default texts from it.
 * Until then the dictionaries are null, and each getter returns a string from Module, followed by
 * the ID for locations and types. When a lookup misses, the getter uses the definition's default
 * text instead.
 */
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;
using NORREFEN.SelraTor.Data.PBXCommon.PST;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.PowerboxManager.ErrorLog;

internal class FaultMemoryManager
{
  private const string cFaultMemoryFilename = "FaultMemory.xml";
  private const string cFaultID_NoLocation = "No error location info available -> ID is: ";
  private const string cErrTypeID_NoType = "No error type info available -> ID is: ";
  private const string cErrTypeID_NoTypeInfo = "No further info available.";
  private FaultMemory _FaultMemoryXML;
  private Dictionary<ushort, string> _FaultLocations;
  private Dictionary<ushort, string> _Types;
  private Dictionary<ushort, NORREFEN.SelraTor.Data.PBXCommon.PST.FaultMemoryInformationErrorTypeErrorLocations[]> _Information;
  private string _DefaultFaultLocationText;
  private string _DefaultTypeText;
  private string _DefaultTypeInfoText;

  /// <summary>
  /// Resets the three defaults to empty before anything else, so a definition without defaults
  /// leaves empty strings rather than values from an earlier build.
  /// </summary>
  private void BuildLookups()
  {
    _DefaultFaultLocationText = string.Empty;
    _DefaultTypeText = string.Empty;
    _DefaultTypeInfoText = string.Empty;
    if (_FaultMemoryXML == null)
      return;
    FaultMemoryLocationsErrorLocationDefinition[] errorLocationDefinition = _FaultMemoryXML.Locations.ErrorLocationDefinition;
    _FaultLocations = new Dictionary<ushort, string>();
    int locationIndex = 0;
    while (locationIndex < errorLocationDefinition.Length)
    {
      FaultMemoryLocationsErrorLocationDefinition locationDefinition = errorLocationDefinition[locationIndex];
      // Indexer assignment rather than Add, so a duplicate Value does not throw; the later entry
      // overwrites the earlier one.
      _FaultLocations[locationDefinition.Value] = locationDefinition.Desc;
      checked { ++locationIndex; }
    }
    FaultMemoryTypesErrorTypeDefinition[] errorTypeDefinitions = _FaultMemoryXML.Types.ErrorTypeDefinition;
    _Types = new Dictionary<ushort, string>();
    int typeIndex = 0;
    while (typeIndex < errorTypeDefinitions.Length)
    {
      FaultMemoryTypesErrorTypeDefinition errorTypeDefinition = errorTypeDefinitions[typeIndex];
      _Types[errorTypeDefinition.Value] = errorTypeDefinition.Desc;
      checked { ++typeIndex; }
    }
    // Keyed by error type; each value is an array of location groups, and each group carries its
    // own ranges and text for GetInformationText.
    FaultMemoryInformationErrorType[] errorType = _FaultMemoryXML.Information.ErrorType;
    _Information = new Dictionary<ushort, NORREFEN.SelraTor.Data.PBXCommon.PST.FaultMemoryInformationErrorTypeErrorLocations[]>();
    int informationIndex = 0;
    while (informationIndex < errorType.Length)
    {
      FaultMemoryInformationErrorType faultMemoryInformationErrorType = errorType[informationIndex];
      _Information[faultMemoryInformationErrorType.Value] = faultMemoryInformationErrorType.ErrorLocations;
      checked { ++informationIndex; }
    }
    // A null default in the definition keeps the empty string set at the top.
    if (_FaultMemoryXML.Locations.Default != null)
    {
      _DefaultFaultLocationText = _FaultMemoryXML.Locations.Default;
    }
    if (_FaultMemoryXML.Types.Default != null)
    {
      _DefaultTypeText = _FaultMemoryXML.Types.Default;
    }
    if (_FaultMemoryXML.Information.Default != null)
    {
      _DefaultTypeInfoText = _FaultMemoryXML.Information.Default;
    }
  }

  public void Initialize(SelraTorClient client)
  {
    // If this returns null, BuildLookups is skipped, so the dictionaries and defaults stay as they
    // were (null and null-backed fallbacks on a first call).
    _FaultMemoryXML = SaveLoadHelper.ReadPropertyFromClient<FaultMemory>(Module.cw<string>(3155134411U), client);
    if (_FaultMemoryXML != null)
      BuildLookups();
  }

  public string GetLocationText(ushort locationId)
  {
    if (_FaultLocations == null)
      return Module.cz<string>(2913694556U) + locationId.ToString();
    if (_FaultLocations.ContainsKey(locationId))
      return _FaultLocations[locationId];
    // A miss appends the ID after the default text and a Module separator, so the caller still
    // sees which ID failed, e.g. ID 7 ends in "7".
    return _DefaultFaultLocationText + Module.cx<string>(602461806U) + locationId.ToString();
  }

  public string GetTypeText(ushort typeId)
  {
    if (_Types == null)
      return Module.cx<string>(1223161506U) + typeId.ToString();
    if (_Types.ContainsKey(typeId))
      return _Types[typeId];
    return _DefaultTypeText + Module.da<string>(3786247022U) + typeId.ToString();
  }

  public string GetInformationText(ushort type, ushort location)
  {
    if (_Information == null)
      return Module.cz<string>(2410337249U);
    // Groups and their ranges are scanned in order, and the first range containing the location
    // wins. Both bounds are inclusive: a range of Start 10 and End 20 matches locations 10 through
    // 20, but not 21.
    if (_Information.ContainsKey(type))
    {
      NORREFEN.SelraTor.Data.PBXCommon.PST.FaultMemoryInformationErrorTypeErrorLocations[] errorLocationsArray = _Information[type];
      int index = 0;
      while (index < errorLocationsArray.Length)
      {
        NORREFEN.SelraTor.Data.PBXCommon.PST.FaultMemoryInformationErrorTypeErrorLocations errorLocations = errorLocationsArray[index];
        NORREFEN.SelraTor.Data.PBXCommon.PST.FaultMemoryInformationErrorTypeErrorLocationsErrorLocation[] ranges = errorLocations.ErrorLocation;
        int rangeIndex = 0;
        while (rangeIndex < ranges.Length)
        {
          NORREFEN.SelraTor.Data.PBXCommon.PST.FaultMemoryInformationErrorTypeErrorLocationsErrorLocation locationsErrorLocation = ranges[rangeIndex];
          if (locationsErrorLocation.Start <= location && locationsErrorLocation.End >= location)
            return errorLocations.ErrorText;
          checked { ++rangeIndex; }
        }
        checked { ++index; }
      }
    }
    // Reached for an unknown type and for a known type with no matching range; it is empty if the
    // definition had no default.
    return _DefaultTypeInfoText;
  }
}
