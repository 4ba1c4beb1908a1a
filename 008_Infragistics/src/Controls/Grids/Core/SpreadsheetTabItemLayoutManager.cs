using System;
using Infragistics;
using System.Collections.Generic;
using Infragistics.Controls.Core;
using Infragistics.Portable;
using Infragistics.Documents.Excel;
using System.Drawing;
using System.Linq;
using System.Collections.Specialized;
using Infragistics.Controls.Grids.Core;
using Size = Infragistics.Portable.Size;

namespace Infragistics.Controls.Grids.Core
{
	/// <summary>
	/// Base for the sheet tab strip. It keeps one visual per tab, in the tab manager's order, and
	/// lays them out from FirstVisibleTabIndex. It also runs the click, drag-start timer and
	/// drag-reorder logic. Subclasses supply the platform pieces such as visuals, capture and the
	/// drop indicator.
	/// </summary>
	internal abstract class SpreadsheetTabItemLayoutManager<TVisual>
	{
		#region Member Variables

		private SpreadsheetTabManager _tabManager;
		private IPropertyChangeListener _listener;

		// the tab visuals are stored in the same order as the tab manager
		private List<TVisual> _tabs;
		private bool _bringActiveIntoView;
		/// <summary>
		/// Non-null only while a reorder drag is running. Every drag method checks this field to
		/// see whether a drag is active.
		/// </summary>
		private SpreadsheetTabInfo _tabBeingDragged;
		/// <summary>
		/// Insertion index for the drop, in the range 0..Count, where Count means after the last
		/// tab. It is -1 when no drag is running.
		/// </summary>
		private int _newTabIndex;

		private PlatformTimer _dragScrollTimer;
		private bool _dragScrollPrevious;

		/// <summary>
		/// Set when the drop indicator must be placed again on the next Arrange, because scrolling
		/// moves the tabs under a fixed mouse point.
		/// </summary>
		private bool _isPositionIndicatorPending;
		private TimedOperation _dragStartTimer;
		/// <summary>
		/// Point of a left press that may still become a click or a drag. It is cleared when
		/// capture is lost or the press is released.
		/// </summary>
		private PointF? _mouseDownPoint;
		
		#endregion //Member Variables

		#region Constructor
		/// <summary>
		/// </summary>
		public SpreadsheetTabItemLayoutManager()
		{
			_listener = new PropertyChangeListener<SpreadsheetTabItemLayoutManager<TVisual>>(this, OnPrivateSubObjectPropertyChanged, false);
			_tabs = new List<TVisual>();
		}
		#endregion //Constructor

		#region Abstract Methods
		// called when the tab manager changes. our base class will first listen to the new value if not null
		// before we invoke this so we do not need to do that
		protected abstract void OnTabManagerChanged(SpreadsheetTabManager oldValue, SpreadsheetTabManager newValue);
		protected abstract SpreadsheetTabInfo GetTab(TVisual visual);
		protected abstract PointF GetRelativePosition(TVisual visual, double x, double y);
		protected abstract bool CaptureMouse();
		protected abstract void OnDragStarted();
		protected abstract void PositionDropIndicator();
		protected abstract double GetTabItemAreaWidth();
		protected abstract TVisual CreateVisual(SpreadsheetTabInfo tab);
		protected abstract void RemoveVisual(TVisual visual);

		protected abstract double GetDesiredItemWidth(TVisual visual);
		protected abstract double GetDesiredItemHeight();
		protected abstract void ArrangeVisual(TVisual visual, Rect arrangeRect);
		protected abstract void InvalidateMeasure();
		protected abstract void InvalidateArrange();
		protected abstract void OnDragEnded();
		protected abstract void VerifyItemDesiredSizes();

		internal abstract Spreadsheet Spreadsheet { get; }

		protected abstract void ReleaseMouseCapture();

		protected abstract bool CaptureMouseForTab(TVisual tab);
		protected abstract void ReleaseMouseCaptureForTab(TVisual tab);
		#endregion //Abstract Methods

