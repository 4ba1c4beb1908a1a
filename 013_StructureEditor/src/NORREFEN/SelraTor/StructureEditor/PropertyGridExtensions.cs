/*
 * Walks a property grid's item tree: from the selected item it climbs to the root, then yields
 * every item depth-first, each parent before its children.
 */
using System.Collections.Generic;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.StructureEditor
{
    public static class PropertyGridExtensions
    {
        /// <summary>
        /// Enumerates all expanded GridItem's, including sub-items of objects.
        /// </summary>
        public static IEnumerable<GridItem> EnumerateAllItems(this PropertyGrid grid)
        {
            // A null grid or no selection yields nothing, because the root can only be reached
            // through the selected item.
            GridItem selGridItem = grid != null ? grid.SelectedGridItem : null;

            if (selGridItem != null)
            {
                GridItem root = selGridItem;

                // Climbing to the topmost item lists the whole tree, not just the selection's
                // subtree.
                while (root.Parent != null)
                    root = root.Parent;

                foreach (GridItem item in root.EnumerateAllItems())
                {
                    yield return item;
                }
            }
        }

        /// <summary>
        /// Enumerate all child items of a GridItem.
        /// </summary>
        public static IEnumerable<GridItem> EnumerateAllItems(this GridItem item)
        {
            // The item comes first, then each child's whole subtree in turn, so the output is
            // pre-order.
            yield return item;

            foreach (GridItem i in item.GridItems)
                foreach (GridItem child in i.EnumerateAllItems())
                    yield return child;
        }
    }
}
