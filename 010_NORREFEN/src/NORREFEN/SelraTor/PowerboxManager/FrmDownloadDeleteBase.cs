using System;
using System.Collections.Generic;
using Infragistics.Win.UltraWinListView;
using VCC = NORREFEN.Data.VCCCommunication;


namespace NORREFEN.SelraTor.PowerboxManager
{
	/// <summary>
	/// Base form to check/uncheck group box parsed config entries display values.
	/// E.g. called to check or uncheck calibrations to flash to node.
	/// </summary>
	internal class FrmDownloadDeleteBase : FrmWorker
	{
		/// <summary>
		/// Data member to describe the cluster node to force to check or uncheck config enetrie to download or delete.
		/// Is checked if not null at constructor.
		/// </summary>
		protected VCC.IdentifiedClusterNode Node;

		/// <summary>
		/// Data member with all parameter config entries the node supports.
		/// Is checked if not null at constructor.
		/// </summary>
		protected List<VCC.ConfigEntry> ConfigEntries;

		/// <summary>
		/// Declare default constructor private to forcing using parameterized constructor.
		/// </summary>
		private FrmDownloadDeleteBase()
			: base()
		{
		}

		/// <summary>
		/// Default constructor of FrmDownloadDeleteBase to force
		/// to check or uncheck config entries (calibrations or parameters) to download or delete.
		/// </summary>
		/// <param name="node">Cluster node to check or uncheck config entries.</param>
		/// <param name="configEntries">List of config entries to check or uncheck.</param>
		public FrmDownloadDeleteBase(VCC.IdentifiedClusterNode node, List<VCC.ConfigEntry> configEntries)
			: base()
		{
			// ArgumentNullException:  node - node is null.
			if (node == null)
				throw new ArgumentNullException("node");

			// ArgumentNullException:  configEntries - configEntries is null.
			if (configEntries == null)
				throw new ArgumentNullException("configEntries");

			Node = node;

			ConfigEntries = configEntries;
		}

		/// <summary>
		/// Fills the list view once on load; a derived form must override both GetListView and
		/// GetConfigEntriesDisplayValues, since the defaults return null and the loop would throw.
		/// </summary>
		protected override void OnLoad(EventArgs e)
		{
			// In the designer there is no node or entry data, so population is skipped.
			if (DesignMode)
				return;

			UltraListView lv = GetListView();

			// Add parameters or calibrations to list view items collection.
			foreach (KeyValuePair<VCC.ConfigEntry, string> pair in GetConfigEntriesDisplayValues())
			{
				// A fresh GUID keeps every item key unique even when two entries share a display
				// text.
				UltraListViewItem ulvi = new UltraListViewItem(System.Guid.NewGuid().ToString());
				ulvi.Value = pair.Value;
				// To avoid translation of parameter or calibration with many objects we use the tag here forcing also easier displayed names in list view.
				ulvi.Tag = pair.Key;
				lv.Items.Add(ulvi);
			}

			// Important call to perform default load event.
			base.OnLoad(e);
		}

		/// <summary>
		/// Returns the FrmDownloadDelete list view with items to check or uncheck config entries.
		/// Is implemented by child class.
		/// Default value is null.
		/// </summary>
		/// <returns>UltraLsitView child object.</returns>
		protected virtual UltraListView GetListView()
		{
			return null;
		}

		/// <summary>
		/// Returns the FrmDownloadDelete list view items config entries.
		/// Is implemented by child class.
		/// Default value is null.
		/// </summary>
		/// <returns>FrmDownloadDelete Ul list view items config entries.</returns>
		protected virtual List<KeyValuePair<VCC.ConfigEntry, string>> GetConfigEntriesDisplayValues()
		{
			return null;
		}

		/// <summary>
		/// Checks all config entries to download or delete config entry from node(s).
		/// </summary>
		protected virtual void CheckAll()
		{
			// Throws when GetListView is not overridden, because the default returns null.
			GetListView().Items.SetCheckState(System.Windows.Forms.CheckState.Checked);
		}

		/// <summary>
		/// Unchecks all config entries to download or delete config entry from node(s).
		/// </summary>
		protected virtual void CheckNone()
		{
			GetListView().Items.SetCheckState(System.Windows.Forms.CheckState.Unchecked);
		}
	}
}
