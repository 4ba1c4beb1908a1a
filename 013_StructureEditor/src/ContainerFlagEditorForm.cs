/*
 * Edits how a container's input and output flags are ordered and spaced, working on a private copy
 * and writing the result back only when OK is pressed. The constructor pastes the container into
 * its own element collection to get the copy, then pairs each copied connector with the original
 * connector at the same position. Two list boxes hold the copy's flags mixed with placeholder
 * strings. Every edit (move, add, delete, property change) ends in UpdateLists, which renumbers
 * the copy's flag indices from list positions and redraws the copy in the diagram. On OK,
 * btnOk_Click pushes each edited flag and its index back onto the original through the connector
 * map.
 */
using NORREFEN.Helper.GUI;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor;
using NORREFEN.SelraTor.StructureEditor.Data;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using Infragistics.Win;
using Infragistics.Win.Misc;
using Infragistics.Win.UltraWinToolTip;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

internal class ContainerFlagEditorForm : Form
{
	#region Fields

	/// <summary>
	/// The container passed in; only btnOk_Click writes to it.
	/// </summary>
	private readonly SelraTorContainer container;

	/// <summary>
	/// Working copy that the lists, property grid and diagram all edit and show.
	/// </summary>
	private readonly SelraTorContainer clone;

	/// <summary>
	/// Maps each connector of the copy to the original connector at the same position; btnOk_Click
	/// looks up every copied flag's connector here, so a missing key would throw.
	/// </summary>
	private readonly Dictionary<SelraTorConnector, SelraTorConnector> conns = new Dictionary<SelraTorConnector, SelraTorConnector>();

	/// <summary>
	/// Holds only the pasted copy, so a lookup by name returns the copy and not the original.
	/// </summary>
	private readonly SelraTorElements elements = new SelraTorElements();

	private readonly DiagramEx diagram;

	private System.ComponentModel.IContainer components = null;

	private System.Windows.Forms.Panel panel1;

	private Infragistics.Win.Misc.UltraButton btnOk;

	private Infragistics.Win.Misc.UltraButton btnCancel;

	private System.Windows.Forms.Panel panel4;

	private System.Windows.Forms.Panel panel3;

	private Infragistics.Win.Misc.UltraGroupBox groupBox1;

	private DiagramViewEx diagramView;

	private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox2;

	private System.Windows.Forms.Panel panel2;

	private ConnectorListBox lbInputConnectors;

	private Infragistics.Win.Misc.UltraButton btnMoveConnectorUp;

	private Infragistics.Win.Misc.UltraButton btnMoveConnectorDown;

	private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox3;

	private System.Windows.Forms.Panel panel5;

	private Infragistics.Win.Misc.UltraButton btnMoveDesignConnectorDown;

	private Infragistics.Win.Misc.UltraButton btnMoveDesignConnectorUp;

	private ConnectorListBox lbOutputConnectors;

	private Infragistics.Win.Misc.UltraGroupBox ultraGroupBox1;

	private Infragistics.Win.UltraWinForm.UltraFormManager ultraFormManager1;

	private Infragistics.Win.UltraWinForm.UltraFormDockArea _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left;

	private Infragistics.Win.UltraWinForm.UltraFormDockArea _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right;

	private Infragistics.Win.UltraWinForm.UltraFormDockArea _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top;

	private Infragistics.Win.UltraWinForm.UltraFormDockArea _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom;

	private System.Windows.Forms.PropertyGrid propertyGrid;

	private Infragistics.Win.Misc.UltraButton btnDeleteDesignConnector;

	private Infragistics.Win.Misc.UltraButton btnDeleteConnector;

	private Infragistics.Win.Misc.UltraButton btnAddInputPlaceholder;

	private Infragistics.Win.Misc.UltraButton btnAddOutputPlaceholder;

	private UltraToolTipManager ultraToolTipManager1;

	private HeaderPanel headerPanel1;

	#endregion

	#region Constructor

	public ContainerFlagEditorForm(SelraTorContainer container)
	{
		// A null container throws here, before anything is pasted or built.
		this.container = container ?? throw new ArgumentException(Module.bp<string>(3715694684u), Module.bs<string>(2977556255u));
		elements.PasteDesignItems(new List<DesignItem>
		{
			container
		}, null, PasteMode.Default, false, false);
		// The copy is found by the original's name; this works because elements holds nothing but
		// this one paste.
		this.clone = elements.GetContainerByName(container.Name);
		// Must run before DiagramEx is built, since diagramView is created inside it.
		this.InitializeComponent();
		this.diagram = new DiagramEx(this.diagramView);
		this.diagram.CellClicked += new EventHandler<MindFusion.Diagramming.CellEventArgs>(this.diagram_CellClicked);
		this.diagramView.Diagram.BackBrush = new MindFusion.Drawing.SolidBrush(this.groupBox1.BackColor);
		// Pairs connectors by position: the n-th copied input maps to the n-th original input.
		// ElementAt throws if the copy has fewer connectors than the original.
		int num = 0;
		foreach (SelraTorConnector connectorInput in container.ConnectorInputs)
		{
			this.conns[this.clone.ConnectorInputs.ElementAt(num)] = connectorInput;
			num++;
		}
		num = 0;
		foreach (SelraTorConnector connectorOutput in container.ConnectorOutputs)
		{
			this.conns[this.clone.ConnectorOutputs.ElementAt(num)] = connectorOutput;
			num++;
		}
		this.ultraToolTipManager1.SetUltraToolTip(this.btnAddInputPlaceholder, new UltraToolTipInfo(Module.bs<string>(4118583313u), ToolTipImage.Default, string.Empty, DefaultableBoolean.True));
		this.ultraToolTipManager1.SetUltraToolTip(this.btnAddOutputPlaceholder, new UltraToolTipInfo(Module.br<string>(1340185589u), ToolTipImage.Default, string.Empty, DefaultableBoolean.True));
		this.ultraToolTipManager1.SetUltraToolTip(this.btnDeleteDesignConnector, new UltraToolTipInfo(Module.bs<string>(1645153388u), ToolTipImage.Default, string.Empty, DefaultableBoolean.True));
		this.ultraToolTipManager1.SetUltraToolTip(this.btnDeleteConnector, new UltraToolTipInfo(Module.br<string>(3284347896u), ToolTipImage.Default, string.Empty, DefaultableBoolean.True));
	}

