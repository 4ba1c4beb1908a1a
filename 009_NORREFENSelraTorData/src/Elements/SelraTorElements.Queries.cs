using System;
using System.Collections.Generic;
using System.Linq;
using NORREFEN.SelraTor.Data.Comparer;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// The elements root element, holds all elements and the root container within the SelraTor model.
    /// </summary>
    public sealed partial class SelraTorElements
    {
        #region Methods

        /// <summary>
        /// Case-insensitive ordinal match; the first container with that name wins and null is
        /// returned when none matches. A null name only matches a container whose name is also
        /// null.
        /// </summary>
        public SelraTorContainer GetContainerByName(string name) => mElementContainers.FirstOrDefault(@c => string.Compare(@c.Name, name, StringComparison.OrdinalIgnoreCase) == 0);

        /// <summary>
        /// Returns the root container of the SelraTor model.
        /// </summary>
        /// <param name="item">The design item to get the root from.</param>
        /// <returns>The root container of the root instance of the SelraTor model.</returns>
        public static SelraTorContainer GetRootContainer(DesignItem item) 
        {
            // Each design item reaches the model through its Elements, so the root returned is
            // that of the item's own model, not of this instance.
            return item.Elements.RootContainer;
        }

        /// <summary>
        /// Returns the <see cref="SelraTorVariable"/> instance that represent all connected variables between the source and destination <see cref="SelraTorConnector"/>.
        /// </summary>
        /// <param name="source">The connector acting as source of the variable.</param>
        /// <param name="destination">The connector acting as destination of the variable.</param>
        /// <returns>The resulting <see cref="SelraTorVariable"/>, if found otherwise <c>null</c>.</returns>
        public static SelraTorVariable GetVariable(SelraTorConnector source, SelraTorConnector destination)
        {
            // A connector whose IsInput is true cannot be a source: the source must be an output
            // and the destination an input, otherwise ArgumentException is thrown before any
            // variable is searched.
            bool inputCorrect = source.IsInput;
            bool outputCorrect;

            if (!inputCorrect)
            {
                outputCorrect = destination.IsInput;

            }
            else throw new ArgumentException("The incoming variable possible doesn't originate from a output connector.");

            // Reached only when the source is an output; a destination that is itself an output is
            // rejected the same way.
            if (!outputCorrect) throw new ArgumentException("The outgoing variable possible doesn't end at a input connector.");

            foreach (var variable in source.Variables)
            {
                // Variables missing either end are skipped rather than failing, so a
                // half-connected variable never matches and never throws here.
                bool incomplete = variable == null || variable.Destination == null || variable.Source == null;

                if (incomplete) continue;

                // A match needs all four names to agree, case-insensitively: the catalogue names of both
                // connectors (each connector as its block's catalogue defines it) and both function block
                // names. The connector objects themselves are not compared, so the first variable in
                // source order whose blocks and connector catalogue names agree is returned.
                bool match = string.Compare(variable.Destination.Catalogue.Name, destination.Catalogue.Name, StringComparison.OrdinalIgnoreCase) == 0
                    && string.Compare(variable.Source.Catalogue.Name, source.Catalogue.Name, StringComparison.OrdinalIgnoreCase) == 0
                    && string.Compare(variable.Destination.FunctionBlock.Name, destination.FunctionBlock.Name, StringComparison.OrdinalIgnoreCase) == 0
                    && string.Compare(variable.Source.FunctionBlock.Name, source.FunctionBlock.Name, StringComparison.OrdinalIgnoreCase) == 0;

                if (match) return variable;
            }

            // No variable on the source joins these two blocks.
            return null;
        }

        /// <summary>
        /// Enumerates all connected design blocks from a connected output connector.
        /// </summary>
        /// <param name="designBlock">The design block to check.</param>
        /// <returns>An enumerator collection of connected <see cref="DesignBlock" /> instances.</returns>
        public IEnumerable<DesignBlock> GetConnectedDesignBlocksOutput(DesignBlock designBlock) => designBlock.GetConnectedDesignBlocksOutput();

        /// <summary>
        /// Enumerates all connected design blocks from a connected input connector.
        /// </summary>
        /// <param name="designBlock">The design block to check.</param>
        /// <returns>An enumerator collection of connected <see cref="DesignBlock" /> instances.</returns>
        public IEnumerable<DesignBlock> GetConnectedDesignBlocksInput(DesignBlock designBlock) => designBlock.GetConnectedDesignBlocksInput();

        /// <summary>
        /// Calculates the total number of event enabled input/output connectors in the SelraTor model.
        /// </summary>
        /// <param name="inputs">The number of input event connectors.</param>
        /// <param name="outputs">The number of output event connectors.</param>
        public void GetEventEnabledConnectors(out int inputs, out int outputs)
        {
            inputs = 0;
            outputs = 0;

            foreach (SelraTorConnector connector in mElementConnectors)
            {
                // Direction is taken only from IsInput, so every event-enabled connector that is
                // not an input is counted as an output.
                if (!connector.EventEnabled) continue;

                if (connector.IsInput)
                {
                    inputs++;
                }
                else
                {
                    outputs++;
                }
            }
        }

        /// <summary>
        /// Calculates the total number of data log enabled connectors for all input and output. 
        /// </summary>
        /// <param name="inputs">The total number of data log enabled input connectors as an out value.</param>
        /// <param name="outputs">The total number of data log enabled output connectors as an out value.</param>
        public void GetLoggedConnectors(out int inputs, out int outputs)
        {
            inputs = 0;
            outputs = 0;

            foreach (SelraTorConnector connector in mElementConnectors)
            {
                // A connector counts as logged when either the cycle or the change setting is 1 or
                // more; both below 1 means logging is off. For example, cycle 0 and change 5 is
                // counted.
                if (connector.DataLogCycle < 1 && connector.DataLogChange < 1) continue;

                if (connector.IsInput)
                {
                    inputs++;
                }
                else
                {
                    outputs++;
                }
            }
        }

        /// <summary>
        /// Returns the <see cref="SelraTorClient"/> instance that match the name provided.
        /// </summary>
        /// <param name="name">The name of the <see cref="SelraTorClient"/> instance to get.</param>
        /// <returns>The <see cref="SelraTorClient"/> instance that match the name provided.</returns>
        public SelraTorClient GetClientByName(string name)
        {
            // Unlike GetContainerByName, a blank name is rejected instead of returning null. The
            // name is not trimmed here, while ValidateClientNameExist trims it, so " A" can exist
            // yet not be found.
            if (string.IsNullOrWhiteSpace(name)) throw new ArgumentException("Name can't be null or empty.");
            return mElementClients.FirstOrDefault(c => string.Compare(c.Name, name, StringComparison.OrdinalIgnoreCase) == 0);
        }

        /// <summary>
        /// Returns all unused catalogues in the SelraTor model. 
        /// </summary>
        /// <returns>A collection all unused <see cref="SelraTorFunctionBlockCatalogue"/> instances member of the SelraTor model.</returns>
        public IEnumerable<SelraTorFunctionBlockCatalogue> GetUnusedCatalogues()
        {
            var unused = new List<SelraTorFunctionBlockCatalogue>();

            foreach (SelraTorFunctionBlockCatalogue catalogue in mElementFunctionBlockCatalogues)
            {
                bool used = ValidateCatalogueInUse(catalogue);

                if (!used) unused.Add(catalogue);
            }

            // Sorted so callers get a stable order independent of the catalogue list order.
            unused.Sort(FunctionBlockCatalogueComparer.Default);

            return unused;
        }

        /// <summary>
        /// Returns the catalogue that match the provided namespace and name of the catalogue.
        /// </summary>
        /// <param name="namespaceWithCatalogueName">The namespace and name of the catalogue to find.</param>
        /// <returns>The catalogue that match the provided sequence.</returns>
        public SelraTorFunctionBlockCatalogue GetCatalogueByName(string namespaceWithCatalogueName)
        {
            SelraTorFunctionBlockCatalogue element = null;

            if (string.IsNullOrWhiteSpace(namespaceWithCatalogueName))
            {

                throw new ArgumentException("namespceWithCatalogueName can't be null or empty.");

            }

            // The key is Namespace + '.' + Name compared case-insensitively, so "Ns.Cat" and
            // "ns.cat" find the same catalogue. A dot inside a namespace or name makes the split
            // ambiguous: "A.B" + "C" equals "A" + "B.C".
            element = mElementFunctionBlockCatalogues.FirstOrDefault(c => string.Compare(c.Namespace + '.' + c.Name, namespaceWithCatalogueName, StringComparison.OrdinalIgnoreCase) == 0);

            return element;
        }

        /// <summary>
        /// Returns the catalogue that match the provided namespace and name of the catalogue.
        /// </summary>
        /// <param name="nameSpace">The namespace to scope the search by.</param>
        /// <param name="name">The name of the catalogue to find.</param>
        /// <returns>The catalogue that match the provided sequence.</returns>
        public SelraTorFunctionBlockCatalogue GetCatalogueByName(string nameSpace, string name)
        {
            bool catalogueNameIsNullOrWhiteSpace = string.IsNullOrWhiteSpace(nameSpace);

            SelraTorFunctionBlockCatalogue element = null;

            if (catalogueNameIsNullOrWhiteSpace)
            {

                throw new ArgumentException("catalogueName can't be null or empty.");

            }

            if (string.IsNullOrWhiteSpace(name))
            {

                throw new ArgumentException("namespace can't be null or empty.");

            }

            // Both parts are checked non-blank above, then joined with a dot and looked up through
            // the single-string overload.
            element = GetCatalogueByName(nameSpace + '.' + name);

            return element;
        }

        /// <summary>
        /// Returns the layer that match the provided namespace and name of the layer.
        /// </summary>
        /// <param name="nameSpace">The namespace to scope the search by.</param>
        /// <param name="name">The name of the layer to find.</param>
        /// <returns>The layer that match the provided sequence.</returns>
        public SelraTorLayer GetLayerByName(string nameSpace, string name) => GetLayerByName(nameSpace + '.' + name);

        /// <summary>
        /// Returns the layer that match the provided namespace and name of the layer.
        /// </summary>
        /// <param name="namespaceWithLayerName">The namespace and name of the catalogue to find.</param>
        /// <returns>The layer that match the provided sequence.</returns>
        public SelraTorLayer GetLayerByName(string namespaceWithLayerName) => mElementLayers.FirstOrDefault(l => string.Compare(l.Namespace + '.' + l.Name, namespaceWithLayerName, StringComparison.OrdinalIgnoreCase) == 0);

        /// <summary>
        /// Determines whether a driver is in use in the model.
        /// </summary>
        /// <param name="driver">The driver.</param>
        /// <returns>
        ///   <c>true</c> if driver is in use in the model; otherwise, <c>false</c>.
        /// </returns>
        public bool ValidateDriverInUse(SelraTorDriver driver) => mElementFunctionBlockCatalogues.Any(f => f.Driver == driver);

        /// <summary>
        /// Validates that the client is not in use.
        /// </summary>
        /// <param name="client">The client to validate as not in use.</param>
        /// <returns><c>true</c> if the client is in use; otherwise, <c>false</c>.</returns>
        public bool ValidateClientInUse(SelraTorClient client)
        {
            // A client not present in this model is reported as unused even if it has function
            // blocks.
            bool exists = ValidateClientExist(client);

            bool used = false;

            if (exists)
            {
                used = client.FunctionBlocks.Any();

            }

            return used;
        }

        /// <summary>
        /// Validates the client name exist.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns><c>true</c> if a client with the specified name exist, otherwise <c>false</c>.</returns>
        public bool ValidateClientNameExist(string name)
        {
            bool isNullOrWhitespace = string.IsNullOrWhiteSpace(name);

            if (isNullOrWhitespace) throw new ArgumentException("Client name can't be null or empty string.");

            // Trimmed so surrounding whitespace does not hide an existing client, e.g. " Main "
            // matches "Main".
            name = name.Trim();

            bool exist = mElementClients.Any(c => string.Compare(c.Name, name, StringComparison.OrdinalIgnoreCase) == 0);

            return exist;
        }

        /// <summary>
        /// Validates that the specified name exist as a container or function block inside the SelraTor model.
        /// </summary>
        /// <param name="name">The name to validate for existence.</param>
        /// <returns><c>true</c> if the specified name exist as a container or function block inside the SelraTor model, otherwise <c>false</c>.</returns>
        public bool ValidateDesignBlockNameExist(string name)
        {
            bool nullOrEmpty = string.IsNullOrWhiteSpace(name);

            if (nullOrEmpty) throw new ArgumentException("Name can't be null or empty.");

            // Lower-cased with the invariant culture on both sides so the check does not depend on
            // the current culture.
            name = name.Trim().ToLowerInvariant();

            // Containers and function blocks share one name space: a name taken by either counts
            // as existing. A null block name would throw in the comparison below.
            var designBlocks = mElementContainers.OfType<DesignBlock>().Concat(mElementFunctionBlocks);

            var exist = designBlocks.Any(c => c.Name != null && c.Name.ToLowerInvariant() == name);

            return exist;
        }

        /// <summary>
        /// Validates that all the child design items of the enumerator collection are the same by all having same parent.
        /// </summary>
        /// <param name="designItems">The design items collections of child design items to be validate.</param>
        /// <returns><c>true</c> if all the child design items of the enumerator collection are the same, otherwise <c>false</c>.</returns>
        public static bool ValidateEqualParent(params DesignItem[] designItems) => DesignItem.ValidateEqualParent(designItems);

        /// <summary>
        /// Validates that the specified design items exist.
        /// </summary>
        /// <param name="designItems">The design items to validate for existence.</param>
        /// <returns><c>true</c> if all the design items exist, otherwise <c>false</c>.</returns>
        public bool ValidateDesignItemsExist(params DesignItem[] designItems)
        {
            var designItemsCollection = new List<DesignItem>();

            for (int i = 0; i < designItems.Length; i++)
            {
                var designItem = designItems[i];

                // The false argument is passed through to GetDesignItems for every item; its
                // results are gathered first so items reached from several inputs are checked only
                // once after Distinct.
                designItemsCollection.AddRange(GetDesignItems(designItem, false));
            }

            bool exist = true;

            // Returns false at the first item missing from the model; types other than function
            // blocks, containers and text labels pass unchecked. An empty array yields true.
            foreach (DesignItem designItem in designItemsCollection.Distinct())
            {
                var functionBlock = designItem as SelraTorFunctionBlock;

                bool isFunctionBlock = functionBlock != null;

                if (isFunctionBlock) if (!ValidateFunctionBlockExist(functionBlock)) return false;

                var container = designItem as SelraTorContainer;

                bool isContainer = container != null;

                if (isContainer) if (!ValidateContainerExist(container)) return false;

                var textLabel = designItem as SelraTorTextLabel;


                if (textLabel != null) if (!ValidateTextLabelExist(textLabel)) return false;

            }

            return exist;
        }
        #endregion
    }
}
