using System;
using Infragistics.Controls.Grids.Core;
using Infragistics.Documents.Excel;		// For WorksheetCellFormatData
using System.Drawing;
using Infragistics.Win.FormattedLinkLabel;

namespace Infragistics.Win.UltraWinSpreadsheet
{
	/// <summary>
	/// Wraps the formatted text editor used for a cell edit together with the format, base font and
	/// zoom captured when editing began.
	/// </summary>
	internal class SpreadsheetEditorValue : ISpreadsheetEditorValue
	{
		#region Member Variables

		private Infragistics.Win.FormattedLinkLabel.FormattedLinkEditor formattedLinkEditor;
        private EmbeddableEditorOwnerBase owner;
		private object ownerContext;
		private WorksheetCellFormatData format;
		private Font  baseFont;
		private double zoomLevel;
		#endregion // Member Variables

		#region Constructor

		internal SpreadsheetEditorValue(FormattedLinkEditor formattedLinkEditor, EmbeddableEditorOwnerBase owner, object ownerContext, WorksheetCellFormatData format, Font baseFont, double zoomLevel)
		{
			this.formattedLinkEditor = formattedLinkEditor;
			this.owner = owner;
            this.ownerContext = ownerContext;
			this.format = format;
			this.baseFont = baseFont;
			this.zoomLevel = zoomLevel;
		}

		#endregion // Constructor

        #region ISpreadsheetEditorValue methods

        public IGFormattedTextDocument CreateDocument()
        {
			return SpreadsheetUtilities.CreateFormattedTextDocument(this.formattedLinkEditor, owner, ownerContext, this.baseFont, zoomLevel);
		}

		public string UnformattedText 
		{
			get 
			{
				string rval = this.formattedLinkEditor.GetText( true );

				// When we get the text from the editor, we get a \r\n at the end, so here we remove it
				// before passing it out.  This needs to be done as the editor requires a \r\n at the end
				// to process all of the text.  The extraneous \r\n were causing problems with cell auto-sizing.
				// NOTE: If the \r\n check changes, a corresponding change may need to be made in
				// SpreadsheetCellEditReadSource.ReadString()
				if (rval.EndsWith("\r\n"))
					rval = rval.Substring(0, rval.Length - 2);

				return rval;
			}
		}

		// This is the cell format that was in effect when the editor was invoked
		public WorksheetCellFormatData EditCellFormat
		{
			get
			{
				return this.format;
			}
		}

		#endregion // ISpreadsheetEditorValue methods
	}
}