	#endregion

	#region Event Handler

	/// <summary>
	/// A changed property may alter the flag's text or drawing, so the grid is refreshed and the
	/// lists are renumbered and redrawn.
	/// </summary>
	private void propertyGridEx_PropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
	{
		this.propertyGrid.Refresh();
		this.UpdateLists();
	}

	#endregion

	#region Form Event Handler

	protected override void OnLoad(EventArgs e)
	{
		base.OnLoad(e);
		this.PopulateLists();
	}

	/// <summary>
	/// Keeps the whole container drawing visible after a resize.
	/// </summary>
	protected override void OnSizeChanged(EventArgs e)
	{
		base.OnSizeChanged(e);
		this.diagramView.ZoomToFit();
	}

	/// <summary>
	/// For each copied flag, the connector map finds the original connector and its flag. Flags
	/// with no original counterpart are skipped. The edited flag is passed to the original flag's
	/// Clone, and the original container gets the edited index.
	/// </summary>
	private void btnOk_Click(object sender, EventArgs e)
	{
		foreach (SelraTorContainerFlag containerFlag in this.clone.GetContainerFlags())
		{
			SelraTorContainerFlag originalFlag = this.container.GetContainerFlag(this.conns[containerFlag.Connector]);
			if (originalFlag == null)
			{
				continue;
			}

			originalFlag.Clone(containerFlag);
			this.container.SetIndex(originalFlag.Connector, containerFlag.Index);
		}

		this.DialogResult = DialogResult.OK;
	}

	#endregion

	#region Method

	/// <summary>
	/// Rebuilds both lists from the copy in the order GetContainerFlags returns them, padding index
	/// gaps with placeholders. Example: inputs with indices 0 and 3 give [flag0, placeholder,
	/// placeholder, flag3]. A flag with index -1, or with an index not above the running counter,
	/// is simply appended. The output loop counts before adding, which has the same effect.
	/// </summary>
	private void PopulateLists()
	{
		int inputIndex = 0;
		int outputIndex = 0;
		foreach (SelraTorContainerFlag containerFlag in this.clone.GetContainerFlags())
		{
			if (containerFlag.Connector.IsInput)
			{
				if (containerFlag.Index > -1)
				{
					while (containerFlag.Index > inputIndex)
					{
						lbInputConnectors.Items.Add(UiResources.Placeholder);
						inputIndex++;
					}
				}
				inputIndex = containerFlag.Index + 1;
				lbInputConnectors.Items.Add(containerFlag);
			}
			else
			{
				if (containerFlag.Index > -1)
				{
					while (containerFlag.Index > outputIndex)
					{
						outputIndex++;
						lbOutputConnectors.Items.Add(UiResources.Placeholder);
					}
				}
				outputIndex = containerFlag.Index + 1;
				lbOutputConnectors.Items.Add(containerFlag);
			}
		}
		// Renumbers at once, so indices that were -1 or out of order become the list positions.
		UpdateLists();
		UpdateButtonActivation();
	}

	/// <summary>
	/// List position becomes the flag index. Placeholders use up a position but carry no flag, so
	/// [A, placeholder, B] gives A index 0 and B index 2. The diagram is then cleared and rebuilt
	/// from the copy.
	/// </summary>
	private void UpdateLists()
	{
		int num = 0;
		foreach (object item in lbInputConnectors.Items)
		{
			SelraTorContainerFlag containerFlag = item as SelraTorContainerFlag;
			if (containerFlag != null)
			{
				clone.SetIndex(containerFlag.Connector, num);
			}
			num++;
		}
		num = 0;
		foreach (object item in lbOutputConnectors.Items)
		{
			SelraTorContainerFlag containerFlag = item as SelraTorContainerFlag;
			if (containerFlag != null)
			{
				clone.SetIndex(containerFlag.Connector, num);
			}
			num++;
		}
		diagram.ClearAll();
		diagram.Nodes.Add(CreatePrimitives.CreateDesignItem(diagramView, clone, false));
		diagramView.ZoomToFit();
	}

	private void btnMoveConnectorUp_Click(object sender, EventArgs e)
	{
		MoveListboxSelection(lbInputConnectors, ElementMoveDirections.Up);
	}

	private void btnMoveConnectorDown_Click(object sender, EventArgs e)
	{
		MoveListboxSelection(lbInputConnectors, ElementMoveDirections.Down);
	}

	private void btnAddInputPlaceholder_Click(object sender, EventArgs e)
	{
		AddPlaceholder(lbInputConnectors);
	}

	/// <summary>
	/// Acts on the input list.
	/// </summary>
	private void btnDeleteDesignConnector_Click(object sender, EventArgs e)
	{
		DeleteListboxItems(lbInputConnectors);
	}

	private void btnMoveDesignConnectorUp_Click(object sender, EventArgs e)
	{
		MoveListboxSelection(lbOutputConnectors, ElementMoveDirections.Up);
	}

	private void btnMoveDesignConnectorDown_Click(object sender, EventArgs e)
	{
		MoveListboxSelection(lbOutputConnectors, ElementMoveDirections.Down);
	}

	private void btnAddOutputPlaceholder_Click(object sender, EventArgs e)
	{
		AddPlaceholder(lbOutputConnectors);
	}

	/// <summary>
	/// Acts on the output list.
	/// </summary>
	private void btnDeleteConnector_Click(object sender, EventArgs e)
	{
		DeleteListboxItems(lbOutputConnectors);
	}

	/// <summary>
	/// Keeps a selection in only one list at a time. diagram_CellClicked also calls this, passing
	/// the target list as sender.
	/// </summary>
	private void lbConnectors_Click(object sender, EventArgs e)
	{
		ListBox connector = sender as ListBox;
		if (connector == null)
		{
			return;
		}
		bool isInput = object.ReferenceEquals(connector, lbInputConnectors);
		if (isInput)
		{
			lbOutputConnectors.ClearSelected();
		}
		else
		{
			lbInputConnectors.ClearSelected();
		}
	}

