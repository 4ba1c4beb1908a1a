/*
 * Wraps a core workbook-dirtied event data object in a public WinForms type, linking the two in
 * both directions when constructed.
 */
using System;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// Represents the event data for the <see cref="UltraWinSpreadsheet.UltraSpreadsheet.WorkbookDirtied" /> event.
    /// </summary>
    public class SpreadsheetWorkbookDirtiedEventArgs : EventArgs, Portable.Runtime.IWidgetExternalObject
    {
        internal readonly Infragistics.Controls.Grids.Core.SpreadsheetWorkbookDirtiedEventArgs _implementation;

        internal SpreadsheetWorkbookDirtiedEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetWorkbookDirtiedEventArgs impl)
        {
            this._implementation = impl;
            // Links the core object back to this wrapper so code holding only the core instance
            // can reach the public one.
            impl.ExternalObject = this;
        }


        #region Implementation

        internal Infragistics.Controls.Grids.Core.SpreadsheetWorkbookDirtiedEventArgs Implementation
        {
            get { return this._implementation; }
        }

        #endregion //Implementation

        #region Reset

        /// <summary>
        /// Resets the event data to its default state.
        /// </summary>
        public virtual void Reset()
        {
        }

        #endregion //Reset

        #region IWidgetExternalObject members

        /// <summary>
        /// Explicit implementation hands the wrapped core object to the portable runtime without
        /// putting it on the public surface of the class.
        /// </summary>
        object Infragistics.Portable.Runtime.IWidgetExternalObject.InternalObject
        {
            get { return this.Implementation; }
        }

        #endregion //IWidgetExternalObject members
    }
}
