/*
 * Static helpers that turn config entries, device addresses and user dialogs into display strings
 * or chosen values for the manager's UI. Config entries become entry and label pairs sorted
 * ordinally by label. A PBX address is shown by its known name when it is listed. The file and
 * address prompts return null when the user does not confirm.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NORREFEN.Data.PowerboxManagement;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.PBXCommon;
using VCCCommunication = NORREFEN.Data.VCCCommunication;

namespace NORREFEN.SelraTor.PowerboxManager
{
  internal class DisplayHelper
  {
    public static List<KeyValuePair<VCCCommunication.ConfigEntry, string>> GetConfigEntriesDisplayValues(List<VCCCommunication.ConfigEntry> configEntries)
    {
      // Labels here omit the client, so entries sharing a ConfigName collapse to the first one
      // seen before sorting; for example, two "Main" entries on different cluster nodes yield one
      // pair.
      return configEntries.Select(x => new KeyValuePair<VCCCommunication.ConfigEntry, string>(x, DisplayHelper.GetConfigEntryDisplayValue(x, false))).DistinctBy(x => x.Value, StringComparer.Ordinal).OrderBy(x => x.Value, StringComparer.Ordinal).ToList();
    }

    public static List<KeyValuePair<VCCCommunication.ConfigEntry, string>> GetConfigEntriesDisplayValuesWithClient(List<VCCCommunication.ConfigEntry> configEntries)
    {
      // No deduplication here, because the client suffix keeps same-named entries on different
      // nodes apart.
      return configEntries.Select(x => new KeyValuePair<VCCCommunication.ConfigEntry, string>(x, DisplayHelper.GetConfigEntryDisplayValue(x, true))).OrderBy(x => x.Value, StringComparer.Ordinal).ToList();
    }

    public static string GetConfigEntryDisplayValue(VCCCommunication.ConfigEntry configEntry, bool includeClient)
    {
      string displayValue = configEntry.ConfigName;
      if (includeClient)
        displayValue = displayValue + " (Client " + Globals.ConvertClusterId(configEntry.ClusterNodeId) + ")";
      return displayValue;
    }

    public static string GetDisplayMachineName(IPAddress address)
    {
      PBXInformation pbxInformation = PBXInformation.Infos.Where(x => x.IP.Equals(address)).FirstOrDefault();
      // When no PBXInformation entry has an equal IP, the address text itself is shown.
      if (pbxInformation == null)
        return address.ToString();
      return pbxInformation.Name;
    }

    public static string RequestConfigFileFromUser(IWin32Window owner)
    {
      return DisplayHelper.RequestFileFromUser(owner, "SelraTor Configuration File|*.cfg");
    }

    public static string RequestFirmwareFileFromUser(IWin32Window owner)
    {
      return DisplayHelper.RequestFileFromUser(owner, "Powerbox Firmware File|*.pst");
    }

    public static string RequestFileFromUser(IWin32Window owner, string filter)
    {
      string fileName = null;
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        openFileDialog.Filter = filter;
        // fileName stays null unless the dialog returns OK, so callers get null on cancel.
        if (openFileDialog.ShowDialog(owner) == DialogResult.OK)
          fileName = openFileDialog.FileName;
      }
      return fileName;
    }

    public static string RequestDeviceAddressFromUser(IWin32Window owner)
    {
      using (FormConnectionDetails connectionDetails = new FormConnectionDetails())
      {
        // Any result other than OK, including closing the dialog, returns null instead of an
        // address.
        if (connectionDetails.ShowDialog(owner) != DialogResult.OK)
          return null;
        return connectionDetails.DeviceAddress;
      }
    }
  }
}
