/*
 * Static helpers that connect the spreadsheet control to the Excel document model. They turn cell
 * fills and border styles into GDI+ brushes and pens, convert between portable and System.Drawing
 * geometry and between twips and pixels, and build formatted text documents from cell values and
 * fonts. Other helpers derive the text shown when a cell is edited, choose the alignment for
 * General formatting, decide whether typed text is a hyperlink, map change actions to undo
 * descriptions and write font and alignment settings through cell format proxies. The border
 * helpers share one weight table that is built when the class is first used. Colour names are
 * cached per thread, while the Windows Forms check is computed once for the whole process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Drawing2D;

using Infragistics.Documents.Excel.Serialization;
using Infragistics.Documents.Excel;
using LocalSR = Infragistics.Controls.Grids.LocalResources;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// General utilities for spreadsheet.
	/// </summary>
	internal static class SpreadsheetUtilities
	{
		#region Constants

		internal const double SubscriptSuperscriptFontFactor = 0.66;
		internal const int NoPreferredFormatIndex = -1;

		internal const int MinHeaderIndexForMeasure = 100;
		internal const double ExtraHeaderPadding = 3;

		#endregion Constants

		#region Member Variables

		/// <summary>
		/// Holds the cached result of IsWindowsFormsAppImpl, and null means it has not been
		/// computed yet. Unlike _formatColors it is shared by all threads.
		/// </summary>
		private static bool? _isWindowsFormsApp = null;

		/// <summary>
		/// GetFormatColor creates this lazily on each thread. A ThreadStatic field starts out null
		/// on every thread, and a field initializer would only run on the first one.
		/// </summary>
		[ThreadStatic]
		private static Dictionary<string, Color> _formatColors;

		#endregion Member Variables

		/// <summary>
		/// Picks the brush factory that matches the runtime type of the resolved fill. Gradient
		/// fills also receive the target rectangle so the gradient can span it. Any other fill
		/// type, or a null fill, returns null, so callers must be ready for a missing brush.
		/// </summary>
		internal static Brush CreateBrush(CellFill resolvedCellFill, Rectangle rect)
		{
			Brush brush = null;

			if (resolvedCellFill is CellFillPattern)
				brush = Infragistics.Win.UltraWinSpreadsheet.SpreadsheetUtilities.CreateCellFillBrush(resolvedCellFill as CellFillPattern);
			else if (resolvedCellFill is CellFillLinearGradient)
				brush = Infragistics.Win.UltraWinSpreadsheet.SpreadsheetUtilities.CreateCellFillBrush(resolvedCellFill as CellFillLinearGradient, rect);
			else if (resolvedCellFill is CellFillRectangularGradient)
				brush = Infragistics.Win.UltraWinSpreadsheet.SpreadsheetUtilities.CreateCellFillBrush(resolvedCellFill as CellFillRectangularGradient, rect);

			return brush;
		}

		/// <summary>
		/// Takes the pen width from GetPenThickness for the same style and dpi, then applies that
		/// style's dash pattern. Styles with no case here, such as Thin, Medium, Thick or None, get
		/// a solid pen.
		/// </summary>
		internal static Pen CreateBorderPen(CellBorderPen borderStyle, Brush brush, double dpi)
		{
			double thickness = GetPenThickness(borderStyle, dpi);
			float[] dashPattern = null;

			// GDI+ dash pattern entries are multiples of the pen width, so every pattern stretches
			// with the thickness. For example, { 2f, 2f } at width 2 draws 4 units on and 4 units
			// off.
			switch (borderStyle)
			{
				case CellBorderPen.Hair:
					dashPattern = new float[] { 1f, 1f };
					break;
				case CellBorderPen.DashDotDot:
					dashPattern = new float[] { 9f, 3f, 3f, 3f, 3f, 3f };
					break;
				case CellBorderPen.DashDot:
					dashPattern = new float[] { 9f, 3f, 3f, 3f };
					break;
				case CellBorderPen.Dotted:
					dashPattern = new float[] { 2f, 2f };
					break;
				case CellBorderPen.Dashed:
					dashPattern = new float[] { 3f, 1f };
					break;
				case CellBorderPen.MediumDashDotDot:
					dashPattern = new float[] { 1.5f, 1.5f, 4.5f, 1.5f, 1.5f, 1.5f };
					break;
				case CellBorderPen.SlantedDashDotOuter:
					dashPattern = new float[] { 5f, 1f, 11f, 1f };
					break;
				case CellBorderPen.SlantedDashDotInner:
					dashPattern = new float[] { 4f, 2f, 10f, 2f };
					break;
				case CellBorderPen.SlantedDashDotDiagonal:
					dashPattern = new float[] { 5f, 1f, 2f, 1f };
					break;
				case CellBorderPen.MediumDashDot:
					dashPattern = new float[] { 1.5f, 1.5f, 4.5f, 1.5f, 1.5f, 1.5f };
					break;
				case CellBorderPen.MediumDashed:
					dashPattern = new float[] { 4.5f, 1.5f };
					break;
			}

			Pen pen = new Pen(brush, (float)thickness);
			// Flat caps keep each dash at exactly its pattern length; round or square ends would
			// lengthen it.
			pen.DashCap = DashCap.Flat;
			if (dashPattern != null)
				pen.DashPattern = dashPattern;
			// A zero offset makes every line start at the beginning of its pattern.
			pen.DashOffset = 0f;
			return pen;
		}

		/// <summary>
		/// Returns null for a null family instead of throwing, so an unset font can be passed
		/// through.
		/// </summary>
		internal static string GetFontName(FontFamily font)
		{
			if (font == null)
				return null;

			return font.Name;
		}

		/// <summary>
		/// Math.Round uses banker's rounding by default, so 2.5 becomes 2 and 3.5 becomes 4.
		/// </summary>
		internal static int ToSpreadsheetInt(this double d)
		{
			return (int)Math.Round(d);
		}

		/// <summary>
		/// Left, top, width and height are each rounded separately. For example, left 0.6 and width
		/// 0.6 give 1 and 1, a right edge of 2, while the unrounded right edge of 1.2 would round
		/// to 1.
		/// </summary>
		internal static Rectangle ToNative(this Infragistics.Portable.Rect rect)
		{
			return new Rectangle(ToSpreadsheetInt(rect.Left), ToSpreadsheetInt(rect.Top), ToSpreadsheetInt(rect.Width), ToSpreadsheetInt(rect.Height));
		}

		internal static System.Drawing.Size ToNative(this Infragistics.Portable.Size size)
		{
			return new System.Drawing.Size(ToSpreadsheetInt(size.Width), ToSpreadsheetInt(size.Height));
		}

		/// <summary>
		/// Integer coordinates convert exactly, so no rounding is needed in this direction.
		/// </summary>
		internal static Infragistics.Portable.Rect ToPortable(this Rectangle rect)
		{
			return new Infragistics.Portable.Rect(rect.Left, rect.Top, rect.Width, rect.Height);
		}

		/// <summary>
		/// A negative width or height is clamped to zero, so (-5, 10) becomes (0, 10).
		/// </summary>
		internal static Infragistics.Portable.Size ToPortable(this System.Drawing.Size size)
		{
			return new Infragistics.Portable.Size(Math.Max(size.Width, 0), Math.Max(size.Height, 0));
		}

		internal static void AddListener(Infragistics.ISupportPropertyChangeNotifications notifier, Infragistics.IPropertyChangeListener listener, bool useWeakReference)
		{
            notifier.AddListener(listener, useWeakReference);
		}

		/// <summary>
		/// True only for a non-empty string made entirely of '#', such as "###". Null, "" and "#1#"
		/// all give false.
		/// </summary>
		internal static bool AreAllHashes(string displayText)
		{
			if (string.IsNullOrEmpty(displayText))
				return false;
			for (int i = 0, count = displayText.Length; i < count; i++)
				if ('#' != displayText[i])
					return false;
			return true;
		}

		/// <summary>
		/// Returns false as soon as it finds a visible sheet whose tab is not selected. Hidden
		/// sheets are ignored, and a null or empty workbook gives true.
		/// </summary>
		internal static bool AreAllVisibleSheetsSelected(Workbook wb)
		{
			if (wb != null)
			{
				foreach (Worksheet ws in wb.Worksheets)
				{
					WorksheetDisplayOptions dispOptions = ws.DisplayOptions;
					if (!dispOptions.IsTabSelected && dispOptions.Visibility == Infragistics.Documents.Excel.WorksheetVisibility.Visible)
						return false;
				}
			}

			return true;
		}

		/// <summary>
		/// Images and shape groups can always be drawn. Any other shape needs a 2007 shape type
		/// whose enum name is found in the predefined shape catalog.
		/// </summary>
		internal static bool CanRenderShape(WorksheetShape shape)
		{
			if (shape is WorksheetImage)
				return true;

			if (shape is WorksheetShapeGroup)
				return true;

			if (null != shape.Type2007)
			{
				return null != PredefinedShapes.Instance.GetShape(shape.Type2007.ToString());
			}

			return false;
		}

		

		/// <summary>
		/// Moves a font size one entry up or down the fixed size list. For a size that is not in
		/// the list, the BinarySearch complement shows where it would fall.
		/// </summary>
		internal static int ChangeFontSize(int currentSize, bool increase)
		{
			int[] source = new int[] { 160, 180, 200, 220, 240, 280, 320, 360, 400, 440, 480, 520, 560, 720, 960, 1440 };

			// BinarySearch returns the index of an exact match. When there is no match, it returns
			// the bitwise complement of the index of the next larger entry.
			int index = Array.BinarySearch(source, currentSize);
			int outvalue = currentSize;
			if (index < 0)
			{
				// Example: 210 is not in the list, and ~index gives 3, the slot of 220. Increasing
				// returns 220 and decreasing returns 200.
				index = ~index;
				// Below the first entry, increasing jumps to the smallest size (100 becomes 160)
				// and decreasing leaves the value as it is.
				if (index == 0)
				{
					outvalue = increase ? source[0] : currentSize;
				}
				else if (index == source.Length)
				{
					// Above the last entry, for example 2000, increasing keeps the value and
					// decreasing drops to the largest listed size.
					outvalue = increase ? currentSize : source[index - 1];
				}
				else
				{
					if (increase)
					{
						outvalue = source[index];
					}
					else
					{
						outvalue = source[index - 1];
					}
				}
			}
			else
			{
				// On an exact match the size moves to the neighbouring entry, except at either end
				// of the list. There it stays put, so 1440 cannot grow and 160 cannot shrink.
				if (!increase && index > 0)
				{
					outvalue = source[index - 1];
				}
				else if (increase && index < source.Length - 1)
				{
					outvalue = source[index + 1];
				}
			}

			return outvalue;
		}

		/// <summary>
		/// Each range is tested inclusively at both ends, and an empty list returns false.
		/// </summary>
		internal static bool Contains<T>(IList<Infragistics.Range<T>> ranges, T value) where T : struct, IComparable<T>, IEquatable<T>
		{
			for (int i = 0; i < ranges.Count; i++)
			{
				if (ranges[i].ContainsInclusive(value))
					return true;
			}

			return false;
		}

		/// <summary>
		/// The pixel count is rounded, with midpoints going away from zero, before it is
		/// multiplied. So the result is always a multiple of 15: 2.5 pixels becomes 3, giving 45
		/// twips.
		/// </summary>
		internal static int ConvertLogicalPixelsToTwips(double pixels)
		{
			// 15 Twips in one pixel.
			return (int)MathUtilities.MidpointRoundingAwayFromZero(pixels) * 15;
		}

		/// <summary>
		/// The exact inverse scale with no rounding, so 20 twips gives 1.333 pixels. The double and
		/// long overloads below compute the same thing.
		/// </summary>
		internal static double ConvertTwipsToLogicalPixels(int twips)
		{
			return twips / 15.0;
		}

		internal static double ConvertTwipsToLogicalPixels(double twips)
		{
			return twips / 15.0;
		}

		internal static double ConvertTwipsToLogicalPixels(long twips)
		{
			return twips / 15.0;
		}

		/// <summary>
		/// Returns a new Rect with the same position and size, so changing the copy leaves the
		/// source as it was.
		/// </summary>
		internal static Infragistics.Portable.Rect Copy(this Infragistics.Portable.Rect r)
		{
			return new Infragistics.Portable.Rect( r.X, r.Y, r.Width, r.Height );
		}

		/// <summary>
		/// Builds the lookup from a built-in number format index to its category.
		/// GetBuiltInCellFormatCategory reports any index not added here as Custom.
		/// </summary>
		private static Dictionary<int, ExcelCellFormatCategory> CreateBuiltInCellFormatCategoryTable()
		{
			Dictionary<int, ExcelCellFormatCategory> tb = new Dictionary<int, ExcelCellFormatCategory>();
				tb[0] = ExcelCellFormatCategory.General;
				tb[49] = ExcelCellFormatCategory.Text;

				int[] indices = new int[] { 1, 2, 3, 4, 37, 38, 39, 40 };

				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Number;

				indices = new int[] { 5, 6, 7, 8 };
				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Currency;

				indices = new int[] { 41, 42, 43, 44 };
				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Accounting;

				indices = new int[] { 9, 10 };
				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Percentage;

				indices = new int[] { 11, 48 };
				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Scientific;

				indices = new int[] { 12, 13 };
				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Fraction;

				indices = new int[] { 18, 19, 20, 21, 45, 46, 47 };
				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Time;

				indices = new int[] { 14, 15, 16, 17, 22 };
				foreach (int index in indices)
					tb[index] = ExcelCellFormatCategory.Date;

				return tb;
		}

		/// <summary>
		/// Fills _cellBorderOrder. Lookups index this array by (int)style after mapping Default to
		/// None, and treat any style whose value lies past the end as Thin. So the length of the
		/// array decides which styles get a weight of their own.
		/// </summary>
		private static int[] CreateCellBoderOrderArray()
		{
			// Weight of each border line style, indexed by the line style.
			//
			return new int[] { 0, 6, 11, 5, 4, 12, 13, 1, 10, 3, 9, 2, 7, 8 };
		}

		/// <summary>
		/// Describes a merged region as one cell. The bounds cover the whole region, while the
		/// value is read from the region's top row and first column.
		/// </summary>
		internal static SpreadsheetCellValueInfo CreateCellInfo(WorksheetMergedCellsRegion region)
		{
			WorksheetRegionAddress booooundary = region.Address;
			return new SpreadsheetCellValueInfo()
				{
					StartColumnIndex = booooundary.FirstColumnIndex,
					StartRowIndex = booooundary.FirstRowIndex,
					EndColumnIndex = booooundary.LastColumnIndex,
					EndRowIndex = booooundary.LastRowIndex,
					IsMergedCell = true,
					RowWithValue = region.TopRow,
					ColumnIndexForValue = (short)region.FirstColumn,
					Value = region.Value,
				};
		}

		/// <summary>
		/// Describes a single unmerged cell, so the start and end indices are the same and the
		/// value is read from the row at that column.
		/// </summary>
		internal static SpreadsheetCellValueInfo CreateCellInfo(WorksheetRow row, short columnIndex)
		{
			return new SpreadsheetCellValueInfo()
				{
					StartColumnIndex = columnIndex,
					EndColumnIndex = columnIndex,
					StartRowIndex = row.Index,
					EndRowIndex = row.Index,
					IsMergedCell = false,
					RowWithValue = row,
					ColumnIndexForValue = columnIndex,
					Value = row.GetCellValue(columnIndex),
				};
		}

		/// <summary>
		/// The dictionary ignores case, so "Red" and "RED" both resolve. Only these eight names are
		/// known.
		/// </summary>
		private static Dictionary<string, Color> CreateFormatColors()
		{
			Dictionary<string, Color> dict = new Dictionary<string, Color>(StringComparer.InvariantCultureIgnoreCase);
			dict["black"] = Color.Black;
			dict["green"] = Color.Green;
			dict["white"] = Color.White;
			dict["blue"] = Color.Blue;
			dict["magenta"] = Color.Magenta;
			dict["yellow"] = Color.Yellow;
			dict["cyan"] = Color.Cyan;
			dict["red"] = Color.Red;
			return dict;
		}

		/// <summary>
		/// Builds a document for rich text. The document-level settings come from the string's
		/// first font combined with the cell format. Each formatting run becomes a text run with
		/// its own settings, and runs with no settings fill the gaps before, between and after
		/// them.
		/// </summary>
		internal static IGFormattedTextDocument CreateFormattedTextDocument(FormattedString fs, IGTextAlignment textAlignment, WorksheetCellFormatData cellFormat, bool isVisitedHyperlink)
		{
			IGFormattedTextDocument document = new IGFormattedTextDocument();
			document.Text.Append(fs.UnformattedString);
			document.Length = fs.UnformattedStringLength;

			// The font at index 0 is wrapped together with the cell format, and that pair supplies
			// the document's base settings.
			FormattedStringFontResolved initFonts = new FormattedStringFontResolved(fs.GetFont(0), cellFormat);

			InitializeFormattedTextSettings(document.TextSettings, initFonts);

			// For a visited link, text whose colour matches the Hyperlink style is recoloured with
			// the FollowedHyperlink colour. Without a workbook no style colour can be resolved, so
			// this step is skipped.
			if (isVisitedHyperlink)
			{
				Workbook wb = fs.Workbook;
				if (wb != null)
					ReplaceSettingsForeground(wb, document, BuiltInStyleType.Hyperlink, BuiltInStyleType.FollowedHyperlink);
			}

			IGFormattedTextParagraph paragraph = new IGFormattedTextParagraph();
			paragraph.Alignment = ToHorizontalTextAlignment(textAlignment);
			paragraph.Length = fs.UnformattedStringLength;
			document.Children.Add(paragraph);

			// Tracks where the last emitted run ended so that gaps can be filled. Example: 10
			// characters with runs at 2 (length 3) and 7 (length 2) give runs 0–2 gap, 2–5, 5–7
			// gap, 7–9 and a final 9–10.
			int lastParagraphStart = 0;
			foreach ( FormattedStringFont iter in fs.GetFormattingRuns() )
			{
				if (iter.StartIndex > lastParagraphStart)
				{
					// Add a run for the default font.
					IGFormattedTextRun defaultRun = new IGFormattedTextRun();
					defaultRun.Start = lastParagraphStart;
					defaultRun.Length = iter.StartIndex - lastParagraphStart;
					paragraph.Children.Add(defaultRun);
				}

				IGFormattedTextRun run = new IGFormattedTextRun();
				run.Start = iter.StartIndex;
				run.Length = iter.Length;

				InitializeFormattedTextSettings(run.TextSettings, iter);

				paragraph.Children.Add(run);

				// The next gap is measured from the end of this run, so the formatting runs must
				// arrive sorted by start for the gap runs to be correct.
				lastParagraphStart = iter.StartIndex + iter.Length;
			}

			if (lastParagraphStart < fs.UnformattedStringLength)
			{
				// Paragraph to the end of the cell.
				IGFormattedTextRun run = new IGFormattedTextRun();
				run.Start = lastParagraphStart;
				run.Length = fs.UnformattedStringLength - lastParagraphStart;
				paragraph.Children.Add(run);
			}

			return document;
		}

		/// <summary>
		/// The plain-text version. A null value becomes an empty string, the cell format alone
		/// supplies the base settings, and a single run spans the whole text.
		/// </summary>
		internal static IGFormattedTextDocument CreateFormattedTextDocument(string value, Workbook wb, IGTextAlignment textAlignment, WorksheetCellFormatData cellFormat, bool isVisitedHyperlink)
		{
			if (value == null)
				value = string.Empty;

			// Create a formatted text document.
			// 
			IGFormattedTextDocument document = new IGFormattedTextDocument();
			document.Text.Append(value);
			document.Length = value.Length;

			ResolvedWorksheetCellFormatDataFont initFonts = new ResolvedWorksheetCellFormatDataFont(cellFormat);

			InitializeFormattedTextSettings(document.TextSettings, initFonts);

			if (isVisitedHyperlink)
			{
				// TFS145762: Following hyperlink displayed in wrong color.
				//
				if (wb != null)
					ReplaceSettingsForeground(wb, document, BuiltInStyleType.Hyperlink, BuiltInStyleType.FollowedHyperlink);
			}

			IGFormattedTextParagraph paragraph = new IGFormattedTextParagraph();
			paragraph.Alignment = ToHorizontalTextAlignment(textAlignment);
			paragraph.Length = value.Length;
			document.Children.Add(paragraph);

			// Paragraph to the end of the cell.
			IGFormattedTextRun run = new IGFormattedTextRun();
			run.Start = 0;
			run.Length = value.Length;
			// This happens after the followed-hyperlink step, so the run is initialized from the
			// document settings as that step left them.
			run.TextSettings.InitializeDefaults(document.TextSettings);
			paragraph.Children.Add(run);

			return document;
		}

		/// <summary>
		/// Narrows both coordinates to float for GDI+ drawing.
		/// </summary>
		internal static PointF CreatePoint(double x, double y)
		{
			return new PointF((float)x, (float)y);
		}

		/// <summary>
		/// Gets the value of DoubleClickTime that represents the maximum number of milliseconds that can occur between first and second clicks of a double-click.
		/// </summary>
		internal static int DoubleClickTimeInMs
		{
			get
			{
				return System.Windows.Forms.SystemInformation.DoubleClickTime;
			}
		}

		/// <summary>
		/// Swaps the four cardinal directions with their opposites; any other value is returned
		/// unchanged.
		/// </summary>
		internal static Direction FlipDirection(Direction direction)
		{
			switch ( direction )
			{
				case Direction.Right: return Direction.Left;
				case Direction.Left: return Direction.Right;
				case Direction.Up: return Direction.Down;
				case Direction.Down: return Direction.Up;
				default: return direction;
			}
		}
		/// <summary>
		/// Resolves a shared border edge. Both styles are normalized (Default becomes None,
		/// out-of-range values become Thin), their weights are compared through _cellBorderOrder,
		/// and the heavier style is written back into nearBorderStyle. Returns true only when the
		/// other style wins; equal weights keep the near style and return false.
		/// </summary>
		internal static bool GetBorderLineStyle(ref CellBorderLineStyle nearBorderStyle, CellBorderLineStyle otherBorderStyle)
		{
			if ( nearBorderStyle == CellBorderLineStyle.Default )
			{
				nearBorderStyle = CellBorderLineStyle.None;
			}
			else if ((int)nearBorderStyle >= _cellBorderOrder.Length)
			{
				nearBorderStyle = CellBorderLineStyle.Thin;
			}

			if ( otherBorderStyle == CellBorderLineStyle.Default )
			{
				otherBorderStyle = CellBorderLineStyle.None;
			}
			else if ((int)otherBorderStyle >= _cellBorderOrder.Length)
			{
				otherBorderStyle = CellBorderLineStyle.Thin;
			}

			int nearBorderVal = _cellBorderOrder[ (int)nearBorderStyle ];
			int otherBorderVal = _cellBorderOrder[ (int)otherBorderStyle ];

			if ( otherBorderVal > nearBorderVal )
			{
				nearBorderStyle = otherBorderStyle;
				return true;
			}

			return false;
		}

		/// <summary>
		/// Thickness for each line style: Thick and Double give 3, the medium and slanted styles
		/// give 2, None gives 0, and everything else, Default included, gives 1.
		/// </summary>
		internal static int GetBorderThickness(CellBorderLineStyle style)
		{
			switch ( style )
			{
				case CellBorderLineStyle.Thick:
				case CellBorderLineStyle.Double:
					return 3;

				case CellBorderLineStyle.Medium:
				case CellBorderLineStyle.MediumDashed:
				case CellBorderLineStyle.MediumDashDot:
				case CellBorderLineStyle.MediumDashDotDot:
				case CellBorderLineStyle.SlantedDashDot:
					return 2;

				case CellBorderLineStyle.None:
					return 0;

				default:
					return 1;
			}
		}

		/// <summary>
		/// Uses the same normalization as GetBorderLineStyle, so its weights can be compared with
		/// the choices that method makes.
		/// </summary>
		internal static int GetBorderWeight(CellBorderLineStyle borderStyle)
		{
			if (CellBorderLineStyle.Default == borderStyle)
			{
				borderStyle = CellBorderLineStyle.None;
			}
			else if ((int)borderStyle >= _cellBorderOrder.Length)
			{
				borderStyle = CellBorderLineStyle.Thin;
			}
			return _cellBorderOrder[(int)borderStyle];
		}

		/// <summary>
		/// Any index missing from the table maps to Custom.
		/// </summary>
		internal static ExcelCellFormatCategory GetBuiltInCellFormatCategory(int formatStringIndex)
		{
			ExcelCellFormatCategory cat;
			if (!_builtInCellFormatCategoryTable.TryGetValue(formatStringIndex, out cat))
				cat = ExcelCellFormatCategory.Custom;

			return cat;
		}

		/// <summary>
		/// A whole-row selection takes priority over a whole-column selection; if there is neither,
		/// the menu is for cells.
		/// </summary>
		internal static SpreadsheetSelectionContextMenuArea GetCellContextMenuArea(SpreadsheetSelection selection)
		{
			if (selection.SelectedRows.Count > 0)
				return SpreadsheetSelectionContextMenuArea.Row;
			else if (selection.SelectedColumns.Count > 0)
				return SpreadsheetSelectionContextMenuArea.Column;
			else
				return SpreadsheetSelectionContextMenuArea.Cell;
		}

		/// <summary>
		/// Maps a change action to a localized undo description key, using the property name as
		/// well for generic property changes. If no key matches, including when a property name is
		/// not listed, the raw enum name is returned without localization.
		/// </summary>
		internal static string GetChangeDescription(Infragistics.Documents.Excel.ExcelChangeAction changeType, string name)
		{
			string outValue = null;

			switch (changeType)
			{
				case ExcelChangeAction.FormatCells:
					outValue = "Undo_FormatCells";
					break;

				case ExcelChangeAction.MergeCells:
				case ExcelChangeAction.UnmergeCells:
					outValue = "Undo_MergeCells";
					break;

				case ExcelChangeAction.AddHyperlink:
				case ExcelChangeAction.RemoveHyperlink:
				case ExcelChangeAction.ModifyHyperlinkDisplayString:
					outValue = "Undo_Hyperlink";
					break;

				case ExcelChangeAction.AddNamedReferenceWithRelativeAddress:
				case ExcelChangeAction.AddNamedReferenceWithFormula:
					outValue = "Undo_CreateNamedReference";
					break;

				case ExcelChangeAction.ClearTableAreas:
					outValue = "Undo_ClearTables";
					break;

				case ExcelChangeAction.ApplyFilter:
				case ExcelChangeAction.RemoveFilter:
				case ExcelChangeAction.ModifyFilter:
					outValue = "Undo_Filter";
					break;

				case ExcelChangeAction.ApplySort:
				case ExcelChangeAction.RemoveSort:
				case ExcelChangeAction.ModifySort:
					outValue = "Undo_Sort";
					break;

				case ExcelChangeAction.AddStyle:
				case ExcelChangeAction.RemoveStyle:
				case ExcelChangeAction.ModifyStyle:
					outValue = "Undo_Style";
					break;

				// Generic changes are told apart by the name of the changed property. A name that
				// is not listed leaves outValue null.
				case ExcelChangeAction.Change:
					switch (name)
					{
						case "Width":
						case "Hidden":
							outValue = "Undo_ResizeColumn";
							break;
						case "OutlineLevel":
							outValue = "Undo_Group";
							break;
					}
					break;

				case ExcelChangeAction.InsertRows:
					outValue = "Undo_InsertRows";
					break;

				case ExcelChangeAction.InsertColumns:
					outValue = "Undo_InsertColumns";
					break;

				case ExcelChangeAction.RemoveRows:
				case ExcelChangeAction.RemoveColumns:
				case ExcelChangeAction.RemoveCells:
					outValue = "Undo_Delete";
					break;

				case ExcelChangeAction.InsertCells:
					outValue = "Undo_InsertCells";
					break;

				case ExcelChangeAction.AddNamedReferenceWithCellRange:
				case ExcelChangeAction.DefineName:
					outValue = "Undo_CreateNamedReference";
					break;

				case ExcelChangeAction.ChangePropertyValue:
					switch (name)
					{
						case "Reset":
							outValue = "Undo_ResetOptions";
							break;
						case "TabColorInfo":
							outValue = "Undo_TabColor";
							break;
						case "View":
							outValue = "Undo_View";
							break;
					}
					break;
				case ExcelChangeAction.ChangeRow:
					switch (name)
					{
						case "Height":
						case "Hidden":
							outValue = "Undo_ResizeRow";
							break;
						case "OutlineLevel":
							outValue = "Undo_Group";
							break;
					}
					break;
				case ExcelChangeAction.CreateTable:
					outValue = "Undo_CreateTable";
					break;
				case ExcelChangeAction.RemoveTable:
					outValue = "Undo_RemoveTable";
					break;
				case ExcelChangeAction.Zoom:
					outValue = "Undo_Zoom";
					break;
				case ExcelChangeAction.ApplyAutoFilter:
				case ExcelChangeAction.ClearAutoFilter:
				case ExcelChangeAction.ReapplyAutoFilter:
					outValue = "Undo_Filter";
					break;
				case ExcelChangeAction.ApplyTableStyle:
				case ExcelChangeAction.ClearTableStyle:
				case ExcelChangeAction.ModifyTableStyle:
					outValue = "Undo_Style";
					break;
			}

			if (outValue == null)
				return changeType.ToString();


			return SpreadsheetUtilities.GetResourceString(outValue);
		}

		/// <summary>
		/// Produces the text placed in the editor for a cell value. Strings, formulas, errors,
		/// booleans and rich text have fixed conversions, and numbers are shaped by the section of
		/// the cell's number format that applies to them. Null and any type not handled here give
		/// an empty string.
		/// </summary>
		internal static string GetEditText(object value, Worksheet ws, WorksheetCellFormatData format)
		{
			string outValue = string.Empty;
			Workbook wb = ws.Workbook;

			if (value != null)
			{
				if (value is string)
					outValue = (string)value;
				else if (value is Formula)
				{
					// Formulas are written out in the workbook's current cell reference mode.
					outValue = ((Formula)value).ToString(wb.CellReferenceMode);
				}
				else if (value is ErrorValue)
				{
					outValue = ((ErrorValue)value).ToString();
				}
				else if (value is bool)
				{
					outValue = (bool)value ? "TRUE" : "FALSE";
				}
				else if (value is FormattedString)
				{
					outValue = ((FormattedString)value).UnformattedString;
				}
				else if (value != null && Utilities.TryGetNumericValue(wb, value, out double valueDouble))
				{
					double d = valueDouble;

					// The resolved format index selects the workbook's formatter. Only a valid
					// formatter with a matching section changes the text; otherwise the round-trip
					// fallback below is used.
					Infragistics.Documents.Excel.CalcEngine.ValueFormatter valueFormatter = wb.Formats.GetValueFormatter(format.FormatStringIndexResolved);

					if (valueFormatter.IsValid)
					{
						int sectionIndex = -1;
						sectionIndex = valueFormatter.GetSectionIndex((double)d);
						if (sectionIndex >= 0)
						{
							Infragistics.Documents.Excel.CalcEngine.ValueFormatter.ValueFormatterSectionInfo sectionInfo = valueFormatter.GetSectionInfo(sectionIndex);

							DateTime? dt = null;
							TimeSpan? ts = null;

							// Only non-negative values are shown as dates. A format with date
							// parts gives a full date. A time-only format gives a time of day,
							// unless the value is 1 or more, in which case the full date and time
							// is kept. Example: 0.75 under a time format gives 18:00, while 1.75
							// keeps both date and time.
							if (sectionInfo.SectionType == Infragistics.Documents.Excel.CalcEngine.ValueFormatter.SectionType.Date && d >= 0)
							{
								if (sectionInfo.HasAnyDateParts)
								{
									dt = Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue.ExcelDateToDateTime(wb, d, true, true );
								}
								else if (sectionInfo.HasAnyTimeParts)
								{
									DateTime? duration = Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue.ExcelDateToDateTime(wb, d, true, true );
									if (duration.HasValue)
									{
										ts = Infragistics.Documents.Excel.CalcEngine.ExcelCalcValue.ExcelDateToTimeOfDay(d, true );
										if (ts.HasValue && d >= 1)
											dt = duration;
									}
								}
							}

							if (dt.HasValue)
							{
								// Use the general date/time format unless the format has no time parts and the
								// value has no time of day, so that no part of the value is lost.
								// 
								if ( sectionInfo.HasAnyTimeParts || dt.Value.TimeOfDay != TimeSpan.Zero )
									outValue = dt.Value.ToString("G", ws.Culture);
								else
									outValue = dt.Value.ToString("d", ws.Culture);
							}
							else if (ts.HasValue)
							{
								// A TimeSpan cannot be formatted with "T", so its ticks are placed
								// on a DateTime at day zero to print only the time in the sheet's
								// culture.
								outValue = (new DateTime(ts.Value.Ticks)).ToString("T", ws.Culture);
							}
							else if (sectionInfo.SectionType == Infragistics.Documents.Excel.CalcEngine.ValueFormatter.SectionType.Percent)
							{
								int percentCount = sectionInfo.PercentCount;

								// Only a format with a single percent sign gets this treatment.
								// Other percent formats fall through to the round-trip fallback.
								if (percentCount == 1)
								{
									// If the number of digits after the decimal point in the value is greater than two, deduct two from it when
									// appending the percent sign.
									// 
									int decimalsPtValue = System.BitConverter.GetBytes( decimal.GetBits( (decimal) d )[3] )[2];
									outValue = d.ToString( "P" + Math.Max( decimalsPtValue - 2, 0 ), ws.Culture );
								}
							}
						}
					}

					// The fallback for any number not converted above; "r" keeps enough digits for
					// the double to round-trip.
					if (string.IsNullOrEmpty(outValue))
						outValue = d.ToString("r", ws.Culture);
				}
			}

			return outValue;
		}

		/// <summary>
		/// Resolves the font colour of the FollowedHyperlink style. A style with no colour info
		/// gives the empty colour.
		/// </summary>
		public static System.Drawing.Color GetFollowedHyperlinkColor(Infragistics.Documents.Excel.Workbook workbook)
		{
			WorkbookColorInfo colorInfo = workbook.Styles.GetBuiltInStyle(Infragistics.Documents.Excel.BuiltInStyleType.FollowedHyperlink).StyleFormatInternal.FontColorInfoResolved;

			if (colorInfo == null)
				return Infragistics.Documents.Excel.Utilities.ColorEmpty;

			return colorInfo.GetResolvedColorInternal(workbook, true, true).ToNative();
		}

		/// <summary>
		/// The FontFamily constructor throws ArgumentException for a font that is not installed, so
		/// such names fall back to the generic sans-serif family.
		/// </summary>
		internal static FontFamily GetFontFamily(string fontName)
		{
			
			try
			{
				return new FontFamily(fontName);
			}
			catch (ArgumentException)
			{
				return FontFamily.GenericSansSerif;
			}
		}

		/// <summary>
		/// Resolves a colour name taken from a number format section. A known name wins first.
		/// Otherwise a "Color" prefix is removed, and a number from 1 to 56 selects the palette
		/// entry at that number minus one. Other text gives the empty colour, and digits that
		/// cannot be parsed leave the default Color value from the failed lookup.
		/// </summary>
		internal static Color GetFormatColor(string colorString, WorkbookColorPalette palette)
		{
			if (string.IsNullOrEmpty(colorString))
				return Infragistics.Documents.Excel.Utilities.ColorEmpty;

			if (_formatColors == null)
				_formatColors = CreateFormatColors();

			Color color;
			if (!_formatColors.TryGetValue(colorString, out color))
			{
				// Example: "Color10" becomes "10" and returns palette[9]. "Color" on its own is
				// too short to strip, so it fails the name lookup below.
				if (colorString.StartsWith("Color", StringComparison.InvariantCultureIgnoreCase) && colorString.Length > 5)
					colorString = colorString.Substring(5);

				if (char.IsDigit(colorString[0]))
				{
					int colorIndex;
					if (int.TryParse(colorString, out colorIndex) && colorIndex >= 1 && colorIndex <= 56)
						color = palette[colorIndex - 1];
				}
				else if (!_formatColors.TryGetValue(colorString, out color))
				{
					color = Infragistics.Documents.Excel.Utilities.ColorEmpty;
				}
			}

			return color;
		}

		/// <summary>
		/// Alignment used for the General setting. Booleans and errors are centred. Other value
		/// types are right-aligned unless the first section of the format is a text section.
		/// Strings, other reference types and null are left-aligned.
		/// </summary>
		internal static Infragistics.Documents.Excel.HorizontalCellAlignment GetGeneralAlignment(object value, WorksheetCellFormatData format, Workbook workbook)
		{
			if (value != null)
			{
				if (value is bool || value is ErrorValue)
					return HorizontalCellAlignment.Center;
				
				else if (value.GetType().IsValueType)
				{
					// The alignment can be default value type, but if the formatted value
					// contains a left or right align, use that.
					if (workbook != null)
					{
						int formatIndex = format.FormatStringIndexResolved;
						// Format index 0, the General entry in the category table, skips the
						// formatter lookup and keeps the right alignment.
						if (formatIndex != 0)
						{
							Infragistics.Documents.Excel.CalcEngine.ValueFormatter valueFormatter = workbook.Formats.GetValueFormatter(formatIndex);
							if (valueFormatter.IsValid &&
								valueFormatter.GetSectionType(0) == Infragistics.Documents.Excel.CalcEngine.ValueFormatter.SectionType.String)
							{
								return HorizontalCellAlignment.Left;
							}
						}
					}

					// Default is right.
					return HorizontalCellAlignment.Right;
				}
			}

			// Return the default.
			return HorizontalCellAlignment.Left;
		}

		/// <summary>
		/// Scales a base width of 96 / dpi, which is 1 at 96 dpi and 0.5 at 192 dpi. The medium and
		/// slanted-diagonal pens double this and Thick triples it, so Thick at 192 dpi gives 1.5.
		/// </summary>
		internal static double GetPenThickness(CellBorderPen pen, double dpi)
		{
			double inPoints = 96 / dpi;

			switch (pen)
			{
				case CellBorderPen.MediumDashDotDot:
				case CellBorderPen.SlantedDashDotDiagonal:
				case CellBorderPen.MediumDashDot:
				case CellBorderPen.MediumDashed:
				case CellBorderPen.Medium:
					inPoints *= 2;
					break;

				case CellBorderPen.Thick:
					inPoints *= 3;
					break;
			}

			return inPoints;
		}

		/// <summary>
		/// Looks up a localized string by key and formats it with args.
		/// </summary>
		internal static string GetResourceString(string resourceName, params object[] args)
		{
            return LocalSR.SR.GetString(resourceName, args);

		}

		/// <summary>
		/// Returns the tab-selected worksheets in workbook order. The list is created only when a
		/// second selected sheet turns up, so with a single selection the method allocates just a
		/// one-element array.
		/// </summary>
		public static Worksheet[] GetSelectedWorksheets(Workbook workbook)
		{
			Worksheet firstWorksheet = null;
			List<Worksheet> worksheets = null;
			foreach (Worksheet worksheet in workbook.Worksheets)
			{
				if (worksheet.DisplayOptions.IsTabSelected)
				{
					if (null == firstWorksheet)
					{
						firstWorksheet = worksheet;
					}
					else
					{
						if (null == worksheets)
						{
							worksheets = new List<Worksheet>();
							worksheets.Add(firstWorksheet);
						}

						worksheets.Add(worksheet);
					}
				}
			}

			// Return an empty array if no worksheets are selected.
			//
			if ( null != worksheets )
				return worksheets.ToArray( );

			if ( null != firstWorksheet )
				return new Worksheet[] { firstWorksheet };

			return new Worksheet[] { };
		}

		/// <summary>
		/// Converts given SpreadsheetCellRanges into an array of cached regions
		/// </summary>
		/// <param name="worksheet">Worksheet from which to get the cached regions</param>
		/// <param name="ranges">List of cell ranges</param>
		/// <returns>Cached regions from the given cell ranges</returns>
		internal static WorksheetRegion[] GetWorksheetRegions(Worksheet worksheet, IList<SpreadsheetCellRange> ranges)
		{
			WorksheetRegion[] regions = new WorksheetRegion[ranges.Count];
			for (int i = 0; i < regions.Length; i++)
			{
				SpreadsheetCellRange range = ranges[i];
				// Each range maps to the worksheet's cached region for the same bounds, and the
				// output keeps the input order.
				regions[i] = worksheet.GetCachedRegion(range.FirstRow, range.FirstColumn, range.LastRow, range.LastColumn);
			}
			return regions;
		}

		/// <summary>
		/// Scans from startIndex for length characters, cutting the end off at the string's length.
		/// Null text gives false.
		/// </summary>
		internal static bool HasWhitespace(string text, int startIndex, int length)
		{
			if (text != null)
			{
				int end = Math.Min(text.Length, startIndex + length);
				for (int i = startIndex; i < end; i++)
				{
					if (char.IsWhiteSpace(text[i]))
						return true;
				}
			}

			return false;
		}

		/// <summary>
		/// Searches for '\r' first and looks for '\n' only when no '\r' remains, so in "a\nb\rc"
		/// starting at 0 it returns 3, not 1.
		/// </summary>
		internal static int IndexOfCarriageReturn(string text, int start)
		{
			int indexOfCR = text.IndexOf('\r', start);
			if (indexOfCR < 0)
			{
				indexOfCR = text.IndexOf('\n', start);		
			}
			return indexOfCR;
		}

		/// <summary>
		/// The same search, limited to count characters starting at start.
		/// </summary>
		internal static int IndexOfCarriageReturn(string text, int start, int count)
		{
			int indexOfCR = text.IndexOf('\r', start, count);
			if (indexOfCR < 0)
			{
				indexOfCR = text.IndexOf('\n', start, count);
			}
			return indexOfCR;
		}

		/// <summary>
		/// Copies onto the settings only the properties the font actually sets. Default booleans
		/// and styles, a null colour, a negative height and an empty name are all skipped, so
		/// whatever the settings already held stays in place.
		/// </summary>
		internal static void InitializeFormattedTextSettings(IGFormattedTextSettings settings, IWorkbookFont font)
		{
			ExcelDefaultableBoolean bold = font.Bold;
			if (ExcelDefaultableBoolean.Default != bold)
				settings.Bold = (ExcelDefaultableBoolean.True == bold);

			WorkbookColorInfo colorInfo = font.ColorInfo;
			if (colorInfo != null)
				settings.Foreground = colorInfo;

			int height = font.Height;
			if (height >= 0)
				settings.Height = height;

			ExcelDefaultableBoolean italic = font.Italic;
			if (ExcelDefaultableBoolean.Default != italic)
				settings.Italic = (ExcelDefaultableBoolean.True == italic);

			string name = font.Name;
			// Goes through GetFontFamily, so an unknown name produces sans-serif instead of
			// throwing.
			if (!string.IsNullOrEmpty(name))
				settings.Font = GetFontFamily(name);

			ExcelDefaultableBoolean strikeThrough = font.Strikeout;
			if (ExcelDefaultableBoolean.Default != strikeThrough)
				settings.StrikeThrough = (ExcelDefaultableBoolean.True == strikeThrough);

			FontSuperscriptSubscriptStyle superSubScript = font.SuperscriptSubscriptStyle;
			if (FontSuperscriptSubscriptStyle.Default != superSubScript)
				settings.SuperSubScript = superSubScript;

			FontUnderlineStyle uStyle = font.UnderlineStyle;
			if (FontUnderlineStyle.Default != uStyle)
				settings.UnderlineStyle = uStyle;
		}

		/// <summary>
		/// A double accounting underline also counts as double.
		/// </summary>
		internal static bool IsDoubleUnderlineStyle(FontUnderlineStyle underlineStyle)
		{
			return underlineStyle == FontUnderlineStyle.Double ||
				underlineStyle == FontUnderlineStyle.DoubleAccounting;
		}

		/// <summary>
		/// Null, the shared NoColor instance and a pattern fill with no pattern style all count as
		/// empty. NoColor is matched by reference.
		/// </summary>
		internal static bool IsEmptyFill(CellFill fill)
		{
			if (fill == null || object.ReferenceEquals(fill, CellFill.NoColor))
				return true;

			if (fill is CellFillPattern && ((CellFillPattern)fill).PatternStyle == FillPatternStyle.None)
				return true;

			return false;
		}

		/// <summary>
		/// Decides whether typed text should become a hyperlink. Text that starts with whitespace
		/// never does. Otherwise these tests run in order: double-backslash paths, address-like
		/// text with an '@', text that parses as a URI, and finally scheme or mailto prefixes.
		/// </summary>
		internal static bool IsHyperlinkText(string newText)
		{
			if (string.IsNullOrEmpty(newText) || char.IsWhiteSpace(newText[0]))
				return false;

			bool isLink = false;

			// For a leading double backslash, the rest must be blank or a well-formed URI string,
			// so two backslashes on their own count as a link.
			if (newText.StartsWith(@"\\"))
			{
				string fsString;
				if (newText.Length == 2)
					fsString = string.Empty;
				else
					fsString = newText.Substring(2);

				isLink = string.IsNullOrWhiteSpace(fsString) || System.Uri.IsWellFormedUriString(fsString, UriKind.RelativeOrAbsolute);
			}
			else if (newText.Length > 1 && newText.IndexOf('@', 1) is int at && at > 0 && (at == newText.Length - 1 || newText[at + 1] != '@') && !HasWhitespace(newText, 0, at))
			{
				// Address-like text: the first '@' is at index 1 or later, is not followed by
				// another '@', and has no whitespace before it. "a@b" passes here, while "a b@c"
				// and "a@@b" go on to the URI tests.
				isLink = true;
			}
			else if (Uri.TryCreate(newText, UriKind.RelativeOrAbsolute, out Uri uri))
			{
				// An absolute URI also needs text beyond the scheme and its colon, a local path
				// that does not start with whitespace, and a scheme registered with UriParser.
				if (uri.IsAbsoluteUri)
				{
					if (newText.Length > uri.Scheme.Length + 1
						// TFS146809
						// Make sure the specified Uri is also well formed by checking it,
						// stuff like directory name starting with chars like asterisk and such are allowed otherwise.
						&& (string.IsNullOrEmpty(uri.LocalPath) || !char.IsWhiteSpace(uri.LocalPath[0]))
						// ... next we ensure the uri scheme is a known scheme
						&& System.UriParser.IsKnownScheme(uri.Scheme))
					{
						isLink = true;
					}
				}
				else
				{
					string trimmedNewText = newText.TrimEnd();
					if (trimmedNewText != newText)
						Uri.TryCreate(trimmedNewText, UriKind.RelativeOrAbsolute, out uri);

					if (trimmedNewText.Length > 4)
					{
						if (uri.IsWellFormedOriginalString())
						{
							if (newText.StartsWith("www.", StringComparison.InvariantCultureIgnoreCase)
								|| newText.StartsWith("ftp", StringComparison.InvariantCultureIgnoreCase))
							{
								isLink = true;
							}
						}
						else
						{
							// TFS146809
							// Make sure the specified Uri is also well formed by checking it,
							// stuff like directory name starting with chars like asterisk and such are allowed otherwise.
							if (trimmedNewText.StartsWith("ftp."))
							{
								string subStr = trimmedNewText.Substring(4);
								if (!char.IsWhiteSpace(subStr[0]))
									isLink = true;
							}
						}
					}
				}
			}
			else
			{
				// The text did not parse as a URI. It still counts if it starts with a registered
				// scheme and "://" and either nothing follows the delimiter or the scheme is ftp.
				int indexOfScheme = newText.IndexOf(Uri.SchemeDelimiter);
				if (indexOfScheme > 0)
				{
					string scheme = newText.Substring(0, indexOfScheme);

					if (System.UriParser.IsKnownScheme(scheme))
					{
						string uriInfo = string.Empty;
						if ((indexOfScheme + Uri.SchemeDelimiter.Length) < newText.Length)
							uriInfo = newText.Substring(indexOfScheme + Uri.SchemeDelimiter.Length).Trim();

						if ( uriInfo.Length == 0 || Uri.UriSchemeFtp == scheme )
							isLink = true;
					}
				}
				else
				{
					// "mailto:" is seven characters long, so index 7 is the first character of the
					// address, and it must not be whitespace.
					if (newText.StartsWith(Uri.UriSchemeMailto + ":", StringComparison.InvariantCultureIgnoreCase) && newText.Length > 7 && !char.IsWhiteSpace(newText[7]))
						isLink = true;
				}
			}

			return isLink;
		}

		internal static bool IsHyperlinkToolTip(SpreadsheetToolTipType type)
		{
			return type == SpreadsheetToolTipType.Hyperlink || type == SpreadsheetToolTipType.HyperlinkDefault;
		}

		/// <summary>
		/// Computed by IsWindowsFormsAppImpl on the first read and kept for the rest of the
		/// process.
		/// </summary>
		internal static bool IsWindowsFormsApp
		{
			get
			{
				if (!_isWindowsFormsApp.HasValue)
					_isWindowsFormsApp = IsWindowsFormsAppImpl();

				return _isWindowsFormsApp.GetValueOrDefault() && _isWindowsFormsApp.HasValue;
			}
		}
		/// <summary>
		/// Finds the loaded System.Windows.Forms assembly and reads Application.MessageLoop through
		/// reflection, which reports whether the calling thread runs a message loop. A missing
		/// assembly, type or property, a property that is not bool, or any exception gives false.
		/// </summary>
		private static bool IsWindowsFormsAppImpl()
		{
			try
			{
				foreach (System.Reflection.Assembly assembly in System.AppDomain.CurrentDomain.GetAssemblies())
				{
					// The comma in the prefix matches only an assembly whose simple name is
					// exactly System.Windows.Forms, not one whose name merely begins with it.
					if (!assembly.ReflectionOnly && !assembly.IsDynamic && assembly.FullName.StartsWith("System.Windows.Forms,"))
					{
						Type applicationType = assembly.GetType("System.Windows.Forms.Application");
						if (null == applicationType)
							break;

						System.Reflection.PropertyInfo messageLoopProperty = applicationType.GetProperty("MessageLoop");
						if (null == messageLoopProperty || messageLoopProperty.PropertyType != typeof(System.Boolean))
							break;

						// MessageLoop is a static property, so no instance is passed.
						bool messageLoop = (bool)messageLoopProperty.GetValue(null, null);
						return messageLoop;
					}
				}
			}
			catch
			{
			}

			return false;
		}

		internal static void RemoveListener(Infragistics.ISupportPropertyChangeNotifications notifier, Infragistics.IPropertyChangeListener listener)
		{
            notifier.RemoveListener(listener);
		}

		/// <summary>
		/// Recolours every settings object in the document whose foreground resolves to the source
		/// style's font colour, giving it the target style's colour info. Matching is by resolved
		/// colour, so any text that shares that colour is changed as well.
		/// </summary>
		internal static void ReplaceSettingsForeground(Workbook workbook, IGFormattedTextDocument formattedTextDocument, BuiltInStyleType sourceStyle, BuiltInStyleType targetStyle)
		{
			Color sourceColor = workbook.Styles.GetBuiltInStyle(sourceStyle).StyleFormatInternal.FontColorInfoResolved.GetResolvedColor(workbook);

			WorkbookColorInfo targetColorInfo = null;
			formattedTextDocument.ForEachSettings(settings =>
			{
				WorkbookColorInfo settingsForegroundColor = settings.Foreground;
				if (settingsForegroundColor != null && settingsForegroundColor.GetResolvedColor(workbook) == sourceColor )
				{
					// The target colour info is fetched on the first match only and reused for
					// every later match.
					if (targetColorInfo == null)
						targetColorInfo = workbook.Styles.GetBuiltInStyle(targetStyle).StyleFormatInternal.FontColorInfoResolved;

					settings.Foreground = targetColorInfo;
				}
			});
		}

		/// <summary>
		/// Each Set method here passes DontFastSetOnClosedColumnGroup when the proxy belongs to a
		/// row or column, and Default otherwise. So every property is written with the same option
		/// for the same kind of owner.
		/// </summary>
		internal static void SetAlignment(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.HorizontalCellAlignment newValue)
		{
			format.SetAlignment(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetBold(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.ExcelDefaultableBoolean newValue)
		{
			format.FontInternal.SetBold(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetFontSize(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, int newValue)
		{
			format.FontInternal.SetHeight(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetItalic(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.ExcelDefaultableBoolean newValue)
		{
			format.FontInternal.SetItalic(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetStrikeThrough(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.ExcelDefaultableBoolean newValue)
		{
			format.FontInternal.SetStrikeout(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetSuperscriptSubscriptStyle(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.FontSuperscriptSubscriptStyle newValue)
		{
			format.FontInternal.SetSuperscriptSubscriptStyle(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetUnderline(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.FontUnderlineStyle newValue)
		{
			format.FontInternal.SetUnderlineStyle(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetVerticalAlignment(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.VerticalCellAlignment newValue)
		{
			format.SetVerticalAlignment(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		internal static void SetWrapText(Infragistics.Documents.Excel.WorksheetCellFormatProxy format, Infragistics.Documents.Excel.ExcelDefaultableBoolean newValue)
		{
			format.SetWrapText(newValue, true, format.Owner is Infragistics.Documents.Excel.RowColumnBase ? CellFormatValueChangedOptions.DontFastSetOnClosedColumnGroup : CellFormatValueChangedOptions.Default);
		}

		/// <summary>
		/// Removes line breaks and treats "\r\n" as a single break, so "ab\r\ncd" and "a\rb\nc"
		/// become "abcd" and "abc". Text with no break comes back as the same instance, because the
		/// builder is created only when the first break is found.
		/// </summary>
		internal static string StripCarriageReturns(string text)
		{
			if (!string.IsNullOrEmpty(text))
			{
				int start = 0;
				int end = text.Length;
				int indexOfCR;
				StringBuilder sb = null;
				while (start < end)
				{
					// First check for '\r' since it's more common.
					//

					indexOfCR = SpreadsheetUtilities.IndexOfCarriageReturn(text, start);
					if (indexOfCR < 0)
						break;

					if (null == sb)
						sb = new StringBuilder();

					if (indexOfCR > start)
						sb.Append(text, start, indexOfCR - start);

					// A '\r' followed directly by '\n' skips both characters, so the pair is
					// removed as one break.
					if ('\r' == text[indexOfCR] && indexOfCR < (end - 1) && '\n' == text[indexOfCR + 1])
						indexOfCR++;

					start = indexOfCR + 1;
				}

				if (null != sb)
				{
					if (start < end)
						sb.Append(text, start, end - start);

					text = sb.ToString();
				}
			}
			return text;
		}

		/// <summary>
		/// Default, SlantedDashDot and any style not listed here produce the None pen.
		/// </summary>
		internal static CellBorderPen ToCellBorderPen(CellBorderLineStyle style)
		{
			switch ( style )
			{
				case CellBorderLineStyle.None: return CellBorderPen.None;
				case CellBorderLineStyle.Hair: return CellBorderPen.Hair;
				case CellBorderLineStyle.DashDot: return CellBorderPen.DashDot;
				case CellBorderLineStyle.DashDotDot: return CellBorderPen.DashDotDot;
				case CellBorderLineStyle.Dashed: return CellBorderPen.Dashed;
				case CellBorderLineStyle.Dotted: return CellBorderPen.Dotted;
				case CellBorderLineStyle.Medium: return CellBorderPen.Medium;
				case CellBorderLineStyle.MediumDashDot: return CellBorderPen.MediumDashDot;
				case CellBorderLineStyle.MediumDashDotDot: return CellBorderPen.MediumDashDotDot;
				case CellBorderLineStyle.MediumDashed: return CellBorderPen.MediumDashed;
				case CellBorderLineStyle.Thick: return CellBorderPen.Thick;
				case CellBorderLineStyle.Thin: return CellBorderPen.Thin;

				case CellBorderLineStyle.Default:
				case CellBorderLineStyle.SlantedDashDot:
				default: return CellBorderPen.None;
			}
		}

		/// <summary>
		/// DiagonalDown maps to top-left to bottom-right and DiagonalUp to bottom-left to
		/// top-right; any other value is None.
		/// </summary>
		internal static CellDiagonalBorder ToCellDiagonalBorder(DiagonalBorders diagonalBorders)
		{
			switch (diagonalBorders)
			{
				case DiagonalBorders.All:
					return CellDiagonalBorder.Both;
				case DiagonalBorders.DiagonalDown:
					return CellDiagonalBorder.TopLeftToBottomRight;
				case DiagonalBorders.DiagonalUp:
					return CellDiagonalBorder.BottomLeftToTopRight;
				default:
					return CellDiagonalBorder.None;
			}
		}

		/// <summary>
		/// Both False and Default toggle to True; only True turns off.
		/// </summary>
		internal static ExcelDefaultableBoolean Toggle(ExcelDefaultableBoolean value)
		{
			return value == ExcelDefaultableBoolean.True
				? ExcelDefaultableBoolean.False
				: ExcelDefaultableBoolean.True;
		}

		/// <summary>
		/// Choosing the alignment that is already set resets it to General; any other current value
		/// switches to the preferred one.
		/// </summary>
		internal static Infragistics.Documents.Excel.HorizontalCellAlignment Toggle(Infragistics.Documents.Excel.HorizontalCellAlignment currentValue, Infragistics.Documents.Excel.HorizontalCellAlignment preferredValue)
		{
			return currentValue == preferredValue
				? Infragistics.Documents.Excel.HorizontalCellAlignment.General
				: preferredValue;
		}

		/// <summary>
		/// Any single underline turns off. Any other state, a double underline included, becomes a
		/// single underline, in the accounting style when isAccounting is set.
		/// </summary>
		internal static Infragistics.Documents.Excel.FontUnderlineStyle ToggleSingle(FontUnderlineStyle currentValue, bool isAccounting)
		{
			switch (currentValue)
			{
				case FontUnderlineStyle.Single:
				case FontUnderlineStyle.SingleAccounting:
					return FontUnderlineStyle.None;
				default:
					return isAccounting ? FontUnderlineStyle.SingleAccounting : FontUnderlineStyle.Single;
			}
		}

		/// <summary>
		/// Does the same as ToggleSingle for double underlines: an existing double underline turns
		/// off, and anything else becomes double.
		/// </summary>
		internal static Infragistics.Documents.Excel.FontUnderlineStyle ToggleDouble(FontUnderlineStyle currentValue, bool isAccounting)
		{
			switch (currentValue)
			{
				case FontUnderlineStyle.Double:
				case FontUnderlineStyle.DoubleAccounting:
					return FontUnderlineStyle.None;
				default:
					return isAccounting ? FontUnderlineStyle.DoubleAccounting : FontUnderlineStyle.Double;
			}
		}

		/// <summary>
		/// Down and any value not listed map to Down.
		/// </summary>
		internal static Direction ToDirection(SpreadsheetEnterKeyNavigationDirection direction)
		{
			switch (direction)
			{
				case SpreadsheetEnterKeyNavigationDirection.Left:
					return Direction.Left;
				case SpreadsheetEnterKeyNavigationDirection.Right:
					return Direction.Right;
				case SpreadsheetEnterKeyNavigationDirection.Up:
					return Direction.Up;
				default:
					return Direction.Down;
			}
		}
		/// <summary>
		/// Fill maps to Leading, CenterAcrossSelection to Center, and General or any unknown value
		/// to Left.
		/// </summary>
		internal static IGTextAlignment ToIGTextAlignment(Infragistics.Documents.Excel.HorizontalCellAlignment horizontalCellAlignment)
		{
			IGTextAlignment alignment;

			switch (horizontalCellAlignment)
			{
				case Infragistics.Documents.Excel.HorizontalCellAlignment.CenterAcrossSelection:
				case Infragistics.Documents.Excel.HorizontalCellAlignment.Center:
					alignment = IGTextAlignment.Center;
					break;
				case Infragistics.Documents.Excel.HorizontalCellAlignment.Right:
					alignment = IGTextAlignment.Right;
					break;
				case Infragistics.Documents.Excel.HorizontalCellAlignment.Justify:
					alignment = IGTextAlignment.Justify;
					break;
				case Infragistics.Documents.Excel.HorizontalCellAlignment.Fill:
					alignment = IGTextAlignment.Leading;
					break;
				case Infragistics.Documents.Excel.HorizontalCellAlignment.Distributed:
					alignment = IGTextAlignment.Distributed;
					break;
				case Infragistics.Documents.Excel.HorizontalCellAlignment.Left:
					alignment = IGTextAlignment.Left;
					break;
				default: // HorizontalCellAlignment.General
					alignment = IGTextAlignment.Left;
					break;
			}

			return alignment;
		}

		/// <summary>
		/// Bottom is both an explicit case and the fallback for any value not listed.
		/// </summary>
		internal static IGVerticalTextAlignment ToIGVerticalTextAlignment(Infragistics.Documents.Excel.VerticalCellAlignment alignment)
		{
			switch ( alignment )
			{
				case VerticalCellAlignment.Top: return IGVerticalTextAlignment.Top;
				case VerticalCellAlignment.Center: return IGVerticalTextAlignment.Center;
				case VerticalCellAlignment.Justify: return IGVerticalTextAlignment.Justify;
				case VerticalCellAlignment.Distributed: return IGVerticalTextAlignment.Distributed;

				default:
				case VerticalCellAlignment.Bottom: return IGVerticalTextAlignment.Bottom;
			}
		}

		/// <summary>
		/// Example: 90 degrees gives π/2.
		/// </summary>
		internal static double ToRadians(double angleInDegrees)
		{
			return angleInDegrees * Math.PI / 180.0;
		}

		internal static SpreadsheetCell ToSheetCell(Infragistics.Documents.Excel.WorksheetCellAddress excelCell)
		{
			return new SpreadsheetCell(excelCell.RowIndex, excelCell.ColumnIndex);
		}

		/// <summary>
		/// The constructor takes first row, first column, last row, last column, in that order.
		/// </summary>
		internal static SpreadsheetCellRange ToSheetCellRange(Infragistics.Documents.Excel.WorksheetRegionAddress excelRange)
		{
			return new SpreadsheetCellRange(
				excelRange.FirstRowIndex,
				excelRange.FirstColumnIndex,
				excelRange.LastRowIndex,
				excelRange.LastColumnIndex);
		}

		/// <summary>
		/// Converts each address in order into an array of the same length.
		/// </summary>
		internal static SpreadsheetCellRange[] ToSheetCellRange(IList<WorksheetRegionAddress> excelRanges)
		{
			SpreadsheetCellRange[] sheetRanges = new SpreadsheetCellRange[excelRanges.Count];
			for (int i = 0; i < sheetRanges.Length; i++)
			{
				sheetRanges[i] = ToSheetCellRange(excelRanges[i]);
			}
			return sheetRanges;
		}

		internal static HorizontalTextAlignment ToHorizontalTextAlignment(IGTextAlignment alignment)
		{
			switch (alignment)
			{
				case IGTextAlignment.Center:
					return HorizontalTextAlignment.Center;
				case IGTextAlignment.Left:
				case IGTextAlignment.Leading:
					return HorizontalTextAlignment.Left;
				case IGTextAlignment.Right:
					return HorizontalTextAlignment.Right;
				case IGTextAlignment.Justify:
					return HorizontalTextAlignment.Justified;
				case IGTextAlignment.Distributed:
					return HorizontalTextAlignment.Distributed;
				default:
					return HorizontalTextAlignment.Left;
			}
		}

		internal static WorksheetCellAddress ToWorksheetCellAddress(SpreadsheetCell cell)
		{
			return new WorksheetCellAddress(cell.Row, (short)cell.Column);
		}

		/// <summary>
		/// WorksheetRegionAddress takes both rows before both columns, unlike SpreadsheetCellRange,
		/// and the columns are narrowed to short.
		/// </summary>
		internal static WorksheetRegionAddress ToWorksheetRegionAddress(SpreadsheetCellRange range)
		{
			return new WorksheetRegionAddress(range.FirstRow, range.LastRow, (short)range.FirstColumn, (short)range.LastColumn);
		}

		internal static WorksheetRegionAddress ToWorksheetRegionAddress(SpreadsheetCell cell)
		{
			return ToWorksheetRegionAddress(cell.Row, (short)cell.Column);
		}

		/// <summary>
		/// A one-cell region whose first and last row and column are the same.
		/// </summary>
		internal static WorksheetRegionAddress ToWorksheetRegionAddress(int row, short column)
		{
			return new WorksheetRegionAddress(row, row, column, column);
		}


		#region Variable Declarations

		/// <summary>
		/// The weight for each border line style, read by GetBorderLineStyle and GetBorderWeight.
		/// </summary>
		private static readonly int[] _cellBorderOrder = CreateCellBoderOrderArray();

		/// <summary>
		/// Built when the class is first used and read by GetBuiltInCellFormatCategory. No shown
		/// code changes it afterwards.
		/// </summary>
		private static Dictionary<int, ExcelCellFormatCategory> _builtInCellFormatCategoryTable = CreateBuiltInCellFormatCategoryTable();

		#endregion Variable Declarations

	}
}
