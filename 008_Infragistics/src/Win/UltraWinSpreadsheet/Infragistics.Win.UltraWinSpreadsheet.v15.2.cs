using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Security;
using Infragistics.Documents.Excel;
using Infragistics.Portable.Runtime;
using ComponentModelEditorBrowsableAttribute = global::System.ComponentModel.EditorBrowsableAttribute;
using ComponentModelEditorBrowsableState = global::System.ComponentModel.EditorBrowsableState;

namespace Infragistics.Win.UltraWinSpreadsheet
{


	#region SpreadsheetHitTestResult

	/// <summary>
	/// Provides information about the results of hit-testing at a specific point in a widget.
	/// </summary>
	public class SpreadsheetHitTestResult :
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetHitTestResult _implementation;

		/// <summary>
		/// Records this wrapper on the core object so the core side can reach its public
		/// counterpart. Wrapping the same core object a second time replaces the earlier link, so
		/// only the last wrapper stays attached.
		/// </summary>
		internal SpreadsheetHitTestResult(Infragistics.Controls.Grids.Core.SpreadsheetHitTestResult impl)
		{
			_implementation = impl;
			// This back-link is set last, after the field is assigned, so the link never points at
			// a wrapper whose Implementation is still unset.
			impl.ExternalObject = this;
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetHitTestResult Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	/// <summary>
	/// Provides information about the results of hit-testing at a point in a <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetCellHitTestResult : SpreadsheetHitTestResult
	{
		internal SpreadsheetCellHitTestResult(Infragistics.Controls.Grids.Core.SpreadsheetCellHitTestResult impl)
			: base(impl)
		{

		}

		#region Cell

		/// <summary>
		/// Gets the cell corresponding to the the hit-test result.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b> If the hit-test result was not as result of hit-testing a <see cref="UltraSpreadsheet"/>, this property will be null. </p>
		/// </remarks>
		public SpreadsheetCell Cell
		{
			get
			{
				// A new SpreadsheetCell wrapper is built on every read, so two reads give two
				// separate wrapper instances.
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}

		#endregion //Cell

		internal new Infragistics.Controls.Grids.Core.SpreadsheetCellHitTestResult Implementation
		{
			get
			{
				// The cast cannot fail, because the only constructor accepts nothing but the cell
				// hit-test core type.
				return (Infragistics.Controls.Grids.Core.SpreadsheetCellHitTestResult)_implementation;
			}
		}

		#region Pane

		/// <summary>
		/// Gets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetPane"/> corresponding to the the hit-test result.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b> If the hit-test result was not as result of hit-testing a <see cref="UltraSpreadsheet"/>, this property will be null. </p>
		/// </remarks>
		public Win.UltraWinSpreadsheet.SpreadsheetPane Pane
		{
			get
			{
				// The cast passes a null result through unchanged. It throws only if the mapped
				// object is not a SpreadsheetPane.
				return (Win.UltraWinSpreadsheet.SpreadsheetPane)WidgetUtilities.ToExternalObject(Implementation.Pane);
			}
		}

		#endregion //Pane

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

		}
	}

	#endregion //SpreadsheetHitTestResult

	#region SpreadsheetCellRange

	/// <summary>
	/// Represents a rectangular range of <see cref="Win.UltraWinSpreadsheet.SpreadsheetCell">SpreadsheetCells</see>.
	/// </summary>
	public struct SpreadsheetCellRange :
		IEquatable<SpreadsheetCellRange>,
		IWidgetExternalObject
	{
		/// <summary>
		/// This struct is a thin value wrapper. Equality, hashing and text output all come from the
		/// core range.
		/// </summary>
		private Infragistics.Controls.Grids.Core.SpreadsheetCellRange _implementation;

		/// <summary>
		/// Initializes a new instance of <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange"/> with a specific starting cell.
		/// </summary>
		/// <param name="firstRow">Index of the row for the range.</param>
		/// <param name="firstColumn">Index of the column for the range.</param>
		public SpreadsheetCellRange(int firstRow, int firstColumn)
			: this(new Infragistics.Controls.Grids.Core.SpreadsheetCellRange(firstRow, firstColumn))
		{		
		}

		/// <summary>
		/// Initializes a new instance of <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange"/> between a starting and stopping cell.
		/// </summary>
		/// <param name="firstRow">Index of the first row in the range.</param>
		/// <param name="firstColumn">Index of the first column in the range.</param>
		/// <param name="lastRow">Index of the last row in the range.</param>
		/// <param name="lastColumn">Index of the last column in the range.</param>
		public SpreadsheetCellRange(int firstRow, int firstColumn, int lastRow, int lastColumn)
			: this(new Infragistics.Controls.Grids.Core.SpreadsheetCellRange(firstRow, firstColumn, lastRow, lastColumn))
		{
		}

		internal SpreadsheetCellRange(Infragistics.Controls.Grids.Core.SpreadsheetCellRange impl)
		{
			_implementation = impl;
		}

		#region Operators

		/// <summary>
		/// Returns a value indicating whether these two instances are the same.
		/// </summary>
		/// <param name="d1">The first spreadsheet cell range to compare.</param>
		/// <param name="d2">The second spreadsheet cell range to compare.</param>
		/// <returns>TRUE if the cell ranges are the same; FALSE if they are not.</returns>
		public static bool operator ==(SpreadsheetCellRange d1, SpreadsheetCellRange d2)
		{
			// Equality is value equality of the core ranges, so two wrappers built separately for
			// the same cells compare equal.
			return d1._implementation == d2._implementation;
		}

		/// <summary>
		/// Returns a value indicating whether these two instances are different.
		/// </summary>
		/// <param name="d1">The first spreadsheet cell range to compare.</param>
		/// <param name="d2">The second spreadsheet cell range to compare.</param>
		/// <returns>TRUE if the cell ranges are different; FALSE if they are the same.</returns>
		public static bool operator !=(SpreadsheetCellRange d1, SpreadsheetCellRange d2)
		{
			return d1._implementation != d2._implementation;
		}

		#endregion //Operators

		#region Properties

		/// <summary>
		/// Returns the empty range (<see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange.IsEmpty"/> = true).
		/// </summary>
		public static SpreadsheetCellRange Empty
		{
			get
			{
				// Each read wraps the core Empty value freshly. Compare the result with IsEmpty or
				// ==, not by reference.
				return new SpreadsheetCellRange(Infragistics.Controls.Grids.Core.SpreadsheetCellRange.Empty);
			}
		}

		/// <summary>
		/// Gets the index of the first column in this range.
		/// </summary>
		public int FirstColumn
		{
			get
			{
				return _implementation.FirstColumn;
			}
		}

		/// <summary>
		/// Gets the index of the first row in this range.
		/// </summary>
		public int FirstRow
		{
			get
			{
				return _implementation.FirstRow;
			}
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetCellRange Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the range is empty.
		/// </summary>
		public bool IsEmpty
		{
			get
			{
				return _implementation.IsEmpty;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the range is a single cell.
		/// </summary>
		public bool IsSingleCell
		{
			get
			{
				return _implementation.IsSingleCell;
			}
		}

		/// <summary>
		/// Gets the index of the last column in this range.
		/// </summary>
		public int LastColumn
		{
			get
			{
				return _implementation.LastColumn;
			}
		}

		/// <summary>
		/// Gets the index of the last row in this range.
		/// </summary>
		public int LastRow
		{
			get
			{
				return _implementation.LastRow;
			}
		}

		#endregion //Properties

		#region Methods

		/// <summary>
		/// Indicates whether this instance contains a cell.
		/// </summary>
		/// <param name="cell">The cell to test the range for containment.</param>
		/// <returns>TRUE if the cell is in the range; FALSE if it is not.</returns>
		public bool Contains(SpreadsheetCell cell)
		{
			// Reads cell.Implementation, so the cell passed in must wrap a core cell.
			return _implementation.Contains(cell.Implementation);
		}

		/// <summary>
		/// Indicates whether another <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange"/> is fully contained in this range.
		/// </summary>
		/// <param name="range">The range to test for containment in this range.</param>
		/// <returns>TRUE if range is fully contained in this range; FALSE if it is not.</returns>
		public bool Contains(SpreadsheetCellRange range)
		{
			return _implementation.Contains(range._implementation);
		}

		/// <summary>
		/// Indicates whether this instance contains a cell based on the row and column indexes of the cell.
		/// </summary>
		/// <param name="row">The index of row of the cell.</param>
		/// <param name="column">The index of the column of the cell.</param>
		/// <returns>TRUE if the cell corresponding to the given row and column is in the range; FALSE if it is not.</returns>
		public bool Contains(int row, int column)
		{
			return _implementation.Contains(row, column);
		}

		/// <summary>
		/// Indicates whether this instance and a specified other <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange">Spreadsheet Cell Range</see> represent the same cell range.
		/// </summary>
		/// <param name="other">A Spreadsheet Cell Range to compare to this instance.</param>
		/// <returns>TRUE if <paramref name="other"/> represents the same cell range; FALSE if it does not.</returns>
		public bool Equals(SpreadsheetCellRange other)
		{
			return _implementation.Equals(other._implementation);
		}

		/// <summary>
		/// Indicates whether this instance and a specified other object represent the same cell range.
		/// </summary>
		/// <param name="other">An object to compare to this instance.</param>
		/// <returns>TRUE if <paramref name="other"/> is a <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange"/> and equal to this instance; otherwise, FALSE.</returns>
		public override bool Equals(object other)
		{
			// Returns false for null or for any other type, and never throws. It agrees with
			// operator ==, and GetHashCode below stays consistent with it.
			return other is SpreadsheetCellRange && ((SpreadsheetCellRange)other)._implementation.Equals(_implementation);
		}

		/// <summary>
		/// Returns the hash code for this instance.
		/// </summary>
		/// <returns>A 32-bit signed integer hash code.</returns>
		public override int GetHashCode()
		{
			// The hash comes from the core range, so equal ranges hash alike and the struct can be
			// used as a dictionary key.
			return _implementation.GetHashCode();
		}

		/// <summary>
		/// Returns a <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange"/> that represents the overlap between this range and another specified <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange">Spreadsheet Cell Range</see>.
		/// </summary>
		/// <param name="range">The spreadsheet cell range to intersect.</param>
		/// <returns>A spreadsheet cell range that represents the intersection.</returns>
		public SpreadsheetCellRange Intersect(SpreadsheetCellRange range)
		{
			// Intersect and Union return new wrappers and never change this instance.
			return new SpreadsheetCellRange(_implementation.Intersect(range._implementation));
		}

		/// <summary>
		/// Indicates whether this instance overlaps with another <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange">Spreadsheet Cell Range</see>.
		/// </summary>
		/// <param name="range">The spreadsheet cell range to test the intersection against.</param>
		/// <returns>TRUE if the ranges overlap; FASE if they do not overlap.</returns>
		public bool IntersectsWith(SpreadsheetCellRange range)
		{
			return _implementation.IntersectsWith(range._implementation);
		}

		/// <summary>
		/// Provides a textual representation of the range.
		/// </summary>
		/// <returns>Textual string representation of the range.</returns>
		public override string ToString()
		{
			return _implementation.ToString();
		}

		/// <summary>
		/// Provides a textual representation of the range.
		/// </summary>
		/// <param name="mode">The mode to use for converting cell range into a string.
		/// Can be any <see cref="Infragistics.Documents.Excel.CellReferenceMode"/> enumeration such as <see cref="Infragistics.Documents.Excel.CellReferenceMode.R1C1"/> </param>
		/// <returns>Textual string representation of the range.</returns>
		public string ToString(CellReferenceMode mode)
		{
			return _implementation.ToString(mode);
		}

		/// <summary>
		/// Returns a <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange"/> that represents the join of this range with another <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange">Spreadsheet Cell Range</see>.
		/// </summary>
		/// <param name="range">The spreadsheet cell range to combine with.</param>
		/// <returns>A <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRange"/> that represents the union.</returns>
		public SpreadsheetCellRange Union(SpreadsheetCellRange range)
		{
			return new SpreadsheetCellRange(_implementation.Union(range._implementation));
		}

		#endregion //Methods

		

		object IWidgetExternalObject.InternalObject
		{
			get { return this._implementation; }
		}
	}

	#endregion //SpreadsheetCellRange

	#region SpreadsheetCellRangeFormat

	/// <summary>
	/// Represents the display settings of a rectangular range of <see cref="WorkbookStyle"/> objects that share a common parent.
	/// </summary>
	public class SpreadsheetCellRangeFormat :
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetCellRangeFormat _implementation;

		internal SpreadsheetCellRangeFormat(Infragistics.Controls.Grids.Core.SpreadsheetCellRangeFormat impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		#region Alignment

		/// <summary>
		/// Gets or sets the horizontal alignment for the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat"/>.
		/// </summary>
		public HorizontalCellAlignment Alignment
		{
			get
			{
				return this.Implementation.Alignment;
			}
			set
			{
				this.Implementation.Alignment = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Alignment"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeAlignment()
		{
			// Each ShouldSerialize test compares against the value that the matching Reset method
			// writes. Keep each pair in step, or a reset value would still be persisted.
			return this.Alignment != default(HorizontalCellAlignment);
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.Alignment"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetAlignment()
		{
			this.Alignment = default(HorizontalCellAlignment);
		}

		#endregion //Alignment

		#region Fill

		/// <summary>
		/// Gets or sets the pattern, foreground color, and background color for a spreadsheet cell.
		/// </summary>
		public CellFill Fill
		{
			get
			{
				return this.Implementation.Fill;
			}
			set
			{
				this.Implementation.Fill = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Fill"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeFill()
		{
			// The object cast forces a reference null check and skips any overloaded equality
			// operator on CellFill.
			return (object)this.Fill != null;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.Fill"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetFill()
		{
			this.Fill = null;
		}

		#endregion //Fill

		#region Font

		/// <summary>
		/// Gets the font for the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat"/>.
		/// </summary>
		public IWorkbookFont Font
		{
			get
			{
				return this.Implementation.Font;
			}
		}

		#endregion //Font

		#region FormatString

		/// <summary>
		/// Gets or sets the Excel format string for this instance.
		/// </summary>
		public string FormatString
		{
			get
			{
				return this.Implementation.FormatString;
			}
			set
			{
				this.Implementation.FormatString = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="FormatString"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeFormatString()
		{
			return this.FormatString != null;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.FormatString"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetFormatString()
		{
			this.FormatString = null;
		}

		#endregion //FormatString

		internal Infragistics.Controls.Grids.Core.SpreadsheetCellRangeFormat Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region Indent

		/// <summary>
		/// Gets or sets the indent level for the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat"/>. Minimum value is 0, maximum is 15.
		/// </summary>
		public int Indent
		{
			get
			{
				return this.Implementation.Indent;
			}
			set
			{
				this.Implementation.Indent = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Indent"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeIndent()
		{
			// Zero is both the reset value and the value that is left unpersisted. The documented
			// range is 0 to 15.
			return this.Indent != 0;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.Indent"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetIndent()
		{
			this.Indent = 0;
		}

		#endregion //Indent

		#region Locked

		/// <summary>
		/// Gets or sets whether this <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat"/> is locked. A worksheet can be protected via <see cref="Infragistics.Documents.Excel.Worksheet.Protect"/> to prevent editing on locked cells (i.e. this format).
		/// </summary>
		public ExcelDefaultableBoolean Locked
		{
			get
			{
				return this.Implementation.Locked;
			}
			set
			{
				this.Implementation.Locked = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Locked"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeLocked()
		{
			// Default means the value is inherited from the style, so only an explicit true or
			// false is persisted.
			return this.Locked != ExcelDefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.Locked"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetLocked()
		{
			this.Locked = ExcelDefaultableBoolean.Default;
		}

		#endregion //Locked

		#region Rotation

		/// <summary>
		/// Gets or sets the number of degrees by which the text is rotated. A value of 255 makes the text stacked vertically.
		/// </summary>
		public int Rotation
		{
			get
			{
				return this.Implementation.Rotation;
			}
			set
			{
				this.Implementation.Rotation = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Rotation"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeRotation()
		{
			// Zero means no rotation, which is the default. Other values, including the stacked
			// value 255, are persisted.
			return this.Rotation != 0;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.Rotation"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetRotation()
		{
			this.Rotation = 0;
		}

		#endregion //Rotation

		#region ShrinkToFit

		/// <summary>
		/// Gets or sets whether text is shrunk to fit into the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCell"/>.
		/// </summary>
		public ExcelDefaultableBoolean ShrinkToFit
		{
			get
			{
				return this.Implementation.ShrinkToFit;
			}
			set
			{
				this.Implementation.ShrinkToFit = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="ShrinkToFit"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeShrinkToFit()
		{
			return this.ShrinkToFit != ExcelDefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.ShrinkToFit"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetShrinkToFit()
		{
			this.ShrinkToFit = ExcelDefaultableBoolean.Default;
		}

		#endregion //ShrinkToFit

		#region Style

		/// <summary>
		/// Gets or sets the <see cref="WorkbookStyle"/> that backs this instance. For formatting purposes, this instance inherits directly from the <see cref="Infragistics.Documents.Excel.WorkbookStyle.ParentStyle"/> of this style. The instance also inherits from the <see cref="Infragistics.Documents.Excel.Worksheet.TableStyle"/> if this style's parent <see cref="Infragistics.Documents.Excel.WorkbookStyle.IsTableStyle"/>.
		/// </summary>
		public WorkbookStyle Style
		{
			get
			{
				return this.Implementation.Style;
			}
			set
			{
				this.Implementation.Style = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Style"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeStyle()
		{
			// The object cast keeps this a reference null check even if WorkbookStyle defines its
			// own equality operators.
			return (object)this.Style != null;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.Style"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetStyle()
		{
			this.Style = null;
		}

		#endregion //Style

		#region VerticalAlignment

		/// <summary>
		/// Gets or sets the vertical alignment for the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat"/>.
		/// </summary>
		public VerticalCellAlignment VerticalAlignment
		{
			get
			{
				return this.Implementation.VerticalAlignment;
			}
			set
			{
				this.Implementation.VerticalAlignment = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="VerticalAlignment"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeVerticalAlignment()
		{
			return this.VerticalAlignment != default(VerticalCellAlignment);
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.VerticalAlignment"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetVerticalAlignment()
		{
			this.VerticalAlignment = default(VerticalCellAlignment);
		}

		#endregion //VerticalAlignment

		#region WrapText

		/// <summary>
		/// Gets or sets whether text wrapping is enabled for this <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat"/>.
		/// </summary>
		public ExcelDefaultableBoolean WrapText
		{
			get
			{
				return this.Implementation.WrapText;
			}
			set
			{
				this.Implementation.WrapText = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="WrapText"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeWrapText()
		{
			return this.WrapText != ExcelDefaultableBoolean.Default;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeFormat.WrapText"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetWrapText()
		{
			this.WrapText = ExcelDefaultableBoolean.Default;
		}

		#endregion //WrapText

		#region Base Class Overrides

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{
			// Resets every settable property back to the value its ShouldSerialize method treats
			// as unpersisted. Font has no setter, so it is not reset here.
			this.ResetAlignment();
			this.ResetFill();
			this.ResetFormatString();
			this.ResetIndent();
			this.ResetLocked();
			this.ResetRotation();
			this.ResetShrinkToFit();
			// Style is cleared together with the direct settings, so the format falls back to
			// having no backing style.
			this.ResetStyle();
			this.ResetVerticalAlignment();
			this.ResetWrapText();
		}

		#endregion //Base Class Overrides

		#region SetBorders

		/// <summary>
		/// Sets the specified border(s) to the specified style and color. The bordering is applied to the applicable borders based on the <see cref="Win.UltraWinSpreadsheet.SpreadsheetCellRangeBorders"/> that is specified. 
		/// </summary>
		/// <param name="borders">The borders that should be updated.</param>
		/// <param name="borderColor">The bordering color.</param>
		/// <param name="borderStyle">The bordering style.</param>
		public void SetBorders(global::Infragistics.Win.UltraWinSpreadsheet.SpreadsheetCellRangeBorders borders, Infragistics.Documents.Excel.WorkbookColorInfo borderColor, Infragistics.Documents.Excel.CellBorderLineStyle borderStyle)
		{
			// The border flags are cast numerically to the core enum, so every flag bit must mean
			// the same thing in both enums.
			Implementation.SetBorders((Infragistics.Controls.Grids.Core.SpreadsheetCellRangeBorders)borders, borderColor, borderStyle);
		}

		#endregion //SetBorders

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetCellRangeFormat

	#region SpreadsheetScrollRegion

	/// <summary>
	/// A class containing info about the scroll region for a spreadsheet pane
	/// </summary>
	public class SpreadsheetScrollRegion :
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion _implementation;

		internal SpreadsheetScrollRegion(Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetScrollRegion Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Gets the total size in pixels that will be available when this scroll region is fully scrolled.
		/// </summary>
		public double ActualExtent
		{
			get
			{
				return this.Implementation.ActualExtent;
			}
		}
		
		/// <summary>
		/// The end index of this scroll region
		/// </summary>
		public int EndIndex
		{
			get
			{
				return this.Implementation.EndIndex;
			}
		}

		/// <summary>
		/// Gets a value indicating whether this region is frozen
		/// </summary>
		public bool IsFrozen
		{
			get
			{
				return this.Implementation.IsFrozen;
			}
		}

		/// <summary>
		/// The start index of this scroll region
		/// </summary>
		public int StartIndex
		{
			get
			{
				return this.Implementation.StartIndex;
			}
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	/// <summary>
	/// A class containing info about a scroll region that corresponds to a range of columns in a spreadsheet pane
	/// </summary>
	public class SpreadsheetColumnScrollRegion : SpreadsheetScrollRegion
	{

		internal SpreadsheetColumnScrollRegion(Infragistics.Controls.Grids.Core.SpreadsheetColumnScrollRegion impl)
			: base(impl)
		{

		}

		internal new Infragistics.Controls.Grids.Core.SpreadsheetColumnScrollRegion Implementation
		{
			get
			{
				// The cast is guaranteed by the constructor, which accepts only the column
				// scroll-region core type.
				return (Infragistics.Controls.Grids.Core.SpreadsheetColumnScrollRegion)_implementation;
			}
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
		}
	}

	#endregion //SpreadsheetScrollRegion

	#region SpreadsheetCommandExecutedEventArgs
	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.CommandExecuted"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetCommandExecutedEventArgs : EventArgs,
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutedEventArgs _implementation;

		internal SpreadsheetCommandExecutedEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutedEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutedEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Gets the command that was executed.
		/// </summary>
		public UltraSpreadsheetAction Command
		{
			get
			{
				// This is a plain numeric cast, so UltraSpreadsheetAction and the core command
				// enum must keep identical underlying values for every member.
				return (UltraSpreadsheetAction)this.Implementation.Command;
			}
		}

		/// <summary>
		/// Gets the command parameter that was passed
		/// </summary>
		public Object CommandParameter
		{
			get
			{
				return this.Implementation.CommandParameter;
			}
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}
	#endregion //SpreadsheetCommandExecutedEventArgs

	#region SpreadsheetCommandExecutingEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.CommandExecuting"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetCommandExecutingEventArgs : CancelEventArgs,
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutingEventArgs _implementation;

		internal SpreadsheetCommandExecutingEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutingEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutingEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Gets the command that is executing.
		/// </summary>
		public UltraSpreadsheetAction Command
		{
			get
			{
				return (UltraSpreadsheetAction)this.Implementation.Command;
			}
		}

		/// <summary>
		/// Gets the command parameter that was passed
		/// </summary>
		public Object CommandParameter
		{
			get
			{
				return this.Implementation.CommandParameter;
			}
		}

		/// <summary>
		/// CancelEventArgs keeps its own Cancel flag, separate from the core args. Copy it in from
		/// the core args before handlers run, and copy it back out after they run. If either copy
		/// is skipped, a handler's cancel is lost or the core's state is ignored.
		/// </summary>
		internal void CopyFromInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutingEventArgs other)
		{
			// Pulls the core's current Cancel value into this wrapper before handlers see it.
			base.Cancel = other.Cancel;
		}

		internal void CopyToInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetCommandExecutingEventArgs other)
		{
			// Pushes the handler's decision back to the core args. This must run after handlers
			// and before the core reads Cancel.
			other.Cancel = base.Cancel;
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetCommandExecutingEventArgs

	#region SpreadsheetEditModeEnteredEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.EditModeEntered"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeEnteredEventArgs : EventArgs,
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteredEventArgs _implementation;

		internal SpreadsheetEditModeEnteredEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteredEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		#region Cell

		/// <summary>
		/// Gets the cell corresponding to edit mode entered.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				// A new cell wrapper is built on each read, as in the other event args.
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}

		#endregion //Cell

		internal Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteredEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetEditModeEnteredEventArgs

	#region SpreadsheetEditModeEnteringEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.EditModeEntering"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeEnteringEventArgs : CancelEventArgs,
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteringEventArgs _implementation;

		internal SpreadsheetEditModeEnteringEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteringEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		#region Cell

		/// <summary>
		/// Gets the cell corresponding to edit mode entering.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}

		#endregion //Cell

		internal Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteringEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		internal void CopyFromInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteringEventArgs other)
		{
			base.Cancel = other.Cancel;
		}

		internal void CopyToInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetEditModeEnteringEventArgs other)
		{
			other.Cancel = base.Cancel;
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetEditModeEnteringEventArgs

	#region SpreadsheetEditModeExitedEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.EditModeExited"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeExitedEventArgs : EventArgs,
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitedEventArgs _implementation;

		internal SpreadsheetEditModeExitedEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitedEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		#region Cell

		/// <summary>
		/// Gets the cell corresponding to edit mode exited.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}

		#endregion //Cell

		internal Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitedEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetEditModeExitedEventArgs

	#region SpreadsheetEditModeExitingEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.EditModeExiting"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeExitingEventArgs : CancelEventArgs,
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitingEventArgs _implementation;

		internal SpreadsheetEditModeExitingEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitingEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		#region AcceptChanges

		/// <summary>
		/// Gets or sets an indication of whether the changes made should be accepted or discarded.
		/// </summary>
		public bool AcceptChanges
		{
			get
			{
				return this.Implementation.AcceptChanges;
			}
			set
			{
				// Writes go straight to the core args, so the core sees the value without any
				// copy-back step. Only Cancel needs that step.
				this.Implementation.AcceptChanges = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="AcceptChanges"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeAcceptChanges()
		{
			// False is the default. Only true is persisted, which matches ResetAcceptChanges.
			return this.AcceptChanges == true;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetEditModeExitingEventArgs.AcceptChanges"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetAcceptChanges()
		{
			this.AcceptChanges = false;
		}

		#endregion //AcceptChanges

		#region CanCancel

		/// <summary>
		/// Gets whether the event can be cancelled.
		/// </summary>
		public bool CanCancel
		{
			get
			{
				return this.Implementation.CanCancel;
			}
		}

		#endregion //CanCancel

		#region Cell

		/// <summary>
		/// Gets the cell corresponding to edit mode exiting.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}

		#endregion //Cell

		internal Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitingEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		internal void CopyFromInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitingEventArgs other)
		{
			base.Cancel = other.Cancel;
		}

		internal void CopyToInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetEditModeExitingEventArgs other)
		{
			other.Cancel = base.Cancel;
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetAcceptChanges();
		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetEditModeExitingEventArgs

	#region SpreadsheetEditModeValidationErrorEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.EditModeValidationError"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditModeValidationErrorEventArgs : EventArgs,
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetEditModeValidationErrorEventArgs _implementation;

		internal SpreadsheetEditModeValidationErrorEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetEditModeValidationErrorEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		#region Action

		/// <summary>
		/// Gets or sets the action to be performed.
		/// </summary>
		public SpreadsheetEditModeValidationErrorAction Action
		{
			get
			{
				return (SpreadsheetEditModeValidationErrorAction)this.Implementation.Action;
			}
			set
			{
				// A numeric enum cast is used in both directions. The public and core
				// validation-action enums must stay value-for-value identical.
				this.Implementation.Action = (Infragistics.Controls.Grids.Core.SpreadsheetEditModeValidationErrorAction)value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="Action"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeAction()
		{
			// ShowPrompt is treated as the default. Only other actions are persisted, and
			// ResetAction restores ShowPrompt.
			return this.Action != SpreadsheetEditModeValidationErrorAction.ShowPrompt;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetEditModeValidationErrorEventArgs.Action"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetAction()
		{
			this.Action = SpreadsheetEditModeValidationErrorAction.ShowPrompt;
		}

		#endregion //Action

		#region CanStayInEditMode

		/// <summary>
		/// Gets whether the spreadsheet can stay in edit mode. If this is true, then the validation failed and we can stay in edit mode. If false, the spreadsheet will exit edit mode regardless of what value is specified for the action parameter.
		/// </summary>
		public bool CanStayInEditMode
		{
			get
			{
				// When this is false, the Action chosen by a handler cannot keep the cell in edit
				// mode.
				return this.Implementation.CanStayInEditMode;
			}
		}

		#endregion //CanStayInEditMode

		#region Cell

		/// <summary>
		/// Gets the cell the spreadsheet is in edit mode.
		/// </summary>
		public SpreadsheetCell Cell
		{
			get
			{
				return new SpreadsheetCell(this.Implementation.Cell);
			}
		}

		#endregion //Cell

		internal Infragistics.Controls.Grids.Core.SpreadsheetEditModeValidationErrorEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region ValidationRule

		/// <summary>
		/// Gets which rule failed.
		/// </summary>
		public DataValidationRule ValidationRule
		{
			get
			{
				return this.Implementation.ValidationRule;
			}
		}

		#endregion //ValidationRule

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetAction();
		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}
	#endregion //SpreadsheetEditModeValidationErrorEventArgs

	#region SpreadsheetEditRangePasswordNeededEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.EditRangePasswordNeeded"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetEditRangePasswordNeededEventArgs : CancelEventArgs,
		IWidgetExternalObject
	{


		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetEditRangePasswordNeededEventArgs _implementation;

		internal SpreadsheetEditRangePasswordNeededEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetEditRangePasswordNeededEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetEditRangePasswordNeededEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region Ranges

		/// <summary>
		/// Gets all of the ranges which a password is need to unprotect.
		/// </summary>
		public IList<WorksheetProtectedRange> Ranges
		{
			get
			{
				// Returns the core list directly, with no copy made here.
				return this.Implementation.Ranges;
			}
		}
		#endregion //Ranges

		internal void CopyFromInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetEditRangePasswordNeededEventArgs other)
		{
			base.Cancel = other.Cancel;
		}

		internal void CopyToInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetEditRangePasswordNeededEventArgs other)
		{
			other.Cancel = base.Cancel;
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		#region Unprotect(string)

		/// <summary>
		/// Unprotects all of the ranges specified.
		/// </summary>
		/// <param name="password">The range password.</param>
		public void Unprotect(string password)
		{
			// Both overloads forward the password untouched. Checking it against the ranges is
			// done by the core.
			this.Implementation.Unprotect(password);
		}

		#endregion // Unprotect(string)

		#region Unprotect(SecureString)

		/// <summary>
		/// Unprotects all of the ranges specified.
		/// </summary>
		/// <param name="password">The range password.</param>
		public void Unprotect(SecureString password)
		{
			this.Implementation.Unprotect(password);
		}

		#endregion // Unprotect(SecureString)

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetEditRangePasswordNeededEventArgs

	#region SpreadsheetHitTestResult

	/// <summary>
	/// Provides information about the results of hit-testing at a point in a row or column header in a <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetHeaderHitTestResult : SpreadsheetHitTestResult
	{
		internal SpreadsheetHeaderHitTestResult(Infragistics.Controls.Grids.Core.SpreadsheetHeaderHitTestResult impl)
			: base(impl)
		{

		}

		internal new Infragistics.Controls.Grids.Core.SpreadsheetHeaderHitTestResult Implementation
		{
			get
			{
				// The cast cannot fail, because the only constructor accepts the header hit-test
				// core type.
				return (Infragistics.Controls.Grids.Core.SpreadsheetHeaderHitTestResult)_implementation;
			}
		}

		#region Index

		/// <summary>
		/// Gets the row or column index index containing the point specified for the hit-test result, or the closest row or column if the point was between them.
		/// </summary>
		public int Index
		{
			get
			{
				return this.Implementation.Index;
			}
		}

		#endregion //Index

		#region ScrollRegion

		/// <summary>
		/// Gets the <see cref="SpreadsheetRowScrollRegion"/> or <see cref="SpreadsheetColumnScrollRegion"/> corresponding to the header
		/// from which the hit-test result was created.
		/// </summary>
		public SpreadsheetScrollRegion ScrollRegion
		{
			get
			{
				// Returns whichever scroll-region wrapper is mapped to the core region. Callers
				// must test whether it is the row or the column kind.
				return (Win.UltraWinSpreadsheet.SpreadsheetScrollRegion)WidgetUtilities.ToExternalObject(this.Implementation.ScrollRegion);
			}
		}

		#endregion //ScrollRegion

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public override void Reset()
		{
			base.Reset();

		}
	}

	#endregion //SpreadsheetHitTestResult

	#region SpreadsheetHyperlinkExecutingEventArgs

	/// <summary>
	/// Arguments supplied by the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet.HyperlinkExecuting"/> event for the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>.
	/// </summary>
	public class SpreadsheetHyperlinkExecutingEventArgs : CancelEventArgs,
		IWidgetExternalObject
	{


		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs _implementation;

		internal SpreadsheetHyperlinkExecutingEventArgs(Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		#region Hyperlink

		/// <summary>
		/// Gets the hyperlink in the cell.
		/// </summary>
		public Infragistics.Documents.Excel.WorksheetHyperlink Hyperlink
		{
			get
			{
				return this.Implementation.Hyperlink;
			}
		}

		#endregion //Hyperlink

		internal Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region WorkingDirectory

		/// <summary>
		/// Gets or sets the working directory to use when browsing to a file. Provide an empty string to use the default working directory.
		/// </summary>
		public string WorkingDirectory
		{
			get
			{
				return this.Implementation.WorkingDirectory;
			}
			set
			{
				this.Implementation.WorkingDirectory = value;
			}
		}

		/// <summary>
		/// Determines if the <see cref="WorkingDirectory"/> property needs to be persisted.
		/// </summary>
		/// <returns>True if the property should be persisted otherwise false.</returns>
		protected bool ShouldSerializeWorkingDirectory()
		{
			// Null is the default here, not the empty string. An empty string is still persisted,
			// because it is a deliberate "use the default directory" choice.
			return this.WorkingDirectory != null;
		}

		/// <summary>
		/// Resets the <see cref="Win.UltraWinSpreadsheet.SpreadsheetHyperlinkExecutingEventArgs.WorkingDirectory"/> property to its default value.
		/// </summary>
		[EditorBrowsable(ComponentModelEditorBrowsableState.Advanced)]
		public void ResetWorkingDirectory()
		{
			this.WorkingDirectory = null;
		}

		#endregion //WorkingDirectory

		internal void CopyFromInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs other)
		{
			base.Cancel = other.Cancel;
		}

		internal void CopyToInternalBaseClassInfo(Infragistics.Controls.Grids.Core.SpreadsheetHyperlinkExecutingEventArgs other)
		{
			other.Cancel = base.Cancel;
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{
			this.ResetWorkingDirectory();
		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetHyperlinkExecutingEventArgs

	#region SpreadsheetPane

	/// <summary>
	/// Represents a rectangular 'pane' of the <see cref="Win.UltraWinSpreadsheet.UltraSpreadsheet"/>. A pane can contain a <see cref="Win.UltraWinSpreadsheet.SpreadsheetPane.RowScrollRegion"/> and a <see cref="Win.UltraWinSpreadsheet.SpreadsheetPane.ColumnScrollRegion"/> that each can be scrolled independently.
	/// </summary>
	/// <remarks>
	/// <p class="body">
	/// A spreadsheet pane is used to split the spreadsheet data presentation horizontally and/or vertically to allow different
	/// parts of the data in the spreadsheet to be viewable. 
	/// </p>
	/// <p class="body">
	/// When the workbook is actually saved to a file, the panes are persisted as frozen panes. When workbook is refreshed from the file, then
	/// all of the panes become frozen.
	/// </p>
	/// </remarks>
	public class SpreadsheetPane :
		IWidgetExternalObject
	{
		internal readonly Infragistics.Controls.Grids.Core.SpreadsheetPane _implementation;

		internal SpreadsheetPane(Infragistics.Controls.Grids.Core.SpreadsheetPane impl)
		{
			_implementation = impl;
			impl.ExternalObject = this;
		}

		internal Infragistics.Controls.Grids.Core.SpreadsheetPane Implementation
		{
			get
			{
				return _implementation;
			}
		}

		#region ColumnScrollRegion

		/// <summary>
		/// Gets the scrolling region which corresponds to columns in the spreadsheet data.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>This property will be null if this pane is actually a horizontal pane which is not split vertically.</p>
		/// </remarks>
		/// <seealso cref="SpreadsheetColumnScrollRegion"/>
		/// <seealso cref="SpreadsheetPane.RowScrollRegion"/>
		public Win.UltraWinSpreadsheet.SpreadsheetColumnScrollRegion ColumnScrollRegion
		{
			get
			{
				// Null passes through the cast, for example on a pane that is not split
				// vertically. Any other mapped type makes the cast throw.
				return (Win.UltraWinSpreadsheet.SpreadsheetColumnScrollRegion)WidgetUtilities.ToExternalObject(Implementation.ColumnScrollRegion);
			}
		}

		#endregion //ColumnScrollRegion

		#region RowScrollRegion

		/// <summary>
		/// Gets the  scrolling region which corresponds to rows in the data.
		/// </summary>
		/// <remarks>
		/// <p class="note"><b>Note: </b>This property will be null if this pane is actually a vertical pane which is not split horizontally.</p>
		/// </remarks>
		/// <seealso cref="SpreadsheetRowScrollRegion"/>
		/// <seealso cref="SpreadsheetPane.ColumnScrollRegion"/>
		public Win.UltraWinSpreadsheet.SpreadsheetRowScrollRegion RowScrollRegion
		{
			get
			{
				// Null passes through the cast, for example on a pane that is not split
				// horizontally.
				return (Win.UltraWinSpreadsheet.SpreadsheetRowScrollRegion)WidgetUtilities.ToExternalObject(Implementation.RowScrollRegion);
			}
		}

		#endregion //RowScrollRegion

		#region Selection

		/// <summary>
		/// Gets the current selection for this pane.
		/// </summary>
		public Win.UltraWinSpreadsheet.SpreadsheetSelection Selection
		{
			get
			{
				return (Win.UltraWinSpreadsheet.SpreadsheetSelection)WidgetUtilities.ToExternalObject(Implementation.Selection);
			}
		}
		#endregion //Selection

		#region VisibleRange

		/// <summary>
		/// Gets the range of <see cref="SpreadsheetCell"/>s visible in this pane.
		/// </summary>
		public SpreadsheetCellRange VisibleRange
		{
			get
			{
				// A new range value is taken on every read. It is a snapshot of what is visible
				// and does not follow later scrolling.
				return new SpreadsheetCellRange(Implementation.VisibleRange);
			}
		}

		#endregion //VisibleRange

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public virtual void Reset()
		{

		}

		object IWidgetExternalObject.InternalObject
		{
			get { return this.Implementation; }
		}
	}

	#endregion //SpreadsheetPane

	#region SpreadsheetRowScrollRegion

	/// <summary>
	/// A class containing info about a scroll region that corresponds to a range of rows in a spreadsheet pane
	/// </summary>
	public class SpreadsheetRowScrollRegion : SpreadsheetScrollRegion
	{

		internal SpreadsheetRowScrollRegion(Infragistics.Controls.Grids.Core.SpreadsheetRowScrollRegion impl)
			: base(impl)
		{

		}

		internal new Infragistics.Controls.Grids.Core.SpreadsheetRowScrollRegion Implementation
		{
			get
			{
				// The cast is guaranteed by the constructor, which accepts only the row
				// scroll-region core type.
				return (Infragistics.Controls.Grids.Core.SpreadsheetRowScrollRegion)_implementation;
			}
		}

		/// <summary>
		/// Resets the properties of this item to their default values.
		/// </summary>
		public override void Reset()
		{
			base.Reset();
		}
	}

	#endregion //SpreadsheetRowScrollRegion

}
