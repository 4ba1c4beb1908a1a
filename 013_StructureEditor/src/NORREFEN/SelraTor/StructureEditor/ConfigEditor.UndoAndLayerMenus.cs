/*
 * Keeps an undo history of serialized element snapshots, imports layers into the diagram, adds a
 * layer from a dialog, and builds four context submenus from the element layers. After changing
 * elements, an edit calls RecordUndoState. RebuildMenus removes the click handlers from each
 * submenu tree, clears it and then rebuilds it with one path per layer. The leaf item of each path
 * holds its layer in Tag. ImportLayers replaces the layers list and redraws; whether existing
 * nodes are kept depends on the user's answer.
 */
using System;
using System.Linq;
using System.Windows.Forms;

using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.Comparer;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor
{
	public partial class ConfigEditor : UserControl
	{
		#region Undo

		/// <summary>
		/// Snapshots are stored newest first at index 0. In read-only mode nothing is recorded, but
		/// the toolbar and focus still update.
		/// </summary>
		private void RecordUndoState()
		{
			if (!isReadOnly)
			{
				// The list is capped at 20: with 20 entries, index 19 (the oldest) is dropped, and
				// the insert brings it back to 20.
				if (UndoSnapshots.Count == 20)
				{
					UndoSnapshots.RemoveAt(UndoSnapshots.Count - 1);
				}

				UndoSnapshots.Insert(0, SelraTorElements.Serialize(elements));
				// A new edit invalidates any redo history.
				RedoSnapshots.Clear();

				IsChanged = true;
			}

			UpdateToolbarState();

			diagramView?.SetFocus();
		}

		#endregion

		#region Import

		private void ImportLayers(params SelraTorLayer[] objLayers)
		{
			if (objLayers == null || objLayers.Length == 0)
				return;

			// No stays the default, so an empty diagram is never prompted and keepExisting ends up
			// false.
			var result = DialogResult.No;

			if (diagramView.Diagram.Nodes.Count > 0)
			{
				result = CustomMessageBox.Show(WindowType.YesNoCancel, HeaderImage.Question,
					UiResources.MessageLayerAdditional, string.Empty, false, false);

				if (result == DialogResult.Cancel)
					return;
			}

			try
			{
				// The finally block ends the tree update even if drawing throws.
				NavigationTree.BeginUpdate();

				layers.Clear();
				layers.AddRange(objLayers);

				// Only a Yes answer sets keepExisting; it is assigned before the redraw.
				keepExisting = result == DialogResult.Yes;

				DrawElements(DrawStyles.Hierarchy, DrawStyleButton.Checked);

				// With the style button unchecked, each imported block whose Tag is a
				// DesignBlockNode is scrolled into view; null layers, blocks and other tags are
				// skipped.
				if (!DrawStyleButton.Checked)
				{
					foreach (var objLayer in objLayers)
					{
						if (objLayer == null || objLayer.DesignBlocks == null || !objLayer.DesignBlocks.Any())
						{
							continue;
						}

						foreach (var objPrimitive in objLayer.DesignBlocks)
						{
							if (objPrimitive == null)
							{
								continue;
							}

							var objNode = objPrimitive.Tag as DesignBlockNode;

							if (objNode == null)
							{
								continue;
							}

							diagramView.BringIntoView(objNode);
						}
					}
				}
			}
			finally
			{
				NavigationTree.EndUpdate();
			}
		}

		#endregion

		#region Layers

		private void AddLayerFromDialog(bool withBlocks)
		{
			var objDlg = new LayerEditorForm(elements.ElementLayers, null);

			try
			{
				if (objDlg.ShowDialog() == DialogResult.OK)
				{
					elements.AddLayer(objDlg.LayerNamespace, objDlg.LayerName,
						objDlg.LayerDescription, objDlg.LayerNamespaceColor, objDlg.LayerImage,
						CreatePrimitives.GetDesignBlocks(diagramView, withBlocks).ToArray()
					);

					// Undo is recorded only after OK and a successful AddLayer; Cancel leaves the
					// history unchanged.
					RecordUndoState();
				}
			}
			finally
			{
				if (objDlg != null)
					((IDisposable)objDlg).Dispose();
			}
		}

		#endregion

		#region Menus

		private void RebuildMenus()
		{
			try
			{
				contextMenu.SuspendLayout();

				// Handlers are removed across the whole subtree before its items are cleared.
				DetachMenuHandlers(addLayerMenuItem, OnAddPrimitivesClicked);
				addLayerMenuItem.DropDownItems.Clear();

				DetachMenuHandlers(middleMenuItem, OnPopulateLayerClicked);
				middleMenuItem.DropDownItems.Clear();

				DetachMenuHandlers(leafMenuItem, OnAddDesignBlocksClicked);
				leafMenuItem.DropDownItems.Clear();

				DetachMenuHandlers(elementsMenuItem, OnPopulateDiagramLayerClicked);
				elementsMenuItem.DropDownItems.Clear();

				var objLayers = elements.ElementLayers.ToList();
				// Sorting fixes the order in which items are created, so submenus follow
				// LayerComparer.Default.
				objLayers.Sort(LayerComparer.Default);

				foreach (var objLayer in objLayers)
				{
					AddLayerMenuItems(objLayer);
				}

				// All four submenus are enabled only when at least one layer exists.
				addLayerMenuItem.Enabled
					= middleMenuItem.Enabled
					= leafMenuItem.Enabled
					= elementsMenuItem.Enabled
					= objLayers.Count > 0;
			}
			finally
			{
				contextMenu.ResumeLayout();
			}
		}

		private void AddLayerMenuItems(SelraTorLayer layer)
		{
			string layerPath;
			ToolStripMenuItem menuItem;

			// A null layer or a blank namespace falls back to RootNamespacePrefix.
			var sNamespace = layer != null && !string.IsNullOrWhiteSpace(layer.Namespace)
				? layer.Namespace
				: RootNamespacePrefix;

			layerPath = sNamespace + LayerNamespaceSeparators.PrimaryAttributeNamespaceSeparator + layer.Name;

			menuItem = null;
			// Each dot-separated segment is found or created one level deeper, so "Core.Io.Disk"
			// yields Core > Io > Disk. A blank segment returns null and restarts the walk at the
			// root. A blank last segment leaves no leaf to tag.
			foreach (var sPart in layerPath.Split('.'))
			{
				menuItem = FindOrAddMenuItem(menuItem ?? addLayerMenuItem, sPart);
			}

			if (menuItem != null)
			{
				menuItem.Tag = layer;
				menuItem.Image = GetImage(layer);
				menuItem.Click += OnAddPrimitivesClicked;
			}

			// The same walk is repeated for each remaining submenu, each with its own handler.
			menuItem = null;
			foreach (var sPart in layerPath.Split('.'))
			{
				menuItem = FindOrAddMenuItem(menuItem ?? middleMenuItem, sPart);
			}

			if (menuItem != null)
			{
				menuItem.Tag = layer;
				menuItem.Image = GetImage(layer);
				menuItem.Click += OnPopulateLayerClicked;
			}

			menuItem = null;
			foreach (var sPart in layerPath.Split('.'))
			{
				menuItem = FindOrAddMenuItem(menuItem ?? leafMenuItem, sPart);
			}

			if (menuItem != null)
			{
				menuItem.Tag = layer;
				menuItem.Image = GetImage(layer);
				menuItem.Click += OnAddDesignBlocksClicked;
			}

			menuItem = null;
			foreach (var sPart in layerPath.Split('.'))
			{
				menuItem = FindOrAddMenuItem(menuItem ?? elementsMenuItem, sPart);
			}

			if (menuItem != null)
			{
				menuItem.Tag = layer;
				menuItem.Image = GetImage(layer);
				menuItem.Click += OnPopulateDiagramLayerClicked;
			}
		}

		/// <summary>
		/// Matching is ordinal and case-insensitive, so "io" reuses an existing "IO" item.
		/// </summary>
		private ToolStripMenuItem FindOrAddMenuItem(ToolStripMenuItem parent, string name)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				return null;
			}

			foreach (ToolStripMenuItem x in parent.DropDownItems)
			{
				if (string.Compare(x.Text, name, StringComparison.OrdinalIgnoreCase) == 0)
				{
					return x;
				}
			}

			var objMenu = new ToolStripMenuItem(name);

			parent.DropDownItems.Add(objMenu);

			return objMenu;
		}

		/// <summary>
		/// Recurses through every descendant; a null item ends that branch.
		/// </summary>
		private void DetachMenuHandlers(ToolStripMenuItem item, EventHandler handler)
		{
			if (item != null)
			{
				item.Click -= handler;
			}
			else
			{
				return;
			}

			foreach (ToolStripMenuItem i in item.DropDownItems)
			{
				DetachMenuHandlers(i, handler);
			}
		}

		#endregion
	}
}
