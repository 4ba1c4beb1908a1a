/*
 * Lays out and hosts the sheet tab elements, with a nested layout manager doing the work. The
 * element passes mouse, capture and appearance calls to the manager, and the manager calls back to
 * create, place, measure and remove TabItemUIElement visuals, to capture the mouse and to show a
 * drop indicator while a tab is dragged. Text widths are cached per tab and tagged with a version
 * number that rises whenever the control font changes. Each layout pass measures, arranges and
 * then rebuilds the child list.
 */
using System;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using Infragistics.Controls.Core;
using Infragistics.Controls.Grids.Core;
using PortableRect = Infragistics.Portable.Rect;
using PortableSize = Infragistics.Portable.Size;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	/// <summary>
	/// A container UIElement which holds all the TabItemUIElements. 
	/// </summary>
	public class TabItemAreaUIElement : UIElement
	{
		private readonly WinFormsSpreadsheetTabItemLayoutManager _layoutManager;
		/// <summary>
		/// Initializes a new instance of the <see cref="TabItemAreaUIElement"/> class.
		/// </summary>
		/// <param name="parent"></param>
		public TabItemAreaUIElement(TabAreaUIElement parent)
			: base(parent)
		{
			_layoutManager = new WinFormsSpreadsheetTabItemLayoutManager(this);
		}

		/// <summary>
		/// The tab area sets TabManager on this manager when it first creates the element.
		/// </summary>
		internal SpreadsheetTabItemLayoutManager<TabItemUIElement> LayoutManager { get { return _layoutManager; } }

		/// <summary>
		/// Drops the cached font, so the next font check counts as a change and every tab's text is
		/// measured again.
		/// </summary>
		internal void DirtyFontMetrics()
		{
			_layoutManager.DirtyFontCache();
		}

		internal double GetPreferredHeight()
		{
			return _layoutManager.GetPreferredHeight();
		}

		/// <summary>
		/// Height is unbounded, so only the width limits the measurement. A negative width is
		/// clamped to 0, and the result is rounded up, so a measured 123.2 becomes 124.
		/// </summary>
		internal int GetRequiredWidth(double availableWidth)
		{
			return (int)Math.Ceiling(_layoutManager.Measure(new PortableSize(Math.Max(availableWidth, 0), Double.PositiveInfinity)).Width);
		}

		#region Base Class Overrides

		/// <summary>
		/// Indicates whether content of this element should be clipped to this element's rect.
		/// </summary>
		protected override bool ClipSelf
		{
			// Tabs that extend past the area are cut off at its bounds.
			get { return true; }
		}

		/// <summary>
		/// Allows derived classes to draw backcolor.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		/// <summary>
		/// Allows further resolution of the element's appearance.
		/// </summary>
		/// <param name="appearance"></param>
		/// <param name="requestedProps"></param>
		protected override void InitAppearance(ref AppearanceData appearance, ref AppearancePropFlags requestedProps)
		{
			// Only while a tab is being dragged, and only when the cursor flag was requested and
			// removed, is the drag-sheet cursor applied. Otherwise the base resolves the cursor.
			if (_layoutManager.TabBeingDragged != null && SpreadsheetUtilities.RemoveAppearancePropFlags(ref requestedProps, AppearancePropFlags.Cursor))
			{
				appearance.Cursor = SpreadsheetUtilities.GetCachedCursor(SpreadsheetCursor.DragSheet);
			}

			// Delegate to the base class so that any user attached handlers can manipulate things.
			base.InitAppearance(ref appearance, ref requestedProps);
		}


		/// <summary>
		/// Called when we have aborted a mouse capture operation.
		/// </summary>
		protected internal override void OnCaptureAborted()
		{
			// Lets the manager end any drag or press state when capture is lost unexpectedly.
			this._layoutManager.OnLostMouseCapture();
			base.OnCaptureAborted();
		}

		/// <summary>
		/// Called when the mouse has been pressed down.
		/// </summary>
		/// <param name="e"></param>
		/// <param name="adjustableArea"></param>
		/// <param name="captureMouseForElement">Indicates whether the ControlUIElement should capture the mouse for this element.</param>
		/// <returns></returns>
		protected internal override bool OnMouseDown(MouseEventArgs e, bool adjustableArea, ref UIElement captureMouseForElement)
		{
			this._layoutManager.OnMouseDown(new MouseProxy(this, e));
			return base.OnMouseDown(e, adjustableArea, ref captureMouseForElement);
		}

		/// <summary>
		/// Called when the mouse is moved.
		/// </summary>
		/// <param name="e">The <i>MouseEventArgs</i> available.</param>
		protected internal override void OnMouseMove(MouseEventArgs e)
		{
			this._layoutManager.OnMouseMove(new MouseProxy(this, e));
			base.OnMouseMove(e);
		}

		/// <summary>
		/// Called when the left mouse button is released.
		/// </summary>
		/// <param name="e"></param>
		/// <returns></returns>
		protected internal override bool OnMouseUp(MouseEventArgs e)
		{
			// A release the manager handles stops the base handling.
			if (this._layoutManager.OnMouseLeftButtonUp(new MouseProxy(this, e)))
				return true;

			return base.OnMouseUp(e);
		}

		/// <summary>
		/// Allows derived elements to position their child elements if they
		/// don't want to use the default child element positioning.
		/// </summary>
		protected override void PositionChildElements()
		{
			// Measure must come before Arrange, since arranging uses the sizes the measure pass
			// produced.
			Rectangle arrangeRect = this.Rect;
			PortableSize availableSize = new PortableSize(Math.Max(arrangeRect.Width, 0), this.Rect.Height);

			this._layoutManager.Measure(availableSize);
			this._layoutManager.Arrange(availableSize);

			// Children are rebuilt in the tab manager's z-index order. Tabs whose Element is not a
			// TabItemUIElement are skipped.
			this.ChildElements.Clear();

			foreach (SpreadsheetTabInfo tab in _layoutManager.TabManager.ZIndexOrderedTabs)
			{
				TabItemUIElement tabElement = tab.Element as TabItemUIElement;

				if (tabElement != null)
					this.ChildElements.Add(tabElement);

			}
		}

		#endregion Base Class Overrides

		/// <summary>
		/// Adapts the shared tab layout logic to this element. Rectangles, capture, cursors and the
		/// drag indicator are mapped onto WinForms UI elements here.
		/// </summary>
		private class WinFormsSpreadsheetTabItemLayoutManager : SpreadsheetTabItemLayoutManager<TabItemUIElement>
		{
			/// <summary>
			/// Starting below any real version means items measured before the first font check
			/// still count as stale.
			/// </summary>
			private const int DirtyLastTextMeasureVersion = -1;

			private const int DropIndicatorWidth = 8;
			private const int DropIndicatorHeight = 4;

			private readonly TabItemAreaUIElement _tabItemArea;
			/// <summary>
			/// The font used for the last measurement. Null means it must be read again from the
			/// control.
			/// </summary>
			private FontData _lastMeasureFont;
			private DragDropIndicatorManager _dragDropManager;
			/// <summary>
			/// Incremented on each font change. A tab whose TextMeasureVersion differs from this
			/// value is measured again.
			/// </summary>
			private int _lastTextMeasureVersion = DirtyLastTextMeasureVersion;

			internal WinFormsSpreadsheetTabItemLayoutManager(TabItemAreaUIElement tabItemArea)
			{
				_tabItemArea = tabItemArea;
			}

			internal void DirtyFontCache()
			{
				_lastMeasureFont = null;
				// The child layout is dirtied as well, so the next pass measures again with the
				// new font.
				_tabItemArea.DirtyChildElements();
			}

			internal double GetPreferredHeight()
			{
				VerifyFontCache();

				var ss = (UltraSpreadsheet)this._tabItemArea.Control;

				// Falls back to the control's font when CreateFont returns null.
				Font fonth = _lastMeasureFont.CreateFont(ss.Font) ?? ss.Font;
				return TabItemUIElement.GetPreferredHeight(fonth.Height);
			}

			/// <summary>
			/// Compares the control's current font with the cached one. On the first call or on a
			/// change, it merges the font into the cache and bumps the version, which marks every
			/// tab's width as stale.
			/// </summary>
			private void VerifyFontCache()
			{
				Font font = this._tabItemArea.Control.Font;

				if (this._lastMeasureFont == null || !this._lastMeasureFont.IsSameAs(font) )
				{
					if (this._lastMeasureFont == null)
						this._lastMeasureFont = new FontData();

					this._lastMeasureFont.MergeFont(font, true);

					_lastTextMeasureVersion++;
				}
			}

			protected override void ArrangeVisual(TabItemUIElement visual, PortableRect arrangeRect)
			{
				visual.Rect = SpreadsheetUtilities.GetAbsoluteRect(this._tabItemArea, arrangeRect);
			}

			/// <summary>
			/// Capture is requested and then checked. The current cursor is synced to the control
			/// element's cursor only when this element really got the capture.
			/// </summary>
			protected override bool CaptureMouse()
			{
				var control = _tabItemArea.ControlElement;
				control.CaptureMouseForElement(_tabItemArea);
				bool result = control.ElementWithMouseCapture == _tabItemArea;
				if (result)
					System.Windows.Forms.Cursor.Current = this._tabItemArea.ControlElement.CurrentCursor;

				return result;
			}

			protected override bool CaptureMouseForTab(TabItemUIElement tab)
			{
				var control = tab.ControlElement;
				control.CaptureMouseForElement(tab);
				return control.ElementWithMouseCapture == tab;
			}

			/// <summary>
			/// Each visual is bound to its tab info at creation, and GetTab reads the link back.
			/// </summary>
			protected override TabItemUIElement CreateVisual(SpreadsheetTabInfo tab)
			{
				return new TabItemUIElement(_tabItemArea) { TabInfo = tab };
			}

			protected override double GetDesiredItemHeight()
			{
				return _tabItemArea.Rect.Height;
			}

			protected override double GetDesiredItemWidth(TabItemUIElement visual)
			{
				return visual.PreferredWidth;
			}

			protected override System.Drawing.PointF GetRelativePosition(TabItemUIElement visual, double x, double y)
			{
				return SpreadsheetUtilities.GetRelativePoint(visual, _tabItemArea, new System.Drawing.PointF((float)x, (float)y));
			}

			protected override SpreadsheetTabInfo GetTab(TabItemUIElement visual)
			{
				return visual.TabInfo;
			}

			protected override double GetTabItemAreaWidth()
			{
				return _tabItemArea.Rect.Width;
			}

			protected override void InvalidateArrange()
			{
				_tabItemArea.DirtyChildElements();
			}

			/// <summary>
			/// The parent is dirtied too, because the tab area sizes its buttons around this
			/// element's required width.
			/// </summary>
			protected override void InvalidateMeasure()
			{
				_tabItemArea.DirtyChildElements();
				_tabItemArea.Parent.DirtyChildElements();
			}

			/// <summary>
			/// The drag-sheet cursor is reset only if it is still the current cursor, so a cursor
			/// changed elsewhere is left alone.
			/// </summary>
			protected override void OnDragEnded()
			{
				if (System.Windows.Forms.Cursor.Current == SpreadsheetUtilities.GetCachedCursor(SpreadsheetCursor.DragSheet))
				{
					System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
				}

				if (_dragDropManager != null)
				{
					_dragDropManager.Dispose();
					_dragDropManager = null;
				}
			}

			/// <summary>
			/// Any earlier indicator manager is disposed before it is replaced. The indicator is an
			/// 8x4 black triangle that points down, running from (0,0) to (8,0) to (4,4). The same
			/// path is used for both the bitmap and its region.
			/// </summary>
			protected override void OnDragStarted()
			{
				if (_dragDropManager != null)
				{
					_dragDropManager.Dispose();
				}

				// Get the control.
				UltraSpreadsheet spreadsheet = SpreadsheetUtilities.GetSpreadsheet(_tabItemArea);

				Bitmap bitmap = new Bitmap(DropIndicatorWidth, DropIndicatorHeight);
				Region dropIndicatorRegion;
				using (Graphics graphics = Graphics.FromImage(bitmap))
				{
					graphics.Clear(System.Drawing.Color.Transparent);
					using (GraphicsPath path = new GraphicsPath())
					{
						path.AddLine(0, 0, 8, 0);
						path.AddLine(8, 0, 4, 4);
						path.AddLine(4, 4, 0, 0);

						graphics.FillPath(Brushes.Black, path);
						dropIndicatorRegion = new Region(path);
					}
				}

				_dragDropManager = new DragDropIndicatorManager(Orientation.Horizontal, spreadsheet);
				_dragDropManager.InitializeDragIndicator(bitmap, dropIndicatorRegion);
			}

			protected override void OnTabManagerChanged(SpreadsheetTabManager oldValue, SpreadsheetTabManager newValue)
			{
			}

			protected override void PositionDropIndicator()
			{
				// The size passed here matches the indicator bitmap. The rectangle is relative to
				// the tab area, so the area's Rect origin is added before converting to screen
				// coordinates.
				PortableRect relativeRect = CalculateDropIndicatorPosition(new PortableSize(DropIndicatorWidth, DropIndicatorHeight));

				//Convert to screen coordinates and call DragDropIndicatorManager.ShowDragIndicator.
				Point screenPosition =
					_tabItemArea.Control.PointToScreen(new Point(
							Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToSpreadsheetInt(relativeRect.X) + _tabItemArea.Rect.X,
							Infragistics.Controls.Grids.Core.SpreadsheetUtilities.ToSpreadsheetInt(relativeRect.Y) + _tabItemArea.Rect.Y));

				_dragDropManager.ShowDragIndicator(screenPosition);
			}

			/// <summary>
			/// Ends capture only when this area holds it, so capture held by another element is not
			/// ended.
			/// </summary>
			protected override void ReleaseMouseCapture()
			{
				var control = _tabItemArea.ControlElement;
				if (control != null && control.ElementWithMouseCapture == _tabItemArea)
					control.TerminateCapture();
			}

			protected override void ReleaseMouseCaptureForTab(TabItemUIElement tab)
			{
				var control = _tabItemArea.ControlElement;
				if (control != null && control.ElementWithMouseCapture == tab)
					control.TerminateCapture();
			}

			/// <summary>
			/// Unlinks the visual from its tab, detaches it and disposes it.
			/// </summary>
			protected override void RemoveVisual(TabItemUIElement visual)
			{
				visual.TabInfo = null;
				_tabItemArea.ChildElements.Remove(visual);
				visual.Dispose();
			}

			internal override Infragistics.Controls.Grids.Core.Spreadsheet Spreadsheet
			{
				// Returns null when no spreadsheet control can be found from the tab area.
				get { var ss = SpreadsheetUtilities.GetSpreadsheet(this._tabItemArea); return ss == null ? null : ss.Implementation; }
			}

			protected override void VerifyItemDesiredSizes()
			{
				// The font cache is loaded here only if it was never filled. A font change is
				// picked up by VerifyFontCache calls such as GetPreferredHeight.
				if (this._lastMeasureFont == null)
					VerifyFontCache();

				UltraSpreadsheet ss = SpreadsheetUtilities.GetSpreadsheet(_tabItemArea);

				// Graphics caching spans the whole measuring loop, and the finally block ends it
				// even if measuring throws.
				DrawUtility.BeginGraphicsCaching();
				try
				{
					foreach (TabItemUIElement item in this.TabVisuals)
					{
						if (item.TextMeasureVersion != _lastTextMeasureVersion)
						{
							// Only tabs with a stale version are measured, so unchanged tabs keep
							// their cached preferred widths.
							System.Drawing.Size size = ss.TabItemEditor.GetTextSizeOfValue(ss.TabItemEditorOwner, item.TabInfo, false, 0, false);

							item.TextMeasureVersion = _lastTextMeasureVersion;
							item.UpdatePreferredWidth(size.Width);
						}
					}
				}
				finally
				{
					DrawUtility.EndGraphicsCaching();
				}
			}
		}
	}
}