	private void lbConnectors_SelectedIndexChanged(object sender, EventArgs e)
	{
		ListBox connector = sender as ListBox;
		if (connector == null)
		{
			return;
		}
		// The grid shows a flag only when exactly one item is selected and it is not a placeholder
		// string.
		bool isFlag = connector.SelectedItems.Count == 1 && !(connector.SelectedItems[0] is string);
		if (isFlag)
		{
			propertyGrid.SelectedObject = connector.SelectedItems[0];
		}
		else
		{
			propertyGrid.SelectedObject = null;
		}
		UpdateButtonActivation();
	}

	/// <summary>
	/// Ctrl+A selects every row inside one update batch. Delete and Ctrl+Up/Down are acted on only
	/// while something is selected.
	/// </summary>
	private void lbConnectors_KeyDown(object sender, KeyEventArgs e)
	{
		ListBox listbox = sender as ListBox;
		if (listbox == null)
		{
			return;
		}
		if (e.KeyData == (Keys.Control | Keys.A))
		{
			listbox.BeginUpdate();
			for (int i = 0; i < listbox.Items.Count; i++)
			{
				listbox.SetSelected(i, true);
			}
			listbox.EndUpdate();
			e.Handled = true;
			e.SuppressKeyPress = true;
		}
		else if (listbox.SelectedItems.Count != 0)
		{
			if (e.KeyData == Keys.Delete)
			{
				DeleteListboxItems(listbox);
				e.Handled = true;
			}
			else if (e.KeyData == (Keys.Control | Keys.Up))
			{
				MoveListboxSelection(listbox, ElementMoveDirections.Up);
				e.Handled = true;
			}
			else if (e.KeyData == (Keys.Control | Keys.Down))
			{
				MoveListboxSelection(listbox, ElementMoveDirections.Down);
				e.Handled = true;
			}
		}
	}

	/// <summary>
	/// Moves the selected rows one step as a block. The step is the negated numeric value of
	/// direction. The edge row in the direction of travel is checked first, and if it would leave
	/// the list, nothing moves.
	/// </summary>
	private void MoveListboxSelection(ListBox listbox, ElementMoveDirections direction)
	{
		if (listbox == null || listbox.SelectedIndices.Count == 0)
		{
			CustomMessageBox.Show(WindowType.Ultra, HeaderImage.None, UiResources.MessageSelectFirstConnector, string.Empty, false, false);
			return;
		}
		int count = listbox.SelectedIndices.Count;
		int leadingPosition;
		if (direction == ElementMoveDirections.Up)
		{
			leadingPosition = 0;
		}
		else if (direction == ElementMoveDirections.Down)
		{
			leadingPosition = count - 1;
		}
		else
		{
			return;
		}
		int target = listbox.SelectedIndices[leadingPosition] + (int)direction * -1;
		if (target < 0 || target >= listbox.Items.Count)
		{
			return;
		}
		listbox.BeginUpdate();
		int[] array = new int[count];
		listbox.SelectedIndices.CopyTo(array, 0);
		// Rows are handled in travel order (ascending for Up, reversed for Down), so each swap
		// fills a slot the block has just left. Example with [a,b,c,d], rows 1 and 2 selected,
		// moving up: swap 1 with 0 gives [b,a,c,d], then swap 2 with 1 gives [b,c,a,d].
		Array.Sort(array);
		if (direction == ElementMoveDirections.Down)
		{
			Array.Reverse(array);
		}
		// The selection is cleared first, and each moved row is reselected at its destination.
		listbox.SelectedIndices.Clear();
		for (int i = 0; i < count; i++)
		{
			int sourceIndex = array[i];
			int destinationIndex = sourceIndex + (int)direction * -1;
			object value = listbox.Items[destinationIndex];
			listbox.Items[destinationIndex] = listbox.Items[sourceIndex];
			listbox.Items[sourceIndex] = value;
			listbox.SelectedIndices.Add(destinationIndex);
		}
		// Renumbers before EndUpdate so the flag indices and the diagram match the new order.
		UpdateLists();
		listbox.EndUpdate();
	}

	/// <summary>
	/// Appends a placeholder at the end, selects it and renumbers. try/finally makes sure the list
	/// leaves update mode.
	/// </summary>
	private void AddPlaceholder(ListBox listbox)
	{
		if (listbox == null)
		{
			return;
		}
		try
		{
			listbox.BeginUpdate();
			listbox.ClearSelected();
			listbox.Items.Add(UiResources.Placeholder);
			listbox.SelectedIndex = listbox.Items.Count - 1;
			UpdateLists();
		}
		finally
		{
			listbox.EndUpdate();
		}
	}

	/// <summary>
	/// Only placeholder strings are removed; selected flags stay. Indices are removed from highest
	/// to lowest so earlier removals do not shift later ones.
	/// </summary>
	private void DeleteListboxItems(ListBox listbox)
	{
		if (listbox == null || listbox.SelectedIndices.Count == 0)
		{
			return;
		}
		try
		{
			listbox.BeginUpdate();
			int num = listbox.SelectedIndices.Count;
			int[] array = new int[num];
			listbox.SelectedIndices.CopyTo(array, 0);
			Array.Sort(array);
			Array.Reverse(array);
			for (int i = 0; i < num; i++)
			{
				if (listbox.Items[array[i]] is string)
				{
					listbox.Items.RemoveAt(array[i]);
				}
			}
			listbox.ClearSelected();
			if (listbox.Items.Count > 0)
			{
				// array[0] is the largest removed index, so it is 0 only when row 0 alone was
				// selected. Otherwise the row above the smallest selected index is chosen: rows
				// {2,5} select row 1. If row 0 was selected together with others, this gives -1
				// and nothing is selected.
				if (array[0] == 0)
				{
					listbox.SelectedIndex = 0;
				}
				else
				{
					listbox.SelectedIndex = array[num - 1] - 1;
				}
			}
		}
		finally
		{
			// Runs even if a removal throws, so indices and the diagram stay in step with the
			// list.
			UpdateLists();
			listbox.EndUpdate();
			listbox.Focus();
		}
	}

