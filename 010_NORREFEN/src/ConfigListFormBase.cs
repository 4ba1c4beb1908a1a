/*
 * Shows the configuration entries of a cluster node as items in a list view supplied by a
 * subclass. On load it asks the subclass for that view and for entry-and-text pairs, adding one
 * item per pair. The check helpers act on the same view.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using NORREFEN.Data.VCCCommunication;
using Infragistics.Win.UltraWinListView;

internal class ConfigListFormBase : BusyForm
{
	protected IdentifiedClusterNode clusterNode;

	protected List<ConfigEntry> entries;

    /// <summary>
    /// Derived classes cannot reach this, so every instance passes the null checks below.
    /// </summary>
    private ConfigListFormBase()
	{
	}

	public ConfigListFormBase(IdentifiedClusterNode node, List<ConfigEntry> configEntries)
	{
		if ((node == null))
		{
			throw new ArgumentNullException("node");
		}
		if (configEntries == null)
		{
			throw new ArgumentNullException("configEntries");
		}
		clusterNode = node;
		entries = configEntries;
	}

	protected override void OnLoad(EventArgs e)
	{
		if (!base.DesignMode)
		{
			var ultraListView = GetListView();
			foreach (var current in GetDisplayEntries())
			{
				// Each item key is a fresh GUID, so duplicate entries still get distinct keys; the
				// entry travels in Tag and its text in Value.
				var guid = Guid.NewGuid();
				var item = new UltraListViewItem(guid.ToString())
				{
					Value = current.Value,
					Tag = current.Key
				};
				ultraListView.Items.Add(item);
			}
			// In design mode neither the items nor the base Load handling run.
			base.OnLoad(e);
		}
	}

	/// <summary>
	/// Both hooks return null here, so a subclass that does not override them makes OnLoad throw a
	/// NullReferenceException.
	/// </summary>
	protected virtual UltraListView GetListView()
	{
		return null;
	}

	protected virtual List<KeyValuePair<ConfigEntry, string>> GetDisplayEntries()
	{
		return null;
	}

	protected virtual void CheckAll()
	{
		GetListView().Items.SetCheckState(CheckState.Checked);
	}

	protected virtual void UncheckAll()
	{
		GetListView().Items.SetCheckState(CheckState.Unchecked);
	}
}
