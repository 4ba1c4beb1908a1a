using System;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// Event data associated with the <see cref="UltraWinSpreadsheet.UltraSpreadsheet.UserPromptDisplaying"/> event.
    /// </summary>
    public class SpreadsheetUserPromptDisplayingEventArgs : EventArgs, Portable.Runtime.IWidgetExternalObject
    {
        internal readonly Infragistics.Controls.Grids.Core.SpreadsheetUserPromptDisplayingEventArgs _implementation;

        internal SpreadsheetUserPromptDisplayingEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetUserPromptDisplayingEventArgs impl)
        {
            this._implementation = impl;
            // Registers this wrapper on the core event data so the same instance is found again
            // from the core side.
            impl.ExternalObject = this;
        }

        #region CanCancel

        /// <summary>
        /// Gets whether <see cref="UltraSpreadsheet"/> can cancel the prompt.
        /// </summary>
        public Boolean CanCancel
        {
            get { return this.Implementation.CanCancel; }
        }

        #endregion // CanCancel

        #region Cancel

        /// <summary>
        /// Gets or sets whether <see cref="UltraSpreadsheet"/> will cancel the prompt.
        /// </summary>
        public Boolean Cancel
        {
            get { return this.Implementation.Cancel; }
            // Writes straight through to the core event data, which is what the control reads
            // after handlers run.
            set { this.Implementation.Cancel = value; }
        }

        /// <summary>
        /// Returns true if the Cancel property is not equal to false.
        /// </summary>
        /// <exclude/>
        protected bool ShouldSerializeCancel()
        {
            // Serialized only when true, since false is the value ResetCancel restores.
            return this.Cancel != false;
        }

        /// <summary>
        /// Resets the value of the Cancel property to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetCancel()
        {
            this.Cancel = false;
        }

        #endregion // Cancel

        #region DisplayMessage

        /// <summary>
        /// Gets or sets whether the <see cref="UltraSpreadsheet"/> should display a message for this event.
        /// </summary>
        public Boolean DisplayMessage
        {
            get { return this.Implementation.DisplayMessage; }
            set { this.Implementation.DisplayMessage = value; }
        }

        /// <summary>
        /// Returns true if the DisplayMessage property is not equal to false.
        /// </summary>
        /// <exclude/>
        protected bool ShouldSerializeDisplayMessage()
        {
            // Serialized only when true, since false is the value ResetDisplayMessage restores.
            return this.DisplayMessage != false;
        }

        /// <summary>
        /// Resets the value of the DisplayMessage property to false.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetDisplayMessage()
        {
            this.DisplayMessage = false;
        }

        #endregion // DisplayMessage

        #region Exception

        /// <summary>
        /// Gets the <see cref="Exception"/> that was the cause of the <see cref="UltraSpreadsheet.UserPromptDisplaying"/> being raised.
        /// </summary>
        public Exception Exception
        {
            get { return this.Implementation.Exception; }
        }

        #endregion // Exception

        #region Implementation

        internal Infragistics.Controls.Grids.Core.SpreadsheetUserPromptDisplayingEventArgs Implementation
        {
            get { return this._implementation; }
        }

        #endregion //Implementation

        #region Message

        /// <summary>
        /// Gets or sets the displayed message.
        /// </summary>
        public String Message
        {
            get { return this.Implementation.Message; }
            // The control reads the message from the core event data, so changes made by a handler
            // are what get shown.
            set { this.Implementation.Message = value; }
        }

        /// <summary>
        /// Returns true if the Message property is not null.
        /// </summary>
        /// <exclude/>
        protected bool ShouldSerializeMessage()
        {
            // Serialized only when not null, matching the null that ResetMessage restores; an
            // empty string still counts as set.
            return this.Message != (string)null;
        }

        /// <summary>
        /// Resets the value of the Message property to nothing.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Advanced)]
        public void ResetMessage()
        {
            this.Message = null;
        }

        #endregion // Message

        #region Trigger

        /// <summary>
        /// Gets the indication of what action resulted in <see cref="UltraSpreadsheet.UserPromptDisplaying"/> being raised.
        /// </summary>
        public SpreadsheetUserPromptTrigger Trigger
        {
            // Plain cast of the core value; the two enums must keep matching numeric values or the
            // trigger is misreported.
            get { return (SpreadsheetUserPromptTrigger)this.Implementation.Trigger; }
        }

        #endregion // Trigger

        #region Reset

        /// <summary>
        /// Resets the Cancel, DisplayMessage and Message properties to their default values.
        /// </summary>
        public virtual void Reset()
        {
            // Restores all three writable values to the defaults their ShouldSerialize methods
            // treat as unset.
            this.ResetCancel();
            this.ResetDisplayMessage();
            this.ResetMessage();
        }

        #endregion //Reset

        #region IWidgetExternalObject members

        object Infragistics.Portable.Runtime.IWidgetExternalObject.InternalObject
        {
            get { return this.Implementation; }
        }

        #endregion //IWidgetExternalObject members
    }
}
