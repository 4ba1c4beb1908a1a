using System;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Interactions;
using Infragistics.Controls.Primitives;
using Infragistics.Portable;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	/// <summary>
	/// Class RowColSplitterUIElement
	/// </summary>
	public class RowColSplitterUIElement : RowColSplitterUIElementBase
	{
		private bool isRow;
		private SpreadsheetScrollRegion regionBefore;
		private SpreadsheetScrollRegion regionAfter;

        /// <summary>
		/// Initializes a new instance of the <see cref="RowColSplitterUIElement"/> class.
		/// </summary>
		/// <param name="parent">The parent.</param>
		/// <param name="isRow">if set to <c>true</c> [is row].</param>
		public RowColSplitterUIElement(SpreadsheetAreaUIElement parent, bool isRow) : base(parent)
		{
			this.isRow = isRow;
		}

		/// <summary>
		/// Gets a value indicating whether this instance is row.
		/// </summary>
		/// <value><c>true</c> if this instance is row; otherwise, <c>false</c>.</value>
		public bool IsRow
        {
            get { return isRow; }
        }

		/// <summary>
		/// Gets the context.
		/// </summary>
		/// <param name="type">The type.</param>
		/// <param name="checkParentElementContexts">if set to <c>true</c> [check parent element contexts].</param>
		/// <returns>System.Object.</returns>
		public override object GetContext(Type type, bool checkParentElementContexts)
		{
			// A row splitter lies horizontally and a column splitter vertically, so Orientation
			// contexts are answered here and other types go to the base.
			return type == typeof(Orientation)
				? (isRow ? Orientation.Horizontal : Orientation.Vertical)
				: base.GetContext(type, checkParentElementContexts);
		}

		/// <summary>
		/// Initializes the appearance.
		/// </summary>
		/// <param name="appearance">The appearance.</param>
		/// <param name="requestedProps">The requested props.</param>
		protected override void InitAppearance(
			ref AppearanceData appearance,
			ref AppearancePropFlags requestedProps)
		{
			UltraSpreadsheet spreadsheet = this.Spreadsheet;

			// Appearance depends on direction and on Enabled, so a disabled splitter can resolve
			// differently.
			spreadsheet.SpreadsheetLook.ResolveSplitterAppearance(
				ref appearance,
				ref requestedProps,
				IsRow,
				this.Enabled);
		}

		internal override PaneSplitterType SplitterType
		{
			get
			{
				// Maps the row flag to the splitter type used by the base class.
				return this.isRow
					? PaneSplitterType.RowSplitter
					: PaneSplitterType.ColumnSplitter;
			}
		}

		/// <summary>
		/// Gets or sets the region before.
		/// </summary>
		/// <value>The region before.</value>
		public SpreadsheetScrollRegion RegionBefore
		{
			get { return this.regionBefore; }
			internal set
			{
				this.regionBefore = value;
			}
		}

		/// <summary>
		/// Gets or sets the region after.
		/// </summary>
		/// <value>The region after.</value>
		public SpreadsheetScrollRegion RegionAfter
		{
			get { return this.regionAfter; }
			internal set
			{
				this.regionAfter = value;
			}
		}
	}
}
