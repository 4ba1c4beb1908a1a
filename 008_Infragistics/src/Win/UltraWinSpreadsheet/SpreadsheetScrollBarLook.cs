using System;
using Infragistics.Win.UltraWinScrollBar;
using System.ComponentModel;

namespace Infragistics.Win.UltraWinSpreadsheet
{
	/// <summary>
	/// A derivative of <see cref="ScrollBarLook"/> used for <see cref="UltraSpreadsheet"/>
	/// </summary>
	[Serializable]
	[System.ComponentModel.TypeConverter(typeof(System.ComponentModel.ExpandableObjectConverter))]
	public class SpreadsheetScrollBarLook : Infragistics.Win.UltraWinScrollBar.ScrollBarLook
    {
		#region Constructors

		/// <summary>
		/// Initializes a new <see cref="SpreadsheetScrollBarLook"/>
		/// </summary>
		/// <param name="appearances">Collection of appearances</param>
		public SpreadsheetScrollBarLook(AppearancesCollection appearances)
            : base(appearances)
        {
			// The view style is set when the object is built so a new look starts with the same
			// style that DefaultViewStyle reports.
			base.ViewStyle = this.DefaultViewStyle;
		}

		#endregion

        #region Internal Properties

        /// <summary>
        /// Returns the <see cref="ScrollBarViewStyle"/> to use by default when using this type of <see cref="UltraScrollBar"/>
        /// </summary>
        protected override ScrollBarViewStyle DefaultViewStyle
        {
            get
            {
				return ScrollBarViewStyle.Office2007;
            }
        }
        #endregion		
    }
}
