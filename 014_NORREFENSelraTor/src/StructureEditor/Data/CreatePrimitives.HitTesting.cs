/*
 * Maps screen positions in the structure editor's diagram view to design-block connectors, table
 * cells and wired constant labels, and sets tooltips on whatever lies under the mouse.
 * GetConnector and SetToolTip both turn a screen point into document coordinates (PointToClient,
 * then ClientToDoc) before hit-testing. Input connectors sit in column 0 of a design-block table
 * node and outputs in its last column, and the lookups here depend on that layout. A link tooltip
 * is built from the single variable the link carries, naming each endpoint through a container
 * flag when the endpoint lies inside a container.
 */
using System.Drawing;
using System.Linq;
using System;

using MindFusion.Diagramming;
using MindFusion.Diagramming.Layout;

using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using System.Collections.Generic;

namespace NORREFEN.SelraTor.StructureEditor.Data

{
	public static partial class CreatePrimitives

	{
		/// <summary>
		/// Throws when the block's Tag is not a DesignBlockNode and returns null when the block
		/// does not hold the connector; otherwise it returns the first FlagNodeConstantLabel at the
		/// far end of a link on the connector's row, or null.
		/// </summary>
		public static Diagramming.FlagNodeConstantLabel GetConstantLabel(DesignBlock designBlock, SelraTorConnector connector)
		{
			Diagramming.DesignBlockNode designBlockNode = designBlock.Tag as Diagramming.DesignBlockNode;

			if (designBlockNode == null)
				throw new ArgumentException(Module.ae<string>(2815653875u), Module.ac<string>(2931520223u));

			if (!designBlock.Contains(connector))
				return null;

			// The row index is matched against link anchor indices, so links are taken to be
			// anchored one per table row.
			int index = CreatePrimitives.GetDesignBlockRowIndex(designBlockNode, connector);

			if (connector.IsInput)
			{
				// An input is reached by incoming links through DestinationIndex; an output,
				// below, by outgoing links through OriginIndex.
				foreach (DiagramLink link in designBlockNode.GetAllIncomingLinks())
				{

					if (link.DestinationIndex != index)
						continue;

					Diagramming.FlagNodeConstantLabel label = link.Origin as Diagramming.FlagNodeConstantLabel;

					bool destinationConnectorIsInput = label != null;

					if (destinationConnectorIsInput)
						return label;
				}
			}
			else
			{
				foreach (DiagramLink link in designBlockNode.GetAllOutgoingLinks())
				{

					if (link.OriginIndex != index)
						continue;

					Diagramming.FlagNodeConstantLabel label = link.Destination as Diagramming.FlagNodeConstantLabel;

					bool destinationConnectorIsInput = label != null;

					if (destinationConnectorIsInput)
						return label;
				}
			}

			return null;
		}

		public static SelraTorConnector GetConnector(Diagramming.DiagramViewEx view, Point point)
		{
			PointF location = default(PointF);
			SelraTorConnector connector = null;
			location = view.ClientToDoc(view.PointToClient(point));

			var designBlockNode = view.Diagram.GetNodeAt(location) as Diagramming.DesignBlockNode;

			bool visible = designBlockNode != null;

			if (visible)
			{
				int row = 0;

				int column = 0;

				// With no link being drawn, X is snapped 2 units inside the nearer side; for
				// example Left=100, Width=80 and mouse X=150 give offset 50, not under 40, so X
				// becomes 178 and the hit lands in the output column.
				if (view.CreatingConnector == null)
				{
					float mouseX = location.X;
					RectangleF boundingBox = default(RectangleF);
					boundingBox = designBlockNode.Bounds;

					float offsetX = mouseX - boundingBox.Left;
					boundingBox = designBlockNode.Bounds;

					bool xIsClosedToCenter = offsetX < boundingBox.Width / 2f;

					if (!xIsClosedToCenter)
					{

						boundingBox = designBlockNode.Bounds;
						location.X = boundingBox.Right - 2f;
					}
					else {
						boundingBox = designBlockNode.Bounds;
						location.X = boundingBox.Left + 2f;
					}
				}
				else {

					// While a link is being drawn from an input, the right (output) column is
					// targeted, and from an output the left one, so only the opposite kind of
					// connector is picked.
					if (view.CreatingConnector.IsInput)
					{

						RectangleF bounds = designBlockNode.Bounds;

						location.X = bounds.Right - 2f;
					}
					else {

						RectangleF bounds = designBlockNode.Bounds;

						location.X = bounds.Left + 2f;
					}
				}
				// The cell's Tag carries the connector; the result stays null when no cell is hit
				// or the Tag is another type.
				if (designBlockNode.CellFromPoint(location, ref row, ref column))
					connector = (designBlockNode[column, row].Tag as SelraTorConnector);
			}

			return connector;
		}