		#region Properties
		#region TabBeingDragged
		/// <summary>
		/// Returns the item being dragged.
		/// </summary>
		internal SpreadsheetTabInfo TabBeingDragged
		{
			get { return _tabBeingDragged; }
		}
		#endregion //TabBeingDragged

		#region TabManager
		internal SpreadsheetTabManager TabManager
		{
			get
			{
				return _tabManager;
			}
			set
			{
				if (value != _tabManager)
				{
					var oldValue = _tabManager;

					// Be sure to stop the drag before we reset the manager. Otherwise
					// it may resulted in an exception when we try to raise a command.
					this.EndDrag(true);

					PropertyChangeListenerList.ManageListenerHelper(ref _tabManager, value, _listener, true);

					this.OnTabManagerChanged(oldValue, value);
				}
			}
		}
		#endregion //TabManager

		#region TabVisuals
		internal IList<TVisual> TabVisuals
		{
			// use a list here to provide the best space/time for a large # of tabs. We
			// arrange/measure/hit test against tabs often and dictionary is a bit more space
			// intensive
			get { return _tabs; }
		}
		#endregion //TabVisuals
		#endregion //Properties

		#region Methods

		#region Arrange

		#region Arrange

		/// <summary>
		/// Hidden tabs have zero width and do not move the running X. With widths 50, 0, 60 and
		/// spacing 2, the tabs sit at X 0, 52 and 52, and the hidden one shares the next tab's
		/// position.
		/// </summary>
		internal void Arrange(Size finalSize)
		{
			Rect arrangeRect = new Rect(0, 0, 0, finalSize.Height);

			if (_tabManager != null)
				_tabManager.ActualWidth = finalSize.Width;

			if (_tabs.Count > 0)
			{
				// This must run before the layout reads FirstVisibleTabIndex, because bringing the
				// active tab into view may change it.
				if (_bringActiveIntoView && _tabManager.ActiveTab != null)
				{
					_tabManager.BringIntoView(_tabManager.ActiveTab.Index);
				}

				// The clamp keeps the index valid when tabs were removed but the manager still
				// holds an older, larger first index.
				int firstIndex = Math.Min(_tabManager.FirstVisibleTabIndex, _tabs.Count - 1);
				int itemCount = _tabs.Count;

				double availWidth = finalSize.Width;

				// need to keep track of ones that were not drawn because of space
				// issues
				int sizedOutCount = 0;
				int totalDrawn = 0;

				for (int i = firstIndex; i < itemCount; i++)
				{
					if (arrangeRect.Width > 0)
						arrangeRect.X += Math.Max(arrangeRect.Width + _tabManager.InterTabSpacing, 0);						

					TVisual visual = _tabs[i];
					var tab = GetTab(visual);

					arrangeRect.Width = tab.ActualWidth;

					ArrangeVisual(visual, arrangeRect);

					if (arrangeRect.Width > 0)
					{
						totalDrawn++;

						// This counts a drawn tab whose start was already past the available
						// width, meaning it is fully outside the area.
						if (availWidth < 0)
							sizedOutCount++;
					}

					availWidth -= arrangeRect.Width;
				}

                // A single tab wider than the area does not report a next item. The flag needs a
                // tab that is fully out, or at least two drawn tabs with the last one crossing the
                // edge.
                bool isNextItemOutOfView = arrangeRect.Right > finalSize.Width && (sizedOutCount > 0 || totalDrawn > 1);
                _tabManager.IsNextItemOutOfView = isNextItemOutOfView;

				arrangeRect.X = 0;
				// Tabs before the first visible one are placed at negative X, right to left, so
				// they stay arranged but out of view.
				for (int i = firstIndex - 1; i >= 0; i--)
				{
					TVisual visual = _tabs[i];
					var tab = GetTab(visual);

					arrangeRect.Width = tab.ActualWidth;

					arrangeRect.X -= Math.Max(arrangeRect.Width + _tabManager.InterTabSpacing, 0);						

					ArrangeVisual(visual, arrangeRect);
				}

				// This stays false when the first visible index is 0, because the loop never runs
				// and X remains 0.
				_tabManager.IsPreviousItemOutOfView = arrangeRect.X < 0;
			}

			// This is deferred from a drag scroll tick, because the indicator can only be placed
			// once the tabs have their new positions.
			if (_isPositionIndicatorPending)
				this.PositionDropIndicatorInternal();

			_bringActiveIntoView = false;
		}
		#endregion //Arrange

