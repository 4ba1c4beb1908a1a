/*
 * Cancellable event data listing the design items and variables about to be pasted. A handler can
 * stop the paste through the inherited Cancel flag.
 */
using System.Collections.Generic;
using System.ComponentModel;

namespace NORREFEN.SelraTor.Data.Elements.Events {
    public class PasteStartedEventArgs : CancelEventArgs {
        /// <summary>
        /// Starts as an empty list, so a null argument leaves an empty sequence rather than null.
        /// </summary>
        public IEnumerable<DesignItem> DesignItems { get; } = new List<DesignItem>();

        public IEnumerable<SelraTorVariable> Variables { get; } = new List<SelraTorVariable>();

        public PasteStartedEventArgs(IEnumerable<DesignItem> designItems, IEnumerable<SelraTorVariable> variables) {
            if (designItems != null)
                DesignItems = designItems;

            if (variables != null)
                Variables = variables;
        }
    }
}
