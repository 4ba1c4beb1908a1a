using System;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// Represents the event data for the <see cref="UltraWinSpreadsheet.UltraSpreadsheet.SelectionChanged" /> event.
    /// </summary>
    public class SpreadsheetSelectionChangedEventArgs : EventArgs, Portable.Runtime.IWidgetExternalObject
    {
        internal readonly Infragistics.Controls.Grids.Core.SpreadsheetSelectionChangedEventArgs _implementation;

        internal SpreadsheetSelectionChangedEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetSelectionChangedEventArgs impl)
        {
            this._implementation = impl;
            // Registers this wrapper on the core event data so ToExternalObject returns it instead
            // of building another.
            impl.ExternalObject = this;
        }

        #region Implementation

        internal Infragistics.Controls.Grids.Core.SpreadsheetSelectionChangedEventArgs Implementation
        {
            get { return this._implementation; }
        }

        #endregion //Implementation

        #region Pane

        /// <summary>
        /// Gets a <see cref="SpreadsheetPane"/>. The selection was changed in the associated sheet pane.
        /// </summary>
        public SpreadsheetPane Pane
        {
            // The cast assumes the core pane's external object is a SpreadsheetPane; any other
            // type throws InvalidCastException.
            get { return (SpreadsheetPane)Portable.Runtime.WidgetUtilities.ToExternalObject(Implementation.Pane); }
        }

        #endregion //Pane

        #region Reset

        /// <summary>
        /// Resets the event data to its default state.
        /// </summary>
        public virtual void Reset()
        {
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