		#region Measure
		internal Size Measure(Size availableSize)
		{
			// Existing visuals are keyed by their tab, so they are reused rather than recreated.
			// Two visuals for the same tab, or a visual with no tab, would make ToDictionary
			// throw.
			Dictionary<SpreadsheetTabInfo, TVisual> previousMeasureElements = _tabs.ToDictionary(t=>this.GetTab(t));
			_tabs.Clear();

			Size size = new Size();

			if (_tabManager != null)
			{
				int firstIndex = _tabManager.FirstVisibleTabIndex;

				foreach (SpreadsheetTabInfo item in _tabManager.Tabs)
				{
					TVisual tabVisual;

					if (previousMeasureElements.TryGetValue(item, out tabVisual))
					{
						previousMeasureElements.Remove(item);
					}
					else
					{
						tabVisual = CreateVisual(item);

						// associate the visual with the tab info
						item.Element = tabVisual;
					}

					_tabs.Add(tabVisual);
				}

				// verify the desired sizes of the items before using them
				this.VerifyItemDesiredSizes();

				foreach (TVisual tabVisual in _tabs)
				{
					SpreadsheetTabInfo tab = GetTab(tabVisual);

					double itemWidth;

					// only visible tabs take up space
					if (tab.Visibility == WorksheetVisibility.Visible)
						itemWidth = GetDesiredItemWidth(tabVisual);
					else
						itemWidth = 0;

					// The width stored here is read later by Arrange, GetTabFromPoint and the drop
					// indicator. Those methods never measure the visual themselves.
					tab.ActualWidth = itemWidth;

					// Only tabs from the first visible one onward add to the desired width. The
					// first one adds no spacing, so widths 50 and 60 with spacing 2 give 112.
					if (tab.Index >= firstIndex)
					{
						if (size.Width > 0)
							size.Width += Math.Max(itemWidth + _tabManager.InterTabSpacing, 0);
						else
							size.Width += itemWidth;
					}
				}

				size.Height = this.GetDesiredItemHeight();
			}

			// any elements that were not remeasured based on the tab info, we need to remove
			foreach (KeyValuePair<SpreadsheetTabInfo, TVisual> kvp in previousMeasureElements)
			{
				this.RemoveVisual(kvp.Value);

				// if this tab info was still associated with the visual, make sure to clear it
				if (object.Equals(kvp.Value, kvp.Key.Element))
				{
					kvp.Key.Element = null;
				}
			}

			return size;
		}
		#endregion //Measure
		#endregion //Arrange

		#region Mouse Handling
		#region OnLostMouseCapture
		internal void OnLostMouseCapture()
		{
			this.EndDrag(true);
		}
		#endregion //OnLostMouseCapture

		#region OnLostMouseCaptureForTab
		internal void OnLostMouseCaptureForTab()
		{
			// if we have lost the capture then no click can occur
			this.ClearMouseDownTabOffset();

			// and we can't start any drag operations
			this.CancelDragTimer();
		}
		#endregion //OnLostMouseCaptureForTab

		#region OnMouseDown
		/// <summary>
		/// A press anywhere on the strip outside a tab, or any press during a drag, cancels the
		/// drag.
		/// </summary>
		internal void OnMouseDown(InputProxy mouseProxy)
		{
			this.EndDrag(true);
		}
		#endregion //OnMouseDown

