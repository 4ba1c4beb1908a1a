using System;
using Infragistics.Shared;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
	/// Event manager for event enabling/disabling
	/// </summary>
    public class UltraSpreadsheetEventManager : Infragistics.Shared.EventManagerBase
	{
	    /// <summary>
	    /// The control reference is stored here but not read anywhere in this class.
	    /// </summary>
	    private UltraSpreadsheet control;

	    #region Constructor

	    /// <summary>
	    /// The base is given 11 as the number of event slots. Any UltraSpreadsheetEventIds value
	    /// cast to an int must fall inside that range.
	    /// </summary>
	    internal UltraSpreadsheetEventManager(UltraSpreadsheet control)
	        : base(11)
		{
			this.control = control;
		}
		#endregion

		#region Public Methods

		#region IsEnabled

		/// <summary>
		/// Determines whether the specified event is enabled.
		/// </summary>
		/// <param name="eventid">Id of the event being checked.</param>
		/// <returns>True if the event is enabled, otherwise false.</returns>
		/// <seealso cref="EventManagerBase.SetEnabled(Enum, bool)"/>
		public bool IsEnabled( UltraSpreadsheetEventIds eventid )
		{
			return base.IsEnabled( (int)eventid );
        }
        #endregion //IsEnabled

        #endregion Public Methods

        #region Internal methods

        #region RaiseEvent

        /// <summary>
        /// Marks the given event as in progress for the duration of the call if the event is enabled.
        /// </summary>
        /// <param name="id">The id of the event being invoked</param>
        /// <param name="e">The event args.</param>
        internal void RaiseEvent(UltraSpreadsheetEventIds id, EventArgs e)
        {
            // A disabled event returns at once and its in-progress count is never touched.
            if (!this.IsEnabled((int)id))
                return;

            // The in-progress count is incremented and then decremented in finally, so the count
            // always goes back down even if an exception is thrown.
            this.IncrementInProgress((int)id);
            try
            {
            }
            finally
            {
                this.DecrementInProgress((int)id);
            }
        }
        #endregion RaiseEvent

        #endregion Internal methods
    }
}
