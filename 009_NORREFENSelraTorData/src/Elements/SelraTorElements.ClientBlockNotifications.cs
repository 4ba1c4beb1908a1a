/*
 * Routes change notifications from clients, function blocks, connectors, text labels and variables
 * into the container's public events. Each internal method returns at once when SuppressEvents is
 * set. Otherwise it raises its specific event and then, in a finally block, hands off to a
 * follow-up step such as NotifyPropertyChanged, NotifyNameChanged or RefreshVariables. Because
 * that step sits in finally, it runs even when a subscriber throws, and the exception still
 * propagates afterwards. Some methods chain into others: a connector change is re-raised as a
 * change of its owning function block, which raises FunctionBlockPropertyUpdated before the
 * general notification.
 */
using NORREFEN.SelraTor.Data.Elements.Events;

namespace NORREFEN.SelraTor.Data.Elements
{
    public sealed partial class SelraTorElements
    {
        #region Internal Event Methods

        /// <summary>
        /// The args go to subscribers unchanged with this container as sender; the changed client
        /// is available as e.Instance.
        /// </summary>
        internal void OnPropertyChanged(NORREFEN.SelraTor.Data.Elements.Events.ValueChangedEventArgs<SelraTor.Data.Elements.SelraTorClient, string> e)
        {
            // While SuppressEvents is true nothing fires at all, neither the specific event nor
            // the follow-up notification in the finally block.
            if (SuppressEvents) return;

            try
            {
                // With no subscribers the null-conditional invoke does nothing, so only the
                // finally step runs.
                ClientPropertyChanged?.Invoke(this, e);
            }
            finally
            {
                NotifyPropertyChanged(e.Instance, nameof(SelraTor.Data.Elements.SelraTorClient.Name));
            }
        }

        internal void OnNameChanged(NORREFEN.SelraTor.Data.Elements.Events.ValueChangedEventArgs<SelraTorClient, string> e)
        {
            if (SuppressEvents) return;

            try
            {
                ClientNameChanged?.Invoke(this, e);
            }
            finally
            {
                NotifyPropertyChanged(e.Instance, nameof(SelraTor.Data.Elements.SelraTorClient.Name));
            }
        }

        internal void OnFunctionBlockAdded(SelraTor.Data.Elements.SelraTorClient client, SelraTor.Data.Elements.SelraTorFunctionBlock functionBlock)
        {
            if (SuppressEvents) return;

            try
            {
                // Unlike most events here, the sender is the owning client rather than the
                // container, and the payload is the added block.
                FunctionBlockAdded?.Invoke(client, functionBlock);
            }
            finally
            {
                // The client's FunctionBlocks collection is reported as changed whether or not a
                // handler threw.
                NotifyPropertyChanged(client, nameof(SelraTor.Data.Elements.SelraTorClient.FunctionBlocks));
            }
        }

        internal void OnFunctionBlockRemoved(NORREFEN.SelraTor.Data.Elements.SelraTorClient client, NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock functionBlock)
        {
            if (SuppressEvents) return;

            try
            {
                FunctionBlockRemoved?.Invoke(client, functionBlock);
            }
            finally
            {
                NotifyPropertyChanged(client, nameof(SelraTor.Data.Elements.SelraTorClient.FunctionBlocks));
            }
        }

        internal void OnFunctionBlockChanged(NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock functionBlock)
        {
            if (SuppressEvents) return;

            try
            {
                FunctionBlockChanged?.Invoke(this, functionBlock);
            }
            finally
            {
                NotifyPropertyChanged(functionBlock);
            }
        }

        /// <summary>
        /// Because of params, callers may pass one block, several, or an array; a call with no
        /// arguments still raises FunctionBlocksAdded, with an empty array.
        /// </summary>
        internal void OnFunctionBlocksAdded(params SelraTorFunctionBlock[] functionBlocks)
        {
            if (SuppressEvents) return;

            try
            {
                FunctionBlocksAdded?.Invoke(this, functionBlocks);
            }
            finally
            {
                NotifyPropertyChanged(functionBlocks);
            }
        }

        internal void OnPropertyChanged(NORREFEN.SelraTor.Data.Elements.Events.ValueChangedEventArgs<NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock, string> e)
        {
            if (SuppressEvents) return;

            try
            {
                FunctionBlockPropertyChanged?.Invoke(this, e);
            }
            finally
            {
                // This goes into the SelraTorFunctionBlock property overload below, so
                // FunctionBlockPropertyUpdated also fires after FunctionBlockPropertyChanged.
                OnPropertyChanged(e.Instance, nameof(SelraTor.Data.Elements.SelraTorClient.Name));
            }
        }

        internal void OnNameChanged(NORREFEN.SelraTor.Data.Elements.Events.ValueChangedEventArgs<NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock, string> e)
        {
            if (SuppressEvents) return;

            try
            {
                FunctionBlockNameChanged?.Invoke(this, e);
            }
            finally
            {
                // Re-wraps the same instance and its original and new values with DesignBlock as
                // the type argument, which is the form the shared name-change notification takes.
                NotifyNameChanged(new ValueChangedEventArgs<DesignBlock, string>(e.Instance, e.OriginalValue, e.NewValue));
            }
        }