		#region OnMouseDownTab
		internal bool OnMouseDownTab(InputProxy mouseProxy, TVisual tabItem)
		{
            // Any drag-start timer left from an earlier press is stale once a new press arrives.
            CancelDragTimer();

            var spreadsheet = this.Spreadsheet;
			var tab = this.GetTab(tabItem);

            if (spreadsheet != null && tab != null)
			{
				switch (mouseProxy.GetChangeType())
				{
					case InputContactChangeType.MouseRightButton:
                        // we don't want to invoke the editor commands when we are in edit mode since
                        // it will exit the edit mode and we may end up strangely with an empty formula
                        // having been committed.
                        if (!this.IsEditingTab(tabItem))
						{
                            // Edit mode must be committed before the sheet is activated and its
                            // context menu shown. If that commit fails, nothing happens.
                            if (spreadsheet != null && spreadsheet.TryExitEditMode(true))
							{
								// note this should match what happens in column drag adjust & row select
								if (spreadsheet.ViewResolved.Focus())
								{
									tab.OnMouseDown(false, false, false);

									spreadsheet.ViewResolved.ShowContextMenu(tab, mouseProxy.GetRelativePoint());
								}
							}
						}

						// Don't bubble up
						return true;
					case InputContactChangeType.MouseLeftButton:
                        // clear it first so we don't have an old value
                        this.ClearMouseDownTabOffset();

                        // check for a double click first
                        if (mouseProxy.GetInputClickCount() == 2 &&
                            spreadsheet.TabEditManager.IsEditingSupported &&
                            tab.IsActive)
                        {
                            // Capture is released before renaming, so no drag-start state is held
                            // while the rename editor opens.
                            this.ReleaseMouseCaptureForTab(tabItem);

                            spreadsheet.ExecuteCommand(SpreadsheetCommandType.RenameWorksheet, null, tabItem);
                        }
                        else if (this.IsEditingTab(tabItem) || spreadsheet.TryExitEditMode(true))
                        {
						    // the command/event may have failed to focus
						    if (spreadsheet.ViewResolved.Focus())
						    {
								System.Windows.Forms.Keys keys = mouseProxy.GetModifierKeys();

								bool isControlDown = (keys & System.Windows.Forms.Keys.Control) == System.Windows.Forms.Keys.Control;
								bool isShiftDown = (keys & System.Windows.Forms.Keys.Shift) == System.Windows.Forms.Keys.Shift;

								// A Control-click only toggles selection and never starts a drag.
								// A drag can start either when the double-click time passes or
								// when the mouse moves more than 16 px.
								if (!isControlDown && mouseProxy.IsInputContactPressed())
								{
                                    _mouseDownPoint = mouseProxy.GetRelativePoint();

                                    if (!this.CaptureMouseForTab(tabItem))
                                    {
                                        // it would not be a single click anymore
                                        this.ClearMouseDownTabOffset();
                                    }
                                    else
                                    {
                                        // The timer runs for the double-click time. If the button
                                        // is still held when it ends, the press becomes a drag.
                                        _dragStartTimer = new TimedOperation(() =>
                                        {
                                            this.OnStartTabDragTimeout(tabItem);
                                        },
                                        SpreadsheetUtilities.DoubleClickTimeInMs);
                                    }
								}

                                tab.OnMouseDown(isControlDown, isShiftDown, true); 
							}
                        }
						return true;
				}
			}

			return false;
		}
		#endregion //OnMouseDownTab

		#region OnMouseLeftButtonUp
		/// <summary>
		/// This returns true only when it ended a drag, so the caller stops other handling of that
		/// button release.
		/// </summary>
		internal bool OnMouseLeftButtonUp(InputProxy mouseProxy)
		{
			if (_tabBeingDragged != null)
			{
				this.EndDrag(false);
				return true;
			}

			return false;
		}
		#endregion //OnMouseLeftButtonUp

		#region OnMouseMove
		internal bool OnMouseMove(InputProxy mouseProxy)
		{
			if (_tabBeingDragged != null)
			{
				// the mouse may be outside our physical area so we can't hit test
				PointF pt = mouseProxy.GetRelativePoint();

				// make sure we re-position it if we need to start the timer
				_isPositionIndicatorPending = true;

				int oldIndex = _newTabIndex;

				// Past the left edge, the strip scrolls toward earlier tabs and the drop goes
				// before the first visible tab. Past the right edge, it goes just after the last
				// fully visible tab.
				if (pt.X < 0)
				{
					this.StartDragScrollTimer(true);
					_newTabIndex = _tabManager.FirstVisibleTabIndex;
				}
				else if (pt.X > GetTabItemAreaWidth())
				{
					this.StartDragScrollTimer(false);
					_newTabIndex = _tabManager.GetLastFullyVisibleTab() + 1;
				}
				else
				{
					this.StopDragScrollTimer();
					_newTabIndex = this.GetTabFromPoint(pt.X);
				}

				// reposition only if we actually changed the index
				if (oldIndex != _newTabIndex)
					this.PositionDropIndicatorInternal();

				return true;
			}

			return false;
		}
		#endregion OnMouseMove

