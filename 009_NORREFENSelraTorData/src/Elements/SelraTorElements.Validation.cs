/*
 * Answers whether elements are already registered in this element set, whether a function block
 * catalogue is still referenced by any function block, and whether a client is active. The typed
 * delete methods all hand their arrays to DeleteDesignItems, which forwards them to
 * RemoveDesignItems with a true flag. Most existence checks test membership in the matching
 * element list, so they match by that list's Contains. Layer and variable checks instead go
 * through lookup methods and report whether a non-null result came back.
 */
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using NORREFEN.Common;

namespace NORREFEN.SelraTor.Data.Elements
{
    public sealed partial class SelraTorElements
    {
        #region Methods

        /// <summary>
        /// A null argument throws ArgumentException rather than returning false; the exception
        /// message is just the parameter name.
        /// </summary>
        public bool ValidateConnectorExist(SelraTorConnector connector)
            => connector != null ? mElementConnectors.Contains(connector) : throw new ArgumentException(nameof(connector));

        public bool ValidateContainerExist(SelraTorContainer container)
            => container != null ? mElementContainers.Contains(container) : throw new ArgumentException(nameof(container));

        public bool ValidateFunctionBlockExist(SelraTorFunctionBlock functionBlock)
            => functionBlock != null ? mElementFunctionBlocks.Contains(functionBlock) : throw new ArgumentException(nameof(functionBlock));

        public bool ValidateTextLabelExist(SelraTorTextLabel label)
            => label != null ? mElementTextLabels.Contains(label) : throw new ArgumentException(nameof(label));

        /// <summary>
        /// Unlike the other checks, a null namespace or name is not rejected here; the outcome
        /// depends entirely on what GetLayerByName returns.
        /// </summary>
        public bool ValidateLayerExist(string nameSpace, string name)
            => GetLayerByName(nameSpace, name) != null;

        public bool ValidateClientExist(SelraTorClient client)
            => client != null ? mElementClients.Contains(client) : throw new ArgumentException(nameof(client));

        public bool ValidateCatalogueExist(SelraTorFunctionBlockCatalogue catalogue)
        {
            if (catalogue is null)
                throw new ArgumentException(nameof(catalogue));
            // With no catalogues registered, the answer is false at once and no name lookup is
            // attempted.
            if (mElementFunctionBlockCatalogues.Count == 0)
                return false;
            else
                return mElementFunctionBlockCatalogues.Contains(catalogue) ? true : GetCatalogueByName(catalogue.ToStringWithNamespace()) != null;
        }

        public bool ValidateCatalogueInUse(SelraTorFunctionBlockCatalogue catalogue)
        {
            if (catalogue is null)
                throw new ArgumentException(nameof(catalogue));
            // The loop stops at the first match, so one block using the catalogue is enough to
            // return true.
            foreach (SelraTorFunctionBlock block in mElementFunctionBlocks)
            {
                if (block is null)
                    continue;
                if (ReferenceEquals(block.Catalogue, catalogue))
                    return true;
                // Catalogues that are different objects still match when their namespaced names
                // are equal ignoring case, for example "Lib.Motor" and "lib.motor".
                if (string.Compare(block.Catalogue.ToStringWithNamespace(), catalogue.ToStringWithNamespace(), StringComparison.OrdinalIgnoreCase) == 0)
                    return true;
            }
            return false;
        }

        public bool ValidateVariableExist(SelraTorConnector source, SelraTorConnector destination)
            => GetVariable(source, destination) != null;

        #endregion

        #region Functions

        /// <summary>
        /// When called without a third argument, propertyName is filled with the calling member's
        /// name, so the message names the property where the inactive or null client was found.
        /// </summary>
        internal static void CheckClientActive(SelraTorClient client, string className, [CallerMemberName] string propertyName = null)
        {
            if (client is null || !client.Active)
                throw new InvalidOperationException(nameof(client) + " in " + propertyName + " of " + className + " is an invalid object");
        }

        #endregion

        #region Delete methods
        /// <summary>
        /// Deletes the specified function blocks
        /// </summary>
        /// <param name="functionBlocks">The function blocks.</param>
        public void DeleteFunctionBlock(params SelraTorFunctionBlock[] functionBlocks)
        {
            // These typed arrays are accepted as DesignItem[] by array covariance, so every typed
            // delete goes through the same removal path.
            DeleteDesignItems(functionBlocks);
        }

        /// <summary>
        /// Deletes the specified text labels
        /// </summary>
        /// <param name="labels">The text labels.</param>
        public void DeleteTextLabels(params SelraTorTextLabel[] labels)
        {
            DeleteDesignItems(labels);
        }

        /// <summary>
        /// Deletes the specified containers
        /// </summary>
        /// <param name="containers">The containers.</param>
        public void DeleteContainers(params SelraTorContainer[] containers)
        {
            DeleteDesignItems(containers);
        }

        /// <summary>
        /// Deletes the specified DesignBlocks
        /// </summary>
        /// <param name="designBlocks">The design blocks.</param>
        public void DeleteDesignBlocks(params DesignBlock[] designBlocks)
        {
            DeleteDesignItems(designBlocks);
        }

        /// <summary>
        /// Deletes the design items.
        /// </summary>
        /// <param name="designItems">The design items.</param>
        public void DeleteDesignItems(params DesignItem[] designItems)
           => RemoveDesignItems(true, designItems);

        #endregion
    }
}