		/// <summary>
		/// Only one column is scanned, 0 for inputs and DefaultDesignBlockColumnEntries - 1 for
		/// outputs, and the first cell whose Tag is this same object is returned, or null.
		/// </summary>
		public static TableNode.Cell GetCellOfConnector(Diagramming.DesignBlockNode designBlockNode, SelraTorConnector connector)
		{
			TableNode.Cell foundCell = null;
			int cellRowCount = designBlockNode.Rows.Count;

			int x = 0;
			int y = 0;

			if (!connector.IsInput)
			{

				x = DrawingSettings.DefaultDesignBlockColumnEntries - 1;

				for (y = 0; y < cellRowCount; y++)
				{

					bool cellIsOutput = designBlockNode[x, y].Tag == connector;

					if (cellIsOutput)
					{

						foundCell = designBlockNode[x, y];

						break;
					}
				}
			}
			else {

				for (y = 0; y < cellRowCount; y++)
				{

					bool cellIsInput = designBlockNode[0, y].Tag == connector;

					if (cellIsInput)
					{

						foundCell = designBlockNode[0, y];

						break;
					}
				}
			}
			return foundCell;
		}

		/// <summary>
		/// Returns null when the cell's table is not a DesignBlockNode.
		/// </summary>
		static public DesignBlock GetDesignBlock(MindFusion.Diagramming.TableNode.Cell cell)
		{
			DesignBlock designBlock = null;
			Diagramming.DesignBlockNode designBlockNode = cell.Table as Diagramming.DesignBlockNode;
			bool visible = designBlockNode != null;

			if (visible)
			{
				designBlock = designBlockNode.DesignBlock;
			}
			else
			{
				designBlock = null;
			}

			return designBlock;
		}

		/// <summary>
		/// Checks flag nodes first, then design-block cells, then links within 2 units; returns the
		/// node or link found, or null, even when no tooltip was set.
		/// </summary>
		public static DiagramItem SetToolTip(Diagramming.DiagramViewEx view, Point point)
		{
			Diagramming.DiagramEx diagramEx = view.DiagramEx;

			// Convert into document co-ordinates
			PointF location = view.ClientToDoc(view.PointToClient(point));

			// If there's a current node in the diagram where the mouse is                      
			DiagramItem node = diagramEx.GetNodeAt(location);

			Diagramming.FlagNodeBase flagNode = node as Diagramming.FlagNodeBase;
			bool visible = flagNode != null;

			if (visible == true)
			{
				HandleTip(flagNode);
			}
			else {

				Diagramming.DesignBlockNode designBlockNode = node as Diagramming.DesignBlockNode;
				bool visible2 = designBlockNode != null;

				if (visible2 == true)
				{
					int row, column;

					// The -1 defaults are never read, since the cell is used only when
					// CellFromPoint succeeds.
					row = column = -1;

					if (designBlockNode.CellFromPoint(location, ref row, ref column))
						BuildTooltip(designBlockNode[column, row]);
				}
				else {

					DiagramLink link = diagramEx.GetLinkAt(location, 2f);

					if (link != null)
					{
						node = link;

						HandleTip(link);
					}
				}
			}

			return node;
		}

