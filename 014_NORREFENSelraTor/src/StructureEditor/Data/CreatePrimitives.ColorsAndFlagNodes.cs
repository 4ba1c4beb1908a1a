using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;
using MindFusion.Diagramming;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>
    /// Static class for creation of primitives
    /// </summary>
    public static partial class CreatePrimitives
    {
        /// <summary>
        /// Gets the back color.
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns>Color.</returns>
        public static Color GetBackColor(SelraTorDataType dataType)
        {
            // Each data type that is not listed falls through to DrawingSettings.DefaultFillColor.
            SelraTorDataType _dataType;
            Color backColor; // SelraTorDataType.None = gray

            _dataType = dataType;
            backColor = DrawingSettings.DefaultFillColor;

            switch (_dataType)
            {
                // None is drawn light gray, and IsInvertedDataType reports it as inverted.
                case SelraTorDataType.None:
                    backColor = Color.LightGray;
                    break;
                case SelraTorDataType.Int32:
                    backColor = Color.FromArgb(255, 149, 14);
                    break;
                case SelraTorDataType.Text8:
                    backColor = Color.FromArgb(192, 192, 192);
                    break;
                case SelraTorDataType.Boolean:
                    backColor = Color.FromArgb(174, 207, 0);
                    break;
                case SelraTorDataType.Double:
                    backColor = Color.FromArgb(255, 211, 32);
                    break;
                // TextList32 has a dark fill, and it is the other type IsInvertedDataType reports
                // as inverted.
                case SelraTorDataType.TextList32:
                    backColor = Color.FromArgb(0, 69, 134);
                    break;
                default:
                    break;
            }

            return backColor;
        }
        /// <summary>
        /// Gets the color of the back.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Color.</returns>
        public static Color GetBackColor(SelraTorClient node)
        {
            // A null client gets the default fill, not DefaultNodeBackColor, which the client-type
            // overload uses for other types.
            Color backColor = DrawingSettings.DefaultFillColor;

            if (node != null)
                backColor = GetBackColor(node.ClientType);

            return backColor;
        }
        /// <summary>
        /// Gets the color of the back.
        /// </summary>
        /// <param name="clientType">Type of the client.</param>
        /// <returns></returns>
        public static Color GetBackColor(ClientTypes clientType)
        {
            // Client types other than MEDIA and TASKBASIC keep DefaultNodeBackColor.
            Color backColor = DrawingSettings.DefaultNodeBackColor;

            switch (clientType)
            {
                // MEDIA has a black fill, so GetForeColor gives it DefaultTextColorInvert.
                case ClientTypes.MEDIA:
                    backColor = System.Drawing.Color.FromArgb(0, 0, 0);
                    break;
                case ClientTypes.TASKBASIC:
                    backColor = System.Drawing.Color.FromArgb(242, 152, 23);
                    break;
                default:
                    break;
            }

            return backColor;
        }
        /// <summary>
        /// Gets the color of the fore.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>Color.</returns>
        public static Color GetForeColor(SelraTorClient node)
        {
            // A null node gets DefaultTextColor, the same result as an unlisted client type.
            Color foreColor = DrawingSettings.DefaultTextColor;

            if (node != null)
                foreColor = GetForeColor(node.ClientType);

            return foreColor;
        }
        /// <summary>
        /// Gets the color of the fore.
        /// </summary>
        /// <param name="nodeType">Type of the node.</param>
        /// <returns></returns>
        public static Color GetForeColor(ClientTypes nodeType)
        {
            ClientTypes _nodeType = nodeType;
            Color foreColor = DrawingSettings.DefaultTextColor;

            switch (_nodeType)
            {
                case ClientTypes.MEDIA:
                    foreColor = DrawingSettings.DefaultTextColorInvert;
                    break;
                // TASKBASIC sets the same colour as the default, so listing it changes nothing.
                case ClientTypes.TASKBASIC:
                    foreColor = DrawingSettings.DefaultTextColor;
                    break;
                default:
                    break;
            }

            return foreColor;
        }
        /// <summary>
        /// Determines whether [is inverted data type] [the specified data type].
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns><c>true</c> if [is inverted data type] [the specified data type]; otherwise, <c>false</c>.</returns>
        public static bool IsInvertedDataType(SelraTorConnector connector)
        {
            // A null connector, or a connector with a null Catalogue, throws
            // NullReferenceException here.
            return IsInvertedDataType(connector.Catalogue);
        }
        /// <summary>
        /// Determines whether [is inverted data type] [the specified catalogue].
        /// </summary>
        /// <param name="catalogue">The catalogue.</param>
        /// <returns><c>true</c> if [is inverted data type] [the specified catalogue]; otherwise, <c>false</c>.</returns>
        public static bool IsInvertedDataType(SelraTorConnectorCatalogue catalogue)
        {
            return IsInvertedDataType(catalogue.DataType);
        }
        /// <summary>
        /// Determines whether [is inverted data type] [the specified data type].
        /// </summary>
        /// <param name="dataType">Type of the data.</param>
        /// <returns><c>true</c> if [is inverted data type] [the specified data type]; otherwise, <c>false</c>.</returns>
        public static bool IsInvertedDataType(SelraTorDataType dataType)
        {
            SelraTorDataType _dataType;

            _dataType = dataType;

            // Only None and TextList32 are inverted; every other value returns false, including
            // ones added to the enum later.
            switch (_dataType)
            {
                case SelraTorDataType.None:
                    return true;
                case SelraTorDataType.Int32:
                    return false;
                case SelraTorDataType.Text8:
                    return false;
                case SelraTorDataType.Boolean:
                    return false;
                case SelraTorDataType.Double:
                    return false;
                case SelraTorDataType.TextList32:
                    return true;
                default:
                    return false;
            }
        }
        /// <summary>
        /// Gets the container flag.
        /// </summary>
        /// <param name="designBlock">The design block.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>FlagNodeContainer.</returns>
        public static FlagNodeContainer GetContainerFlag(DesignBlock designBlock, SelraTorConnector connector)
        {
            // If Tag is not a DesignBlockNode the "as" passes null on, and the overload then
            // dereferences it.
            return GetContainerFlag(designBlock.Tag as DesignBlockNode, connector);
        }
        /// <summary>
        /// Gets the container flag.
        /// </summary>
        /// <param name="designBlockNode">The design block node.</param>
        /// <param name="connector">The connector.</param>
        /// <returns></returns>
        public static FlagNodeContainer GetContainerFlag(DesignBlockNode designBlockNode, SelraTorConnector connector)
        {
            bool found = false;
            // Links are taken from GetAllIncomingLinks for an input connector and from
            // GetAllOutgoingLinks for an output connector; GetDesignBlockRowIndex is not shown, so the
            // row number is used as it comes back.
            int designBlockRowIndex = GetDesignBlockRowIndex(designBlockNode, connector);

            foreach (DiagramLink diagramLink in connector.IsInput ? designBlockNode.GetAllIncomingLinks() : designBlockNode.GetAllOutgoingLinks())
            {
                // found is overwritten on each link, so only the current link decides, and the
                // first link whose index matches the connector's row wins.
                if (connector.IsInput)
                    found = diagramLink.DestinationIndex == designBlockRowIndex;
                else
                    found = diagramLink.OriginIndex == designBlockRowIndex;

                if (found)
                {
                    // An input connector is fed from the link's origin and an output connector
                    // goes to its destination; if that end is not a FlagNodeContainer the "as"
                    // yields null and the search stops there.
                    if (connector.IsInput)
                        return diagramLink.Origin as FlagNodeContainer;
                    else
                        return diagramLink.Destination as FlagNodeContainer;
                }
            }

            // Null means no matching link was found, or designBlockNode had no links on the connector's side.
            return null;
        }

        private static IEnumerable<JumpLabelBase> DistinctAssignments(DesignBlock designBlock)
        {
            List<JumpLabelBase> nodes = new List<JumpLabelBase>();

            // Inputs are visited before outputs, and that sets the order of the results.
            foreach (SelraTorConnector connector in designBlock.ConnectorInputs.Concat(designBlock.ConnectorOutputs))
            {
                nodes.AddRange(DistinctAssignments(designBlock, connector));
            }

            // Distinct uses JumpLabelBase's equality, so a label reached through more than one
            // connector is returned once.
            return nodes.Distinct();
        }
        private static IEnumerable<JumpLabelBase> DistinctAssignments(DesignBlock designBlock, SelraTorConnector connector)
        {
            IEnumerable<JumpLabelBase> hasAssignments;

            // A connector the block does not contain always gives an empty result.
            if (designBlock.Contains(connector))
            {
                hasAssignments = designBlock.GetJumpLabels(connector);

                // An input connector returns every jump label it has, while an output connector
                // returns only the first one.
                if (hasAssignments.Any())
                {
                    // if not outside the block, we are not allowed to investigate just one...
                    if (connector.IsInput)
                        return hasAssignments;

                    return new List<JumpLabelBase>() { hasAssignments.First() };
                }

                // The published label is tried only when the connector has no jump labels, so at
                // most one item comes back on this path.
                JumpLabelPublished jumpLabelPublished = designBlock.GetJumpLabelPublished(connector);

                if (jumpLabelPublished != null)
                    return new List<JumpLabelBase>() { jumpLabelPublished };
            }

            return Enumerable.Empty<JumpLabelBase>();
        }
        /// <summary>
        /// Gets the jump label nodes.
        /// </summary>
        /// <param name="settings">The settings.</param>
        /// <returns>IEnumerable&lt;FlagNodeJumpLabel&gt;.</returns>
        public static IEnumerable<FlagNodeJumpLabel> GetJumpLabelNodes(params SettingsJumpLabel[] settings)
        {
            // create nodes
            // the node drawn for a label is held in its settings' Tag
            foreach (SettingsJumpLabel setting in settings)
                if (setting?.Tag is FlagNodeJumpLabel node)
                    yield return node;
        }
        /// <summary>
        /// Gets the jump label nodes.
        /// </summary>
        /// <param name="designBlock">The design block.</param>
        /// <returns>IEnumerable&lt;FlagNodeJumpLabel&gt;.</returns>
        public static IEnumerable<FlagNodeJumpLabel> GetJumpLabelNodes(DesignBlock designBlock)
        {
            List<FlagNodeJumpLabel> flagNodeJumpLabels = new List<FlagNodeJumpLabel>();

            // get all connectors
            foreach (SelraTorConnector connector in designBlock.ConnectorInputs.Concat(designBlock.ConnectorOutputs))
            {
                foreach (FlagNodeJumpLabel node in GetJumpLabelNodes(designBlock, connector))
                {
                    // Contains compares with FlagNodeJumpLabel's equality; each call below builds
                    // new nodes, so without value equality on that type duplicates are not removed
                    // here.
                    if (flagNodeJumpLabels.Contains(node))
                        continue;

                    flagNodeJumpLabels.Add(node);
                }
            }

            return flagNodeJumpLabels;
        }

        /// <summary>
        /// Gets the jump label nodes.
        /// </summary>
        /// <param name="designBlock">The design block.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>IEnumerable&lt;FlagNodeJumpLabel&gt;.</returns>
        public static IEnumerable<FlagNodeJumpLabel> GetJumpLabelNodes(DesignBlock designBlock, SelraTorConnector connector)
        {
            IEnumerable<JumpLabelBase> hasAssignments;
            JumpLabelPublished jumpLabelPublished;

            // A connector owned by the block yields a node for its first jump label only; one not
            // owned yields at most one published label, and never for an input connector.
            if (designBlock.Contains(connector))
            {
                hasAssignments = designBlock.GetJumpLabels(connector);

                // Zero labels give an empty sequence; the node drawn for each label is held in its
                // settings' Tag (every label of the connector has one, see DistinctAssignments).
                foreach (JumpLabelBase label in hasAssignments)
                    if (label.Settings.Tag is FlagNodeJumpLabel node)
                        yield return node;
            }
            else
            {
                // if not outside the block, we are not allowed to investigate just one...
                if (connector.IsInput)
                    yield break;

                // Reached only for an output connector that the block does not contain.
                jumpLabelPublished = designBlock.GetJumpLabelPublished(connector);

                if (jumpLabelPublished?.Settings.Tag is FlagNodeJumpLabel node)
                    yield return node;
            }
        }

        /// <summary>
        /// Gets the jump label nodes.
        /// </summary>
        /// <param name="designBlockNode">The design block node.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>IEnumerable&lt;FlagNodeJumpLabel&gt;.</returns>
        public static IEnumerable<FlagNodeJumpLabel> GetJumpLabelNodes(DesignBlockNode designBlockNode, SelraTorConnector connector)
        {
            // has jumplabels
            DesignBlock designBlock = designBlockNode.DesignBlock;

            // The sequence is lazy, so the connector lookup runs only when the caller enumerates
            // it.
            foreach (FlagNodeJumpLabel node in GetJumpLabelNodes(designBlock, connector))
                yield return node;
        }
    }
}