	/// <summary>
	/// Sets the button states for both lists with mirrored rules. An empty list disables all four
	/// buttons. A single row disables moving, and delete follows whether that row is a placeholder.
	/// </summary>
	private void UpdateButtonActivation()
	{
		if (lbInputConnectors.Items.Count == 0)
		{
			this.btnMoveConnectorUp.Enabled = false;
			this.btnMoveConnectorDown.Enabled = false;
			this.btnAddInputPlaceholder.Enabled = false;
			this.btnDeleteDesignConnector.Enabled = false;
		}
		else if (lbInputConnectors.Items.Count == 1)
		{
			this.btnMoveConnectorUp.Enabled = false;
			this.btnMoveConnectorDown.Enabled = false;
			this.btnAddInputPlaceholder.Enabled = true;
			this.btnDeleteDesignConnector.Enabled = lbInputConnectors.Items[0] is string;
		}
		else
		{
			this.btnAddInputPlaceholder.Enabled = true;
			// With several rows, delete needs a selection whose first selected item is a
			// placeholder.
			this.btnDeleteDesignConnector.Enabled = lbInputConnectors.SelectedIndices.Count > 0 && lbInputConnectors.SelectedItem is string;
			int last = lbInputConnectors.Items.Count - 1;
			// Moving is disabled when nothing is selected or the selection touches both ends.
			// Example: with 5 rows and rows {0,4} selected, both buttons are off even though the
			// middle rows are not selected.
			bool noneOrAll = lbInputConnectors.SelectedIndices.Count == 0
				|| (lbInputConnectors.SelectedIndices[0] == 0 && lbInputConnectors.SelectedIndices[lbInputConnectors.SelectedIndices.Count - 1] == last);
			if (noneOrAll)
			{
				this.btnMoveConnectorUp.Enabled = false;
				this.btnMoveConnectorDown.Enabled = false;
			}
			else if (lbInputConnectors.SelectedIndices[0] == 0)
			{
				this.btnMoveConnectorUp.Enabled = false;
				this.btnMoveConnectorDown.Enabled = true;
			}
			else if (lbInputConnectors.SelectedIndices[lbInputConnectors.SelectedIndices.Count - 1] == last)
			{
				this.btnMoveConnectorUp.Enabled = true;
				this.btnMoveConnectorDown.Enabled = false;
			}
			else
			{
				this.btnMoveConnectorUp.Enabled = true;
				this.btnMoveConnectorDown.Enabled = true;
			}
		}

		// Same rules as above, applied to the output list and its buttons.
		if (lbOutputConnectors.Items.Count == 0)
		{
			this.btnMoveDesignConnectorUp.Enabled = false;
			this.btnMoveDesignConnectorDown.Enabled = false;
			this.btnAddOutputPlaceholder.Enabled = false;
			this.btnDeleteConnector.Enabled = false;
		}
		else if (lbOutputConnectors.Items.Count == 1)
		{
			this.btnMoveDesignConnectorUp.Enabled = false;
			this.btnMoveDesignConnectorDown.Enabled = false;
			this.btnAddOutputPlaceholder.Enabled = true;
			this.btnDeleteConnector.Enabled = lbOutputConnectors.Items[0] is string;
		}
		else
		{
			this.btnAddOutputPlaceholder.Enabled = true;
			this.btnDeleteConnector.Enabled = lbOutputConnectors.SelectedIndices.Count > 0 && lbOutputConnectors.SelectedItem is string;
			int last = lbOutputConnectors.Items.Count - 1;
			bool noneOrAll = lbOutputConnectors.SelectedIndices.Count == 0
				|| (lbOutputConnectors.SelectedIndices[0] == 0 && lbOutputConnectors.SelectedIndices[lbOutputConnectors.SelectedIndices.Count - 1] == last);
			if (noneOrAll)
			{
				this.btnMoveDesignConnectorUp.Enabled = false;
				this.btnMoveDesignConnectorDown.Enabled = false;
			}
			else if (lbOutputConnectors.SelectedIndices[0] == 0)
			{
				this.btnMoveDesignConnectorUp.Enabled = false;
				this.btnMoveDesignConnectorDown.Enabled = true;
			}
			else if (lbOutputConnectors.SelectedIndices[lbOutputConnectors.SelectedIndices.Count - 1] == last)
			{
				this.btnMoveDesignConnectorUp.Enabled = true;
				this.btnMoveDesignConnectorDown.Enabled = false;
			}
			else
			{
				this.btnMoveDesignConnectorUp.Enabled = true;
				this.btnMoveDesignConnectorDown.Enabled = true;
			}
		}
	}

	/// <summary>
	/// A cell tagged with a connector selects the matching row. UpdateLists keeps each flag's Index
	/// equal to its list position, so Index can serve as the row number.
	/// </summary>
	private void diagram_CellClicked(object sender, MindFusion.Diagramming.CellEventArgs e)
	{
		SelraTorConnector connector = e.Cell.Tag as SelraTorConnector;
		if (connector == null)
		{
			return;
		}
		SelraTorContainerFlag containerFlag = clone.GetContainerFlag(connector);
		if (containerFlag == null)
		{
			return;
		}
		ConnectorListBox listbox = connector.IsInput ? lbInputConnectors : lbOutputConnectors;
		lbConnectors_Click(listbox, EventArgs.Empty);
		listbox.SelectedIndices.Clear();
		listbox.SelectedIndices.Add(containerFlag.Index);
	}

	#endregion

	#region Form Destructors / Others

	protected override void Dispose(bool disposing)
	{
		if (disposing && this.components != null)
		{
			this.components.Dispose();
		}
		base.Dispose(disposing);
	}

	#endregion

