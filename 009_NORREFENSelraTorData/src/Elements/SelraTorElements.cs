using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    ///     <para>Represents a collection of SelraTor elements.</para>
    /// </summary>
    public sealed partial class SelraTorElements
    {
        /// <summary>
        /// Numbers the catalogues of one kind (system or not) 0, 1, 2… in enumeration order, but
        /// only when none of that kind has a row index above zero yet; once any has one, the
        /// existing numbering is left untouched.
        /// </summary>
        private static void ReindexCatalogueRows(IEnumerable<SelraTorConnectorCatalogue> catalogues, bool isSystem)
        {
            if (catalogues == null || !catalogues.Any())
            {
                return;
            }
            foreach (var catalogue in catalogues)
            {
                if (catalogue == null || catalogue.IsSystem != isSystem)
                {
                    continue;
                }
                // One catalogue of the matching kind with an index above zero is enough to keep
                // all current indexes; nulls and catalogues of the other kind are never checked or
                // renumbered.
                if (catalogue.CatalogueRowIndex > 0)
                {
                    return;
                }
            }
            // Example: three matching catalogues all at 0 become 0, 1 and 2; catalogues of the
            // other kind in between do not take up a number.
            var rowIndex = 0;
            // The sequence is enumerated twice, so it must give the same items in the same order
            // on each pass.
            foreach (var catalogue in catalogues)
            {
                if (catalogue == null || catalogue.IsSystem != isSystem)
                {
                    continue;
                }
                catalogue.CatalogueRowIndex = rowIndex++;
            }
        }

        /// <summary>
        ///     Add Wizard Properties to the selrator element
        /// </summary>
        /// <param name="wizardName"></param>
        /// <param name="value"></param>
        public void SetWizardProperty(string wizardName, object value)
        {
            if (string.IsNullOrWhiteSpace(wizardName))
            {
                throw new ArgumentException(@"wizardName is null or whitespace.");
            }

            // Sets the value for this name; an existing entry is replaced instead of causing a
            // duplicate-key error.
            mWizardProperties[wizardName] = value;
        }

        /// <summary>
        ///     Get wizard property from the element
        /// </summary>
        /// <param name="wizardName"></param>
        /// <returns></returns>
        public object GetWizardProperty(string wizardName)
        {
            // A blank name and a missing name both return null, the same as a stored null value.
            bool missing = string.IsNullOrWhiteSpace(wizardName) || !mWizardProperties.ContainsKey(wizardName);
            object result;
            if (missing)
            {
                result = null;
            }
            else
            {
                result = mWizardProperties[wizardName];
            }

            return result;
        }

        public void DeleteWizardProperty(string wizardName)
        {
            // Deleting a blank or missing name returns without doing anything and without
            // throwing.
            if (string.IsNullOrWhiteSpace(wizardName) || !mWizardProperties.ContainsKey(wizardName))
            {
                return;
            }

            mWizardProperties.Remove(wizardName);
        }

        /// <summary>
        ///     Reorganizing Simple ID of all function block in element
        /// </summary>
        public void ReorganizedIDSimple()
        {
            try
            {
                // Both counters start again at zero, so IDs become 1..n in collection order.
                // Example: three blocks get 1, 2 and 3, and OngoingFunctionBlockID ends at 3.
                OngoingFunctionBlockID = 0;
                OngoingConnectorID = 0;
                // Connectors get their own sequence, so a block and a connector can share the same
                // IDSimple value.
                foreach (SelraTorFunctionBlock functionBlock in mElementFunctionBlocks)
                {
                    functionBlock.IDSimple = ++OngoingFunctionBlockID;
                }

                foreach (SelraTorConnector connector in mElementConnectors)
                {
                    connector.IDSimple = ++OngoingConnectorID;
                }
            }
            finally
            {
                // OnDesignChanged runs even if numbering stops partway through.
                OnDesignChanged();
            }
        }

        /// <summary>
        ///     <para>Adds a new client an element.</para>
        /// </summary>
        /// <param name="name">Client name</param>
        /// <param name="type">Client type</param>
        /// <returns>SelraTorClient</returns>
        public SelraTorClient AddClient(string name, ClientTypes type)
        {
            return AddClient(name, type, 100, 1000);
        }

        /// <summary>
        ///     <para>Adds a new client to element.</para>
        /// </summary>
        /// <param name="name">Name of the SelraTorClient which is to be added to the element</param>
        /// <param name="type">Client type</param>
        /// <param name="cycleTimeMin">Min cycle time for client</param>
        /// <param name="cycleTimeMax">Max cycle time for client</param>
        /// <returns>
        ///     new <see cref="SelraTorClient" />.</returns>
        public SelraTorClient AddClient(string name, ClientTypes type, int cycleTimeMin, int cycleTimeMax)
        {
            // The default overload passes a minimum cycle time of 100 and a maximum of 1000.
            SelraTorClient client = new SelraTorClient(name, type, cycleTimeMin, cycleTimeMax, this);
            try
            {
                // The finally block runs after the return value is captured, so RaiseClientAdded receives
                // the new client before the caller gets it back.
                return client;
            }
            finally
            {
                RaiseClientAdded(client);
            }
        }

        /// <summary>
        ///     <para>Assigns a SelraTorClient to a collection of SelraTorFunctionBlocks</para>
        /// </summary>
        /// <param name="client"><see cref="SelraTorClient" /> which needs to be assigned</param>
        /// <param name="functionBlocks">
        ///     An array of SelraTorFunctionBlock, where client is supposed to be assigned. If the array is
        ///     null or empty, the operation will have no effect.
        /// </param>
        public void AssignClient(SelraTorClient client, params SelraTorFunctionBlock[] functionBlocks)
        {
            // A null or empty block list returns before the client is checked.
            if (functionBlocks == null || functionBlocks.Length == 0)
            {
                return;
            }

            // Duplicates are dropped so that each block is checked and updated once, and each
            // parent is handled once below.
            List<SelraTorFunctionBlock> blocks = new List<SelraTorFunctionBlock>(functionBlocks.Distinct());

            // A null client skips the existence and compatibility checks but still goes through
            // the loop below, passing null to each block.
            if (client != null)
            {
                if (!ValidateClientExist(client))
                {
                    throw new ArgumentException("The client parameter is null");
                }

                foreach (SelraTorFunctionBlock functionBlock in blocks)
                {
                    // Every block is checked before any block is changed.
                    CompatibilityOfClientTargetType(client, functionBlock.Catalogue);
                }
            }

            List<SelraTorFunctionBlock> changedBlocks = new List<SelraTorFunctionBlock>();
            foreach (var block in blocks)
            {
                // Only blocks for which AssignClient reports a change are passed on to
                // OnFunctionBlockClientChanged and have their parent handled.
                if (block.AssignClient(client, false))
                {
                    changedBlocks.Add(block);
                }
            }

            changedBlocks.ForEach(OnFunctionBlockClientChanged);

            // The query is deferred; it runs over changedBlocks when the foreach below enumerates
            // it.
            var parents = from block in changedBlocks
                select block.Parent;

            // Several changed blocks can share one parent, and Distinct makes
            // NotifyContainerPropertyChanged run once per parent.
            foreach (var parent in parents.Distinct())
            {
                NotifyContainerPropertyChanged(parent, string.Empty);
            }
        }

        /// <summary>
        ///     <para>Adds a new SelraTorFunctionBlock to element.</para>
        /// </summary>
        /// <param name="catalogue">The <see cref="SelraTorFunctionBlockCatalogue" /> (type) of new SelraTorFunctionBlock.</param>
        /// <returns>
        ///     The new <see cref="SelraTorFunctionBlock" />.
        /// </returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue)
        {
            // The catalogue name becomes the block name, so a null catalogue throws
            // NullReferenceException here rather than later.
            return AddFunctionBlock(catalogue, catalogue.Name);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />.
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="parent">The parent of the new SelraTorFunctionBlock.</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, SelraTorContainer parent)
        {
            // Reads catalogue.Name before the call, so a null catalogue throws here.
            return CreateFunctionBlock(catalogue, catalogue.Name, parent, null, PointF.Empty, true, null);
        }


        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />.
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="parent">The parent of the new SelraTorFunctionBlock.</param>
        /// <param name="location">A <see cref="PointF" /> that specifies the new location.</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, SelraTorContainer parent,
            PointF location)
        {
            return CreateFunctionBlock(catalogue, catalogue.Name, parent, null, location, true, null);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />
        ///         and a name.
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for SelraTorFunctionBlock.</param>
        /// <param name="name">Name of the new SelraTorFunctionBlock.</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name)
        {
            return CreateFunctionBlock(catalogue, name, null, null, PointF.Empty, true, null);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />, <see cref="SelraTorContainer" /> and a name.
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="name">Name of the new SelraTorFunctionBlock.</param>
        /// <param name="parent">The parent of the new SelraTorFunctionBlock.</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name,
            SelraTorContainer parent)
        {
            return AddFunctionBlock(catalogue, name, parent, (SelraTorLayer[])null);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />, <see cref="SelraTorContainer" />, An array of
        ///         <see cref="SelraTorLayer" /> and a name.
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="name">Name of the new SelraTorFunctionBlock.</param>
        /// <param name="parent">The parent of the new SelraTorFunctionBlock.</param>
        /// <param name="layers">An array of <see cref="SelraTorLayer" /> where function block to be added.</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name,
            SelraTorContainer parent, params SelraTorLayer[] layers)
        {
            return AddFunctionBlock(catalogue, name, parent, PointF.Empty, layers);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />, <see cref="SelraTorContainer" />, An array of
        ///         <see cref="SelraTorLayer" />,a location and a name.
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="name">Name of the new SelraTorFunctionBlock.</param>
        /// <param name="parent">The parent of the new SelraTorFunctionBlock.</param>
        /// <param name="location">A <see cref="PointF" /> that specifies the new location.</param>
        /// <param name="layers">An array of <see cref="SelraTorLayer" /> where function block to be added.</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name,
            SelraTorContainer parent,
            PointF location, params SelraTorLayer[] layers)
        {
            return CreateFunctionBlock(catalogue, name, parent, null, location, true, layers);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" /> , a name and a
        ///         <see cref="SelraTorClient" />
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="name">Name of the new SelraTorFunctionBlock.</param>
        /// <param name="client">Assigned <see cref="SelraTorClient" /></param>
        /// <returns>
        ///     The new <see cref="SelraTorFunctionBlock" />.
        /// </returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name,
            SelraTorClient client)
        {
            return CreateFunctionBlock(catalogue, name, null, client, PointF.Empty, true, null);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />, a name, An array of <see cref="SelraTorLayer" /> and a
        ///         <see cref="SelraTorClient" />
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="name">Name of the new SelraTorFunctionBlock.</param>
        /// <param name="client">Assigned <see cref="SelraTorClient" />.</param>
        /// <param name="layers">An array of <see cref="SelraTorLayer" /> where function block to be added.</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name,
            SelraTorClient client, params SelraTorLayer[] layers)
        {
            return CreateFunctionBlock(catalogue, name, null, client, PointF.Empty, true, layers);
        }

        /// <summary>
        ///     <para>
        ///         Adds a new SelraTorFunctionBlock to element, with the help of a
        ///         <see cref="SelraTorFunctionBlockCatalogue" />
        ///         a name , <see cref="SelraTorClient" />, <see cref="SelraTorContainer" /> and An array of
        ///         <see cref="SelraTorLayer" />
        ///     </para>
        /// </summary>
        /// <param name="catalogue">The catalogue for the new SelraTorFunctionBlock.</param>
        /// <param name="name">Name of the new SelraTorFunctionBlock.</param>
        /// <param name="client">Assigned <see cref="SelraTorClient" />.</param>
        /// <param name="parent">The parent of the new SelraTorFunctionBlock.</param>
        /// <param name="layers">An array of <see cref="SelraTorLayer" />s</param>
        /// <returns>The new <see cref="SelraTorFunctionBlock" />.</returns>
        public SelraTorFunctionBlock AddFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name,
            SelraTorClient client,
            SelraTorContainer parent, params SelraTorLayer[] layers)
        {
            return CreateFunctionBlock(catalogue, name, parent, client, PointF.Empty, true, layers);
        }


        /// <summary>
        /// All public AddFunctionBlock overloads end here, always with sendEvent set to true.
        /// </summary>
        internal SelraTorFunctionBlock CreateFunctionBlock(SelraTorFunctionBlockCatalogue catalogue, string name,
            SelraTorContainer parent,
            SelraTorClient client,
            PointF location, bool sendEvent, params SelraTorLayer[] layers)
        {
            // A null parent places the block in the root container.
            if (parent == null)
            {
                parent = mRootContainer;
            }

            // Name fallback order: the given name, then the catalogue name, then the catalogue's
            // ToString result; a null catalogue throws if the given name is blank.
            if (string.IsNullOrWhiteSpace(name))
            {
                name = catalogue.Name;
            }

            if (string.IsNullOrWhiteSpace(name))
            {
                name = catalogue.ToString();
            }

            SelraTorFunctionBlock functionBlock = new SelraTorFunctionBlock(name, catalogue, parent, client, location);
            try
            {
                // A null or empty layer array skips the layer step; mNotAssignedLayer is still applied
                // in the finally block when events are sent.
                if (layers != null && layers.Length > 0)
                {
                    AddDesignBlocksToLayers(layers, functionBlock);
                }

                // The finally block runs after the block is captured as the return value and
                // before the caller receives it.
                return functionBlock;
            }
            finally
            {
                // The finally block runs even if AddDesignBlocksToLayers throws, so OnFunctionBlocksAdded,
                // NotifyContainerPropertyChanged and the mNotAssignedLayer step still run for a block
                // that was already constructed.
                if (sendEvent)
                {
                    OnFunctionBlocksAdded(functionBlock);
                    // Uses functionBlock.Parent, which may differ from the parent passed into the
                    // constructor.
                    NotifyContainerPropertyChanged(functionBlock.Parent, "AddFunctionBlock");
                    // When mNotAssignedLayer is not null, the new block is also added to that layer as a
                    // design block.
                    SelraTorLayer layer = mNotAssignedLayer;
                    if (layer != null)
                    {
                        layer.AddDesignBlocks(functionBlock);
                    }
                }
            }
        }
    }
}
