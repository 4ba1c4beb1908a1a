using System;
using System.Drawing;
using System.Windows.Forms;
using Infragistics.Controls.Editors;
using Infragistics.Shared;
using Infragistics.Controls.Grids;
using Infragistics.Controls.Grids.Core;
using Infragistics.Controls.Primitives;

namespace Infragistics.Win.UltraWinSpreadsheet.UIElements
{
	/// <summary>
	/// An element which represents the tab area, portion of area which is used to activate, move and enumerate tabs.
	/// </summary>
	public class TabAreaUIElement : UIElement
	{
		/// <summary>
		/// Button widths; the strip's fixed buttons consume 2 * 27 + 3 * 28 = 138 pixels.
		/// </summary>
		private const int ActivateButtonWidth = 27;
		private const int OtherButtonWidth = 28;

		private TabAreaButtonUIElement _scrollPreviousButton;
		private TabAreaButtonUIElement _scrollNextButton;
		private TabAreaButtonUIElement _activatePreviousOutOfViewButton;
		private TabAreaButtonUIElement _activateNextOutOfViewButton;
		private TabAreaButtonUIElement _addSheetButton;
		private TabItemAreaUIElement _tabItemArea;

		private int _actualWidth;
		private double _preferredWidth;

		/// <summary>
		/// Initializes a new instance of the <see cref="TabAreaUIElement"/> class.
		/// </summary>
		/// <param name="parent"></param>
		public TabAreaUIElement(SpreadsheetAreaUIElement parent)
			: base(parent)
		{
		}

		internal int ActualWidth
		{
			get
			{
				return _actualWidth;
			}
		}

		internal double PreferredWidth
		{
			get { return _preferredWidth; }
		}

		/// <summary>
		/// Created lazily and bound to the spreadsheet's tab manager on first use.
		/// </summary>
		internal TabItemAreaUIElement TabItemArea
		{
			get
			{
				if (_tabItemArea == null)
				{
					_tabItemArea = new TabItemAreaUIElement(this);
					_tabItemArea.LayoutManager.TabManager = SpreadsheetUtilities.GetSpreadsheet(this).Implementation.TabManager;
				}

				return _tabItemArea;
			}
		}

		private void AddButton(ref Rectangle workingRect, int buttonWidth, ref TabAreaButtonUIElement buttonElement, TabAreaButtonType buttonType)
		{
			if (buttonElement == null)
			{
				buttonElement = new TabAreaButtonUIElement(this, buttonType);
			}

			// The button starts one pixel below the top and is one pixel shorter than the working
			// rect.
			Rectangle buttonRect = new Rectangle(workingRect.X, workingRect.Y + 1, buttonWidth, workingRect.Height - 1);
			buttonElement.Rect = buttonRect;
			this.ChildElements.Add(buttonElement);

			// The working rect is consumed from the left, so call order sets the button order.
			workingRect.X += buttonWidth;
			workingRect.Width -= buttonWidth;
		}

		internal void CalculatePreferredWidth(double availableWidth)
		{
			// Calculate the width given to the tab item area. We'll ask that it be the minimum size of all the visible tabs
			// but this will be constrained by the availableWidth.
			const int ConsumedWidth = ActivateButtonWidth * 2 + OtherButtonWidth * 3;
			// Width left for tabs is never negative; with 300 available, tabs get 300 - 138 = 162.
			double tabItemWidth = Math.Max(availableWidth - ConsumedWidth, 0);

			// Replaces the stored value, so repeated calls reflect the current required width.
			this._preferredWidth = this.TabItemArea.GetRequiredWidth(tabItemWidth);
		}

		/// <summary>
		/// Allows derived classes to draw backcolor.
		/// </summary>
		/// <param name="drawParams"></param>
		protected override void DrawBackColor(ref UIElementDrawParams drawParams)
		{
		}

		protected override void PositionChildElements()
		{
			// Reposition all our child tab elements.

			this.ChildElements.Clear();

			Rectangle contentRect = this.RectInsideBorders;
			int bandWidth = contentRect.Width;

			this.AddButton(ref contentRect, OtherButtonWidth, ref this._scrollPreviousButton, TabAreaButtonType.ScrollPrevious);
			this.AddButton(ref contentRect, OtherButtonWidth, ref this._scrollNextButton, TabAreaButtonType.ScrollNext);
			this.AddButton(ref contentRect, ActivateButtonWidth, ref this._activatePreviousOutOfViewButton, TabAreaButtonType.ActivatePreviousOutOfView);

			// Position the main tab item area.
			int tabItemWidth = contentRect.Width - (ActivateButtonWidth + OtherButtonWidth);
			TabItemAreaUIElement itemArea = this.TabItemArea;
			// The tab area is no wider than its tabs need, so trailing buttons follow the last tab
			// instead of the right edge.
			int actualTabItemWidth = Math.Min(tabItemWidth, itemArea.GetRequiredWidth(tabItemWidth));

			itemArea.Rect = new Rectangle(contentRect.X, contentRect.Y, actualTabItemWidth, contentRect.Height);
			this.ChildElements.Add(itemArea);
			contentRect.Width -= actualTabItemWidth;
			contentRect.X += actualTabItemWidth;

			this.AddButton(ref contentRect, ActivateButtonWidth, ref _activateNextOutOfViewButton, TabAreaButtonType.ActivateNextOutOfView);
			this.AddButton(ref contentRect, OtherButtonWidth, ref _addSheetButton, TabAreaButtonType.AddSheet);

			// Width used by buttons and tabs together, excluding unused space at the right.
			_actualWidth = bandWidth - contentRect.Width;
		}
	}
}
