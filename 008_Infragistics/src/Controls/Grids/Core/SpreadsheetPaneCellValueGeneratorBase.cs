/*
 * Keeps one visual per visible cell value of a spreadsheet pane, and draws underlines on the
 * foreground render layer. A property-change listener on the pane invalidates arrange, render and
 * layout when a scroll offset, the cell-value collection or HideActiveCellContent changes.
 * PerformLayout reconciles the value-to-visual map with the pane's CellValuesInternal: matches are
 * kept, unmatched visuals are recycled for new values, and leftovers are removed. Render walks the
 * same map and takes underline geometry from the subclass's abstract getters.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.Drawing;
using Infragistics.Documents.Excel;
using Infragistics.Controls.Core;
using Infragistics.Controls.Primitives;
using Infragistics;

namespace Infragistics.Controls.Grids.Core
{
	internal abstract class SpreadsheetPaneCellValueGeneratorBase<TVisual> : SpreadsheetRenderLayerContentGenerator<SpreadsheetPane>
	{
		#region Member Variables

		/// <summary>
		/// Registered on the pane in the constructor and removed in OnUnloadedOverride.
		/// </summary>
		private IPropertyChangeListener _listener;
		/// <summary>
		/// Maps each displayed cell value to its visual. Matching across layout passes relies on
		/// SpreadsheetCellValueInfo equality as the key.
		/// </summary>
		private Dictionary<SpreadsheetCellValueInfo, TVisual> _cellValueVisuals;

		#endregion // Member Variables

		#region Constructor

		public SpreadsheetPaneCellValueGeneratorBase(SpreadsheetPane pane, ElementLayerInfo layerInfo)
			: base(pane, layerInfo)
		{
			_cellValueVisuals = new Dictionary<SpreadsheetCellValueInfo, TVisual>();

			// The static callback passes the generator back in as its first argument, so the
			// handler can reach instance state.
			_listener = new PropertyChangeListener<SpreadsheetPaneCellValueGeneratorBase<TVisual>>(this, OnSubObjectPropertyChanged, false);
			SpreadsheetUtilities.AddListener(pane, _listener, true);
		}

		#endregion // Constructor

		#region Base Class Overrides

		#region LayerType

		protected override RenderLayerType LayerType
		{
			get { return RenderLayerType.Foreground; }
		}

		#endregion // LayerType

		#region OnUnloadedOverride

		/// <summary>
		/// Control is the pane here, despite the local's name; the listener is detached only if it
		/// is still available.
		/// </summary>
		protected override void OnUnloadedOverride()
		{
			var columnScrollRegion = this.Control;

			if (columnScrollRegion != null)
				SpreadsheetUtilities.RemoveListener(columnScrollRegion, _listener);
		}

		#endregion // OnUnloadedOverride

		#region RenderCache

		protected override SpreadsheetRenderCache RenderCache
		{
			get { return this.Control.Owner.RenderCache; }
		}

		#endregion // RenderCache

		#region Render

		/// <param name="renderRect">The render rect in control relative coordinates.</param>
		protected override void Render(ISpreadsheetGraphics g, PixelConverter dpi, Portable.Rect renderRect, Portable.Point elementDpiOffset)
		{
			// Draws only underlines. The text itself is drawn by the subclass's visuals.
			var pane = this.Control;

			if (pane != null)
			{
				var dpiX = pane.ColumnScrollRegion.DpiX;
				var dpiOffsetX = elementDpiOffset.X;
				var dpiOffsetY = elementDpiOffset.Y;

				var columnScrollRegion = pane.ColumnScrollRegion;
				var rowScrollRegion = pane.RowScrollRegion;
				var zoomLevel = columnScrollRegion.ZoomLevel;
				// Underlines are inset by one device pixel from the cell edges.
				var oneDevicePixel = dpi.LogicalToDevicePixelFactor;

				var offsetX = -dpiOffsetX;

				var baseUnderlineBrushColor = Infragistics.Documents.Excel.Utilities.ColorEmpty;

				foreach (var keyValuePair in _cellValueVisuals)
				{
					var valueInfo = keyValuePair.Key;
					var underlineInfo = valueInfo.UnderlineInfo;

					if (underlineInfo != null)
					{
						// Anything other than a single underline is drawn as two lines.
						int borderCount = underlineInfo.IsSingle ? 1 : 2;
						var clipToTextArea = underlineInfo.ClipToTextArea;
						TVisual visual = keyValuePair.Value;
						double visualLeft = this.GetOffsetLeft(visual);
						double visualTop = this.GetOffsetTop(visual);

						// Compute left edge
						double left = renderRect.Left + columnScrollRegion.GetRelativeOffset((int)valueInfo.StartColumnIndex, true) * zoomLevel + oneDevicePixel;

						// Bottom edge of the value's last row, less one device pixel; lines below
						// it are skipped.
						double bottom = renderRect.Top + rowScrollRegion.GetRelativeOffset(valueInfo.EndRowIndex, false) * zoomLevel - oneDevicePixel;

						if (clipToTextArea)
							left = Math.Max(left, (this.GetContentLeft(visual) + visualLeft) * zoomLevel);

						// offsetX is the negated DPI offset, so subtracting it shifts the edge
						// right by that offset after snapping.
						left = dpi.SnapUp(left)- offsetX;

						// Compute right edge. Fill aligned text uses the start column, everything else the end column.
						short rightColumnIndex = (valueInfo.HorizontalAlignment == HorizontalCellAlignment.Fill) ? valueInfo.StartColumnIndex : valueInfo.EndColumnIndex;

						// For Fill, the right edge is the end of the start column; otherwise it is
						// the end of the end column.
						double right = renderRect.Left + columnScrollRegion.GetRelativeOffset(rightColumnIndex, false) * zoomLevel - oneDevicePixel;

						if (clipToTextArea)
							right = Math.Min(right, (this.GetContentRight(visual) + visualLeft) * zoomLevel);

						right = dpi.SnapUp(right) - offsetX;

						// Compute border thickness as a third of the underline thickness, snapped to device pixels.
						double borderThickness = underlineInfo.Thickness * zoomLevel;
						// The thickness is one third of the zoomed underline thickness.
						borderThickness /= 3;
						// Rounds to a whole multiple of a device pixel. With a device pixel of
						// 0.5, 2.5/3 ≈ 0.833 has a remainder of 0.333. That is below half of
						// 0.833, so it rounds down to 0.5.
						double modulo = borderThickness % oneDevicePixel;

						if (modulo != 0)
							borderThickness += modulo < (borderThickness / 2) ? -modulo : (oneDevicePixel - modulo);

						// Ensure at least one device pixel
						if (borderThickness < oneDevicePixel)
							borderThickness = oneDevicePixel;

						// If the remaining width is too small, then don't draw anything!
						if (right - left > borderThickness * 2)
						{
							// Use the cell's foreground since the visual may be reused for another cell
							baseUnderlineBrushColor = valueInfo.Foreground;
							// Half the thickness is used to centre each line on its computed
							// position.
							var borderVOff = borderThickness/2;

							// The subclass returns the visual's height, so adding visualTop gives
							// the text bottom in unzoomed units.
							var top = GetBottomOfVisual(visual);

							// A single underline sits one thickness below the text bottom.
							if (borderCount == 1)
							{
								var underlineBottom = dpi.SnapUp((top + visualTop) * zoomLevel + renderRect.Top + borderThickness);
								underlineBottom = underlineBottom - (borderVOff - dpiOffsetY);

								// Skip lines beyond the bottom of the cell value
								if (underlineBottom <= bottom)
									g.DrawLine(borderThickness, baseUnderlineBrushColor, dpiX, left + borderThickness, underlineBottom, right - borderThickness, underlineBottom);
							}
							else
							{
								// A double underline starts at the text bottom, and its second
								// line is two thicknesses lower.
								var underlineBottom = dpi.SnapUp((top + visualTop) * zoomLevel + renderRect.Top);
								underlineBottom = underlineBottom - (borderVOff - dpiOffsetY);

								// Skip lines beyond the bottom of the cell value
								if (underlineBottom <= bottom)
									g.DrawLine(borderThickness, baseUnderlineBrushColor, dpiX, left + borderThickness, underlineBottom, right - borderThickness, underlineBottom);

								underlineBottom += borderThickness * 2;

								if (underlineBottom <= bottom)
									g.DrawLine(borderThickness, baseUnderlineBrushColor, dpiX, left + borderThickness, underlineBottom, right - borderThickness, underlineBottom);
							}
						}
					}
				}
			}
		}

		#endregion // Render

        #region Visuals

        /// <summary>
        /// The subclass container enumerates these to build its children after PerformLayout.
        /// </summary>
        protected IEnumerable<TVisual> Visuals
        {
            get { return _cellValueVisuals.Values; }
        }

        #endregion // Visuals

        #endregion // Base Class Overrides

        #region Methods

        #region OnSubObjectPropertyChanged

		private static void OnSubObjectPropertyChanged(SpreadsheetPaneCellValueGeneratorBase<TVisual> panel,
			object sender, string property, object extraInfo)
		{
			panel.OnSubObjectPropertyChanged(sender, property, extraInfo);
		}

		/// <summary>
		/// A null or empty property name from a scroll info counts as an offset change.
		/// </summary>
		private void OnSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			bool needsArrange = false;

			// if the scroll offset changes, we need to relay out the cell values
			if (sender is SpreadsheetScrollInfo && (string.IsNullOrEmpty(property) || property == "Offset"))
				needsArrange = true;
			// if the cell value collection changed, then we need to arrange that as well
			else if (sender is IEnumerable<SpreadsheetCellValueInfo> && extraInfo is System.Collections.Specialized.NotifyCollectionChangedEventArgs)
				needsArrange = true;
			// arrange when the active cell content is hidden or shown
			else if (sender is SpreadsheetPane && property == "HideActiveCellContent")
				needsArrange = true;

			if (needsArrange)
			{
				// need to re-arrange
				this.InvalidateArrange();
				// All three invalidations run together, so arrange, render and layout are
				// refreshed as one step.
				this.InvalidateRender();
				this.InvalidateLayout();
			}
		}
        #endregion // OnSubObjectPropertyChanged

        #region PerformLayout

		/// <summary>
		/// Must run before visuals are read. The subclass container calls it at the start of each
		/// arrange pass.
		/// </summary>
		protected void PerformLayout()
		{
			var pane = this.Control;

			// Inc the version since this could impact the cell ranges shown.
			if (pane != null)
				pane.CellTextArrangeVersion++;

			if (pane == null ||
				pane.CellValuesInternal.Count == 0)
			{
				// remove all the children
				this.RemoveAllVisuals();
				_cellValueVisuals.Clear();
				return;
			}

			Nullable<SpreadsheetCell> activeCell;

			// With HideActiveCellContent set, the value that starts at the active cell's row and
			// column is skipped in both passes.
			if (pane.HideActiveCellContent)
				activeCell = pane.RowScrollRegion.ActiveSelection.ActiveCellAsRange.UpperLeft;
			else
				activeCell = null;

			// Holds last pass's map so values still present can take back their visuals.
			var oldCellValueContents = new Dictionary<SpreadsheetCellValueInfo, TVisual>(_cellValueVisuals);
			_cellValueVisuals.Clear();

			// First pass: each value still present with a non-null Value moves its visual back
			// into the map.
			if (oldCellValueContents.Count > 0)
			{
				foreach (var cellValueInfo in pane.CellValuesInternal)
				{
					if (activeCell != null)
					{
						if (cellValueInfo.ColumnIndexForValue == activeCell.Value.Column)
						{
							if (cellValueInfo.StartRowIndex == activeCell.Value.Row)
								continue;
						}
					}

					TVisual cellValueVisual;

					if (cellValueInfo.Value != null && oldCellValueContents.TryGetValue(cellValueInfo, out cellValueVisual))
					{
						// move the existing value over to the visible collection
						_cellValueVisuals.Add(cellValueInfo, cellValueVisual);
						oldCellValueContents.Remove(cellValueInfo);
					}
				}
			}			

			// Visuals whose values are gone become a pool for recycling.
			var oldVisuals = oldCellValueContents.Values.ToList();
			oldCellValueContents.Clear();

			// Index of the last pooled visual; taking from the end keeps RemoveAt cheap.
			int oldVisualCount = oldVisuals.Count - 1;
			// One 96-DPI pixel in region units, subtracted from the right and bottom edges. At 144
			// DPI that is about 0.667.
			double scale = 96.0 / pane.RowScrollRegion.DpiX;

			double zoomLevel = pane.ColumnScrollRegion.ZoomLevel;

			foreach (var cellValueInfo in pane.CellValuesInternal)
			{
				if (cellValueInfo.Value != null)
				{
					if (activeCell != null)
					{
						if (cellValueInfo.ColumnIndexForValue == activeCell.Value.Column)
						{
							if (cellValueInfo.StartRowIndex == activeCell.Value.Row)
								continue;
						}
					}

					var textInfo = cellValueInfo.Value as string;

					// Empty strings get no visual, but null-typed or non-string values still pass
					// this test.
					if (textInfo != null && textInfo.Length == 0)
						continue;

					var left = pane.ColumnScrollRegion.GetRelativeOffset((int)cellValueInfo.StartColumnIndex, true) + cellValueInfo.LeftIndent;
					var top = pane.RowScrollRegion.GetRelativeOffset(cellValueInfo.StartRowIndex, true) + cellValueInfo.TopIndent;
					var right = pane.ColumnScrollRegion.GetRelativeOffset((int)cellValueInfo.EndColumnIndex, false) - cellValueInfo.RightIndent - scale;
					TVisual cellValueVisual;

					// Only values without a visual are initialized, so a kept visual's size is not
					// recomputed here.
					if (!_cellValueVisuals.TryGetValue(cellValueInfo, out cellValueVisual))
					{
						if (oldVisualCount >= 0)
						{
							cellValueVisual = oldVisuals[oldVisualCount];
							oldVisuals.RemoveAt(oldVisualCount--);
						}
						else
						{
							cellValueVisual = this.CreateVisual();
						}

						var bottom = pane.RowScrollRegion.GetRelativeOffset(cellValueInfo.EndRowIndex, false) - cellValueInfo.BottomIndent - scale;

						if (cellValueInfo.UnderlineInfo != null)
						{
							// subtract the thickness of the underline from the bottom
							bottom -= cellValueInfo.UnderlineInfo.Thickness * zoomLevel;
						}

						// update the corresponding visual
						this.InitializeVisual(cellValueVisual, cellValueInfo, left, top, right, bottom);

						_cellValueVisuals[cellValueInfo] = cellValueVisual;
					}

					// A right-aligned value that is too narrow (right < left) is moved so its left
					// edge starts at right.
					if (cellValueInfo.HorizontalAlignment == HorizontalCellAlignment.Right
						&& right < left)
					{
						left = right;
					}

					// setting the offsets - even if we just created them
					this.InitializeVisualOffset(cellValueVisual, left, top);
				}
			}

			// Pooled visuals that no value claimed are detached through the subclass.
			for (int i = 0, count = oldVisuals.Count; i < count; i++)
				this.RemoveVisual(oldVisuals[i]);
		}
		#endregion // PerformLayout

		#region RemoveAllVisuals
		/// <summary>
		/// Must detach every visual; the map itself is cleared by the caller.
		/// </summary>
		protected abstract void RemoveAllVisuals();
		#endregion // RemoveAllVisuals

		#region InitializeVisual

		/// <summary>
		/// Edges are unzoomed and pane-relative. Bottom already has the underline thickness taken
		/// off.
		/// </summary>
		protected abstract void InitializeVisual(TVisual visual, SpreadsheetCellValueInfo value, double left, double top, double right, double bottom);
		#endregion // InitializeVisual

		#region InitializeVisualOffset

		protected abstract void InitializeVisualOffset(TVisual visual, double left, double top);
		#endregion // InitializeVisualOffset

		#region CreateVisual
		/// <summary>
		/// Called only when the recycle pool is empty.
		/// </summary>
		protected abstract TVisual CreateVisual();
		#endregion // CreateVisual

		#region GetOffsetLeft

		protected abstract double GetOffsetLeft(TVisual visual);
		#endregion // GetOffsetLeft

		#region GetOffsetTop

		protected abstract double GetOffsetTop(TVisual visual);
		#endregion // GetOffsetTop

		#region GetBottomOfVisual

		protected abstract double GetBottomOfVisual(TVisual visual);
		#endregion // GetBottomOfVisual

		#region GetContentLeft

		protected abstract double GetContentLeft(TVisual visual);
		#endregion // GetContentLeft

		#region GetContentRight

		protected abstract double GetContentRight(TVisual visual);
		#endregion // GetContentRight

		#region RemoveVisual

		protected abstract void RemoveVisual(TVisual visual);

		#endregion // RemoveVisual

		#endregion // Methods
	}
}
