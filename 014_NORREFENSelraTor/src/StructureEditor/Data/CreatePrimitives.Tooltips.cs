/*
 * Builds tooltip text for structure-editor diagram items: a list of a block's variables split into
 * linked and unlinked groups, a detailed sheet for one connector, and a summary for a design
 * block. Each builder gathers lines in a list or StringBuilder and assigns the joined text to the
 * item's ToolTip. AddLine is the shared helper that shortens a value, wraps it through
 * SplitToMultiline and aligns wrapped lines under a right-aligned title. The cell overload picks
 * the connector or design-block builder from the cell's Tag, and several connector rows are
 * written only while haveMindfusion is false.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Windows;
using System.Windows.Controls;

using MindFusion.Diagramming;


using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.StructureEditor.Diagramming;

namespace NORREFEN.SelraTor.StructureEditor.Data
{
	public static partial class CreatePrimitives
	{
        /// <summary>
        /// Build the tooltip that describes all variables linked to a block/node's connectors that aren't set in the structure.
        /// </summary>
        /// <param name="item">The diagram item/shape that receives the tooltip.</param>
        /// <param name="variables">The structure variables to add to the tooltip.</param>
        static void BuildUndefinedVariablesTooltip(DiagramItem item, params SelraTorVariable[] variables)
        {
            if (item == null)
                return;

            // With no variables the method returns before assigning, so any tooltip the item
            // already has stays unchanged.
            if (!variables.Any())
                return;

            // Linked variables are sorted by function block name, then source catalogue name, then
            // destination catalogue name, so the list order stays the same from one call to the
            // next.
            var linked = variables.Where(v => v.LinkType == SelraTorVariable.EnumLinkType.Linked).OrderBy(v => v.Source.FunctionBlock.Name).ThenBy(v => v.Source.Catalogue.Name).ThenBy(v => v.Destination.Catalogue.Name);
            // Except removes the linked variables and, as a set operation, also drops duplicate
            // entries from the rest.
            var items = variables.Except(linked).OrderBy(v => v.Source.FunctionBlock.Name).ThenBy(v => v.Source.Catalogue.Name).ThenBy(v => v.Destination.Catalogue.Name);

            var lineList1 = new List<string>();
            var lineList2 = new List<string>();
            var lineList = default(List<string>);

            // Both lists share a cap of 20 lines. As soon as an add pushes the total past 20, one
            // marker line is appended and the loop stops.
            var tooManyLines = false;
            foreach (var linkedVariable in linked)
            {
                lineList1.Add(Module.ac<string>(441225861u) + FormattedName(linkedVariable.Destination, true));

                tooManyLines = (lineList1.Count + lineList2.Count > 20);

                if (tooManyLines)
                {
                    lineList1.Add(Module.ad<string>(2478612893u));
                    break;
                }
            }

            // The linked loop can stop at 22 entries (21 names plus the marker), and then the
            // unlinked group is skipped entirely. If exactly 20 linked names fit, the first
            // unlinked name makes 21 lines and triggers the marker.
            if (!(lineList1.Count > 20))
            {
                foreach (var unlinkedVariable in items)
                {
                    lineList2.Add(Module.ad<string>(1466821697u) + FormattedName(unlinkedVariable.Destination, true));

                    tooManyLines = (lineList1.Count + lineList2.Count > 20);

                    if (tooManyLines)
                    {
                        lineList2.Add(Module.ad<string>(2478612893u));
                        break;
                    }
                }
            }

            // A separator goes between the groups only when both have lines. Its width is the
            // longest line in either group, for example 38 characters if that is the widest name.
            if (lineList1.Count > 0 && lineList2.Count > 0)
            {
                var lineCnt11 = lineList1.Max(l => l.Length);
                var lineCnt12 = lineList2.Max(l => l.Length);
                lineList1.Add(string.Empty.PadRight(lineCnt11 > lineCnt12 ? lineCnt11 : lineCnt12, '—'));
            }

            lineList = new List<string>();
            lineList.AddRange(lineList1);
            lineList.AddRange(lineList2);

            item.ToolTip = string.Join(Environment.NewLine, lineList);
        }
        /// <summary>
        /// Build the tooltip that describes the data of a block/node's connector.
        /// </summary>
        /// <param name="cell">The table cell that is the starting diagram item.</param>
        static void BuildTooltip(TableNode.Cell cell)
        {
            // If the cell's table isn't a DesignBlockNode, no tooltip is built at all.
            var block = cell.Table as DesignBlockNode;
            var connector = cell.Tag as SelraTorConnector;
            var hasconnector = connector != null;
            if (block != null)
            {
                if (hasconnector)
                {
                    BuildTooltip(block, connector);
                }
                else
                {
                    BuildTooltip(block.DesignBlock);
                }
            }
        }
        /// <summary>
        /// Build the tooltip that describes the data of a block/node's connector.
        /// </summary>
        /// <param name="item">The diagram item/shape that receives the tooltip.</param>
        /// <param name="connector">The connector that is described.</param>
        static void BuildTooltip(DiagramNode item, SelraTorConnector connector)
        {
            if (item == null || connector == null)
                return;

            // The item's Tag supplies the container, but a flag node replaces it with its own
            // DesignBlock.
            var block = ((DiagramItem)item).Tag as SelraTorContainer;
            var flagNode = item as FlagNodeBase;

            var hasblock = flagNode != null;

            if (hasblock)
            {
                block = flagNode.DesignBlock as SelraTorContainer;
            }

            // Titles are right-aligned to this width so the values line up in one column; input
            // sheets use one column more than output sheets.
            var padding = connector.IsInput ? 15 : 14;

            // Caps every value passed to AddLine in this sheet before it is wrapped.
            const int lnSize = 240;

            var tooltip = new StringBuilder();

            // The header puts the padded short name before the full name. Without a block, the
            // catalogue name stands in for the full name.
            tooltip.AppendLine((GetConnectorShortName(block, connector) + Module.aa<string>(2898134609u)).PadLeft(padding) + (block != null ? GetConnectorName(block, connector) : connector.Catalogue.Name));

            var dscrptn = GetDescription(block, connector);

            // When the description differs from the catalogue text (ignoring case), both are
            // listed. AddLine writes nothing for a blank value, so the blank line before them is
            // added only if one of them has text.
            if (string.Compare(dscrptn, connector.Catalogue.Description, StringComparison.OrdinalIgnoreCase) != 0)
            {
                if (!string.IsNullOrWhiteSpace(connector.Catalogue.Description) || !string.IsNullOrWhiteSpace(dscrptn))
                {
                    tooltip.AppendLine();
                }

                AddLine(tooltip, padding, Module.ad<string>(1892147085u), connector.Catalogue.Description, lnSize: lnSize);
                AddLine(tooltip, padding, Module.ae<string>(4210175027u), dscrptn, lnSize: lnSize);
            }
            else
            {
                if (!string.IsNullOrWhiteSpace(dscrptn))
                {
                    tooltip.AppendLine();
                }

                AddLine(tooltip, padding, Module.ab<string>(2829274299u), dscrptn, lnSize: lnSize);
            }

            tooltip.AppendLine();

            // The ID, subtype, data-log and pass-through rows are written only when haveMindfusion
            // is false.
            if (!haveMindfusion)
            {
                tooltip.AppendLine(Module.ad<string>(3833920275u).PadLeft(padding) + connector.IDSimple.ToString());
            }

            tooltip.AppendLine(Module.aa<string>(1335176015u).PadLeft(padding) + connector.Catalogue.DataType.ToString());

            if (!haveMindfusion)
            {
                tooltip.AppendLine(Module.ae<string>(2990030680u).PadLeft(padding) + connector.Catalogue.DataSubType.ToString());
            }

            // A blank default value is shown as a fixed placeholder text instead of leaving the
            // row empty.
            AddLine(tooltip, padding, Module.ae<string>(3485063491u), string.IsNullOrWhiteSpace(connector.DefaultValue) ? Module.ab<string>(3109314517u) : connector.DefaultValue.ToString(CultureInfo.InvariantCulture), lnSize: lnSize);

            if (connector.IsNumeric && !string.IsNullOrWhiteSpace(connector.Format))
            {
                tooltip.AppendLine(Module.ac<string>(1135776421u).PadLeft(padding) + connector.Format);
            }

            if (!haveMindfusion)
            {
                tooltip.AppendLine();
                // The data-log fields are shown as True or False: any nonzero value counts as
                // enabled.
                tooltip.AppendLine(Module.ad<string>(3061791902u).PadLeft(padding) + (connector.DataLogChange != 0).ToString(CultureInfo.InvariantCulture));
                tooltip.AppendLine(Module.aa<string>(1748097526u).PadLeft(padding) + (connector.DataLogCycle != 0).ToString(CultureInfo.InvariantCulture));
            }

            // Pooling rows apply only to inputs. The pass-through row is added only when it
            // differs from the catalogue default.
            if (connector.IsInput)
            {
                tooltip.AppendLine();
                tooltip.AppendLine(Module.ae<string>(1044774797u).PadLeft(padding) + connector.PoolingMode.ToString());
                tooltip.AppendLine(Module.ad<string>(602266449u).PadLeft(padding) + connector.Catalogue.DefaultPoolingMode.ToString());

                if (!haveMindfusion && connector.PoolingPassThrough != connector.Catalogue.DefaultPoolingPassThrough)
                {
                    tooltip.AppendLine(Module.ae<string>(779820711u).PadLeft(padding) + connector.PoolingPassThrough.ToString());
                }
            }

            if (connector.Variables.Any())
            {
                tooltip.AppendLine();
                // Shows only how many variables the connector has, not their names.
                tooltip.AppendLine(Module.ae<string>(4091500142u).PadLeft(padding) + connector.Variables.Count().ToString(CultureInfo.InvariantCulture));
            }

            // Trim removes any CR or LF characters at either end, so a blank line added first or
            // last does not show up in the tooltip.
            item.ToolTip = tooltip.ToString().Trim(Environment.NewLine.ToCharArray());
        }
        /// <summary>
        /// Add formatted lines to the StringBuilder of the design block's tooltip.
        /// </summary>
        /// <param name="sb">The source StringBuilder that receives the new formatted lines.</param>
        /// <param name="padlen">The length of the formatted header.</param>
        /// <param name="title">The title of the added lines.</param>
        /// <param name="dscrptn">The values of the added lines.</param>
        /// <param name="padchar">The character used when wrapping the value.</param>
        /// <param name="lnSize">The maximum length of the value; longer values are cut off.</param>
        static void AddLine(StringBuilder sb, int padlen, string title, string dscrptn, char padchar = ' ', int lnSize = 60)
        {
            if (sb == null)
                throw new ArgumentException(Module.ac<string>(2970133056u), Module.ae<string>(3561591970u));

            // lnSize must be at least 1, because it is used as a Substring length.
            if (lnSize < 1)
                throw new ArgumentException(Module.ad<string>(1120018712u), Module.ae<string>(821473829u));

            if (!string.IsNullOrWhiteSpace(dscrptn))
            {
                // Values longer than lnSize are cut and given a suffix. For example, with lnSize
                // 240 a 300-character text keeps its first 240 characters.
                if (dscrptn.Length > lnSize)
                {
                    dscrptn = dscrptn.Substring(0, lnSize);
                    dscrptn += Module.ab<string>(403276363u);
                }

                // Wrapping always uses a width of 60, whatever lnSize is. padchar is passed on to
                // SplitToMultiline.
                dscrptn = SplitToMultiline(dscrptn, padchar, 60);
            }

            // Null or blank values give an empty array, so no line is written. RemoveEmptyEntries
            // also drops blank lines inside the value.
            var ary = (dscrptn ?? string.Empty).Split(new[] { Environment.NewLine }, StringSplitOptions.RemoveEmptyEntries);

            for (var i = 0; i < ary.Length; i++)
            {
                // Only the first line carries the title. On later lines an empty string padded to
                // padlen indents the value to the same column, for example 15 spaces for an input
                // connector. A title longer than padlen is not shortened.
                sb.AppendLine((i == 0 ? title : string.Empty).PadLeft(padlen) + ary[i]);
            }
        }
        /// <summary>
        /// Build the tooltip that describes a design block.
        /// </summary>
        /// <param name="creator">The design block whose canvas node receives the tooltip.</param>
        static void BuildTooltip(DesignBlock creator)
        {
            // The tooltip goes on the node stored in the block's Tag. Without such a node, nothing
            // is built.
            var block = creator.Tag as DesignBlockNode;

            if (block == null)
            {
                return;
            }

            var sb = new StringBuilder();

            // Padding 0 means the name and description are written unindented, with room for up to
            // 120 and 300 characters.
            AddLine(sb, 0, string.Empty, creator.Name, lnSize: 120);

            var description = creator.Description;
            if (!string.IsNullOrWhiteSpace(description))
            {
                sb.AppendLine();
                AddLine(sb, 0, string.Empty, description, lnSize: 300);
            }

            var fbk = creator as SelraTorFunctionBlock;

            var hasFunctionBlock = fbk != null;

            // Function blocks add a heading, their namespaced catalogue name (passing '.' as the
            // pad character) and any catalogue tooltip text.
            if (hasFunctionBlock)
            {
                sb.AppendLine();
                sb.AppendLine(Module.ab<string>(4120401312u));
                AddLine(sb, 0, string.Empty, fbk.Catalogue.ToStringWithNamespace(), '.', 300);
                sb.AppendLine();

                var catalogueTip = SelraTorFunctionBlockCatalogue.GetToolTip(fbk.Catalogue);
                if (!string.IsNullOrWhiteSpace(catalogueTip))
                {
                    AddLine(sb, 0, string.Empty, catalogueTip, lnSize: 300);
                }
            }

            // As in the connector sheet, line breaks at the ends are trimmed away.
            block.ToolTip = sb.ToString().Trim(Environment.NewLine.ToCharArray());
        }
	}
}