		#region OnMouseMoveTab
		internal bool OnMouseMoveTab(InputProxy mouseProxy, TVisual tabItem)
		{
			if (_dragStartTimer != null &&
				_mouseDownPoint != null)
			{
				var pt = mouseProxy.GetRelativePoint();
				var mdpt = _mouseDownPoint.Value;

                // start the drag once the mouse leaves a small area around the mouse down point
                const int REPOSITION_OFFSET = 16;
                // Either axis may cross the 16 px limit. For example, a 17 px vertical move with
                // no horizontal move still starts the drag.
                if (Math.Abs(pt.X - mdpt.X) > REPOSITION_OFFSET || Math.Abs(pt.Y - mdpt.Y) > REPOSITION_OFFSET)
					this.StartTabDrag(tabItem);

				return true;
			}

			return false;
		}
		#endregion //OnMouseMoveTab

		#region OnMouseUpTab
		internal bool OnMouseUpTab(InputProxy mouseProxy, TVisual tabItem)
		{
			// The release is consumed only when a press on this tab was pending. That covers a
			// plain click that ended before any drag started.
			if (_dragStartTimer != null || _mouseDownPoint != null)
			{
				this.CancelDragTimer();

				this.ReleaseMouseCaptureForTab(tabItem);

				return true;
			}

			return false;
		}
		#endregion //OnMouseUpTab
		#endregion //Mouse Handling

		#region CalculateDropIndicatorPosition
		/// <summary>
		/// The indicator is centred on the left edge of the target tab and sits directly above the
		/// strip. At index Count it marks the right edge of the last tab.
		/// </summary>
		internal Rect CalculateDropIndicatorPosition(Size contentSize)
		{
			TVisual targeted;
			double offset = 0;

			// if we're to the left of the first visible one then we should have been 
			// told to scroll to the left so just position at the first one
			if (_newTabIndex < _tabManager.FirstVisibleTabIndex)
			{
				targeted = _tabs[_tabManager.FirstVisibleTabIndex];
			}
			// if we are past the end then scroll to the end
			else if (_newTabIndex >= _tabs.Count)
			{
				targeted = _tabs.Last();
				offset = GetTab(targeted).ActualWidth;
			}
			else
			{
				targeted = _tabs[_newTabIndex];
			}

			PointF pt = GetRelativePosition(targeted, offset, 0);

			return new Rect(pt.X - contentSize.Width / 2, -contentSize.Height, contentSize.Width, contentSize.Height);
		}
		#endregion //CalculateDropIndicatorPosition

		#endregion //Methods

		#region Private/Internal Methods
		#region CancelDragTimer
		void CancelDragTimer()
		{
			if (_dragStartTimer != null)
			{
				_dragStartTimer.Cancel();
				_dragStartTimer = null;
			}
		}
		#endregion //CancelDragTimer

		#region ClearMouseDownTabOffset
		void ClearMouseDownTabOffset()
		{
			_mouseDownPoint = null;
		}
		#endregion //ClearMouseDownTabOffset

