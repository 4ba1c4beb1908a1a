/*
 * Passes change notifications from design blocks, design items, connectors, text values,
 * selection, item order and paste operations on to subscribers of the SelraTorElements events.
 * Most methods return at once when SuppressEvents is set. Otherwise they run their handlers and
 * then, in a finally block, pass the change to the next level up. Block-level changes go to
 * item-level methods, and item-level, relation, connector-list and string changes go to
 * OnDesignChanged. Because the follow-up sits in finally, it still runs when a subscriber throws,
 * and the exception then continues to the caller.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel.Configuration;
using System.Linq;
using System.Runtime.CompilerServices;


using System.ComponentModel;

namespace NORREFEN.SelraTor.Data.Elements
{
    public sealed partial class SelraTorElements
	{
		/// <summary>
		/// Handlers run first. The finally block then chooses a follow-up by the runtime type of
		/// e.Instance. The function block test comes first, so an instance matching both types
		/// reaches only OnFunctionBlockChanged, and a DesignBlock matching neither gets no
		/// follow-up.
		/// </summary>
		internal void OnValueChanged(Events.ValueChangedEventArgs<DesignBlock, string> e)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				// Copying the event field to a local means a handler removed on another thread
				// between the null check and the call cannot cause a NullReferenceException. The
				// same pattern is used throughout.
				EventHandler<Events.ValueChangedEventArgs<DesignBlock, string>> ValueChangedEvent = this.ValueChangedEvent;
				if (ValueChangedEvent != null)
				{
					ValueChangedEvent(this, e);
				}
			}
			finally
			{
                SelraTorFunctionBlock functionBlock = e.Instance as SelraTorFunctionBlock;
                bool isFunctionBlock = functionBlock != null;
				if (isFunctionBlock)
				{
					this.OnFunctionBlockChanged(functionBlock, Module1.bs<string>(1814829589U));
				}
				else
				{
	                SelraTorContainer container = e.Instance as SelraTorContainer;
					bool isContainer = container != null;
					if (isContainer)
					{
						this.OnContainerChanged(container, Module1.bt<string>(4168699866U));
					}
				}
			}
		}

		internal void OnDesignBlockValueChanged(Events.ValueChangedEventArgs<DesignBlock, string> e)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<Events.ValueChangedEventArgs<DesignBlock, string>> valueChangedEventDesignBlock = this._valueChangedEventDesignBlock;
				if (valueChangedEventDesignBlock != null)
				{
					valueChangedEventDesignBlock(this, e);
				}
			}
			finally
			{
				// Rewraps the instance, original value and new value as DesignItem arguments, so
				// item-level subscribers also see block value changes and OnDesignChanged fires
				// after them.
				this.OnDesignItemValueChanged(new Events.ValueChangedEventArgs<DesignItem, string>(e.Instance, e.OriginalValue, e.NewValue));
			}
		}

		/// <summary>
		/// When the caller omits propertyName, CallerMemberName fills in the calling member's name,
		/// so a call from a setter named Title gives "Title". That same name goes to both
		/// DesignBlockChanged and OnDesignItemChanged.
		/// </summary>
		internal void OnDesignBlockChanged(DesignBlock designBlock, [CallerMemberName] string propertyName = null)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				Action<DesignBlock, string> designBlockChanged = this.DesignBlockChanged;
				if (designBlockChanged != null)
				{
					designBlockChanged(designBlock, propertyName);
				}
			}
			finally
			{
				this.OnDesignItemChanged(designBlock, propertyName);
			}
		}

		internal void OnItemsRelationChanged(DesignItem designItem)
		{
			if (SuppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<DesignItem> itemsRelationChanged = this.ItemsRelationChanged;
				if (itemsRelationChanged != null)
				{
					itemsRelationChanged(this, designItem);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		/// <summary>
		/// Calling this with no arguments gives an empty array, which is still passed to handlers
		/// and still triggers OnDesignChanged.
		/// </summary>
		internal void OnItemsRelationsChanged(params DesignItem[] designItems)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<DesignItem[]> itemsRelationsChanged = this.ItemsRelationsChanged;
				if (itemsRelationsChanged != null)
				{
					itemsRelationsChanged(this, designItems);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		internal void OnDesignItemValueChanged(Events.ValueChangedEventArgs<DesignItem, string> e)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<Events.ValueChangedEventArgs<DesignItem, string>> designItemValueChanged = this.DesignItemValueChanged;
				if (designItemValueChanged != null)
				{
					designItemValueChanged(this, e);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		internal void OnDesignItemChanged(DesignItem designItem, [CallerMemberName] string propertyName = null)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				Action<DesignItem, string> designItemChanged = this.DesignItemChanged;
				if (designItemChanged != null)
				{
					designItemChanged(designItem, propertyName);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		internal void OnConnectorValueChanged(Events.ValueChangedEventArgs<SelraTorConnector, string> e)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<Events.ValueChangedEventArgs<SelraTorConnector, string>> valueChangedEventSelraTorConnector = this._valueChangedEventSelraTorConnector;
				if (valueChangedEventSelraTorConnector != null)
				{
					valueChangedEventSelraTorConnector(this, e);
				}
			}
			finally
			{
				// After connector handlers run, the connector goes to OnConnectorChanged with a
				// name taken from Module1.bt rather than straight to OnDesignChanged.
				this.OnConnectorChanged(e.Instance, Module1.bt<string>(148844120U));
			}
		}

		internal void OnDesignConnectorsChanged(params SelraTorConnector[] connectors)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<SelraTorConnector[]> designConnectorsChanged = this.DesignConnectorsChanged;
				if (designConnectorsChanged != null)
				{
					designConnectorsChanged(this, connectors);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		internal void OnDesignConnectorsValuesChanged(params SelraTorConnector[] connectors)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<SelraTorConnector[]> designConnectorsValuesChanged = this.DesignConnectorsValuesChanged;
				if (designConnectorsValuesChanged != null)
				{
					designConnectorsValuesChanged(this, connectors);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		/// <summary>
		/// There is no SuppressEvents check and no follow-up, so paste-start handlers run even
		/// while other events are suppressed.
		/// </summary>
		internal void OnPasteStarted(Events.PasteStartedEventArgs e)
		{
			EventHandler<Events.PasteStartedEventArgs> pasteStarted = this.PasteStarted;
			if (pasteStarted != null)
			{
				pasteStarted(this, e);
			}
		}

		internal void OnPasteCompleted(PasteResult e)
		{
			try
			{
				EventHandler<PasteResult> pasteCompleted = this.PasteCompleted;
				if (pasteCompleted != null)
				{
					pasteCompleted(this, e);
				}
			}
			finally
			{
				// The null-conditional chain yields null when e or its DesignItems is null, rather
				// than throwing.
				int? designItemCount = e?.DesignItems?.Count<RelationItem<DesignItem>>();
                int minimumCount = 0;
				// OnDesignChanged fires only if something was pasted. For example, 0 design items
				// and 2 variables makes this true. If e is null, both sides are null, null > 0 is
				// false, and no design change is raised.
				bool hasPastedContent = designItemCount.GetValueOrDefault() > minimumCount & designItemCount != null || e?.Variables?.Count<SelraTorVariable>() > minimumCount;
				if (hasPastedContent)
				{
					this.OnDesignChanged();
				}
			}
		}

		/// <summary>
		/// Changing notifications only reach subscribers and never lead to OnDesignChanged, unlike
		/// their Changed counterparts.
		/// </summary>
		internal void OnValueChanging(Events.ValueChangingEventArgs<string> e)
		{
			if (SuppressEvents)
				return;

			EventHandler<Events.ValueChangingEventArgs<string>> ValueChangingEvent = this.ValueChangingEvent;
			if (ValueChangingEvent != null)
			{
				ValueChangingEvent(this, e);
			}
		}

		internal void OnStringValueChanged(Events.ValueChangedEventArgs<string> e)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<Events.ValueChangedEventArgs<string>> valueChangedEventString = this.ValueChangedStringEvent;
				if (valueChangedEventString != null)
				{
					valueChangedEventString(this, e);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		/// <summary>
		/// Uses the private _valueChangingEventString handler, which is separate from
		/// ValueChangingEvent, so subscribers of one do not receive the other.
		/// </summary>
		internal void OnTextValueChanging(Events.ValueChangingEventArgs<string> e)
		{
			if (SuppressEvents)
				return;

			EventHandler<Events.ValueChangingEventArgs<string>> _valueChangingEventString = this._valueChangingEventString;
			if (_valueChangingEventString != null)
			{
				_valueChangingEventString(this, e);
			}
		}

		/// <summary>
		/// Text changes go to the private _valueChangedEventString handler, while
		/// OnStringValueChanged raises ValueChangedStringEvent. Both end in OnDesignChanged.
		/// </summary>
		internal void OnTextValueChanged(Events.ValueChangedEventArgs<string> e)
		{
			bool suppressEvents = SuppressEvents;
			if (suppressEvents)
			{
				return;
			}
			try
			{
				EventHandler<Events.ValueChangedEventArgs<string>> _valueChangedEventString = this._valueChangedEventString;
				if (_valueChangedEventString != null)
				{
					_valueChangedEventString(this, e);
				}
			}
			finally
			{
				this.OnDesignChanged();
			}
		}

		/// <summary>
		/// Handlers receive the same CancelEventArgs instance, so any Cancel value they set is
		/// visible to the caller after this returns. Nothing here reads it.
		/// </summary>
		internal void OnSelectionChanged(CancelEventArgs e)
		{
			if (SuppressEvents)
				return;

			EventHandler<CancelEventArgs> SelectionChanged = this.SelectionChanged;
			if (SelectionChanged != null)
			{
				SelectionChanged(this, e);
			}
		}

		/// <summary>
		/// No follow-up runs here, so a change in item order alone does not raise OnDesignChanged.
		/// </summary>
		internal void OnItemsOrderChanged(EventArgs e)
		{
			bool suppressEvents = SuppressEvents;
			if (!suppressEvents)
			{
				EventHandler<EventArgs> ItemsOrderChanged = this.ItemsOrderChanged;
				if (ItemsOrderChanged != null)
				{
					ItemsOrderChanged(this, e);
				}
			}
		}

		/// <summary>
		/// Fixed version 2.9 shared by all instances.
		/// </summary>
		private static readonly Version ActualFileVersion = new Version(2, 9);

		/// <summary>
		/// A single list shared by every instance, created empty when the type initializes.
		/// </summary>
		private static readonly List<string> mAdditionalAutomaticAssemblyResolvePaths = new List<string>();

        #region Helper Methods
        /// <summary>
        /// Passes the block to OnFunctionBlockChanged with a fixed name taken from Module1.br, not
        /// with a caller-supplied property name.
        /// </summary>
        private void RaiseFunctionBlockChanged(SelraTorFunctionBlock functionBlock)
		{
			this.OnFunctionBlockChanged(functionBlock, Module1.br<string>(2834636232U));
		}
        #endregion Helper Methods
    }
}