	/// <summary>
	/// Lays out the input list, diagram, output list and property grid side by side, with a header
	/// and an OK/Cancel bar. Both lists allow extended multi-selection and share the same click,
	/// selection and key handlers. Edit buttons start disabled until UpdateButtonActivation runs.
	/// The diagram view allows no interactive editing; clicks reach the form through
	/// diagram.CellClicked.
	/// </summary>
	private void InitializeComponent()
	{
		this.components = new System.ComponentModel.Container();
		Infragistics.Win.Appearance appearance1 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance2 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance3 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance4 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance5 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance6 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance7 = new Infragistics.Win.Appearance();
		Infragistics.Win.Appearance appearance8 = new Infragistics.Win.Appearance();
		this.panel1 = new System.Windows.Forms.Panel();
		this.btnOk = new Infragistics.Win.Misc.UltraButton();
		this.btnCancel = new Infragistics.Win.Misc.UltraButton();
		this.panel4 = new System.Windows.Forms.Panel();
		this.panel3 = new System.Windows.Forms.Panel();
		this.ultraGroupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
		this.propertyGrid = new System.Windows.Forms.PropertyGrid();
		this.groupBox1 = new Infragistics.Win.Misc.UltraGroupBox();
		this.diagramView = new NORREFEN.SelraTor.StructureEditor.Diagramming.DiagramViewEx();
		this.ultraGroupBox2 = new Infragistics.Win.Misc.UltraGroupBox();
		this.panel2 = new System.Windows.Forms.Panel();
		this.btnAddInputPlaceholder = new Infragistics.Win.Misc.UltraButton();
		this.btnDeleteDesignConnector = new Infragistics.Win.Misc.UltraButton();
		this.btnMoveConnectorUp = new Infragistics.Win.Misc.UltraButton();
		this.btnMoveConnectorDown = new Infragistics.Win.Misc.UltraButton();
		this.lbInputConnectors = new NORREFEN.SelraTor.StructureEditor.ConnectorListBox();
		this.ultraGroupBox3 = new Infragistics.Win.Misc.UltraGroupBox();
		this.panel5 = new System.Windows.Forms.Panel();
		this.btnDeleteConnector = new Infragistics.Win.Misc.UltraButton();
		this.btnMoveDesignConnectorDown = new Infragistics.Win.Misc.UltraButton();
		this.btnMoveDesignConnectorUp = new Infragistics.Win.Misc.UltraButton();
		this.btnAddOutputPlaceholder = new Infragistics.Win.Misc.UltraButton();
		this.lbOutputConnectors = new NORREFEN.SelraTor.StructureEditor.ConnectorListBox();
		this.ultraFormManager1 = new Infragistics.Win.UltraWinForm.UltraFormManager(this.components);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom = new Infragistics.Win.UltraWinForm.UltraFormDockArea();
		this.ultraToolTipManager1 = new Infragistics.Win.UltraWinToolTip.UltraToolTipManager(this.components);
		this.headerPanel1 = new NORREFEN.Helper.GUI.HeaderPanel();
		this.panel1.SuspendLayout();
		this.panel3.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.ultraGroupBox1).BeginInit();
		this.ultraGroupBox1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.groupBox1).BeginInit();
		this.groupBox1.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.ultraGroupBox2).BeginInit();
		this.ultraGroupBox2.SuspendLayout();
		this.panel2.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.ultraGroupBox3).BeginInit();
		this.ultraGroupBox3.SuspendLayout();
		this.panel5.SuspendLayout();
		((System.ComponentModel.ISupportInitialize)this.ultraFormManager1).BeginInit();
		this.SuspendLayout();
		// 
		// panel1
		// 
		this.panel1.BackColor = System.Drawing.SystemColors.Control;
		this.panel1.Controls.Add(this.btnOk);
		this.panel1.Controls.Add(this.btnCancel);
		this.panel1.Controls.Add(this.panel4);
		this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
		this.panel1.Location = new System.Drawing.Point(8, 624);
		this.panel1.Name = Module.bp<string>(2278516954u);
		this.panel1.Size = new System.Drawing.Size(1078, 55);
		this.panel1.TabIndex = 75;
		// 
		// btnOk
		// 
		this.btnOk.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
		this.btnOk.Location = new System.Drawing.Point(906, 14);
		this.btnOk.Name = Module.bp<string>(2031347629u);
		this.btnOk.Size = new System.Drawing.Size(75, 25);
		this.btnOk.TabIndex = 75;
		this.btnOk.Text = Module.bq<string>(1432735441u);
		this.btnOk.Click += new System.EventHandler(this.btnOk_Click);
		// 
		// btnCancel
		// 
		this.btnCancel.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
		this.btnCancel.Location = new System.Drawing.Point(987, 14);
		this.btnCancel.Name = Module.bt<string>(3971345393u);
		this.btnCancel.Size = new System.Drawing.Size(75, 25);
		this.btnCancel.TabIndex = 74;
		this.btnCancel.Text = Module.br<string>(3946318450u);
		// 
		// panel4
		// 
		this.panel4.BackColor = System.Drawing.SystemColors.ControlDarkDark;
		this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
		this.panel4.ImeMode = System.Windows.Forms.ImeMode.On;
		this.panel4.Location = new System.Drawing.Point(0, 0);
		this.panel4.Name = Module.bs<string>(4026156438u);
		this.panel4.Size = new System.Drawing.Size(1078, 1);
		this.panel4.TabIndex = 72;
		// 
		// panel3
		// 
		this.panel3.BackColor = System.Drawing.SystemColors.Control;
		this.panel3.Controls.Add(this.ultraGroupBox1);
		this.panel3.Controls.Add(this.groupBox1);
		this.panel3.Controls.Add(this.ultraGroupBox2);
		this.panel3.Controls.Add(this.ultraGroupBox3);
		this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel3.Location = new System.Drawing.Point(8, 102);
		this.panel3.Name = Module.br<string>(1637022599u);
		this.panel3.Size = new System.Drawing.Size(1078, 522);
		this.panel3.TabIndex = 76;
		// 
		// ultraGroupBox1
		// 
		this.ultraGroupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.ultraGroupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
		this.ultraGroupBox1.Controls.Add(this.propertyGrid);
		this.ultraGroupBox1.Location = new System.Drawing.Point(736, 12);
		this.ultraGroupBox1.Name = Module.br<string>(2797583243u);
		this.ultraGroupBox1.Size = new System.Drawing.Size(326, 500);
		this.ultraGroupBox1.StyleLibraryName = Module.bp<string>(2666087765u);
		this.ultraGroupBox1.StyleSetName = Module.bq<string>(1994036621u);
		this.ultraGroupBox1.TabIndex = 64;
		this.ultraGroupBox1.Text = Module.bt<string>(2235834964u);
		this.ultraGroupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
		// 
		// propertyGrid
		// 
		this.propertyGrid.Dock = System.Windows.Forms.DockStyle.Fill;
		this.propertyGrid.Location = new System.Drawing.Point(1, 16);
		this.propertyGrid.Name = Module.bt<string>(688750142u);
		this.propertyGrid.Size = new System.Drawing.Size(324, 483);
		this.propertyGrid.TabIndex = 0;
		this.propertyGrid.PropertyValueChanged += new System.Windows.Forms.PropertyValueChangedEventHandler(this.propertyGridEx_PropertyValueChanged);
		// 
		// groupBox1
		// 
		this.groupBox1.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.groupBox1.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
		this.groupBox1.Controls.Add(this.diagramView);
		this.groupBox1.Location = new System.Drawing.Point(258, 12);
		this.groupBox1.Name = Module.bq<string>(3845854442u);
		this.groupBox1.Size = new System.Drawing.Size(226, 500);
		this.groupBox1.StyleLibraryName = Module.bt<string>(492066914u);
		this.groupBox1.StyleSetName = Module.br<string>(3958143887u);
		this.groupBox1.TabIndex = 63;
		this.groupBox1.Text = Module.br<string>(3174542224u);
		this.groupBox1.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
		// 
		// diagramView
		// 
		this.diagramView.Behavior = MindFusion.Diagramming.Behavior.DoNothing;
		this.diagramView.DelKeyAction = MindFusion.Diagramming.DelKeyAction.None;
		this.diagramView.Diagram = this.diagram;
		this.diagramView.Dock = System.Windows.Forms.DockStyle.Fill;
		this.diagramView.LicenseKey = null;
		this.diagramView.Location = new System.Drawing.Point(1, 16);
		this.diagramView.Name = Module.bp<string>(1582345340u);
		this.diagramView.RightButtonActions = MindFusion.Diagramming.MouseButtonActions.None;
		this.diagramView.ShowScrollbars = false;
		this.diagramView.Size = new System.Drawing.Size(224, 483);
		this.diagramView.TabIndex = 62;
		// 
		// ultraGroupBox2
		// 
		this.ultraGroupBox2.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.ultraGroupBox2.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
		this.ultraGroupBox2.Controls.Add(this.panel2);
		this.ultraGroupBox2.Location = new System.Drawing.Point(12, 12);
		this.ultraGroupBox2.Name = Module.bq<string>(3768031583u);
		this.ultraGroupBox2.Size = new System.Drawing.Size(240, 500);
		this.ultraGroupBox2.StyleLibraryName = Module.bq<string>(1994036621u);
		this.ultraGroupBox2.StyleSetName = Module.br<string>(3958143887u);
		this.ultraGroupBox2.TabIndex = 7;
		this.ultraGroupBox2.Text = Module.bt<string>(2046916069u);
		this.ultraGroupBox2.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
		// 
		// panel2
		// 
		this.panel2.BackColor = System.Drawing.Color.Transparent;
		this.panel2.Controls.Add(this.btnMoveConnectorDown);
		this.panel2.Controls.Add(this.btnDeleteDesignConnector);
		this.panel2.Controls.Add(this.btnAddInputPlaceholder);
		this.panel2.Controls.Add(this.lbInputConnectors);
		this.panel2.Controls.Add(this.btnMoveConnectorUp);
		this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel2.Location = new System.Drawing.Point(1, 16);
		this.panel2.Name = Module.bt<string>(4061922674u);
		this.panel2.Size = new System.Drawing.Size(238, 483);
		this.panel2.TabIndex = 6;
		// 
		// btnAddInputPlaceholder
		// 
		this.btnAddInputPlaceholder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		appearance1.Image = UiResources.Add_16x16;
		this.btnAddInputPlaceholder.Appearance = appearance1;
		this.btnAddInputPlaceholder.Enabled = false;
		this.btnAddInputPlaceholder.Location = new System.Drawing.Point(205, 90);
		this.btnAddInputPlaceholder.Name = Module.bt<string>(3106732413u);
		this.btnAddInputPlaceholder.Size = new System.Drawing.Size(26, 26);
		this.btnAddInputPlaceholder.TabIndex = 8;
		this.btnAddInputPlaceholder.Click += new System.EventHandler(this.btnAddInputPlaceholder_Click);
		// 
		// btnDeleteDesignConnector
		// 
		this.btnDeleteDesignConnector.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		appearance3.Image = UiResources.Delete_16x16;
		appearance3.TextHAlignAsString = Module.bs<string>(1413681793u);
		appearance3.TextVAlignAsString = Module.bt<string>(1302457838u);
		this.btnDeleteDesignConnector.Appearance = appearance3;
		this.btnDeleteDesignConnector.Enabled = false;
		this.btnDeleteDesignConnector.Location = new System.Drawing.Point(205, 122);
		this.btnDeleteDesignConnector.Name = Module.bt<string>(3141607774u);
		this.btnDeleteDesignConnector.Size = new System.Drawing.Size(26, 26);
		this.btnDeleteDesignConnector.TabIndex = 3;
		this.btnDeleteDesignConnector.Click += new System.EventHandler(this.btnDeleteDesignConnector_Click);
		// 
		// btnMoveConnectorUp
		// 
		this.btnMoveConnectorUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		appearance2.Image = UiResources.MoveUp_16x16;
		appearance2.TextHAlignAsString = Module.br<string>(242369086u);
		appearance2.TextVAlignAsString = Module.bp<string>(280204057u);
		this.btnMoveConnectorUp.Appearance = appearance2;
		this.btnMoveConnectorUp.Enabled = false;
		this.btnMoveConnectorUp.Location = new System.Drawing.Point(205, 10);
		this.btnMoveConnectorUp.Name = Module.bs<string>(3013556427u);
		this.btnMoveConnectorUp.Size = new System.Drawing.Size(26, 26);
		this.btnMoveConnectorUp.TabIndex = 2;
		this.btnMoveConnectorUp.Click += new System.EventHandler(this.btnMoveConnectorUp_Click);
		// 
		// btnMoveConnectorDown
		// 
		this.btnMoveConnectorDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		appearance4.Image = UiResources.MoveDown_16x16;
		appearance4.TextHAlignAsString = Module.bq<string>(1589601903u);
		appearance4.TextVAlignAsString = Module.br<string>(364000195u);
		this.btnMoveConnectorDown.Appearance = appearance4;
		this.btnMoveConnectorDown.Enabled = false;
		this.btnMoveConnectorDown.Location = new System.Drawing.Point(205, 42);
		this.btnMoveConnectorDown.Name = Module.br<string>(3839409083u);
		this.btnMoveConnectorDown.Size = new System.Drawing.Size(26, 26);
		this.btnMoveConnectorDown.TabIndex = 3;
		this.btnMoveConnectorDown.Click += new System.EventHandler(this.btnMoveConnectorDown_Click);
		// 
		// lbInputConnectors
		// 
		this.lbInputConnectors.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lbInputConnectors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.lbInputConnectors.FormattingEnabled = true;
		this.lbInputConnectors.Location = new System.Drawing.Point(14, 10);
		this.lbInputConnectors.Name = Module.bq<string>(1682745185u);
		this.lbInputConnectors.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		this.lbInputConnectors.Size = new System.Drawing.Size(185, 472);
		this.lbInputConnectors.TabIndex = 0;
		this.lbInputConnectors.Click += new System.EventHandler(this.lbConnectors_Click);
		this.lbInputConnectors.SelectedIndexChanged += new System.EventHandler(this.lbConnectors_SelectedIndexChanged);
		this.lbInputConnectors.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbConnectors_KeyDown);
		// 
		// ultraGroupBox3
		// 
		this.ultraGroupBox3.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left;
		this.ultraGroupBox3.BorderStyle = Infragistics.Win.Misc.GroupBoxBorderStyle.Rectangular3D;
		this.ultraGroupBox3.Controls.Add(this.panel5);
		this.ultraGroupBox3.Location = new System.Drawing.Point(490, 12);
		this.ultraGroupBox3.Name = Module.bp<string>(2284854629u);
		this.ultraGroupBox3.Size = new System.Drawing.Size(240, 500);
		this.ultraGroupBox3.StyleLibraryName = Module.br<string>(3958143887u);
		this.ultraGroupBox3.StyleSetName = Module.bs<string>(447699627u);
		this.ultraGroupBox3.TabIndex = 8;
		this.ultraGroupBox3.Text = Module.bp<string>(334325224u);
		this.ultraGroupBox3.ViewStyle = Infragistics.Win.Misc.GroupBoxViewStyle.Office2007;
		// 
		// panel5
		// 
		this.panel5.BackColor = System.Drawing.Color.Transparent;
		this.panel5.Controls.Add(this.btnDeleteConnector);
		this.panel5.Controls.Add(this.btnMoveDesignConnectorDown);
		this.panel5.Controls.Add(this.btnMoveDesignConnectorUp);
		this.panel5.Controls.Add(this.btnAddOutputPlaceholder);
		this.panel5.Controls.Add(this.lbOutputConnectors);
		this.panel5.Dock = System.Windows.Forms.DockStyle.Fill;
		this.panel5.Location = new System.Drawing.Point(1, 16);
		this.panel5.Name = Module.bt<string>(2653352720u);
		this.panel5.Size = new System.Drawing.Size(238, 483);
		this.panel5.TabIndex = 0;
		// 
		// btnDeleteConnector
		// 
		this.btnDeleteConnector.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		appearance6.Image = UiResources.Delete_16x16;
		appearance6.TextHAlignAsString = Module.bs<string>(2594753098u);
		appearance6.TextVAlignAsString = Module.bp<string>(280204057u);
		this.btnDeleteConnector.Appearance = appearance6;
		this.btnDeleteConnector.Enabled = false;
		this.btnDeleteConnector.Location = new System.Drawing.Point(205, 122);
		this.btnDeleteConnector.Name = Module.bt<string>(2123444548u);
		this.btnDeleteConnector.Size = new System.Drawing.Size(26, 26);
		this.btnDeleteConnector.TabIndex = 10;
		this.btnDeleteConnector.Click += new System.EventHandler(this.btnDeleteConnector_Click);
		// 
		// btnMoveDesignConnectorDown
		// 
		this.btnMoveDesignConnectorDown.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		appearance7.Image = UiResources.MoveDown_16x16;
		appearance7.TextHAlignAsString = Module.bs<string>(2594753098u);
		appearance7.TextVAlignAsString = Module.bs<string>(4189723303u);
		this.btnMoveDesignConnectorDown.Appearance = appearance7;
		this.btnMoveDesignConnectorDown.Enabled = false;
		this.btnMoveDesignConnectorDown.Location = new System.Drawing.Point(205, 42);
		this.btnMoveDesignConnectorDown.Name = Module.br<string>(2162400085u);
		this.btnMoveDesignConnectorDown.Size = new System.Drawing.Size(26, 26);
		this.btnMoveDesignConnectorDown.TabIndex = 10;
		this.btnMoveDesignConnectorDown.Click += new System.EventHandler(this.btnMoveDesignConnectorDown_Click);
		// 
		// btnMoveDesignConnectorUp
		// 
		this.btnMoveDesignConnectorUp.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		appearance8.Image = UiResources.MoveUp_16x16;
		appearance8.TextHAlignAsString = Module.bp<string>(884228454u);
		appearance8.TextVAlignAsString = Module.br<string>(364000195u);
		this.btnMoveDesignConnectorUp.Appearance = appearance8;
		this.btnMoveDesignConnectorUp.Enabled = false;
		this.btnMoveDesignConnectorUp.Location = new System.Drawing.Point(205, 10);
		this.btnMoveDesignConnectorUp.Name = Module.bq<string>(4032141006u);
		this.btnMoveDesignConnectorUp.Size = new System.Drawing.Size(26, 26);
		this.btnMoveDesignConnectorUp.TabIndex = 9;
		this.btnMoveDesignConnectorUp.Click += new System.EventHandler(this.btnMoveDesignConnectorUp_Click);
		// 
		// btnAddOutputPlaceholder
		// 
		this.btnAddOutputPlaceholder.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right;
		appearance5.Image = UiResources.Add_16x16;
		this.btnAddOutputPlaceholder.Appearance = appearance5;
		this.btnAddOutputPlaceholder.Enabled = false;
		this.btnAddOutputPlaceholder.Location = new System.Drawing.Point(205, 90);
		this.btnAddOutputPlaceholder.Name = Module.bp<string>(2952255776u);
		this.btnAddOutputPlaceholder.Size = new System.Drawing.Size(26, 26);
		this.btnAddOutputPlaceholder.TabIndex = 14;
		this.btnAddOutputPlaceholder.Click += new System.EventHandler(this.btnAddOutputPlaceholder_Click);
		// 
		// lbOutputConnectors
		// 
		this.lbOutputConnectors.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
		this.lbOutputConnectors.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
		this.lbOutputConnectors.FormattingEnabled = true;
		this.lbOutputConnectors.Location = new System.Drawing.Point(14, 10);
		this.lbOutputConnectors.Name = Module.bs<string>(2042669832u);
		this.lbOutputConnectors.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
		this.lbOutputConnectors.Size = new System.Drawing.Size(185, 472);
		this.lbOutputConnectors.TabIndex = 7;
		this.lbOutputConnectors.Click += new System.EventHandler(this.lbConnectors_Click);
		this.lbOutputConnectors.SelectedIndexChanged += new System.EventHandler(this.lbConnectors_SelectedIndexChanged);
		this.lbOutputConnectors.KeyDown += new System.Windows.Forms.KeyEventHandler(this.lbConnectors_KeyDown);
		// 
		// ultraFormManager1
		// 
		this.ultraFormManager1.Form = this;
		// 
		// _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left
		// 
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Left;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.ForeColor = System.Drawing.SystemColors.ControlText;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.FormManager = this.ultraFormManager1;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.InitialResizeAreaExtent = 8;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.Location = new System.Drawing.Point(0, 32);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.Name = Module.bq<string>(1433345813u);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left.Size = new System.Drawing.Size(8, 643);
		// 
		// _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right
		// 
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Right;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.ForeColor = System.Drawing.SystemColors.ControlText;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.FormManager = this.ultraFormManager1;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.InitialResizeAreaExtent = 8;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.Location = new System.Drawing.Point(1086, 32);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.Name = Module.bs<string>(207227989u);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right.Size = new System.Drawing.Size(8, 643);
		// 
		// _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top
		// 
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Top;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.ForeColor = System.Drawing.SystemColors.ControlText;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.FormManager = this.ultraFormManager1;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.Location = new System.Drawing.Point(0, 0);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.Name = Module.bt<string>(2527900078u);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top.Size = new System.Drawing.Size(1094, 32);
		// 
		// _ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom
		// 
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.BackColor = System.Drawing.Color.FromArgb(191, 219, 255);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.DockedPosition = Infragistics.Win.UltraWinForm.DockedPosition.Bottom;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.ForeColor = System.Drawing.SystemColors.ControlText;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.FormManager = this.ultraFormManager1;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.InitialResizeAreaExtent = 8;
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.Location = new System.Drawing.Point(0, 675);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.Name = Module.bp<string>(2983944151u);
		this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom.Size = new System.Drawing.Size(1094, 8);
		// 
		// ultraToolTipManager1
		// 
		this.ultraToolTipManager1.ContainingControl = this;
		// 
		// headerPanel1
		// 
		this.headerPanel1.BackColor = System.Drawing.SystemColors.Control;
		this.headerPanel1.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
		this.headerPanel1.Caption = Module.bs<string>(1217350016u);
		this.headerPanel1.Dock = System.Windows.Forms.DockStyle.Top;
		this.headerPanel1.Font = new System.Drawing.Font(Module.bp<string>(125181949u), 20F);
		this.headerPanel1.Location = new System.Drawing.Point(8, 32);
		this.headerPanel1.Margin = new System.Windows.Forms.Padding(6);
		this.headerPanel1.Name = Module.bp<string>(118844274u);
		this.headerPanel1.Size = new System.Drawing.Size(1078, 70);
		this.headerPanel1.TabIndex = 65;
		this.headerPanel1.TabStop = false;
		// 
		// ContainerFlagEditorForm
		// 
		this.AcceptButton = this.btnOk;
		this.BackColor = System.Drawing.SystemColors.Control;
		this.CancelButton = this.btnCancel;
		this.ClientSize = new System.Drawing.Size(1094, 683);
		this.Controls.Add(this.panel3);
		this.Controls.Add(this.headerPanel1);
		this.Controls.Add(this.panel1);
		this.Controls.Add(this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Left);
		this.Controls.Add(this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Right);
		this.Controls.Add(this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Top);
		this.Controls.Add(this._ContainerFlagEditorForm_UltraFormManager_Dock_Area_Bottom);
		this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
		this.MinimizeBox = false;
		this.Name = Module.br<string>(2310818590u);
		this.ShowIcon = false;
		this.ShowInTaskbar = false;
		this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
		this.Text = Module.bs<string>(1575631028u);
		this.panel1.ResumeLayout(false);
		this.panel3.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.ultraGroupBox1).EndInit();
		this.ultraGroupBox1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.groupBox1).EndInit();
		this.groupBox1.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.ultraGroupBox2).EndInit();
		this.ultraGroupBox2.ResumeLayout(false);
		this.panel2.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.ultraGroupBox3).EndInit();
		this.ultraGroupBox3.ResumeLayout(false);
		this.panel5.ResumeLayout(false);
		((System.ComponentModel.ISupportInitialize)this.ultraFormManager1).EndInit();
		this.ResumeLayout(false);
	}
}
