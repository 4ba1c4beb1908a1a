using System;
using System.Windows;
using System.Collections.Generic;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements.Events;
using NORREFEN.SelraTor.Data.Wiring;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// This class represents the collection of elements in a SelraTor data structure
    /// </summary>
    public sealed partial class SelraTorElements
    {
        #region Internal methods

        /// <summary>
        /// Registers a hosted item in the per-kind lists, then adds it to the parent. An item
        /// already known as a function block is skipped entirely, parent included; containers and
        /// text labels are only guarded against duplicate entries and are always handed to the
        /// parent again.
        /// </summary>
        internal void InitHostChildElement(DesignItem designItem, SelraTorContainer parent)
        {
            // Stop if no design item
            if (designItem == null)
                throw new ArgumentException("A DesignItem cannot be null to be cloned from another DesignItem.");

            // Stop if no container
            if (parent == null)
                throw new ArgumentException("A parent container must be provided when cloning a DesignItem.");

            // Check if function block
            var funcblock = designItem as SelraTorFunctionBlock;

            //Check if already added - if so then quit
            if (funcblock != null && mElementFunctionBlocks.Contains(funcblock))
                return;

            // If it's a function block then host
            if (funcblock != null)
            {
                // Connectors are registered before the block, and each only once, since a
                // connector may already be known from an earlier registration.
                foreach (var connector in funcblock.ConnectorInputs.Concat(funcblock.ConnectorOutputs)) // For inputs and outputs
                {
                    // Add connectors
                    if (!mElementConnectors.Contains(connector))
                        mElementConnectors.Add(connector);
                }

                // Add function block to the container
                mElementFunctionBlocks.Add(funcblock);
            }

            // Check if the instance is a container
            var container = designItem as SelraTorContainer;
            // An item can match more than one of these casts, so each kind is checked on its own
            // rather than as an else branch.
            var containeradded = container != null && mElementContainers.Contains(container);

            // If it's a container, then add it.
            if (container != null && !containeradded)
                mElementContainers.Add(container);

            // Check if the instance is a text label
            var textlabel = designItem as SelraTorTextLabel;
            var textlabeladded = textlabel != null && mElementTextLabels.Contains(textlabel);

            // If its a text label then add it.
            if (textlabel != null && !textlabeladded)
                mElementTextLabels.Add(textlabel);

            // We have processed all hosted designs, let's try to add the new item to the parent container
            parent.AddDesignItems(false, false, designItem);
        }

        #endregion

        #region Public methods

        /// <summary>
        /// Paste a certain element inside this container.
        /// </summary>
        /// <param name="designItems">Source design items to clone</param>
        /// <param name="variables">Variables to paste together with the design items</param>
        /// <param name="parent">The parent container where to add the element</param>
        /// <param name="sendEvents">True to send all events related to child property and event changes</param>
        /// <returns>PasteResult containing the design item collection and variables</returns>
        public PasteResult PasteDesignItems(IEnumerable<DesignItem> designItems, IEnumerable<SelraTorVariable> variables, SelraTorContainer parent, bool sendEvents = false, bool cloneLayers = false)
        {
            // Starts as an empty result so the finally block has a non-null value to report if
            // Pasting cancels nothing but the paste throws.
            PasteResult result = new PasteResult(null, null);

            // Handlers can set Cancel here; a cancelled paste sends no Pasted event and clones no
            // layer data.
            PasteStartedEventArgs eventArgs = new PasteStartedEventArgs(designItems, variables);

            try
            {
                OnPasteStarted(eventArgs);
                if (!eventArgs.Cancel)
                {
                    // Events are muted only around the paste itself; the finally block always
                    // clears the flag, even when the paste throws, so a failed paste never leaves
                    // the collection silent.
                    SuppressEvents = !sendEvents;
                    result = PasteInternal(designItems, variables, parent, cloneLayers);
                }
            }
            finally
            {
                SuppressEvents = false;
                if (!eventArgs.Cancel)
                {
                    // OnPasted and CloneLayerData run whenever the paste was not cancelled,
                    // including after an exception, so handlers may receive the empty PasteResult
                    // built before the try block.
                    OnPasteCompleted(result);
                    AddDesignBlocksToLayer(result.DesignItems);
                }
            }

            return result;
        }

        /// <summary>
        /// Paste a certain element inside this container.
        /// </summary>
        /// <param name="designItems">Source design items to clone</param>
        /// <param name="parent">The parent container where to add the element</param>
        /// <param name="mode">Defines which links of the design items are pasted</param>
        /// <param name="sendEvents">sendEvents True to send all events related to child property and event changes</param>
        /// <param name="fillJumpLabelReference">True to give the pasted blocks' jump labels the settings of the original ones</param>
        /// <returns>PasteResult containing the design item collection and variables</returns>
        public PasteResult PasteDesignItems(IEnumerable<DesignItem> designItems, SelraTorContainer parent, PasteMode mode, bool sendEvents = false, bool cloneLayers = false, bool fillJumpLabelReference = true)
        {
            PasteResult result = new PasteResult(null, null);

            PasteStartedEventArgs eventArgs = new PasteStartedEventArgs(designItems, null);

            try
            {
                OnPasteStarted(eventArgs);
                if (!eventArgs.Cancel)
                {
                    SuppressEvents = !sendEvents;
                    result = PasteInternal(designItems, parent, mode, cloneLayers, fillJumpLabelReference);
                }
            }
            finally
            {
                SuppressEvents = false;
                if (!eventArgs.Cancel)
                {
                    OnPasteCompleted(result);
                    // The mode-based PasteInternal returns null for a null or empty item list, so
                    // CloneLayerData is skipped then; OnPasted still receives the null result.
                    if (result != null)
                        AddDesignBlocksToLayer(result.DesignItems);
                }
            }

            return result;
        }

        /// <summary>
        /// Paste a certain element inside this container.
        /// </summary>
        /// <param name="designItems">Source design items to clone</param>
        /// <param name="parent">The parent container where to add the element</param>
        /// <param name="mode">Defines which links of the design items are pasted</param>
        /// <returns>PasteResult containing the design item collection and variables</returns>
        internal PasteResult PasteInternal(IEnumerable<DesignItem> designItems, SelraTorContainer parent, PasteMode mode, bool cloneLayers, bool fillJumpLabelReference = true)
        {
            PasteResult result = null;

            // Cancel if no design items provided
            if (designItems == null || !designItems.Any())
                return result;

            // All design items must share the same parent
            if (!ValidateEqualParent(designItems.ToArray()))
                throw new ArgumentException("All design items must have the same parent to be pasted.");

            // Get parent
            var itemsParent = designItems.ElementAt(0).Parent;

            // Create empty variable list
            var localVariables = new List<SelraTorVariable>();
            var pastemode = mode;

            // Any other mode pastes the design items with an empty variable list, so no links are
            // carried along.
            if (pastemode == PasteMode.DesignItemsInternalLinks || pastemode == PasteMode.DesignItemsExternalLinks || pastemode == PasteMode.DesignItemsInternalExternalLinks)
            {
                // This sequence is enumerated again by every Contains call below; each link test
                // re-runs GetFunctionBlocks over the whole selection.
                IEnumerable<SelraTorFunctionBlock> functionalBlocks = GetFunctionBlocks(designItems, false);

                foreach (var functionBlock in functionalBlocks)
                {
                    if (functionBlock == null)
                        continue;

                    // Each link is reached from both of its ends when both blocks are pasted, so
                    // the Contains check on localVariables keeps a link from being added twice.
                    foreach (var connector in functionBlock.ConnectorInputs.Concat(functionBlock.ConnectorOutputs))
                    {
                        if (connector == null)
                            continue;

                        foreach (var variable in connector.Variables)
                        {
                            switch (pastemode)
                            {
                                // For an input connector the far end is the link source, for an
                                // output it is the destination; the link counts as internal when
                                // that far block is also being pasted.
                                case PasteMode.DesignItemsInternalLinks:
                                    // Only links between the pasted function blocks
                                    if (functionalBlocks.Contains(connector.IsInput ? variable.Source.FunctionBlock : variable.Destination.FunctionBlock) &&
                                        !localVariables.Contains(variable))
                                        localVariables.Add(variable);
                                    break;
                                // Hidden links are always kept in this mode, even when both ends
                                // are among the pasted blocks.
                                case PasteMode.DesignItemsExternalLinks:
                                    // Only links to function blocks outside the pasted ones, or hidden links
                                    if ((functionalBlocks.Contains(connector.IsInput ? variable.Source.FunctionBlock : variable.Destination.FunctionBlock) == false || variable.Hidden) &&
                                        !localVariables.Contains(variable))
                                        localVariables.Add(variable);
                                    break;
                                case PasteMode.DesignItemsInternalExternalLinks:
                                    // All links
                                    if (!localVariables.Contains(variable))
                                        localVariables.Add(variable);
                                    break;
                                default:
                                    // Inside a switch, continue skips to the next variable of the
                                    // foreach loop; these modes are filtered out above, so this
                                    // branch is not reached.
                                    continue;
                            }
                        }
                    }
                }
            }

            // Paste design items and variables
            result = PasteInternal(designItems, localVariables, parent ?? itemsParent, cloneLayers, fillJumpLabelReference);

            return result;
        }

        #endregion
    }
}
