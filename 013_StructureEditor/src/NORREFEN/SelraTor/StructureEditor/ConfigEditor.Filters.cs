/*
 * Filters the explorer bar's group trees and the navigation tree by semicolon-separated search
 * terms typed into two editors. ApplyGroupFilter parses the view filter, runs ApplyNodeFilter
 * recursively over each group's tree, hides groups with no visible root node and moves the
 * selection to a visible group. With resetWhenEmpty set, a filter that hides every node makes it
 * call ClearTextEditor and run once more without the reset. ApplyTreeFilter parses the search
 * filter the same way and hands each navigation root node to ApplySearchNodeFilter.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Infragistics.Win.UltraWinExplorerBar;
using Infragistics.Win.UltraWinTree;
using Infragistics.Win.UltraWinGrid;
using NORREFEN.SelraTor.Data;
using Infragistics.Win.UltraWinEditors;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.StructureEditor
{
    public partial class ConfigEditor : UserControl
    {
        private void ApplyGroupFilter(bool resetWhenEmpty)
        {
            // Parts are split on ';' with empty and whitespace-only entries dropped, so "ab;; ;cd"
            // gives ["ab","cd"]; an empty list makes every node visible.
            List<string> filters;
            var hasFilter = !string.IsNullOrWhiteSpace(ViewFilterEditor.Text);
            if (hasFilter)
                filters = ViewFilterEditor.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(part => part).Where(part => !string.IsNullOrWhiteSpace(part)).ToList();
            else
                filters = new List<string>();

            try
            {
                // Updates are suspended for the whole pass, and the finally block resumes them
                // even if filtering throws.
                explorerBar.BeginUpdate();
                bool hasNodes = false;
                bool anyVisible = false;

                foreach (UltraExplorerBarGroup group in explorerBar.Groups)
                {
                    if (group == null) continue;
                    if (group.Container == null) continue;
                    if (group.Container.Controls.Count == 0) continue;

                    // Only the first control in a group's container is filtered, and only when it
                    // is an UltraTree.
                    UltraTree tree = group.Container.Controls[0] as UltraTree;
                    if (tree == null) continue;

                    try
                    {
                        tree.BeginUpdate();
                        bool groupVisible = false;

                        foreach (UltraTreeNode n in tree.Nodes)
                        {
                            // Set once any root node exists, so an empty bar is not treated as a
                            // filter that matched nothing.
                            hasNodes = true;
                            ApplyNodeFilter(n, filters.ToArray());
                            if (n.Visible)
                            {
                                groupVisible = true;
                                anyVisible = true;
                            }
                        }

                        // Only root nodes decide group visibility; a visible child under a hidden
                        // root does not keep the group shown.
                        group.Visible = groupVisible;
                    }
                    finally
                    {
                        tree.RefreshSort();
                        tree.EndUpdate();
                    }
                }

                UltraExplorerBarGroup selectedGroup = null;
                if (explorerBar.Groups.Exists(SelectedGroupKey))
                    selectedGroup = explorerBar.Groups[SelectedGroupKey];

                // When the selected group is gone or hidden, the first visible group is selected
                // instead.
                if (selectedGroup == null || !selectedGroup.Visible)
                {
                    foreach (UltraExplorerBarGroup group in explorerBar.Groups)
                        if (group.Visible)
                        {
                            group.Selected = true;
                            break;
                        }
                }

                // Passing false on the recursive call ensures the reset happens at most once per
                // call.
                if (resetWhenEmpty && !anyVisible && hasNodes)
                {
                    ClearTextEditor();
                    ApplyGroupFilter(false);
                }
            }
            finally
            {
                explorerBar.EndUpdate();
            }
        }

        private static void ApplyNodeFilter(UltraTreeNode node, params string[] filters)
        {
            try
            {
                if (node == null)
                    return;

                // Without filters every node is shown; with filters a node starts hidden and only
                // a matching catalogue tag shows it.
                node.Visible = filters == null || filters.Length == 0;

                var catalogue = node.Tag as SelraTorFunctionBlockCatalogue;
                if (catalogue != null)
                {
                    int i = 0;

                    while (i < filters.Length)
                    {
                        string filter = filters[i];
                        // A filter matches when it occurs anywhere in the namespace or name,
                        // ignoring case; the first match ends the loop.
                        if (catalogue.Namespace.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1
                            || catalogue.Name.IndexOf(filter, StringComparison.OrdinalIgnoreCase) != -1)
                        {
                            node.Visible = true;
                            HighlightNode(node);
                            break;
                        }

                        i++;
                    }
                }

                // Children are filtered on their own, so a parent's visibility does not follow
                // from its children.
                foreach (UltraTreeNode child in node.Nodes)
                    ApplyNodeFilter(child, filters);
            }
            catch
            {
            }
        }

        private void ApplyTreeFilter()
        {
            List<string> filters;
            var hasFilter = !string.IsNullOrWhiteSpace(SearchFilterEditor.Text);

            if (hasFilter)
                filters = SearchFilterEditor.Text.Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries).Select(part => part).Where(part => !string.IsNullOrWhiteSpace(part)).ToList();
            else
                filters = new List<string>();

            try
            {
                NavigationTree.BeginUpdate();
                // Each root node receives the same parsed filter array.
                foreach (UltraTreeNode n in NavigationTree.Nodes)
                    ApplySearchNodeFilter(n, filters.ToArray());
            }
            finally
            {
                NavigationTree.EndUpdate();
            }
        }
    }
}
