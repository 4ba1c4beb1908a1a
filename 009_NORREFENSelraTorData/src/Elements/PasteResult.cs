using System.Collections.Generic;
using System.Linq;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// Contains pasted design items and (re-mapped) variables copied from a source block.
    /// </summary>
    public sealed class PasteResult
    {
        /// <summary>
        /// The newly created design items. Ok to rewrite collection.
        /// </summary>
        public IEnumerable<RelationItem<DesignItem>> DesignItems
        {
            get;
        } = new List<RelationItem<DesignItem>>();
        /// <summary>
        /// The re-mapped variables. They were pasted into target variable collection. You can use the variables and the source-variable relation to patch/rename them as required. Ok to rewrite collection.
        /// </summary>
        public IEnumerable<SelraTorVariable> Variables
        {
            get;
        } = new List<SelraTorVariable>();
        /// <summary>
        /// Initializes a new instance of <see cref="PasteResult"/>.
        /// </summary>
        /// <param name="designItems">The pasted design items (in source and target format).</param>
        /// <param name="variables">The pasted variables (in source and target format).</param>
        public PasteResult(
            IEnumerable<RelationItem<DesignItem>> designItems,
            IEnumerable<SelraTorVariable> variables
        )
        {
            // A null argument keeps the empty list from the initializer, so both properties are
            // never null.
            if (designItems != null)
                DesignItems = designItems;
            if (variables != null)
                Variables = variables;
        }
        /// <summary>
        /// Searches the target design item for specified source design item.
        /// </summary>
        /// <param name="designItem">The source item to search target item for.</param>
        /// <returns>The matching target item.</returns>
        public DesignItem GetRelationItem(DesignItem designItem)
        {
            // The sequence is copied to an array on every call, so a lazily evaluated sequence
            // passed to the constructor is re-run each time.
            return RelationItem<DesignItem>.GetRelationItem(designItem, DesignItems.ToArray());
        }
    }
}
