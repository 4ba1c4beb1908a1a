using System.Windows.Forms;

namespace Infragistics.Win.UltraWinSpreadsheet
{
    /// <summary>
    /// A key action mapping for the <see cref="UltraSpreadsheet"/> control.
    /// </summary>
    public class UltraSpreadsheetKeyActionMapping : KeyActionMappingBase
    {
        #region Constructor

        /// <summary>
        /// Initializes a new instance of the UltraSpreadsheetKeyActionMapping class.
        /// </summary>
        /// <param name="keyCode">The key that triggers the action.</param>
        /// <param name="actionCode">The action to perform.</param>
        /// <param name="stateDisallowed">The states in which the action is not performed.</param>
        /// <param name="stateRequired">The states required to perform the action.</param>
        /// <param name="specialKeysDisallowed">The modifier keys that must not be pressed.</param>
        /// <param name="specialKeysRequired">The modifier keys that must be pressed.</param>
        public UltraSpreadsheetKeyActionMapping(Keys keyCode, UltraSpreadsheetAction actionCode, UltraSpreadsheetState stateDisallowed, UltraSpreadsheetState stateRequired, SpecialKeys specialKeysDisallowed, SpecialKeys specialKeysRequired)
            : base(keyCode, actionCode, (long)stateDisallowed, (long)stateRequired, specialKeysDisallowed, specialKeysRequired)
        {
        }
        #endregion Constructor

        #region ActionCode

        /// <summary>
        /// Returns or sets the action performed by this mapping.
        /// </summary>
        public new UltraSpreadsheetAction ActionCode
        {
            get
            {
                // The base stores the action as an Enum, so this cast relies on every action in
                // the collection being an UltraSpreadsheetAction.
                return (UltraSpreadsheetAction)base.ActionCode;
            }
            set
            {
                // Any UltraSpreadsheetAction is accepted and stored in the base as an Enum.
                base.ActionCode = value;
            }
        }
        #endregion ActionCode
    }
}