		#region EndDrag
		void EndDrag(bool cancel)
		{
			if (_tabBeingDragged != null)
			{
				int newTab = _newTabIndex;

				var tabBeingDragged = _tabBeingDragged;

				// reset our settings first
				_newTabIndex = -1;
				_isPositionIndicatorPending = false;
				_tabBeingDragged = null;

				this.ReleaseMouseCapture();

				this.StopDragScrollTimer();

				// hide the drag adorner
				this.OnDragEnded();

				if (!cancel)
				{
					Workbook wb = _tabManager.Workbook;

					if (wb != null)
					{
						// We have to be sure to move the tabs from highest index to lowest.
						// We also need to change the new tab index to handle the case where
						// a lower index tab has been moved.
						SpreadsheetTabInfo[] selTabs = _tabManager.SelectedTabs.OrderByDescending(t => t.Index).ToArray();

						// Dropping onto the tab's own index, or the one just after it, leaves the
						// order unchanged, so nothing is moved.
						bool moved = newTab != tabBeingDragged.Index && newTab != tabBeingDragged.Index + 1;
						if (moved)
						{
							foreach (SpreadsheetTabInfo st in selTabs)
							{
								if (st.Index < newTab)
									newTab--;

                                st.Worksheet.MoveToIndex(newTab);
							}

							{
								SpreadsheetTabInfo activeTab = _tabManager.ActiveTab;
								if (activeTab != null)
								{
									// deselect all tabs but the active one
									if (_tabManager.SelectedTabs.Count > 1)
									{
										SpreadsheetTabInfo[] deselect = _tabManager.SelectedTabs.ToArray();

										foreach (SpreadsheetTabInfo sheet in deselect)
										{
                                            if (sheet == activeTab)
                                                continue;

                                            sheet.Worksheet.DisplayOptions.IsTabSelected = false;
										}
									}

									this.RequestBringIntoView(activeTab);
								}
							}
						}
					}
				}
			}
		}
		#endregion //EndDrag

		#region GetTabFromPoint
		// this should only be used for drag hit testing
		int GetTabFromPoint(double pos)
		{
			int firstIndex = Math.Min(_tabManager.FirstVisibleTabIndex, _tabs.Count - 1);
			int itemCount = _tabs.Count;

			double width = 0;
			double start = 0;

			for (int i = firstIndex; i < itemCount; i++)
			{
				start += Math.Max(width + _tabManager.InterTabSpacing, 0);

				TVisual visual = _tabs[i];
				width = GetTab(visual).ActualWidth;

				if (width > 0 && pos <= (start + width))
				{
					return i;
				}
			}

			return _tabs.Count;
		}
		#endregion //GetTabFromPoint

		#region IsEditingTab
		private bool IsEditingTab(TVisual tabItem)
		{
			var tab = this.GetTab(tabItem);
			return tab != null && tab == _tabManager.TabInEdit;
		}
		#endregion //IsEditingTab

		#region OnDragScrollTimerTick
		void OnDragScrollTimerTick(object sender, EventArgs e)
		{
			// Scrolling stops by itself at either end, because the out-of-view flags come from the
			// last Arrange.
			if (_dragScrollPrevious && _tabManager.IsPreviousItemOutOfView)
			{
				_tabManager.Execute(SheetTabAction.ScrollPrevious);
				_isPositionIndicatorPending = true;
				_newTabIndex = this._tabManager.FirstVisibleTabIndex;
			}
			else if (!_dragScrollPrevious && _tabManager.IsNextItemOutOfView)
			{
				_tabManager.Execute(SheetTabAction.ScrollNext);
				_isPositionIndicatorPending = true;
				_newTabIndex = _tabManager.GetLastFullyVisibleTab() + 1;
			}
		}
		#endregion //OnDragScrollTimerTick

		#region OnPrivateSubObjectPropertyChanged
		void OnPrivateSubObjectPropertyChanged(object sender, string property, object extraInfo)
		{
			// if an item in one of these collections changed then we need to re-measure
			if (extraInfo is NotifyCollectionChangedEventArgs)
			{
				if (sender is IEnumerable<SpreadsheetTabInfo>)
				{
					this.InvalidateMeasure();
					this.InvalidateArrange();
				}
			}
			else if (sender is SpreadsheetTabManager)
			{
				switch (property)
				{
					// A scroll or a spacing change moves the tab under a pending press, so the
					// drag-start timer is cancelled.
					case "FirstVisibleTabIndex":
					case "InterTabSpacing":
						this.CancelDragTimer();
						this.InvalidateMeasure();
						this.InvalidateArrange();
						break;
					case "ActiveTab":
						// The scroll is deferred to Arrange, when the tab widths are known.
						_bringActiveIntoView = true;
						this.InvalidateArrange();

						break;
				}
			}
			else if (sender is SpreadsheetTabInfo)
			{
				switch (property)
				{
					case "Visibility":
						this.InvalidateMeasure();
						this.InvalidateArrange();
						break;
					default:
						break;
				}
			}
		}
		/// <summary>
		/// Static form of the handler. The listener can call it without holding its own reference
		/// to the instance.
		/// </summary>
		static void OnPrivateSubObjectPropertyChanged(SpreadsheetTabItemLayoutManager<TVisual> panel, object sender, string property, object extraInfo)
		{
			panel.OnPrivateSubObjectPropertyChanged(sender, property, extraInfo);
		}
		#endregion //OnPrivateSubObjectPropertyChanged