		/// <summary>
		/// Does nothing without a DiagramEx parent or with no variables; several variables get the
		/// undefined-variables tooltip; one gives source, separator and destination, led by a
		/// notice and blank line when the variable is disabled.
		/// </summary>
		static void HandleTip(DiagramLink link)
		{
			Diagramming.DiagramEx diagram = link.Parent as Diagramming.DiagramEx;

			if (diagram == null)
				return;

			IEnumerable<SelraTorVariable> variables = GetLinks(new DiagramLink[] { link });

			if (!variables.Any())
				return;

			if (variables.Count() != 1)
			{
				BuildUndefinedVariablesTooltip(link, variables.ToArray());
				return;
			}

			string toolTip = string.Empty;

			var variable = Enumerable.First(variables);

			var connector = variable.Source;
			SelraTorConnector control = variable.Destination;

			if (connector == null || control == null)
				throw new ArgumentException(Module.aa<string>(1322500665u), Module.ac<string>(1334633196u));

			if (connector.FunctionBlock == null || control.FunctionBlock == null)
				throw new ArgumentException(Module.ac<string>(1711592177u), Module.ae<string>(1365430803u));

			if (!variable.Enabled)
				toolTip = Module.ad<string>(176941061u) + Environment.NewLine + Environment.NewLine;

			SelraTorContainerFlag connectorFlag = null;

			// The search starts at the active container, or else at the source block's parent; a
			// container flag for the connector makes the name qualified by that block's name.
			DesignBlock dbLocationCr = FindParentDesignBlock(diagram.View.ActiveContainer ?? connector.FunctionBlock.Parent, connector.FunctionBlock);

			SelraTorContainer parentDesignBlockCr = dbLocationCr as SelraTorContainer;

			if (parentDesignBlockCr != null)
				connectorFlag = parentDesignBlockCr.GetContainerFlag(connector);

			// True when the two function blocks have different parents; FormattedName takes it
			// into account.
			bool interScope = !(connector.FunctionBlock.Parent == control.FunctionBlock.Parent);

			if (connectorFlag == null)
				toolTip += FormattedName(connector, interScope) + Module.ac<string>(544998706u);
			else
				toolTip += dbLocationCr.Name + Module.ac<string>(1034659664u) + GetConnectorName(connectorFlag.Container, connectorFlag.Connector) + Module.ac<string>(544998706u);

			// Cleared so the destination lookup cannot reuse the source's flag.
			connectorFlag = null;

			dbLocationCr = FindParentDesignBlock(diagram.View.ActiveContainer ?? connector.FunctionBlock.Parent, control.FunctionBlock);

			parentDesignBlockCr = dbLocationCr as SelraTorContainer;

			if (parentDesignBlockCr != null)
				connectorFlag = parentDesignBlockCr.GetContainerFlag(control);

			string varName;

			if (connectorFlag != null) varName = dbLocationCr.Name + Module.aa<string>(3131655948u) + GetConnectorName(connectorFlag.Container, connectorFlag.Connector);
			else varName = FormattedName(control, interScope) ?? "";

			toolTip += varName;

			link.ToolTip = toolTip;
		}

		/// <summary>
		/// Jump labels take a separate path; any other flag node describes its own Connector.
		/// </summary>
		static void HandleTip(Diagramming.FlagNodeBase flagNode)
		{
			Diagramming.FlagNodeJumpLabel jump = flagNode as Diagramming.FlagNodeJumpLabel;
			bool visible = jump != null;

			if (visible == true)
			{
				HandleTipInput(jump);
			}
			else {
				BuildTooltip(flagNode, flagNode.Connector);
			}
		}

		/// <summary>
		/// Input jump labels describe their Target, output jump labels list every variable from
		/// Connector.GetVariables(false, true), and any other jump label gets no tooltip.
		/// </summary>
		private static void HandleTipInput(Diagramming.FlagNodeJumpLabel label)
		{
			DiagramNode node = label as Diagramming.FlagNodeJumpLabelInput;

			if (node != null) BuildTooltip(node, ((Diagramming.FlagNodeJumpLabelInput)node).Target);

			else

			{
				var labelOut = label as Diagramming.FlagNodeJumpLabelOutputs;

				if (labelOut != null)

					BuildUndefinedVariablesTooltip(labelOut, System.Linq.Enumerable.ToArray(labelOut.Connector.GetVariables(false, true)));
			}
		}
	}
}
