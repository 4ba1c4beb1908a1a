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
      // Entries whose names match collapse to one pair, and the first one in list order is kept.
      // The rest are sorted by name with ordinal, case-sensitive comparison.
      return configEntries.Select<VCCCommunication.ConfigEntry, KeyValuePair<VCCCommunication.ConfigEntry, string>>((Func<VCCCommunication.ConfigEntry, KeyValuePair<VCCCommunication.ConfigEntry, string>>) (x => new KeyValuePair<VCCCommunication.ConfigEntry, string>(x, DisplayHelper.GetConfigEntryDisplayValue(x, false)))).DistinctBy<KeyValuePair<VCCCommunication.ConfigEntry, string>, string>((Func<KeyValuePair<VCCCommunication.ConfigEntry, string>, string>) (x => x.Value), (IEqualityComparer<string>) StringComparer.Ordinal).OrderBy<KeyValuePair<VCCCommunication.ConfigEntry, string>, string>((Func<KeyValuePair<VCCCommunication.ConfigEntry, string>, string>) (x => x.Value), (IComparer<string>) StringComparer.Ordinal).ToList<KeyValuePair<VCCCommunication.ConfigEntry, string>>();
    }

    public static List<KeyValuePair<VCCCommunication.ConfigEntry, string>> GetConfigEntriesDisplayValuesWithClient(List<VCCCommunication.ConfigEntry> configEntries)
    {
      // No duplicates are removed here, so every entry stays even if two show the same text.
      // Sorting is ordinal.
      return configEntries.Select<VCCCommunication.ConfigEntry, KeyValuePair<VCCCommunication.ConfigEntry, string>>((Func<VCCCommunication.ConfigEntry, KeyValuePair<VCCCommunication.ConfigEntry, string>>) (x => new KeyValuePair<VCCCommunication.ConfigEntry, string>(x, DisplayHelper.GetConfigEntryDisplayValue(x, true)))).OrderBy<KeyValuePair<VCCCommunication.ConfigEntry, string>, string>((Func<KeyValuePair<VCCCommunication.ConfigEntry, string>, string>) (x => x.Value), (IComparer<string>) StringComparer.Ordinal).ToList<KeyValuePair<VCCCommunication.ConfigEntry, string>>();
    }

    public static string GetConfigEntryDisplayValue(VCCCommunication.ConfigEntry configEntry, bool includeClient)
    {
      string str = configEntry.ConfigName;
      if (includeClient)
        str = str + " (Client " + Globals.ConvertClusterId(unchecked ((int) configEntry.ClusterNodeId)) + ")";
      return str;
    }

    public static string GetDisplayMachineName(IPAddress address)
    {
      // A known machine name is matched by value equality on the address. When several infos share
      // an address, the first one wins.
      PBXInformation pbxInformation = PBXInformation.Infos.Where<PBXInformation>((Func<PBXInformation, bool>) (x => x.IP.Equals((object) address))).FirstOrDefault<PBXInformation>();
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

    /// <summary>
    /// Returns null when the dialog is cancelled or closed, so callers must check for null before
    /// using the path.
    /// </summary>
    public static string RequestFileFromUser(IWin32Window owner, string filter)
    {
      string str = (string) null;
      // Disposing releases the dialog, and the file name is read before that happens.
      using (OpenFileDialog openFileDialog = new OpenFileDialog())
      {
        openFileDialog.Filter = filter;
        if (openFileDialog.ShowDialog(owner) == DialogResult.OK)
          str = openFileDialog.FileName;
      }
      return str;
    }

    /// <summary>
    /// Returns null unless the user confirms with OK. The address is read before disposal.
    /// </summary>
    public static string RequestDeviceAddressFromUser(IWin32Window owner)
    {
      using (FormConnectionDetails connectionDetails = new FormConnectionDetails())
      {
        if (connectionDetails.ShowDialog(owner) != DialogResult.OK)
          return (string) null;
        return connectionDetails.DeviceAddress;
      }
    }
  }
}