		#region OnStartTabDragTimeout
		private void OnStartTabDragTimeout(TVisual visual)
		{
			this.StartTabDrag(visual);
		}
		#endregion //OnStartTabDragTimeout
		
		#region PositionDropIndicatorInternal
		void PositionDropIndicatorInternal()
		{
			_isPositionIndicatorPending = false;
			this.PositionDropIndicator();
		}
		#endregion //PositionDropIndicatorInternal

		#region RequestBringIntoView
		internal bool RequestBringIntoView(SpreadsheetTabInfo tab)
		{
			if (null != tab)
			{
				// The active tab is scrolled at the next Arrange, after widths are known. Other
				// tabs are scrolled straight away.
				if (tab.IsActive)
				{
					_bringActiveIntoView = true;
					InvalidateArrange();
					return true;
				}
				else if (null != tab)
				{
					_tabManager.BringIntoView(tab.Index);
				}
			}

			return false;
		}
		#endregion //RequestBringIntoView

		#region StartDrag
		internal void StartDrag(TVisual sheetTabItem, PointF? pt)
		{
			// cancel any existing drag
			this.EndDrag(true);

			_tabBeingDragged = GetTab(sheetTabItem);
			// The drop starts at the tab's own index, so releasing without moving is treated as no
			// move.
			_newTabIndex = _tabBeingDragged.Index;

			// Abort if we couldn't capture the mouse.
			if (!CaptureMouse())
			{
				_tabBeingDragged = null;
				return;
			}

			if (_tabBeingDragged != null)
			{
				this.OnDragStarted();

				this.PositionDropIndicatorInternal();
			}
		}
		#endregion //StartDrag

		#region StartDragScrollTimer
		void StartDragScrollTimer(bool previous)
		{
			// The direction is updated on every call, so the running timer can switch direction
			// without restarting.
			_dragScrollPrevious = previous;

			if (_dragScrollTimer == null)
			{
				// One scroll step every 250 ms while the pointer stays past an edge. The timer is
				// created once and then reused.
				_dragScrollTimer = new PlatformTimer() { Interval = 250 };
				_dragScrollTimer.Tick += new EventHandler(OnDragScrollTimerTick);
			}

			if (!_dragScrollTimer.IsEnabled)
				_dragScrollTimer.Start();
		}
		#endregion //StartDragScrollTimer

		#region StartTabDrag
		private void StartTabDrag(TVisual visual)
		{
			// The point is read before the capture and timer state are cleared.
			var pt = _mouseDownPoint;

			this.CancelDragTimer();

			this.ReleaseMouseCaptureForTab(visual);

			SpreadsheetTabInfo tab = this.GetTab(visual);

			if (tab != null)
			{
				// the structure of the workbook may not be changed
				if ((tab.Worksheet.Workbook == null) || (tab.Worksheet.Workbook.Protection.AllowEditStructure == false))
					return;
			}

            Spreadsheet spreadsheet = this.Spreadsheet;
			if (spreadsheet != null)
			{
				// exit the edit mode before starting the drag
                if (spreadsheet.TryExitEditMode(true))
					this.StartDrag(visual, pt);
			}
		}
		#endregion //StartTabDrag

		#region StopDragScrollTimer
		void StopDragScrollTimer()
		{
			if (_dragScrollTimer != null)
				_dragScrollTimer.Stop();
		}
		#endregion //StopDragScrollTimer
		#endregion //Private/Internal Methods
	}
}
