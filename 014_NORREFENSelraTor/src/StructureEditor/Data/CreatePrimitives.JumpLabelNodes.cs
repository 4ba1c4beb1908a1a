/*
 * Finds the jump-label nodes in the diagram that belong to a design block's connector, and splits
 * text into fixed-length pieces. Every method is a lazy iterator, so its checks and lookups run
 * only when the result is enumerated. GetJumpLabels resolves the block's diagram node from its
 * Tag. It then hands off to the node overload, which walks that node's links for the connector's
 * row.
 */
using System;
using System.Collections.Generic;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.Elements.Conversion;
using NORREFEN.SelraTor.StructureEditor.Utility;
using MindFusion.Diagramming;
using Point = System.Windows.Point;

using ConnectPointF = NORREFEN.SelraTor.StructureEditor.Diagramming.ConnectPointF;
using Shapes = NORREFEN.SelraTor.StructureEditor.Shapes;
using Diagram = NORREFEN.SelraTor.StructureEditor.Diagramming.Diagram;
using DesignBlockNode = NORREFEN.SelraTor.StructureEditor.Diagramming.DesignBlockNode;
using FlagLink = NORREFEN.SelraTor.StructureEditor.Diagramming.FlagLink;
using FlagNode = NORREFEN.SelraTor.StructureEditor.Diagramming.FlagNode;
using FlagNodeCallLabel = NORREFEN.SelraTor.StructureEditor.Diagramming.FlagNodeCallLabel;
using FlagNodeJumpLabel = NORREFEN.SelraTor.StructureEditor.Diagramming.FlagNodeJumpLabel;
using SetTimeColorMode = NORREFEN.SelraTor.Data.Elements.ProgramStart.SetTimeColorMode;
using Shortcut = NORREFEN.SelraTor.StructureEditor.Diagramming.Shortcut;
using ViciConnector = NORREFEN.SelraTor.Data.Elements.SelraTorConnector;
using ViciPoint = NORREFEN.SelraTor.Data.Elements.Point;
using LocalHelper = NORREFEN.SelraTor.StructureEditor.Utility.Helper;
using Vertical = NORREFEN.SelraTor.Data.Elements.Shared.Vertical;
using Horizontal = NORREFEN.SelraTor.Data.Elements.Shared.Horizontal;
using static NORREFEN.SelraTor.StructureEditor.Exceptions;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
	public static partial class CreatePrimitives
	{
		private static IEnumerable<FlagNodeJumpLabel> GetJumpLabelNodes( SettingsJumpLabel[] jumpLabels )
		{
			foreach (var jumpLabel in jumpLabels)
			{
				// Null entries and tags that are not FlagNodeJumpLabel are skipped rather than
				// failing.
				var labelNode = jumpLabel?.Tag as FlagNodeJumpLabel;
				if (labelNode != null)
				{
					yield return labelNode;
				}
			}
		}

		/// <summary>
		/// Because this is an iterator, the ArgumentException surfaces on the first MoveNext, not
		/// at the call.
		/// </summary>
		private static IEnumerable<FlagNodeJumpLabel> GetJumpLabels( DesignBlock block, ViciConnector connector )
		{	if(!block.Contains(connector)) throw new ArgumentException("The block must contain the connector","connector");
			// A block whose Tag is missing or of another type yields an empty sequence.
			var blockNode = block.Tag as DesignBlockNode;
	
			if (blockNode != null)
			{
				foreach (var jumpLabel in GetJumpLabelNodes(blockNode, connector))
				{
					yield return jumpLabel;
				}
			}
		}

		private static IEnumerable<FlagNodeJumpLabel> GetJumpLabelNodes(DesignBlockNode node, ViciConnector connector )
		{
			if (node == null)
			{
				yield break;
			}

			var rowIndex = GetDesignBlockRowIndex(node, connector);

			// Input connectors are matched on incoming links by destination row, and outputs on
			// outgoing links by origin row.
			if (connector.IsInput)
			{
				foreach (var line in node.GetAllIncomingLinks())
				{
					if (line.DestinationIndex == rowIndex)
					{
						// Links from any other kind of node at this row are ignored.
						var labelNode = line.Origin as FlagNodeJumpLabel;
						if (labelNode != null)
						{
							yield return labelNode;
						}
					}
				}
			}
			else
			{
				foreach (var line in node.GetAllOutgoingLinks())
				{
					if (line.OriginIndex == rowIndex)
					{
						var labelNode = line.Destination as FlagNodeJumpLabel;
						if (labelNode != null)
						{
							yield return labelNode;
						}
					}
				}
			}
		}

		private static IEnumerable<string> SplitIntoPieces( string text, int length )
		{
			// For "abcdefg" with length 3 this yields "abc", "def", then "g" through the else
			// branch. Empty text yields nothing.
			for (var index = 0; index < text.Length; index += length)
			{
				if (index + length < text.Length)
				{
					yield return text.Substring(index, length);
				}
				else
				{
					yield return text.Substring(index);
				}
			}
		}
	}
}
