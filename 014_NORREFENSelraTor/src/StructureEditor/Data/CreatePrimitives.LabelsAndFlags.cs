using System;
using System.Linq;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using MindFusion.Drawing;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
	/// <summary>
	/// Diese Klasse implementiert das Erstellen der Diagramm-Objekte, die das Innere eines Grundausdrucks repräsentieren.
	/// </summary>
	public static partial class CreatePrimitives
	{
		/// <summary>
		/// Aktualisiert die Konstantenlabels für einen oder mehrere Grundausdrücke.
		/// </summary>
		/// <param name="view">Diagrammansicht</param>
		/// <param name="designBlocks">Designblöcke</param>
		public static void RefreshConstantLabels(DiagramViewEx view, params DesignBlock[] designBlocks)
		{
			if (!view.ShowConstantLabels)
				return;

			// Inputs and outputs are both passed so that labels on outputs are removed; only
			// inputs can actually receive one.
			foreach (var designBlock in designBlocks)
				AddConstantLabel(view, designBlock, designBlock.ConnectorInputs.Concat<SelraTorConnector>(designBlock.ConnectorOutputs).ToArray());
		}

		/// <summary>
		/// Aktualisiert die Konstantenlabels für eine Variable.
		/// </summary>
		/// <param name="view">Diagrammansicht</param>
		/// <param name="link">Variablen geben die Verlaufsrichtung von Operanden vor, die für die Funktion (USE_BG) oder den Funktionsblock benoetigt werden (Funktionsbausteinbezogene Variable, z.B. FROM-Verbidung)</param>
		public static void RefreshConstantLabels(DiagramViewEx view, SelraTorVariable link)
		{
			// Source and destination are checked separately, so one end can get a label even if
			// the other block is not in the active container.
			var addSource = view.ShowConstantLabels;
			if (addSource)
			{
				var parentType = FindParentDesignBlock(view.ActiveContainer, link.Source.FunctionBlock);
				if (parentType != null)
					AddConstantLabel(view, parentType, link.Source);
			}

			var addDestination = view.ShowConstantLabels;
			if (addDestination)
			{
				var parentType = FindParentDesignBlock(view.ActiveContainer, link.Destination.FunctionBlock);
				if (parentType != null)
					AddConstantLabel(view, parentType, link.Destination);
			}
		}

		private static void AddConstantLabel(DiagramViewEx view, DesignBlock designBlock, params SelraTorConnector[] connectors)
		{
			if (!view.ShowConstantLabels)
				return;

			// Only blocks of the container being shown get labels; an empty connector list ends
			// the call with no change.
			if (designBlock.Parent != view.ActiveContainer || connectors.Length == 0)
				return;

			var diagram = view.Diagram;

			// Every block in the active container is expected to carry its table node in Tag; a
			// missing node is treated as an invalid argument.
			var designBlockNode = designBlock.Tag as DesignBlockNode;
			if (designBlockNode == null)
				throw new ArgumentException("", "");

			foreach (var connector in connectors)
			{
				if (connector == null)
					continue;

				if (!designBlock.Contains(connector))
					continue;

				var label = GetConstantLabel(designBlock, connector);

				bool showLabel = true;
				// An input connector gets a constant label only when it shows one and nothing else
				// feeds it: no variable, no event and no container flag. Output connectors never
				// get one.
				bool hasDataFlags = !connector.IsInput
					|| !connector.ShowConstantLabel
					|| connector.Variables.Any()
					|| connector.EventEnabled
					|| designBlock.Parent.GetContainerFlag(connector) != null;
				if (hasDataFlags)
					showLabel = false;

				// A label that is no longer allowed is removed here, so calling this method also
				// clears stale labels; RemoveNode receives null when none exists yet.
				if (!view.ShowConstantLabels || !showLabel)
				{
					RemoveNode(label);
					continue;
				}

				// An existing label is only repositioned, so repeated refreshes never add a second
				// label for the same connector.
				if (label != null)
				{
					SetBounds(label, label.Settings.Bounds);
					continue;
				}

				label = new FlagNodeConstantLabel(view.DiagramEx, designBlockNode, connector);

				//Verlange fester Wert hinzufuegen
				view.Diagram.Nodes.Add(label);

				MindFusion.Diagramming.DiagramLink link;

				// Link direction follows data flow: for inputs the label is the origin and the
				// block row the target, for outputs the reverse, so the row index always sits on
				// the table node end.
				if (connector.IsInput)
					link = diagram.Factory.CreateDiagramLink((DiagramNode)label, (TableNode)designBlockNode, GetDesignBlockRowIndex(designBlockNode, connector));
				else
					link = diagram.Factory.CreateDiagramLink((TableNode)designBlockNode, GetDesignBlockRowIndex(designBlockNode, connector), (DiagramNode)label);

				//Nur die Verbindung ist interessant
				link.BaseShape = MindFusion.Diagramming.ArrowHeads.None;
				link.HeadShape = MindFusion.Diagramming.ArrowHeads.None;

				link.Font = SelraTorVariable.DefaultFont;
				link.Pen = new Pen(DrawingSettings.DefaultConstantLabelLinkColor);

				// Label and link reference each other through their tags, so whichever one is
				// found can reach the other.
				link.Tag = label;
				label.Tag = link;
				UpdateLink(link);
				RouteSegmentImpl(link);

				SetBounds(label, label.Settings.Bounds);
			}
		}

		/// <summary>
		/// Prueft, ob der Connector als Konstantenlabel verwendet werden kann.
		/// </summary>
		/// <param name="connector">Connector</param>
		/// <returns>true, wenn der Connector als Konstantenlabel verwendet werden kann, andernfalls false</returns>
		public static bool CanBeUsedAsConstantLabel(SelraTorConnector connector)
		{
			return CanBeUsedAsConstantLabel(connector.Catalogue);
		}

		/// <summary>
		/// Prueft, ob der Katalogconnector als Konstantenlabel verwendet werden kann.
		/// </summary>
		/// <param name="catalogue">Katalogconnector</param>
		/// <returns>true, wenn der Connector als Konstantenlabel verwendet werden kann, andernfalls false</returns>
		public static bool CanBeUsedAsConstantLabel(SelraTorConnectorCatalogue catalogue)
		{
			// Only plain inputs qualify: configuration inputs and inputs of data type FB cannot
			// hold a constant.
			return catalogue.IsInput && !catalogue.IsFbConfig
				&& catalogue.DataType != SelraTorDataType.FB;
		}

		/// <summary>
		/// Erstellt die Containerflags für die an dieser Variablen angeschlossenen Connectoren.
		/// </summary>
		/// <param name="view">Diagrammansicht</param>
		/// <param name="designBlocks">Designblöcke</param>
		public static void CreateContainerFlags(DiagramViewEx view, params DesignBlock[] designBlocks)
		{
			foreach (var designBlock in designBlocks)
			{
				var addSource = designBlock != null && designBlock.Parent == view.ActiveContainer;
				if (addSource)
					CreateContainerFlags(designBlock, designBlock.Parent.GetContainerFlags().Select(_ => _.Connector).Distinct().ToArray());
			}
		}

		/// <summary>
		/// Erstellt die Containerflags für die angegebenen Connectoren.
		/// </summary>
		/// <param name="designBlock">Designblock</param>
		/// <param name="connectors">Connector</param>
		public static void CreateContainerFlags(DesignBlock designBlock, params SelraTorConnector[] connectors)
		{
			var diagram = default(DiagramEx);

			foreach (var connector in connectors)
			{
				if (!designBlock.Contains(connector))
					continue;

				var containerFlag = designBlock.Parent.GetContainerFlag(connector);
				if (containerFlag == null)
					continue;

				var t = designBlock.Tag as DesignBlockNode;
				if (t == null)
					continue;

				// Blocks whose node is not yet in a DiagramEx are skipped rather than failing.
				diagram = t.Parent as DiagramEx;
				if (diagram == null)
					continue;

				//Container bitset erzeugen
				RemoveNode(containerFlag.Settings.Tag as FlagNodeContainer);
				var d = new FlagNodeContainer(diagram, t, containerFlag);
				diagram.Nodes.Add(d);

				MindFusion.Diagramming.DiagramLink link;

				if (connector.IsInput)
					link = diagram.Factory.CreateDiagramLink((DiagramNode)d, (TableNode)t, GetDesignBlockRowIndex(t, connector));
				else
					link = diagram.Factory.CreateDiagramLink((TableNode)t, GetDesignBlockRowIndex(t, connector), (DiagramNode)d);

				//Nur die Verbindung ist interessant
				link.BaseShape = MindFusion.Diagramming.ArrowHeads.None;
				link.HeadShape = MindFusion.Diagramming.ArrowHeads.None;
				link.Pen = new Pen(DrawingSettings.DefaultContainerFlagLinkColor);
				link.Font = SelraTorVariable.DefaultFont;

				// A negative ZIndex draws the flag link behind the other diagram items.
				link.ZIndex = -1;

				d.Tag = link;
				link.Tag = d;

				UpdateLink(link);
				SetContainerFlagNode(d);
			}
		}

		/// <summary>
		/// Erstellt die Sprungziele für die angegebenen Designblöcke.
		/// </summary>
		/// <param name="view">Diagrammansicht</param>
		/// <param name="designBlocks">Designblöcke</param>
		public static void CreateJumpLabels(DiagramViewEx view, params DesignBlock[] designBlocks)
		{
			foreach (var designBlock in designBlocks)
			{
				var addSource = designBlock != null && designBlock.Parent == view.ActiveContainer;
				if (addSource)
				{
					// Old jump label nodes are removed before new ones are created, so a refresh
					// replaces them instead of adding to them.
					foreach (var item in GetJumpLabelNodes(designBlock))
						RemoveNode(item);

					CreateJumpLabels(view, designBlock, DistinctAssignments(designBlock).Select(_ => _.Connector).Distinct().ToArray());
				}
			}
		}
	}
}
