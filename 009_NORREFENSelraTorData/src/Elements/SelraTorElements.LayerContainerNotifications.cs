/*
 * Raises the change events for layers, containers and design blocks, with every raiser returning
 * at once while SuppressEvents is set. Each raiser copies its event into a local, invokes it if
 * any handler is attached, and then, in a finally block, passes the change on to a broader notice.
 * Because of the finally, that notice still runs when a handler throws, and the exception still
 * propagates afterwards. The notices form chains: layer name, description and element changes end
 * in NotifyLayerPropertyChanged and then OnDesignChanged, container creation goes through
 * NotifyDesignBlockAdded to OnItemsRelationChanged, and container removal goes through
 * NotifyDesignBlocksRemoved to OnDesignItemsDeleted.
 */
namespace NORREFEN.SelraTor.Data.Elements {
    using System;
    using System.Runtime.CompilerServices;
    using NORREFEN.SelraTor.Data.Elements.Events;
    using MBS.iSecure;

    public sealed partial class SelraTorElements {

        #region Event raisers

        #region SelraTorLayer
        /// <summary>
        /// When events are suppressed, neither LayerAdded nor OnDesignChanged runs for this layer.
        /// </summary>
        internal void NotifyLayerCreated(SelraTorLayer layer) {
            if (this.SuppressEvents)
                return;

            try {
                // Reading the event once into a local means the null check and the call use the
                // same delegate, even if a handler unsubscribes in between.
                var eh = LayerAdded;
                eh?.Invoke(this, layer);
            }
            finally { OnDesignChanged(); }
        }

        internal void NotifyLayerRemoved(SelraTorLayer layer) {
            if (this.SuppressEvents)
                return;
            try {
                var eh = LayerDeleted;
                eh?.Invoke(this, layer);
            }
            finally { OnDesignChanged(); }
        }

        /// <summary>
        /// When a caller omits propertyName, the compiler supplies the calling member's name, so a
        /// call from inside a setter of a property named Size passes "Size"; the callers in this
        /// file always pass a name explicitly.
        /// </summary>
        internal void NotifyLayerPropertyChanged(SelraTorLayer layer, [CallerMemberName] string propertyName = null) {
            if (this.SuppressEvents)
                return;
            try {
                var eh = LayerPropertyChanged;
                // Unlike LayerAdded and LayerDeleted, this event gets the layer itself, not this
                // collection, as its first argument.
                eh?.Invoke(layer, propertyName);
            }
            finally { OnDesignChanged(); }
        }

