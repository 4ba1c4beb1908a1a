/*
 * Supports the Powerbox manager UI with a comparer that orders cluster node controls by client
 * name, a double-buffered list view, and static helpers. The helpers label configuration entries,
 * resolve PBX names from IP addresses and show file or address dialogs. Configuration listings
 * build a display name for each entry, optionally drop repeated names through the local DistinctBy
 * extension, then sort the results ordinally.
 */
using System;
using System.Collections.Generic;
using System.IO.Compression;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using NORREFEN.Data.PowerboxManagement;
using NORREFEN.Data.VCCCommunication;
using NORREFEN.EcuFlasher;
using NORREFEN.ModeOne.Data.Interfaces;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator;
using NORREFEN.SelraTor.Data.PBXCommon;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinGrid;
using Infragistics.Win.UltraWinListView;

internal class ControlNameComparer : IComparer<Control>
{
    private readonly ToggleState sortOrder;

    public ControlNameComparer(ToggleState sorting)
    {
        sortOrder = sorting;
    }

    public int Compare(Control x, Control y)
    {
        var nodeX = x as ClusterNodeControl;
        var nodeY = y as ClusterNodeControl;
        // If either control is not a ClusterNodeControl, or the toggle state is neither Ascending
        // nor Descending, the comparison falls through to an ascending ordinal comparison of
        // Control.Name.
        if (nodeX != null && nodeY != null)
        {
            switch (sortOrder)
            {
                case ToggleState.Ascending:
                    return string.Compare(nodeX.ClientName, nodeY.ClientName, StringComparison.Ordinal);
                case ToggleState.Descending:
                    return string.Compare(nodeY.ClientName, nodeX.ClientName, StringComparison.Ordinal);
            }
        }
        return string.Compare(x.Name, y.Name, StringComparison.Ordinal);
    }
}

internal class DoubleBufferedListView : ListView
{
    public DoubleBufferedListView()
    {
        DoubleBuffered = true;
    }
}

internal class ConfigurationHelper
{
    /// <summary>
    /// Entries sharing the same ConfigName collapse to the first one met in the input, because
    /// DistinctBy keeps the first item per key. The remaining entries are then sorted ordinally by
    /// name.
    /// </summary>
    public static List<KeyValuePair<ConfigEntry, string>> ListDistinctEntries(List<ConfigEntry> configEntries)
    {
        return configEntries.Select(x => new KeyValuePair<ConfigEntry, string>(x, BuildConfigName(x, false))).DistinctBy(x => x.Value, StringComparer.Ordinal).OrderBy(x => x.Value, StringComparer.Ordinal).ToList();
    }

    public static List<KeyValuePair<ConfigEntry, string>> ListEntriesWithClient(List<ConfigEntry> configEntries)
    {
        return configEntries.Select(x => new KeyValuePair<ConfigEntry, string>(x, BuildConfigName(x, true))).OrderBy(x => x.Value, StringComparer.Ordinal).ToList();
    }

    public static string BuildConfigName(ConfigEntry configEntry, bool includeClient)
    {
        var result = configEntry.ConfigName;
        if (includeClient)
            result = result + " (" + NORREFEN.SelraTor.Data.Globals.ConvertClusterId(configEntry.ClusterNodeId) + ")";
        return result;
    }

    public static string FindPbxNameByAddress(IPAddress address)
    {
        var pbxInformation = PBXInformation.Infos.Where(x => x.IP.Equals(address)).FirstOrDefault();
        // Falls back to the address's own string form when no known PBX has a matching IP.
        if (pbxInformation == null)
            return address.ToString();
        return pbxInformation.Name;
    }

    public static string PickFile(IWin32Window owner)
    {
        return ShowOpenFileDialog(owner, "Executables (*.exe)|*.exe");
    }

    public static string PickFileAlternate(IWin32Window owner)
    {
        return ShowOpenFileDialog(owner, "Zip files (*.zip)|*.zip");
    }

    public static string ShowOpenFileDialog(IWin32Window owner, string filter)
    {
        string str = null;
        using (var openFileDialog = new OpenFileDialog())
        {
            openFileDialog.Filter = filter;
            // Stays null when the dialog is cancelled or closed.
            if (openFileDialog.ShowDialog(owner) == DialogResult.OK)
                str = openFileDialog.FileName;
        }
        return str;
    }

    public static string PromptDeviceAddress(IWin32Window owner)
    {
        string address;
        using (var formConnectionDetails = new FormConnectionDetails())
        {
            // Any result other than OK returns null before the address is read.
            if (formConnectionDetails.ShowDialog(owner) != DialogResult.OK)
                return null;
            address = formConnectionDetails.DeviceAddress;
        }
        return address;
    }
}

internal static class EnumerableExtensions
{
    public static IEnumerable<T0> DistinctBy<T0, T1>(this IEnumerable<T0> source, Func<T0, T1> keySelector)
    {
        return source.DistinctBy(keySelector, null);
    }

    public static IEnumerable<T0> DistinctBy<T0, T1>(this IEnumerable<T0> source, Func<T0, T1> keySelector, IEqualityComparer<T1> comparer)
    {
        // A null comparer makes the HashSet use default key equality. Add returns false for a
        // repeated key, so only the first item per key is yielded, lazily and in source order.
        var seenKeys = new HashSet<T1>(comparer);
        foreach (var item in source)
        {
            if (seenKeys.Add(keySelector(item)))
            {
                yield return item;
            }
        }
    }
}
