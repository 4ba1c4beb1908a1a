/*
 * Static filters that pick typed elements out of a tree of design items, where a SelraTorContainer
 * holds further items in its DesignItems. GetFunctionBlocks and GetContainers collect function
 * blocks or containers from a sequence. GetDesignItems flattens one item with its children, and
 * GetDesignBlocks and GetTextLabels only filter the items passed in by type. Null or empty input
 * yields an empty sequence, except in GetDesignItems, which throws on null. Each result holds an
 * element once, by the types' equality, in the order first met.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace NORREFEN.SelraTor.Data.Elements
{
    public sealed partial class SelraTorElements
    {
        /// <summary>
        /// Gets the function blocks.
        /// </summary>
        /// <param name="designItems">The design items.</param>
        /// <param name="ignoreChildrens">if set to <c>true</c> [ignore childrens].</param>
        /// <returns></returns>
        public static IEnumerable<SelraTorFunctionBlock> GetFunctionBlocks(IEnumerable<DesignItem> designItems, Boolean ignoreChildrens = false)
        {
            if (designItems == null || !designItems.Any()) return Enumerable.Empty<SelraTorFunctionBlock>();
            var items = new List<SelraTorFunctionBlock>();
            foreach (var item in designItems)
            {
                var isDesignBlock = item is DesignBlock;
                if (!isDesignBlock) continue;

                var selraTorFunctionBlock = item as SelraTorFunctionBlock;
                var selraTorContainer = item as SelraTorContainer;

                // A function block is kept as is, whatever ignoreChildrens says, and Contains
                // keeps only its first copy.
                if (selraTorFunctionBlock != null)
                {
                    var ifExists = items.Contains(selraTorFunctionBlock);
                    if (!ifExists)
                    {
                        items.Add(selraTorFunctionBlock);
                    }

                    continue;
                }

                // With ignoreChildrens set, a container is opened one level: its direct function
                // blocks are added, but function blocks in nested containers are not reached.
                // These adds skip the Contains check, so any repeats are left for the Distinct at
                // the end.
                var isEnabled = (selraTorContainer != null && ignoreChildrens);
                if (isEnabled)
                {
                    var hasItems = selraTorContainer.DesignItems.Any();
                    if (!hasItems) continue;

                    foreach (var subItem in selraTorContainer.DesignItems)
                    {
                        var subFunctionBlock = subItem as SelraTorFunctionBlock;
                        if (subFunctionBlock == null) continue;
                        items.Add(subFunctionBlock);
                    }

                    continue;
                }

                // When ignoreChildrens is set, any other design block is dropped.
                if (ignoreChildrens) continue;

                // DesignBlocks (All Supported SelraTor Items are DesignBlock)
                foreach (var designBlock in SelraTorElements.GetDesignBlocks(item as DesignBlock, false))
                {
                    // Without ignoreChildrens, every design block that is not a function block,
                    // containers included, goes through the two-argument GetDesignBlocks overload.
                    // Only the function blocks it yields that are not yet collected are kept.
                    var functionBlock = designBlock as SelraTorFunctionBlock;
                    if (functionBlock == null || items.Contains(functionBlock)) continue;
                    items.Add(functionBlock);
                }
            }
            // Distinct runs deferred over the list and removes the repeats the container branch
            // can add.
            return items.Distinct();
        }
        
        /// <summary>
        /// Gets the containers.
        /// </summary>
        /// <param name="designItems">The design items.</param>
        /// <param name="ignoreChildrens">if set to <c>true</c> [ignore childrens].</param>
        /// <returns></returns>
        public static IEnumerable<SelraTorContainer> GetContainers(IEnumerable<DesignItem> designItems, Boolean ignoreChildrens = false)
        {
            var items = new List<SelraTorContainer>();
            var isEmpty = designItems == null || !designItems.Any();

            if (isEmpty)
            {
                return Enumerable.Empty<SelraTorContainer>();
            }

            // OfType skips every item that is not a container, so the children of other items are
            // never searched.
            foreach (var item in designItems.OfType<SelraTorContainer>())
            {
                var isExists = items.Contains(item);
                if (!isExists)
                {
                    items.Add(item);
                }

                if (ignoreChildrens) continue;

                // The recursive call uses the default false, so containers at any depth are
                // gathered depth first: A holding B holding C yields A, B, C.
                foreach (var childItem in GetContainers(item.DesignItems))
                {
                    var isChildExists = items.Contains(childItem);
                    if (!isChildExists)
                    {
                        items.Add(childItem);
                    }
                }
            }

            // No Distinct is needed here, because the Contains checks already keep each container
            // once.
            return items;
        }
        
        /// <summary>
        /// Gets the childrens.
        /// </summary>
        /// <param name="designItem">The design item.</param>
        /// <param name="ignoreChildrens">if set to <c>true</c> [ignore childrens].</param>
        /// <returns></returns>
        /// <exception cref="System.ArgumentException">designItem</exception>
        public static IEnumerable<DesignItem> GetDesignItems(DesignItem designItem, Boolean ignoreChildrens = true)
        {
            if (designItem == null) throw new ArgumentException("designItem");

            // The item itself always comes first in the result, and an item that is not a
            // container returns just that one entry.
            var items = new List<DesignItem>() { designItem };
            
            var designItemChildrenens = designItem as SelraTorContainer;
            if (designItemChildrenens == null) return items.Distinct();

            var items2Process = designItemChildrenens.DesignItems;
            
            foreach (var item in items2Process)
            {
                // With ignoreChildrens false, a child container's grandchildren are expanded
                // recursively before the child itself is added. So for R holding C holding G, the
                // result is R, G, C.
                if (!ignoreChildrens)
                {
                    var itemContainer = item as SelraTorContainer;
                    if (itemContainer != null)
                    {
                        foreach (var grandchild in itemContainer.DesignItems)
                        {
                            items.AddRange(SelraTorElements.GetDesignItems(grandchild, false));
                        }
                    }
                }

                if (items.Contains(item)) continue;
                items.Add(item);
            }

            // AddRange can add the same item more than once, and Distinct removes those repeats.
            return items.Distinct();
        }

        /// <summary>
        /// Gets the design blocks.
        /// </summary>
        /// <param name="designItems">The design items.</param>
        /// <returns></returns>
        public static IEnumerable<DesignBlock> GetDesignBlocks(params DesignItem[] designItems)
        {
            // A null array gives an empty result, and OfType also drops null entries and items of
            // other types.
            if (designItems == null) return Enumerable.Empty<DesignBlock>();
            return (from designItem in designItems.OfType<DesignBlock>() select designItem).Distinct();
        }
        
        /// <summary>
        /// Gets the text labels.
        /// </summary>
        /// <param name="designItems">The design items.</param>
        /// <returns></returns>
        public static IEnumerable<SelraTorTextLabel> GetTextLabels(params DesignItem[] designItems)
        {
            // Works like GetDesignBlocks, but keeps only SelraTorTextLabel items.
            if (designItems == null) return Enumerable.Empty<SelraTorTextLabel>();
            return (from designItem in designItems.OfType<SelraTorTextLabel>() select designItem).Distinct();
        }
    }
}