        /// <summary>
        /// A single rename raises LayerNameChanged with the old and new values, then
        /// LayerPropertyChanged for e.Instance, and finally runs OnDesignChanged through that
        /// method's own finally.
        /// </summary>
        internal void NotifyLayerNameChanged(ValueChangedEventArgs<SelraTorLayer, string> e) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                var eh = LayerNameChanged;
                eh?.Invoke(this, e);
            }
            finally { this.NotifyLayerPropertyChanged(e.Instance, Module1.br<string>(1290055951u)); }
        }

        internal void NotifyLayerDescriptionChanged(ValueChangedEventArgs<SelraTorLayer, string> e) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                var eh = LayerDescriptionChanged;
                eh?.Invoke(this, e);
            }
            finally { this.NotifyLayerPropertyChanged(e.Instance, Module1.br<string>(3836445226u)); }
        }

        /// <summary>
        /// Because of params, a call with no blocks hands the handlers an empty array rather than
        /// null, and the property-changed notice for the layer still follows.
        /// </summary>
        internal void NotifyLayerElementsAdded(SelraTorLayer layer, params DesignBlock[] designBlocks) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                var eh = LayerDesignBlocksAdded;
                eh?.Invoke(layer, designBlocks);
            }
            finally { NotifyLayerPropertyChanged(layer, Module1.br<string>(2588885814u)); }
        }

        internal void NotifyLayerElementsRemoved(SelraTorLayer layer, params DesignBlock[] designBlocks) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;
            try {
                var eh = LayerDesignBlocksRemoved;
                eh?.Invoke(layer, designBlocks);
            }
            finally { NotifyLayerPropertyChanged(layer, Module1.bq<string>(3543003827u)); }
        }
        #endregion

        #region SelraTorContainer
        /// <summary>
        /// A container is also announced as a design block, so after ContainerAdded the same object
        /// raises DesignBlockAdded and then reaches OnItemsRelationChanged.
        /// </summary>
        internal void NotifyContainerCreated(SelraTorContainer container) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                var eh = ContainerAdded;
                eh?.Invoke(this, container);
            }
            finally { NotifyDesignBlockAdded(container); }

        }

        /// <summary>
        /// The containers array reaches NotifyDesignBlocksRemoved as a DesignBlock array through
        /// array covariance, so DesignBlocksDeleted handlers receive the very array that
        /// ContainersDeleted handlers saw.
        /// </summary>
        internal void NotifyContainersRemoved(params SelraTorContainer[] containers) {

            if (this.SuppressEvents)
                return;

            try {
                var eh = ContainersDeleted;
                eh?.Invoke(this, containers);
            }
            finally { NotifyDesignBlocksRemoved(containers); }
        }

        /// <summary>
        /// Container property changes go on to OnDesignBlockChanged with the same property name,
        /// where layer property changes go to OnDesignChanged instead.
        /// </summary>
        internal void NotifyContainerPropertyChanged(SelraTorContainer container, [CallerMemberName] string propertyName = null) {
            if (this.SuppressEvents)
                return;

            try {
                var eh = ContainerPropertyChanged;
                eh?.Invoke(container, propertyName);
            }
            finally { OnDesignBlockChanged(container, propertyName); }
        }

        /// <summary>
        /// The rename is reported first with its old and new values, then as a plain property
        /// change, which in turn reaches OnDesignBlockChanged.
        /// </summary>
        internal void NotifyContainerNameChanged(ValueChangedEventArgs<SelraTorContainer, string> e) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                var eh = ContainerNameChanged;
                eh?.Invoke(this, e);
            } finally { NotifyContainerPropertyChanged(e.Instance, Module1.bs<string>(2108420772u)); }
        }

        /// <summary>
        /// Unlike a rename, this skips ContainerPropertyChanged; the finally wraps the instance and
        /// both values in new arguments typed to DesignBlock for OnDesignBlockValueChanged.
        /// </summary>
        internal void NotifyContainerDescriptionChanged(ValueChangedEventArgs<SelraTorContainer, string> e) {
            if (this.SuppressEvents)
                return;

            try {
                var eh = ContainerDescriptionChanged;
                eh?.Invoke(this, e);
            } finally { OnDesignBlockValueChanged(new ValueChangedEventArgs<DesignBlock, string>(e.Instance, e.OriginalValue, e.NewValue)); }

        }

        internal void NotifyConnectorsAdded(SelraTorContainer container, params SelraTorConnector[] connectors) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;
            try {
                var eh = ContainerConnectorsAdded;
                eh?.Invoke(container, connectors);
            } finally {
                // The follow-up notice goes through NotifyContainerPropertyChanged, which passes
                // the change on again through OnDesignBlockChanged in its own finally.
                NotifyContainerPropertyChanged(container, Module1.bs<string>(4137445325u));
            }
        }

        /// <summary>
        /// Mirrors NotifyConnectorsAdded: handlers get the container as sender, then the change
        /// goes on as a property change of that container.
        /// </summary>
        internal void NotifyConnectorsRemoved(SelraTorContainer container, params SelraTorConnector[] connectors) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                var eh = ContainerConnectorsRemoved;
                eh?.Invoke(container, connectors);
            } finally { NotifyContainerPropertyChanged(container, Module1.br<string>(1431966706u)); }
        }
        #endregion

        #region Design Blocks
        /// <summary>
        /// Reached directly or from NotifyContainerCreated; OnItemsRelationChanged receives the
        /// block only after the DesignBlockAdded handlers have run.
        /// </summary>
        internal void NotifyDesignBlockAdded(DesignBlock designBlock) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                var eh = DesignBlockAdded;
                eh?.Invoke(this, designBlock);
            }
            finally { OnItemsRelationChanged(designBlock); }
        }

        /// <summary>
        /// designBlocks holds what the caller passed, so a null or empty array is handed on
        /// unchanged to both the handlers and OnDesignItemsDeleted.
        /// </summary>
        internal void NotifyDesignBlocksRemoved(params DesignBlock[] designBlocks) {
            var suppress = this.SuppressEvents;
            if (suppress)
                return;

            try {
                // Handlers run before OnDesignItemsDeleted, so they are told of the removal before
                // the broader deletion notice.
                var eh = DesignBlocksDeleted;
                eh?.Invoke(this, designBlocks);
            }
            finally {
                // The array is assigned to the base element type without copying; this compiles
                // because array covariance allows it, and OnDesignItemsDeleted sees the same array.
                DesignItem[] designItems = designBlocks;
                OnDesignItemsDeleted(designItems);
            }
        }
        #endregion
        #endregion
    }
}
