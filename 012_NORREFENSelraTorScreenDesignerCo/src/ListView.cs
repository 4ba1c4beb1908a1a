/*
 * Draws a vertically scrolling grid of item images and lets the user select one by tapping it, or
 * move the view by dragging and flicking. Items are laid out left to right, mItemsPerRow to a row,
 * with each row mItemSize.Height tall, and OnPaint and OnMouseUp walk that same layout to draw and
 * to hit-test. The mouse handlers share transient fields that decide whether a press is a click or
 * a drag, and a quick release leaves a speed in mAccel that OnPaint uses up over later repaints.
 * Setting SelectedItemIndex raises SelectedIndexChanged and then scrolls the selected row toward
 * the top when the content does not fit.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    #region Namespace - System

    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Drawing;
    using System.Drawing.Design;
    using System.Windows.Forms;
    using System.Xml.Serialization;

    #endregion

    #region Namespace - SelraTor

    using Controls;
    using Controls.Editor;
    using NORREFEN.SelraTor.Controls.ResourceManager;
    using Events;

    #endregion

    [Serializable]
    public class ListView : UserControl
    {
        #region Events

        /// <summary>
        /// Vertical scroll position in pixels, added to each row's top; PerformScroll keeps it at
        /// zero or below, so content only ever moves up.
        /// </summary>
        [NonSerialized]
        private float                                       mOffset;
        [NonSerialized]
        private bool                                        mMouseDown;
        /// <summary>
        /// Pointer position at the last drag step; OnMouseMove scrolls by the Y difference from it
        /// and then moves it forward.
        /// </summary>
        [NonSerialized]
        private Point                                       mStartPoint;
        /// <summary>
        /// Where the current press began; it stays empty when the content fits, which OnMouseMove
        /// treats as locked.
        /// </summary>
        [NonSerialized]
        private Point                                       mMouseDownPoint;
        /// <summary>
        /// Becomes true once the pointer leaves the dead zone around the press, turning the gesture
        /// from a click into a drag.
        /// </summary>
        [NonSerialized]
        private bool                                        mShouldScroll;
        [NonSerialized]
        private DateTime                                    mStartMouseDownTime;
        /// <summary>
        /// Fling speed in pixels per repaint; while it is above zero, each OnPaint moves the view
        /// by this much and requests another paint.
        /// </summary>
        [NonSerialized]
        private float                                       mAccel;
        [NonSerialized]
        private int                                         mPerformTicks;
        /// <summary>
        /// Amount taken off mAccel every tenth repaint, set to a twentieth of the starting speed so
        /// the fling stops after about 200 repaints.
        /// </summary>
        [NonSerialized]
        private float                                       mDeaccel;
        /// <summary>
        /// Signed drag distance of the flick (press Y minus release Y); only its sign is used, to
        /// pick the fling direction.
        /// </summary>
        [NonSerialized]
        private int                                         mAcelDist;
        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<SelectedIndexChangedEventArgs> SelectedIndexChangedEvent;

        #endregion

        #region Event Handling

        public event EventHandler<SelectedIndexChangedEventArgs> SelectedIndexChanged
        {
            // Adds the handler without a lock: if another thread replaced the delegate between the
            // read and the exchange, the loop reads again and retries.
            add
            {
                EventHandler<SelectedIndexChangedEventArgs> original;
                EventHandler<SelectedIndexChangedEventArgs> current = SelectedIndexChangedEvent;
                do
                {
                    original = current;

                    var updated = (EventHandler<SelectedIndexChangedEventArgs>)Delegate.Combine(original, value);

                    current = System.Threading.Interlocked.CompareExchange(ref SelectedIndexChangedEvent, updated, original);
                }
                while (current != original);
            }
            // Removes the handler with the same compare-and-retry loop as add.
            remove
            {
                EventHandler<SelectedIndexChangedEventArgs> original;
                EventHandler<SelectedIndexChangedEventArgs> current = SelectedIndexChangedEvent;
                do
                {
                    original = current;

                    var updated = (EventHandler<SelectedIndexChangedEventArgs>)Delegate.Remove(original, value);

                    current = System.Threading.Interlocked.CompareExchange(ref SelectedIndexChangedEvent, updated, original);
                }
                while (current != original);
            }
        }

        /// <summary>
        /// Copies the delegate to a local first, so a handler removed on another thread between the
        /// null check and the call cannot cause a null invocation.
        /// </summary>
        private void OnSelectedIndexChanged(int previousIndex, int selectedIndex)
        {
            EventHandler<SelectedIndexChangedEventArgs> handler = SelectedIndexChangedEvent;

            if (handler == null)
            {
                return;
            }

            handler(this, new SelectedIndexChangedEventArgs(previousIndex, selectedIndex));
        }

        #endregion

        #region Internal Fields

        private readonly List<ListViewItem> mItems            = new List<ListViewItem>();
        private          Size               mItemSize         = new Size(200, 40);
        private          int                mItemsPerRow      = 1;
        private          int                mSelectedItemIndex = -1;
        private          bool               mPlayAudioOnClick = true;

        #endregion

        /// <summary>
        /// User painting with double buffering avoids flicker during drag and fling repaints, and
        /// Selectable lets the control take focus.
        /// </summary>
        public ListView()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, true);
            SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.SupportsTransparentBackColor, true);
            SetStyle(ControlStyles.StandardDoubleClick, true);
            SetStyle(ControlStyles.Selectable, true);

            InitializeComponent();
        }

        /// <summary>
        /// Draws the visible cells, then in the finally block advances any fling by one step, so
        /// the animation also continues on paints that return early.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            try
            {
                if (Width  <= 0 ||
                    Height <= 0 ||
                    mItems.Count == 0)
                {
                    return;
                }

                var itemSize = GetItemSize();

                // Top of the current row in content coordinates, before mOffset is added.
                var urow = 0f;

                var count = 0;
                var cell  = 0;

                foreach (var item in mItems)
                {
                    try
                    {
                        // A new row starts every mItemsPerRow items; for example, with 3 per row,
                        // items 0, 3 and 6 start rows at 0, 40 and 80 for a 40-pixel height.
                        var newRow = count % mItemsPerRow == 0;

                        if (newRow)
                        {
                            if (count > 0)
                            {
                                urow += itemSize.Height;
                            }

                            cell = 0;
                        }
                        else
                        {
                            cell++;
                        }

                        // A null item still takes up its cell, because count grows in the finally
                        // block, but nothing is drawn for it.
                        if (item == null)
                        {
                            continue;
                        }

                        // Skips rows that lie wholly above the visible area.
                        if (urow + itemSize.Height < mOffset * -1f)
                        {
                            continue;
                        }

                        // Rows are in top-to-bottom order, so once a row starts below the bottom
                        // edge, no later item can be visible.
                        if (urow + mOffset > Height)
                        {
                            break;
                        }

                        var image = item.Inactive;

                        // The selected item is drawn with its Active image and the rest with
                        // Inactive; an item without the chosen image leaves its cell blank.
                        if (item == SelectedItem)
                        {
                            image = item.Active;
                        }

                        if (image != null)
                        {
                            e.Graphics.DrawImage(image, cell * itemSize.Width, urow + mOffset, itemSize.Width, itemSize.Height);
                        }
                    }
                    finally
                    {
                        count++;
                    }
                }
            }
            finally
            {
                if (mAccel > 0f &&
                    !IsDisposed)
                {
                    // A positive distance means the finger moved up, so the offset decreases and
                    // the content keeps moving in the drag direction.
                    if (mAcelDist > 0)
                    {
                        mOffset -= mAccel;
                    }
                    else
                    {
                        mOffset += mAccel;
                    }

                    // Clamping stops the fling at either end; mAccel itself is not reset, so
                    // repaints continue until it runs down.
                    mOffset = PerformScroll(mOffset);

                    var ticks = mPerformTicks++;

                    // The post-increment reads the old count, so the first fling paint (tick 0)
                    // already reduces the speed, and then every tenth paint does.
                    if (ticks % 10 == 0)
                    {
                        mAccel -= mDeaccel;
                    }

                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Starts a gesture: it ignores a second press while one is active and stops any running
        /// fling.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            if (mMouseDown ||
                mItems.Count == 0)
            {
                return;
            }

            mAccel = 0f;

            try
            {
                mMouseDown = true;

                var setup  = FindCount();
                // When all rows fit within the height, no press point is recorded, so OnMouseMove
                // will not scroll, but OnMouseUp still treats the release as a click.
                var locked = setup * mItemSize.Height < Height ||
                             !mMouseDownPoint.IsEmpty;

                if (!locked)
                {
                    mShouldScroll       = false;
                    mStartMouseDownTime = DateTime.Now;
                    mMouseDownPoint     = e.Location;
                }
            }
            finally
            {
                Invalidate();
            }
        }

        /// <summary>
        /// Ends a gesture: a release without dragging selects the item under the pointer, and a
        /// drag released within 400 ms starts a fling.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            if (!mMouseDown)
            {
                return;
            }

            try
            {
                if (!mShouldScroll)
                {
                    // This walk must match the layout in OnPaint exactly, or clicks will land on
                    // different cells than the ones drawn.
                    var itemSize = GetItemSize();
                    var lastItem = 0;
                    var row      = 0f;
                    var countRow = 0;

                    foreach (var item in mItems)
                    {
                        try
                        {
                            var draw = lastItem % mItemsPerRow == 0;

                            if (draw)
                            {
                                countRow = 0;

                                if (lastItem > 0)
                                {
                                    row += itemSize.Height;
                                }
                            }
                            else
                            {
                                countRow++;
                            }

                            if (item == null)
                            {
                                continue;
                            }

                            if (row + itemSize.Height < mOffset * -1f)
                            {
                                continue;
                            }

                            if (row + mOffset > Height)
                            {
                                break;
                            }

                            var rect = new RectangleF(countRow * itemSize.Width, row + mOffset, itemSize.Width, itemSize.Height);

                            if (!rect.Contains(e.Location))
                            {
                                continue;
                            }

                            var alreadySet = mSelectedItemIndex == lastItem;

                            // Clicking the already selected item does nothing, so no event is
                            // raised and no sound plays.
                            if (alreadySet == false)
                            {
                                // Goes through the property, so the change event fires and the
                                // view may scroll the new item to the top.
                                SelectedItemIndex = lastItem;

                                if (mPlayAudioOnClick)
                                {
                                    Sound.PlaySound();
                                }
                            }

                            // Only one cell can contain the point, so the walk stops at the first
                            // match.
                            break;
                        }
                        finally
                        {
                            lastItem++;
                        }
                    }

                    return;
                }

                var autospeed = DateTime.Now.Subtract(mStartMouseDownTime);

                if (autospeed.TotalMilliseconds < 400)
                {
                    mPerformTicks = 0;
                    mAcelDist     = mMouseDownPoint.Y - e.Y;
                    autospeed     = DateTime.Now.Subtract(mStartMouseDownTime);
                    // Speed is the drag distance per millisecond times 8; for example, 100 pixels
                    // in 200 ms gives 4 pixels per repaint and a decrease of 0.2.
                    mAccel        = Math.Abs(mAcelDist) / (float)autospeed.TotalMilliseconds * 8f;
                    mDeaccel      = mAccel / 20f;

                    Invalidate();
                }
            }
            finally
            {
                // Clearing these fields in finally returns the next press to its starting state,
                // even if the click path returned early.
                mMouseDownPoint = Point.Empty;
                mStartPoint     = Point.Empty;
                mShouldScroll   = false;
                mMouseDown      = false;
            }
        }

        /// <summary>
        /// Drag scrolling happens only after the pointer moves out of a 10 by 10 pixel box centred
        /// on the press point, so small jitter during a tap still counts as a click.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            if (!mMouseDown ||
                mItems.Count == 0)
            {
                return;
            }

            try
            {
                var setup  = FindCount();
                var locked = setup * mItemSize.Height < Height ||
                             mMouseDownPoint.IsEmpty;

                if (locked)
                {
                    return;
                }

                if (mShouldScroll)
                {
                    // Moving the pointer up makes the Y difference positive, so the offset drops
                    // and the content follows the pointer.
                    mOffset     = mOffset - (mStartPoint.Y - e.Location.Y);
                    mOffset     = PerformScroll(mOffset);
                    mStartPoint = e.Location;
                    return;
                }

                var area   = new Rectangle(mMouseDownPoint.X - 5, mMouseDownPoint.Y - 5, 10, 10);
                var exceed = !area.Contains(e.Location);

                if (exceed)
                {
                    mStartPoint   = e.Location;
                    mShouldScroll = true;
                }
            }
            finally
            {
                Invalidate();
            }
        }

        /// <summary>
        /// With more than one item per row, the cells split the control width evenly (300 pixels at
        /// 3 per row gives 100 each) and the configured width is ignored; the height is always
        /// mItemSize.Height.
        /// </summary>
        private SizeF GetItemSize()
        {
            while (true)
            {
                if (mItemsPerRow <= 1)
                {
                    return mItemSize;
                }

                return new SizeF((float)Width / mItemsPerRow, mItemSize.Height);
            }
        }

        /// <summary>
        /// Returns the number of rows, rounded up: 7 items at 3 per row gives 2 + 1 = 3. An empty
        /// list counts as one row.
        /// </summary>
        private int FindCount()
        {
            var countIn = 0;

            while (true)
            {
                if (mItems.Count == 0)
                {
                    return 1;
                }

                if (mItems.Count % mItemsPerRow != 0)
                {
                    countIn = 1;
                }

                break;
            }

            return mItems.Count / mItemsPerRow + countIn;
        }

        /// <summary>
        /// Clamps an offset to the range from minus (content height minus control height) up to 0;
        /// with 3 rows of 40 and a height of 100, the valid range is -20 to 0, and content that
        /// fits always gives 0.
        /// </summary>
        private float PerformScroll(float y)
        {
            var item = FindCount();

            while (true)
            {
                if (item * mItemSize.Height < Height)
                {
                    y = 0;
                    break;
                }

                if (y > 0f)
                {
                    y = 0;
                    break;
                }

                if (y < -(item * mItemSize.Height - Height))
                {
                    y = -item * mItemSize.Height + Height;
                }

                break;
            }

            return y;
        }

        /// <summary>
        /// Scrolls so the row of the selected item is at the top, clamped to the valid range; it is
        /// skipped during a press so that a selection made on release does not jump the view
        /// mid-gesture.
        /// </summary>
        private void PerformMoveMouse()
        {
            try
            {
                if (mMouseDown)
                {
                    return;
                }

                var fits = FindCount() * mItemSize.Height < Height;

                if (fits == false)
                {
                    // A negative index gives an offset of zero or above, which PerformScroll
                    // clamps to 0, so clearing the selection scrolls to the top.
                    var max = -(mSelectedItemIndex / mItemsPerRow) * mItemSize.Height;
                    mOffset = PerformScroll(max);
                }
            }
            finally
            {
                Invalidate();
            }
        }

        /// <summary>
        /// On an explicit dispose, it drops all subscribers and empties the item list before the
        /// base control releases its resources.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            while (true)
            {
                if (disposing == false)
                {
                    break;
                }

                SelectedIndexChangedEvent = null;
                mItems.Clear();

                break;
            }

            base.Dispose(disposing);
        }

        #region Initialize Components

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.BackgroundImageLayout = ImageLayout.None;
            this.ForeColor = DrawingSettings.General.ForeColor;
            this.Font = DrawingSettings.General.FontRegular;
            this.Name = "ListView";
            this.Size = new Size(100, 35);
            this.ResumeLayout(false);
        }

        #endregion

        /// <summary>
        /// Returns the live list, so changes made through it are seen by the next paint and hit
        /// test.
        /// </summary>
        [Category("Data")]
        [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Description("Get or sets the drawing images.")]
        [ControlUserMode(ControlUserModes.Designer)]
        public List<ListViewItem> Items => mItems;

        [Category("Data")]
        [Description("Get or sets the size of item element.")]
        [ControlUserMode(ControlUserModes.Designer)]
        public Size ItemSize
        {
            get
            {
                return mItemSize;
            }

            // Rejects sizes with a width or height below 1 with ArgumentException; an unchanged
            // value skips the repaint.
            set
            {
                while (true)
                {
                    if (value.IsEmpty ||
                        value.Width < 1 ||
                        value.Height < 1)
                    {
                        throw new ArgumentException("ItemSize");
                    }

                    var isSame = mItemSize == value;

                    if (isSame)
                    {
                        return;
                    }

                    mItemSize = value;
                    Invalidate();

                    break;
                }
            }
        }

        [Category("Data")]
        [Description("Get or sets the number of items per row.")]
        [ControlUserMode(ControlUserModes.Designer)]
        public int ItemsPerRow
        {
            get
            {
                return mItemsPerRow;
            }

            // Values below 1 throw, which also keeps the divisions and remainders by mItemsPerRow
            // in layout and FindCount safe from zero.
            set
            {
                while (true)
                {
                    var exceed = value < 1;

                    if (exceed)
                    {
                        throw new ArgumentException("ViewItemPerRow");
                    }

                    while (true)
                    {
                        if (mItemsPerRow == value)
                        {
                            return;
                        }

                        mItemsPerRow = value;
                        Invalidate();

                        break;
                    }

                    break;
                }
            }
        }

        [Category("Data")]
        [Description("Gets the selected list index.")]
        [ControlUserMode(ControlUserModes.Runtime)]
        [XmlIgnore]
        public int SelectedItemIndex
        {
            get
            {
                return mSelectedItemIndex;
            }

            // Any value is accepted without a range check; SelectedItem returns null when the
            // index does not refer to an item. The event is raised before the view scrolls.
            set
            {
                var previous = -1;

                while (true)
                {
                    if (mSelectedItemIndex == value)
                    {
                        break;
                    }

                    previous = mSelectedItemIndex;

                    while (true)
                    {
                        mSelectedItemIndex = value;
                        OnSelectedIndexChanged(previous, mSelectedItemIndex);

                        break;
                    }

                    PerformMoveMouse();

                    break;
                }
            }
        }

        [Category("Data")]
        [Browsable(false)]
        [XmlIgnore]
        [Description("Gets the selected item.")]
        public ListViewItem SelectedItem
        {
            // Returns null for an empty list or an index outside 0 to Count - 1, so callers must
            // handle having no selection.
            get
            {
                ListViewItem item = null;

                while (true)
                {
                    var search = mItems.Count == 0 ||
                                 mSelectedItemIndex < 0 ||
                                 mSelectedItemIndex     > mItems.Count - 1;

                    if (search)
                    {
                        break;
                    }

                    item = mItems[mSelectedItemIndex];

                    break;
                }

                return item;
            }
        }

        [Category("Behavior")]
        [DefaultValue(typeof(bool), "True")]
        [Description("Get or sets whether the sound will play on click.")]
        [ControlUserMode(ControlUserModes.Designer)]
        public bool PlayAudioOnClick
        {
            get
            {
                return mPlayAudioOnClick;
            }

            set
            {
                while (true)
                {
                    if (mPlayAudioOnClick == value)
                    {
                        break;
                    }

                    mPlayAudioOnClick = value;

                    break;
                }
            }
        }
    }
}