        internal void OnRunModeChanged(NORREFEN.SelraTor.Data.Elements.Events.ValueChangedEventArgs<NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock, NORREFEN.SelraTor.Data.SelraTorRunMode> e)
        {
            if (SuppressEvents) return;

            try
            {
                // The args carry the old and new SelraTorRunMode; afterwards the block passes
                // through the function block property overload.
                RunModeChanged?.Invoke(this, e);
            }
            finally
            {
                OnPropertyChanged(e.Instance, nameof(SelraTor.Data.Elements.SelraTorClient.Name));
            }
        }

        /// <summary>
        /// When the caller omits propertyName, CallerMemberName supplies the calling member's name;
        /// for example, the setter of a property named RunMode would pass "RunMode".
        /// </summary>
        internal void OnPropertyChanged(NORREFEN.SelraTor.Data.Elements.SelraTorFunctionBlock functionBlock, [System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            if (SuppressEvents) return;

            try
            {
                // The sender is the function block itself, and the payload is only the property
                // name, not the old or new value.
                FunctionBlockPropertyUpdated?.Invoke(functionBlock, propertyName);
            }
            finally
            {
                NotifyPropertyChanged(functionBlock, propertyName);
            }
        }

        internal void OnPropertyChanged(NORREFEN.SelraTor.Data.Elements.SelraTorConnector connector, [System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            if (SuppressEvents) return;

            try
            {
                ConnectorPropertyUpdated?.Invoke(connector, propertyName);
            }
            finally
            {
                // A connector change is reported as a change to the owning block's connector list,
                // chosen by IsInput; for example, an output connector yields "OutputConnectors".
                // Going through the function block overload means FunctionBlockPropertyUpdated and
                // the block's NotifyPropertyChanged follow the connector event.
                OnPropertyChanged(connector.FunctionBlock, connector.IsInput
                    ? nameof(SelraTorFunctionBlock.InputConnectors)
                    : nameof(SelraTorFunctionBlock.OutputConnectors));
            }
        }

        internal void OnTextLabelAdded(NORREFEN.SelraTor.Data.Elements.SelraTorTextLabel label)
        {
            if (SuppressEvents) return;

            try
            {
                TextLabelAdded?.Invoke(this, label);
            }
            finally
            {
                // An added label is reported through the same NotifyPropertyChanged path used for
                // changed labels.
                NotifyPropertyChanged(label);
            }
        }

        internal void OnTextLabelsAdded(params SelraTorTextLabel[] labels)
        {
            if (SuppressEvents) return;

            try
            {
                TextLabelsAdded?.Invoke(this, labels);
            }
            finally
            {
                // The whole array is handed on in one call, matching the single TextLabelsAdded
                // event raised for the batch.
                NotifyPropertyChanged(labels);
            }
        }

        internal void OnPropertyChanged(NORREFEN.SelraTor.Data.Elements.Events.ValueChangedEventArgs<SelraTorTextLabel, string> e)
        {
            if (SuppressEvents) return;

            try
            {
                TextLabelPropertyChanged?.Invoke(this, e);
            }
            finally
            {
                // This goes into the label property overload below, so TextLabelPropertyUpdated
                // follows TextLabelPropertyChanged.
                OnPropertyChanged(e.Instance, nameof(SelraTor.Data.Elements.SelraTorClient.Name));
            }
        }

        internal void OnPropertyChanged(NORREFEN.SelraTor.Data.Elements.SelraTorTextLabel label, [System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            if (SuppressEvents) return;

            try
            {
                // As with function blocks, the sender is the label itself and only the property
                // name is passed.
                TextLabelPropertyUpdated?.Invoke(label, propertyName);
            }
            finally
            {
                NotifyPropertyChanged(label, propertyName);
            }
        }

        /// <summary>
        /// Both variable add methods take a params array and differ only in which event they raise.
        /// </summary>
        internal void OnVariablesAdded(params SelraTorVariable[] variables)
        {
            if (SuppressEvents) return;

            try
            {
                VariablesAdded?.Invoke(this, variables);
            }
            finally
            {
                // Variables get no per-item notification; instead RefreshVariables runs once after
                // the event, even when a subscriber throws.
                RefreshVariables();
            }
        }

        internal void OnVariableAdded(params SelraTorVariable[] variables)
        {
            if (SuppressEvents) return;

            try
            {
                VariableAdded?.Invoke(this, variables);
            }
            finally
            {
                RefreshVariables();
            }
        }

        internal void OnPropertyChanged(SelraTorVariable variable, [System.Runtime.CompilerServices.CallerMemberName]string propertyName = null)
        {
            if (SuppressEvents) return;

            try
            {
                VariablePropertyUpdated?.Invoke(variable, propertyName);
            }
            finally
            {
                // A change to a single variable property also triggers the full RefreshVariables,
                // so propertyName reaches only VariablePropertyUpdated subscribers.
                RefreshVariables();
            }
        }

        #endregion
    }
}
