/*
 * A container control that scrolls its child controls with its own pair of scroll bars. With
 * AutoScroll on, it measures the visible children to find the content size. It shows each bar only
 * when the content exceeds the view and the matching visibility property allows it, and it scrolls
 * by moving every child by the change in offset. With AutoScroll off, the content size comes from
 * ScrollableSize and scrolling only shifts the DisplayRectangle origin. Bar events drive ScrollTo:
 * ValueChanging marks a scroll as in progress so layout leaves the bars alone, and ValueChanged
 * ends it so layout can refresh them.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
	[System.ComponentModel.Designer(typeof(ScrollableControlDesigner))]
	[System.Drawing.ToolboxBitmap(typeof(ScrollableControl), "ScrollableControl.ico")]
	[System.ComponentModel.Category("Container")]
	[Serializable]
	public class ScrollableControl : BaseSkinControl
	{
		[NonSerialized]
		private ScrollBar mHorizontalScrollBar;
		[NonSerialized]
		private ScrollBar mVerticalScrollBar;
		/// <summary>
		/// True between a bar's ValueChanging and ValueChanged. While set, OnLayout skips
		/// UpdateScrollBars and the ScrollPosition setter does not suspend or resume layout.
		/// </summary>
		[NonSerialized]
		private bool mScrolling;
		/// <summary>
		/// The offset by which child controls have already been moved in AutoScroll mode. ScrollTo
		/// moves them by the difference to the new position, then records that position here.
		/// </summary>
		[NonSerialized]
		private Point mAppliedScrollPosition;
		/// <summary>
		/// Whether the content exceeded the view in each direction when UpdateScrollBars last
		/// measured it. A bar is shown only when this flag and the matching ...Visible property are
		/// both true.
		/// </summary>
		[NonSerialized]
		private bool mHorizontalScrollNeeded;
		[NonSerialized]
		private bool mVerticalScrollNeeded;
		private bool mAutoScroll;
		/// <summary>
		/// The current scroll offset, written only by ScrollTo. DisplayRectangle subtracts it from
		/// the padding origin.
		/// </summary>
		private Point mScrollPosition;
		/// <summary>
		/// The content size: measured from the children in AutoScroll mode, otherwise whatever
		/// ScrollableSize was last given.
		/// </summary>
		private Size mScrollableSize;

		[System.ComponentModel.Description("Occurs when the user or code scrolls through the client area.")]
		[field: System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)] public event System.Windows.Forms.ScrollEventHandler Scroll;
        /// <summary>
        /// Null until AutoScroll is first switched on, and null again after Dispose.
        /// </summary>
        public ScrollBar HorizontalScrollBar
        {
            get
            {
                return mHorizontalScrollBar;
            }
        }
        public ScrollBar VerticalScrollBar
        {
            get
            {
                return mVerticalScrollBar;
            }
        }
        /// <summary>
        /// The user-chosen visibility, combined with the need flags to decide Visible. The bars
        /// themselves start hidden.
        /// </summary>
        private bool mHorizontalScrollBarVisible=true;
        private bool mVerticalScrollBarVisible=true;
		[System.ComponentModel.DefaultValue(typeof(bool), "False")]
		[ControlUserModeAttribute(ControlUserModes.Beginner)]
		[System.ComponentModel.Description("Get or sets a value indicating whether the container enables the user to scroll to any controls placed outside of its visible boundaries.")]
		[System.ComponentModel.Category("Layout")]
		public bool AutoScroll
		{
			get
			{
				return mAutoScroll;
			}
			set
			{
			    // Setting the same value again does nothing. Turning AutoScroll off keeps the bars
			    // but clears the measured size and goes on to refresh them. Touch scrolling is
			    // switched only after initialization; before that, OnLoad does it.
				if(this.mAutoScroll != value)
				{
					this.mAutoScroll = value;
					if(this.mAutoScroll)
					{
						this.CreateScrollBars();
					}
					else
					{
						this.mScrollableSize = System.Drawing.Size.Empty;
					}
					this.UpdateScrollBars();
					if(this.InitializeFinished)
					{
						this.UpdateTouchScroll();
					}
				}
			}
		}
		/// <summary>
		/// The padded client area, minus the bar strips when AutoScroll is on, with its origin
		/// moved back by the scroll offset. Example: ClientSize 200×100, Padding 5 on all sides, a
		/// vertical bar 17 wide, AutoScroll on, ScrollPosition (0,40) gives X 5, Y 5−40 = −35,
		/// Width 200−10−17 = 173. Bar sizes are subtracted whether or not the bars are visible.
		/// </summary>
		public override Rectangle DisplayRectangle
		{
			get
			{
				int width = 0;
				int height = 0;

				if(this.mAutoScroll)
				{
					// When AutoScroll is on and a bar object is absent, that dimension stays 0
					// rather than taking the padded size.
					if(this.mVerticalScrollBar != null)
					{
						width = base.ClientSize.Width - base.Padding.Horizontal - this.mVerticalScrollBar.Width;
					}
					if(this.mHorizontalScrollBar != null)
					{
						height = base.ClientSize.Height - base.Padding.Vertical - this.mHorizontalScrollBar.Height;
					}
				}
				else
				{
					width = base.ClientSize.Width - base.Padding.Horizontal;
					height = base.ClientSize.Height - base.Padding.Vertical;
				}
				// Max clamps the size to 0 when padding and bars exceed the client size.
				return new Rectangle(base.Padding.Left - this.mScrollPosition.X, base.Padding.Top - this.mScrollPosition.Y, System.Math.Max(width, 0), System.Math.Max(height, 0));
			}
		}
        /// <summary>
        /// The same padded area as DisplayRectangle, but without the scroll offset and always
        /// starting from the full padded size. UpdateScrollBars uses it to measure the view and to
        /// place the bars along its right and bottom edges.
        /// </summary>
        internal Rectangle DisplayRectangleInternal
        {
            get
            {
                int width = this.ClientSize.Width - this.Padding.Horizontal;
                int height = this.ClientSize.Height - this.Padding.Vertical;
                if (this.mAutoScroll)
                {
                    if (this.mVerticalScrollBar != null)
                    {
                        width -= this.mVerticalScrollBar.Width;
                    }
                    if (this.mHorizontalScrollBar != null)
                    {
                        height -= this.mHorizontalScrollBar.Height;
                    }
                }
                return new Rectangle(this.Padding.Left, this.Padding.Top, Math.Max(width, 0), Math.Max(height, 0));
            }
        }
		[System.ComponentModel.Browsable(false)]
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		public Point ScrollPosition
		{
			get
			{
				return this.mScrollPosition;
			}
			set
			{
                // Layout is suspended here only when no scroll is in progress; during a drag, the
                // scroll handlers and EndScroll manage it.
                bool shouldLayout = !this.mScrolling;
                bool hasHorizontalBar = this.mHorizontalScrollBar != null;
                bool hasVerticalBar = this.mVerticalScrollBar != null;
                if (shouldLayout)
                {
                    this.SuspendLayout();
                }
                // mScrollPosition is not written here; it changes only through ScrollTo, which
                // runs from the bar event handlers. With no bars, the assignment has no effect.
                if (hasHorizontalBar)
                {
                    this.mHorizontalScrollBar.Value = value.X;
                }
                if (hasVerticalBar)
                {
                    this.mVerticalScrollBar.Value = value.Y;
                }
                if (!this.mScrolling)
                {
                    ResumeLayout();
                }   
			}
		}
		[System.ComponentModel.DesignerSerializationVisibilityAttribute(System.ComponentModel.DesignerSerializationVisibility.Hidden)]
		[System.ComponentModel.Browsable(false)]
		public Size ScrollableSize
		{   
			get
			{
				return this.mScrollableSize;
			}
            // Accepted only when AutoScroll is off. With AutoScroll on, UpdateScrollBars
            // recomputes the size from the children and any assignment is ignored. An unchanged
            // value skips the bar refresh.
            set
            {
                bool sizeChanged = false;
                if (this.mScrollableSize != value)
                {
                    sizeChanged = true;
                }
                if (!this.mAutoScroll && sizeChanged)
                {
                    this.mScrollableSize = value;
                    this.UpdateScrollBars();
                }
            }
		}
        /// <summary>
        ///     Get or sets a value indicating whether the horizontal scrollbar is visible.
        /// </summary>
        [System.ComponentModel.DefaultValue(true)]
        [ControlUserModeAttribute(ControlUserModes.Intermediate)]
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.Description("Get or sets a value indicating whether the horizontal scrollbar is visible.")]
        public bool HorizontalScrollBarVisible
        {
            get
            {
                return this.mHorizontalScrollBarVisible;
            }
            set
            {
                // The flag is stored even before the bars exist, so it applies once
                // CreateScrollBars runs. The bar is shown only if the content also needs it.
                this.mHorizontalScrollBarVisible = value;
                if (mHorizontalScrollBar == null)
                {
                    return;
                }
                this.mHorizontalScrollBar.Visible = this.mHorizontalScrollBarVisible && mHorizontalScrollNeeded;
                // Requests a layout naming this bar and its Visible property. That runs OnLayout
                // and thus UpdateScrollBars, unless a scroll is in progress.
                base.PerformLayout(this.mHorizontalScrollBar, "Visible");
            }
        }
        /// <summary>
        /// Get or sets a value indicating whether the vertical scrollbar is visible.
        /// </summary>
        [System.ComponentModel.Category("Appearance")]
        [System.ComponentModel.DefaultValue(true)]
        [ControlUserModeAttribute(ControlUserModes.Intermediate)]
        [System.ComponentModel.Description("Get or sets a value indicating whether the vertical scrollbar is visible.")]
        public bool VerticalScrollBarVisible
        {
            get
            {
                return this.mVerticalScrollBarVisible;
            }
            set
            {
                this.mVerticalScrollBarVisible = value;
                if (this.mVerticalScrollBar != null)
                {
                    this.mVerticalScrollBar.Visible = this.mVerticalScrollBarVisible && mVerticalScrollNeeded;
                    base.PerformLayout(this.mVerticalScrollBar, "Visible");
                }
            }
        }

		public ScrollableControl()
		{
		}
		/// <summary>
		/// Touch scrolling is set here once the control has loaded, matching AutoScroll; later
		/// AutoScroll changes update it directly.
		/// </summary>
		protected override void OnLoad(System.EventArgs e)
		{
			base.OnLoad(e);
			this.UpdateTouchScroll();
		}
        private void CreateScrollBars()
        {
            // Bars are made only when neither exists, so turning AutoScroll on again reuses the
            // same pair. They start hidden until UpdateScrollBars finds them needed. Because they
            // sit in Controls, the measuring and moving loops skip them by reference.
            if (mHorizontalScrollBar == null && mVerticalScrollBar == null)
            {
                this.mHorizontalScrollBar = new ScrollBar
                {
                    Name = "HorzScrollbar",
                    Orientation = System.Windows.Forms.Orientation.Horizontal,
                    Visible = false
                };
                this.mVerticalScrollBar = new ScrollBar
                {
                    Name = "VertScrollbar",
                    Orientation = System.Windows.Forms.Orientation.Vertical,
                    Visible = false
                };
                this.AttachScrollBars(mHorizontalScrollBar, mVerticalScrollBar);
                Controls.AddRange(new[] { mHorizontalScrollBar, mVerticalScrollBar });
            }
        }

        private void UpdateTouchScroll()
		{
            if (mAutoScroll)
            {
                TouchScrollProvider.Enable(this);
            }
            else
            {
                TouchScrollProvider.Disable(this);
            }
		}

		protected override void Dispose(bool disposing)
		{
		    // Repeated Dispose calls return here.
		    if (this.IsDisposed)
		    {
		        return;
		    }

		    if (disposing)
		    {
		        // Handlers are removed before disposing, so the bars keep no delegates pointing
		        // back to this control. The fields are then nulled, which makes UpdateScrollBars
		        // return early afterwards.
		        if (mHorizontalScrollBar != null)
		        {
                    this.DetachScrollBar(this.mHorizontalScrollBar);
                    this.mHorizontalScrollBar.Dispose();
                    this.mHorizontalScrollBar = null;
                }
		        if (mVerticalScrollBar != null)
		        {
                    this.DetachScrollBar(this.mVerticalScrollBar);
                    this.mVerticalScrollBar.Dispose();
                    this.mVerticalScrollBar = null;
                }
		        TouchScrollProvider.Disable(this);
		    }
		    base.Dispose(disposing);
		}
		/// <summary>
		/// Raises Scroll to subscribers, then calls Update, which paints any invalidated areas at
		/// once so moved children appear during a drag.
		/// </summary>
		protected virtual void OnScroll(System.Windows.Forms.ScrollEventArgs e)
		{
			System.Windows.Forms.ScrollEventHandler scrollEventHandler = this.Scroll;
			if(scrollEventHandler != null)
			{
				scrollEventHandler(this, e);
			}
			this.Update();
		}
		/// <summary>
		/// Handles a bar's Scroll event by applying e.NewValue to that bar's axis and keeping the
		/// other axis from mScrollPosition. Layout is suspended while the children move, and the
		/// same event arguments are then forwarded through OnScroll.
		/// </summary>
		private void OnScrollBarScroll(object sender, System.Windows.Forms.ScrollEventArgs e)
		{
            ScrollBar scrollBar = sender as ScrollBar;
            if (scrollBar == null)
            {
                return;
            }
            this.SuspendLayout();
            if (scrollBar.Orientation == System.Windows.Forms.Orientation.Horizontal)
            {
                this.ScrollTo(new Point(e.NewValue, this.mScrollPosition.Y));
            }
            else
            {
                this.ScrollTo(new Point(this.mScrollPosition.X, e.NewValue));
            }
            this.ResumeLayout();
            this.OnScroll(e);
		}
		/// <summary>
		/// Runs while a bar's value is changing. BeginScroll sets mScrolling first, so layout
		/// passes triggered by moving children do not recompute bar ranges mid-drag. The other axis
		/// comes from mAppliedScrollPosition, the offset the children are actually at.
		/// </summary>
		private void OnScrollBarValueChanging(object sender, System.EventArgs e)
		{
            ScrollBar scrollBar = sender as ScrollBar;
            if (scrollBar != null)
            {
                this.BeginScroll();
                this.SuspendLayout();
                bool isHorizontal = scrollBar.Orientation == System.Windows.Forms.Orientation.Horizontal;
                if (isHorizontal)
                {
                    this.ScrollTo(new System.Drawing.Point(this.mHorizontalScrollBar.Value, this.mAppliedScrollPosition.Y));
                }
                else
                {
                    this.ScrollTo(new System.Drawing.Point(mAppliedScrollPosition.X, this.mVerticalScrollBar.Value));
                }
                this.ResumeLayout();
                // A ThumbTrack event carrying the bar's current value is raised here, whatever
                // caused the value to change.
                if (isHorizontal)
                {
                    this.OnScroll(new System.Windows.Forms.ScrollEventArgs(ScrollEventType.ThumbTrack, this.mHorizontalScrollBar.Value, System.Windows.Forms.ScrollOrientation.HorizontalScroll));
                }
                else
                {
                    this.OnScroll(new ScrollEventArgs(ScrollEventType.ThumbTrack, this.mVerticalScrollBar.Value, System.Windows.Forms.ScrollOrientation.VerticalScroll));
                }
            }
		}
		/// <summary>
		/// Closes the scroll opened in OnScrollBarValueChanging; EndScroll does nothing if no
		/// scroll is open.
		/// </summary>
		private void OnScrollBarValueChanged(object sender, System.EventArgs e)
		{
			this.EndScroll();
		}
		protected override void OnLayout(System.Windows.Forms.LayoutEventArgs e)
		{
            base.OnLayout(e);
            // While mScrolling is set, bar ranges and visibility are left alone; the ResumeLayout
            // in EndScroll brings the refresh once scrolling ends.
            if (!this.mScrolling)
            {
                this.UpdateScrollBars();
            }
		}
		protected override void OnMouseClick(System.Windows.Forms.MouseEventArgs e)
		{
			base.OnMouseClick(e);
            // Clicking the container itself selects it, giving it input focus.
            Select();
		}
        protected override void OnMouseWheel(System.Windows.Forms.MouseEventArgs e)
		{
            base.OnMouseWheel(e);
            // Each wheel event moves the bar by exactly one SmallChange, whatever the size of
            // Delta: 120 and 240 both move one step. A positive Delta lowers Value, scrolling up
            // or left. The vertical bar is preferred; the horizontal one is used only when no
            // vertical bar is visible.
            if (e.Delta == 0)
            {
                return;
            }
            if (mVerticalScrollBar != null && mVerticalScrollBar.Visible)
            {
                if (e.Delta > 0)
                {
                    this.mVerticalScrollBar.Value -= this.mVerticalScrollBar.SmallChange;
                }
                else
                {
                    this.mVerticalScrollBar.Value += this.mVerticalScrollBar.SmallChange;
                }
            }
            else
            {
                if (mHorizontalScrollBar != null && mHorizontalScrollBar.Visible)
                {
                    if (e.Delta > 0)
                    {
                        this.mHorizontalScrollBar.Value -= this.mHorizontalScrollBar.SmallChange;
                    }
                    else
                    {
                        this.mHorizontalScrollBar.Value += this.mHorizontalScrollBar.SmallChange;
                    }
                }
            }
		}
		protected override void OnResize(System.EventArgs e)
		{
			base.OnResize(e);
			// A resize changes the view size, so the need for bars, the page sizes and the bar
			// placement are all recomputed.
			this.UpdateScrollBars();
		}
		private void UpdateScrollBars()
        {
            // Both bars must exist, which means AutoScroll has been on at least once; before that,
            // ScrollableSize is stored with no visible effect.
            if (this.mHorizontalScrollBar == null || this.mVerticalScrollBar == null)
            {
                return;
            }

            Rectangle clientSize = this.DisplayRectangleInternal;
            // With AutoScroll on, the size is rebuilt from zero on every pass; with AutoScroll off,
            // the value set through ScrollableSize is kept.
            if (this.mAutoScroll)
            {
                this.mScrollableSize = System.Drawing.Size.Empty;

                // Only visible children count. The extent is the farthest Right and Bottom edge
                // measured from the client origin, so a child's own Left and Top offsets add to
                // the size.
                foreach(System.Windows.Forms.Control c in this.Controls)
                {
                    if (!c.Visible)
                    {
                        continue;
                    }
                    if (c == this.mHorizontalScrollBar)
                    {
                        continue;
                    }
                    if (c == this.mVerticalScrollBar)
                    {
                        continue;
                    }
                    if (this.mScrollableSize.Width < c.Right)
                    {
                        this.mScrollableSize.Width = c.Right;
                    }
                    if (this.mScrollableSize.Height < c.Bottom)
                    {
                        this.mScrollableSize.Height = c.Bottom;
                    }
                }
                // The children have been moved back by the scroll offset, so adding it restores
                // content coordinates. Example: a child with Right 150 while scrolled to X 50
                // gives a content width of 200.
                this.mScrollableSize = System.Drawing.Size.Add(mScrollableSize, new System.Drawing.Size(mScrollPosition));
            }
            // Example: a content width of 300 against a view width of 173 needs a horizontal bar;
            // a width equal to the view's does not.
            bool horizontalNeeded = mScrollableSize.Width > clientSize.Width;
            bool verticalNeeded = mScrollableSize.Height > clientSize.Height;
            // Visible is refreshed only when the need for a bar changes. SmallChange, LargeChange
            // and Maximum are refreshed on every pass, so content that grows, or a resize, while a
            // bar is already needed still gives the new range and page size.
            bool changeScroll = this.mHorizontalScrollNeeded != horizontalNeeded || this.mVerticalScrollNeeded != verticalNeeded;

            if (changeScroll)
            {
                this.mHorizontalScrollNeeded = horizontalNeeded;
                this.mVerticalScrollNeeded = verticalNeeded;

                this.mHorizontalScrollBar.Visible = this.mHorizontalScrollBarVisible && this.mHorizontalScrollNeeded;
                this.mVerticalScrollBar.Visible = this.mVerticalScrollBarVisible && this.mVerticalScrollNeeded;
            }
            // SmallChange is a tenth of the view, using integer division, so 173 gives 17.
            // LargeChange is one full view and Maximum is the content size.
            this.mHorizontalScrollBar.SmallChange = clientSize.Width / 10;
            this.mVerticalScrollBar.SmallChange = clientSize.Height / 10;

            this.mVerticalScrollBar.Maximum = this.mScrollableSize.Height;
            this.mHorizontalScrollBar.Maximum = this.mScrollableSize.Width;
            this.mVerticalScrollBar.LargeChange = clientSize.Height;
            this.mHorizontalScrollBar.LargeChange = clientSize.Width;

            // Bars are placed in the strips that DisplayRectangleInternal leaves below and to the
            // right of the view, then brought in front of any children overlapping them. The
            // bounds of an unneeded bar are not touched.
            if (this.mHorizontalScrollNeeded)
            {
                this.mHorizontalScrollBar.Bounds = new System.Drawing.Rectangle(clientSize.Left, clientSize.Bottom, clientSize.Width, mHorizontalScrollBar.Height);
                this.mHorizontalScrollBar.BringToFront();
            }
            if (this.mVerticalScrollNeeded)
            {
                this.mVerticalScrollBar.Bounds = new System.Drawing.Rectangle(clientSize.Right, clientSize.Top, mVerticalScrollBar.Width, clientSize.Height);
                this.mVerticalScrollBar.BringToFront();
            }
		}
        /// <summary>
        /// With AutoScroll off, only the offset is stored, which moves the DisplayRectangle origin.
        /// With AutoScroll on, children move by the change from the offset already applied, not by
        /// the absolute offset, since their Locations already include earlier scrolling. Example:
        /// applied (0,0) and target (0,40) give a delta of (0,−40), so a child at (10,60) moves to
        /// (10,20).
        /// </summary>
        private void ScrollTo(System.Drawing.Point scrollTo)
        {
            if (!this.mAutoScroll)
            {
                this.mScrollPosition = scrollTo;
            }
            else
            {
                Point point = Point.Subtract(this.mAppliedScrollPosition, new System.Drawing.Size(scrollTo));
                this.mScrollPosition = scrollTo;

                foreach(System.Windows.Forms.Control c in this.Controls)
                {
                    Point payload = c.Location;
                    if (c == this.mHorizontalScrollBar)
                    {
                        continue;
                    }
                    if (c == this.mVerticalScrollBar)
                    {
                        continue;
                    }
                    payload.Offset(point);
                    c.Location = payload;
                }           
                // Recording the applied offset keeps the next call's delta right; without it, the
                // next call would move the children again by the full offset.
                this.mAppliedScrollPosition = this.mScrollPosition;
            }
		}
		/// <summary>
		/// Hooks all three bar events; null entries are skipped.
		/// </summary>
		private void AttachScrollBars(params ScrollBar[] scrollBars)
		{
			ScrollBar[] array = scrollBars;
			for(int i = 0; i < array.Length; i++)
			{
				ScrollBar scrollBar = array[i];
				if(scrollBar != null)
				{
					scrollBar.Scroll += new System.Windows.Forms.ScrollEventHandler(this.OnScrollBarScroll);
					scrollBar.ValueChanging += new System.EventHandler(this.OnScrollBarValueChanging);
					scrollBar.ValueChanged += new System.EventHandler(this.OnScrollBarValueChanged);
				}
			}
		}
        /// <summary>
        /// Removal works because delegates built from the same instance method and target compare
        /// equal.
        /// </summary>
        private void DetachScrollBar(ScrollBar scrollBar)
        {    
            scrollBar.Scroll -= new System.Windows.Forms.ScrollEventHandler(this.OnScrollBarScroll);
            scrollBar.ValueChanging -= new System.EventHandler(this.OnScrollBarValueChanging);
            scrollBar.ValueChanged -= new System.EventHandler(this.OnScrollBarValueChanged);
			
		}
		/// <summary>
		/// Only sets the flag; calling it while a scroll is already in progress changes nothing.
		/// </summary>
		internal void BeginScroll()
		{
            if (!this.mScrolling)
            {
                this.mScrolling = true;
            }
        }
		/// <summary>
		/// Reapplies the current offset with layout suspended so the children match
		/// mScrollPosition, then clears mScrolling, and only then resumes layout. This order means
		/// a layout pass run by ResumeLayout sees no scroll in progress, so OnLayout refreshes the
		/// bars.
		/// </summary>
		internal void EndScroll()
		{
            if (this.mScrolling)
            {
                this.SuspendLayout();
                this.ScrollTo(this.mScrollPosition);
                this.mScrolling = false;
                this.ResumeLayout();
            }
		}
	}
}
