/*
 * Removes design items, variables, layers and clients from the element collections and raises the
 * matching deletion notifications. Design item removal runs with SuppressEvents set. During that
 * pass it gathers the deleted items, connector variables, published connectors, parent containers
 * and per-layer block groups, and it raises batched events only after SuppressEvents is cleared.
 * Nested removals on connectors, clients and parents are called with their event flag false, so
 * one outer call yields a single set of notifications. Layer and client deletion raise their event
 * in a finally block, so the event fires even if removing the entry throws.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.Linq;
    using System.Collections.Generic;
    using System.Runtime.CompilerServices;

    sealed public partial class SelraTorElements
    {
        /// <summary>
        /// Each argument is expanded through GetDesignItems(item, false), and the combined result
        /// is removed. With sendEvents false the removal is silent, and connector variables are not
        /// even collected.
        /// </summary>
        internal void RemoveDesignItems(bool sendEvents = true, params DesignItem[] designItems)
        {
            // An empty call returns before SuppressEvents is touched.
            if (designItems.Length == 0) return;

            var deletedItems = new List<DesignItem>();
            var variables = new List<SelraTorVariable>();
            var publishedConnectors = new List<SelraTorConnector>();
            var parentContainers = new List<SelraTorContainer>();

            var cache = new Dictionary<SelraTorLayer, List<DesignBlock>>();

            try
            {
                SuppressEvents = true;

                var items = new List<DesignItem>();
                for (int i = 0; i < designItems.Length; i++)
                {
                    var item = designItems[i];
                    items.AddRange(GetDesignItems(item, false));
                }

                // Distinct ensures that an item reached through two arguments is removed and
                // reported only once.
                foreach (var item in items.Distinct())
                {
                    var designBlock = item as DesignBlock;
                    // Each parent is recorded once, so it gets a single OnContainerChanged later
                    // rather than one per removed child.
                    var newContainer = !parentContainers.Contains(item.Parent);

                    if (newContainer)
                        parentContainers.Add(item.Parent);

                    var fb = item as SelraTorFunctionBlock;
                    if (fb != null)
                    {
                        if (mElementFunctionBlocks.Contains(fb))
                        {
                            mElementFunctionBlocks.Remove(fb);
                        }

                        // Published connectors are gathered here for the one OnConnectorsDeleted
                        // event raised after the loop.
                        publishedConnectors.AddRange(fb.GetPublishedConnectors());

                        var connectors = new List<SelraTorConnector>();
                        connectors.AddRange(fb.ConnectorInputs);
                        connectors.AddRange(fb.ConnectorOutputs);

                        // Variables are read from the connectors before DeleteConnectors runs on
                        // them. A variable whose source and destination both sit on removed blocks
                        // is collected twice here.
                        if (sendEvents)
                            variables.AddRange(connectors.SelectMany(c => c.Variables));

                        // The false flag keeps DeleteConnectors from raising its own events; the
                        // batched events below report the change instead.
                        DeleteConnectors(false, connectors.ToArray());

                        var cl = fb.Client;
                        cl?.RemoveFunctionBlocks(false, new[] { fb });
                    }
                    else
                    {
                        var lb = item as SelraTorTextLabel;
                        if (lb != null)
                        {
                            if (mElementTextLabels.Contains(lb))
                            {
                                mElementTextLabels.Remove(lb);
                            }
                        }
                        else
                        {
                            var ct = item as SelraTorContainer;
                            if (ct != null)
                            {
                                if (mElementContainers.Contains(ct))
                                {
                                    mElementContainers.Remove(ct);
                                }
                            }
                        }
                    }

                    // Blocks are grouped by layer before they are removed, so each layer gets one
                    // notification listing all of its removed blocks. A block with no layers is
                    // grouped under mNotAssignedLayer, when it is set.
                    if (designBlock != null)
                    {
                        if (designBlock.Layers.Any())
                        {
                            foreach (var layer in designBlock.Layers)
                            {
                                if (!cache.ContainsKey(layer))
                                    cache.Add(layer, new List<DesignBlock>());
                                cache[layer].Add(designBlock);
                            }
                        }
                        else if (mNotAssignedLayer != null)
                        {
                            if (!cache.ContainsKey(mNotAssignedLayer))
                                cache.Add(mNotAssignedLayer, new List<DesignBlock>());
                            cache[mNotAssignedLayer].Add(designBlock);
                        }

                        // DisposeLayer runs only after the block's layers have been copied into
                        // the cache above.
                        DisposeLayer(designBlock);
                    }

                    // The item is detached from its parent without events; the parent is reported
                    // through parentContainers instead.
                    item.Parent?.RemoveDesignItems(false, new DesignItem[] { item });
                    deletedItems.Add(item);
                }
            }
            finally
            {
                // The finally block clears SuppressEvents even when a removal throws. In that case
                // the exception propagates, and none of the events below are raised.
                SuppressEvents = false;
            }


            // Events fire in a fixed order: function blocks, containers, text labels, variables,
            // published connectors, changed parents, then one call per affected layer.
            if (sendEvents)
            {
                var functionBlocks = deletedItems.OfType<SelraTorFunctionBlock>();
                var containers = deletedItems.OfType<SelraTorContainer>();
                var textLabels = deletedItems.OfType<SelraTorTextLabel>();

                if (functionBlocks.Any())
                {
                    OnFunctionBlocksDeleted(functionBlocks.ToArray());
                }

                if (containers.Any())
                {
                    OnContainersDeleted(containers.ToArray());
                }

                if (textLabels.Any())
                {
                    OnTextLabelsDeleted(textLabels.ToArray());
                }

                if (variables.Any())
                {
                    // Distinct collapses variables collected from both of their endpoints into one
                    // entry each.
                    OnVariablesDeleted(variables.Distinct().ToArray());
                }

                if (publishedConnectors.Any())
                {
                    OnConnectorsDeleted(publishedConnectors.ToArray());
                }

                foreach (var container in parentContainers)
                {
                    OnContainerChanged(container, Module1.bq<string>(1202661920u));
                }

                foreach (var k in cache)
                {
                    OnLayerDesignBlocksRemoved(k.Key, k.Value.ToArray());
                }

            }
        }


        public void DeleteVariables(params SelraTorVariable[] variables)
        {
            // The public entry point always requests the deletion event.
            RemoveVariables(true, variables);
        }

        internal void RemoveVariables(bool sendEvent, params SelraTorVariable[] variables)
        {
            if (variables.Length == 0)
                return;

            var removed = new List<SelraTorVariable>();
            var vls = variables;
            for (int i = 0; i < vls.Length; i++)
            {
                var variable = vls[i];

                // Variables absent from mElementVariables are skipped. A variable repeated in the
                // array is therefore handled once, because its first pass already removed it.
                var unknownVariable = !mElementVariables.Contains(variable);
                if (unknownVariable)
                    continue;

                mElementVariables.Remove(variable);

                // The variable is unlinked from both endpoint connectors, and the jump labels
                // between the two blocks are removed in both directions.
                variable.Source.mVariables.Remove(variable);
                variable.Destination.mVariables.Remove(variable);

                variable.Destination.FunctionBlock.RemoveJumpLabels(variable.Destination, variable.Source);
                variable.Source.FunctionBlock.RemoveJumpLabels(variable.Source, variable.Destination);

                if (removed.Contains(variable))
                    continue;

                removed.Add(variable);
            }

            // The event is raised only when requested and only when at least one variable was
            // actually removed.
            var haveRemoved = sendEvent && removed.Count > 0;

            if (!haveRemoved)
                return;


            OnVariablesDeleted(removed.ToArray());
        }

        public void DeleteLayer(SelraTorLayer layer)
        {
            // A null layer throws; a layer not in mElementLayers is ignored without an event.
            if (layer == null)
                throw new ArgumentException(Module1.bt<string>(779626190u));

            if (!mElementLayers.Contains(layer))
                return;

            // The blocks are copied to an array before the layer's collection is changed, so they
            // are still known afterwards.
            var designBlocks = layer.DesignBlocks.ToArray();
            layer.RemoveDesignBlocks(designBlocks);

            try
            {
                mElementLayers.Remove(layer);
            }
            finally
            {
                // Blocks left with no layer at all are moved to mNotAssignedLayer without events,
                // when that layer is set. This matches how RemoveDesignItems groups layerless
                // blocks.
                mNotAssignedLayer?.InternalAddDesignBlocks(false, designBlocks.Where(designBlock => !designBlock.Layers.Any()).ToArray());

                OnLayerDeleted(layer);
            }
        }

        public void DeleteClient(SelraTorClient client)
        {
            // A client still in use throws before any state changes; an unknown client returns
            // silently.
            if (ValidateClientInUse(client))
                throw new ArgumentException(Module1.br<string>(1483008933u));

            if (!mElementClients.Contains(client))
                return;

            try
            {
                mElementClients.Remove(client);
            }
            finally
            {
                OnClientDeleted(client);
            }
        }
    }
}
