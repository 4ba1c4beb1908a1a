/*
 * Draws a horizontal strip of notification items, one fixed 57×50 cell per item, and links each
 * item to data connections. The drawing is cached: setters, data updates and mouse actions set the
 * Configure flag, and the next OnPaint rebuilds the mBackground bitmap through CreateBackground,
 * which uses DrawIndexImage and DrawBubble for each cell. GetConnectionProperties rebuilds a flat
 * list with three entries per item (counter, image index, impulse) followed by one trailing entry
 * for the whole control. SetValue, SetConnectionParameters and the mouse handlers locate entries
 * by that position. Incoming values change item counters, images or Enabled, and a left click on a
 * cell sends a true/false pulse on the item's impulse connection and can switch the screen viewer
 * to the item's destination.
 */
using Convert = System.Convert;
using System;
using System.Globalization;
using System.Collections.Specialized;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Windows.Forms;
using System.Windows.Forms.Design;

using NORREFEN.SelraTor.Controls;
using NORREFEN.SelraTor.Controls.ResourceManager;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    [ToolboxBitmap(typeof(NotificationBar), "NotificationBar.ico")]
    [Serializable]
    [Category("General")]
    [Designer(typeof(ControlDesigner))]
    public class NotificationBar : BaseSkinControl, IControlInterface
    {
        /// <summary>
        /// Dirty flag for the cached background; it starts true so the first paint builds the
        /// bitmap, and OnPaint clears it after rebuilding.
        /// </summary>
        [NonSerialized]
        private bool Configure = true;

        /// <summary>
        /// Width in pixels of one item cell; OnResize sizes the control to this times the item
        /// count, and mouse hit-testing divides X by it.
        /// </summary>
        public static readonly int ItemWidth = 57;

        /// <summary>
        /// Height in pixels of every cell and of the control itself.
        /// </summary>
        public static readonly int ItemHeight = 50;

        /// <summary>
        /// Static and shared by every instance: set when a skin change starts, so only the first
        /// instance to finish the change rebuilds the shared selection image.
        /// </summary>
        private static bool CreateItemSelection;

        /// <summary>
        /// Static highlight drawn behind selected items; one bitmap is shared by all instances and
        /// is replaced after each skin change.
        /// </summary>
        private static Image ImageItemSelection;

        /// <summary>
        /// Static fallback image drawn when an item has no usable image at its ActiveImageIndex.
        /// </summary>
        private static readonly Image ImageUnknowIndex;

        /// <summary>
        /// Cached rendering of all cells, rebuilt by CreateBackground and stretched over the
        /// control in OnPaint.
        /// </summary>
        [NonSerialized]
        private Image mBackground;

        /// <summary>
        /// Cell index under the last left mouse press, computed as floor(X / ItemWidth); it is read
        /// again on mouse up.
        /// </summary>
        [NonSerialized]
        private int sSelectionShiftIndex;

        /// <summary>
        /// Position in mConnectionProperties of the pressed item's impulse entry, always cell * 3 +
        /// 2.
        /// </summary>
        [NonSerialized]
        private int mSelectionConnectionIndex;

        /// <summary>
        /// True between a left press and the following left release; it makes the pressed cell draw
        /// in its active colors and ignores a second press.
        /// </summary>
        [NonSerialized]
        private bool mSelectionShiftStarted;

        /// <summary>
        /// In test mode SetValue changes every item regardless of connections, and clicks raise no
        /// ControlValueChanged events.
        /// </summary>
        [NonSerialized]
        private bool mTestMode;

        /// <summary>
        /// Counts SetValue calls made in test mode, so selection toggles on every tenth call.
        /// </summary>
        [NonSerialized]
        private int mTestCycle;

        /// <summary>
        /// Flat connection list: entries 3k, 3k+1 and 3k+2 belong to item k (counter, image index,
        /// impulse), and the last entry drives Enabled.
        /// </summary>
        private ConnectionPropertyCollection mConnectionProperties;

        /// <summary>
        /// Raised with the impulse connection string and true on a left press, then false on
        /// release, for the clicked cell.
        /// </summary>
        [field: DebuggerBrowsable(DebuggerBrowsableState.Never)]
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            get { return null; }
        }

        [ControlUserMode(ControlUserModes.ReadWriteProperty)]
        [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
        [Category("Appearance")]
        [Description("Get or sets drawing mode.")]
        public override SmoothingMode DrawingMode
        {
            get { return base.DrawingMode; }
            // Only an actual change marks the cache dirty; unlike Font there is no Invalidate, so
            // the new mode shows at the next repaint.
            set
            {
                if (base.DrawingMode != value)
                {
                    base.DrawingMode = value;

                    Configure = true;
                }
            }
        }

        [DefaultValueEx(typeof(Font), "NotificationBar.Font")]
        [Description("Get or sets the item font.")]
        [ControlUserMode(ControlUserModes.ReadWriteProperty)]
        [Category("Appearance")]
        public override Font Font
        {
            get { return base.Font; }
            set
            {
                // Equality is taken before assigning, so setting the same font does not force a
                // rebuild and repaint.
                bool equals = base.Font == value;

                base.Font = value;

                if (equals == false)
                {
                    Configure = true;

                    Invalidate();
                }
            }
        }

        [DefaultValueEx(typeof(Color), "NotificationBar.ForeColor")]
        [Description("Get or sets the color of the font style.")]
        [ControlUserMode(ControlUserModes.ReadAndWriteEvent | ControlUserModes.ReadWriteProperty)]
        [Category("Appearance")]
        public override Color ForeColor
        {
            get { return base.ForeColor; }
            set
            {
                // The bubble text is drawn with ForeColor, so a change has to rebuild the cached
                // bitmap.
                bool equals = base.ForeColor == value;

                base.ForeColor = value;

                if (equals == false)
                {
                    Configure = true;

                    Invalidate();
                }
            }

        }

        [DefaultValueEx(typeof(Color), "NotificationBar.ForeColorOutline")]
        [Description("Get or sets the outline forecolor.")]
        [ControlUserMode(ControlUserModes.ReadAndWriteEvent | ControlUserModes.ReadWriteProperty)]
        [Category("Appearance")]
        public override Color ForeColorOutline
        {
            get { return base.ForeColorOutline; }
            set
            {
                // Marks the cache dirty without invalidating; the outline color takes effect when
                // something else triggers a repaint.
                bool equals = base.ForeColorOutline == value;

                base.ForeColorOutline = value;

                if (equals == false)
                {
                    Configure = true;
                }
            }

        }

        [DefaultValue(typeof(bool), "False")]
        [Description("Get or sets the glow effect of font style.")]
        [ControlUserMode(ControlUserModes.ReadAndWriteEvent | ControlUserModes.ReadWriteProperty)]
        [Category("Appearance")]
        public override bool ShowGlow
        {
            get { return base.ShowGlow; }
            set
            {
                // Glow is applied only to the counter text in DrawBubble, so a change just marks
                // the cache dirty.
                bool equals = base.ShowGlow == value;

                base.ShowGlow = value;

                if (equals == false)
                {
                    Configure = true;
                }
            }
        }

        [Description("Get or sets the screen destination.")]
        [Category("Destination Screen")]
        [ControlUserMode(ControlUserModes.ReadWriteProperty)]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DestinationScreen
        {
            // Always reads as empty and ignores writes; destinations are kept on each item
            // instead.
            get { return string.Empty; }
            set { }
        }

        [Description("Gets the list of notifiactionbar items.")]
        [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Category("Data")]
        public NotificationBarItemCollection Items
        {
            get
            {
                return mItems;
            }
            // Copies the given items into the existing collection rather than replacing it, so the
            // CollectionChanged handler attached in the constructor stays in place.
            set
            {
                // Assigning the collection to itself must return here, because the Clear below
                // would otherwise empty the source before it is copied.
                if (mItems == value)
                {
                    return;
                }

                mItems.Clear();

                // A null value leaves the collection empty; the while with an unconditional break
                // runs the copy at most once.
                bool condition = value != null;

                while (condition)
                {
                    foreach (NotificationBarItem item in value)
                    {
                        mItems.Add(item);
                    }

                    break;
                }

                Configure = true;

                Invalidate();
            }
        }

        [Description("Gets the web ietm size.")]
        [Category("Appearance")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Web)]
        [Browsable(false)]
        public Size WebItemSize
        {
            // Size of one cell, 57×50, exposed for the web serialization mode.
            get { return new Size(ItemWidth, ItemHeight); }
        }

        [Description("Gets the font of number.")]
        [Category("Appearance")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Web)]
        [Browsable(false)]
        public Font WebFontNumber
        {
            get { return DrawingSettings.NotificationBar.FontNumber; }
        }

        [Description("Gets the web image of selected item.")]
        [Category("Appearance")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Web)]
        [Browsable(false)]
        public Image WebImageSelectedItem
        {
            get { return ImageItemSelection; }
        }

        [Description("Gets the web image of no founded item.")]
        [Category("Appearance")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Web)]
        [Browsable(false)]
        public Image WebImageItemIndexNotFound
        {
            // Builds a new bitmap on every read, and the caller owns it; the fallback icon is
            // drawn centered in the cell with inactive skin colors.
            get
            {
                Image image = new Bitmap(ItemWidth, ItemHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                using (Graphics graphics = Graphics.FromImage(image))
                {
                    DrawIndexImage(graphics, ImageUnknowIndex, Point.Empty, true, false);
                }

                return image;
            }
        }

        [Description("Gets the web image of counter bubble.")]
        [Category("Appearance")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Serialization(SerializationMode.Web)]
        [Browsable(false)]
        public Image WebImageCounterBubble
        {
            // Returns a strip four cells wide holding empty bubbles sized for 1, 2, 3 and 4 digits
            // (widths 18, 28, 38 and 48), one per cell, with no numbers drawn; each read builds a
            // new bitmap.
            get
            {
                using (Pen pen = new Pen(Color.FromArgb(0, 0, 0), 1))
                {
                    // The gradient rectangle is fixed at 100×20 and is not aligned to any bubble,
                    // so bubbles in different cells pick up different parts of the gradient.
                    using (Brush background = new LinearGradientBrush(new Rectangle(0, 0, 100, 20), DrawingSettings.NotificationBar.FillColorCounter1, DrawingSettings.NotificationBar.FillColorCounter2, DrawingSettings.NotificationBar.FillColorGradientAngleCounter))
                    {
                        var image = new Bitmap(ItemWidth * 4, ItemHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

                        using (var graphics = Graphics.FromImage(image))
                        {
                            graphics.SmoothingMode = DrawingMode;

                            for (int i = 0; i < 4; i++)
                            {
                                switch (i)
                                {
                                    case 0:
                                        DrawBubble(graphics, 1, i, false, background, pen);
                                        break;
                                    case 1:
                                        DrawBubble(graphics, 10, i, false, background, pen);
                                        break;
                                    case 2:
                                        DrawBubble(graphics, 100, i, false, background, pen);
                                        break;
                                    case 3:
                                        DrawBubble(graphics, 1000, i, false, background, pen);
                                        break;
                                }
                            }
                        }

                        return image;
                    }
                }
            }
        }

        /// <summary>
        /// Only stores the flag; it does not redraw and does not reset mTestCycle, which Reset
        /// does.
        /// </summary>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            bool equals = mTestMode == isTestMode;

            if (equals == false)
            {
                mTestMode = isTestMode;
            }
        }

        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // Entry point for incoming data: it accepts only byte, short, int, long and bool
            // values and applies them to items, or to Enabled when the value arrives on the
            // trailing connection.
            bool changed = false;
            bool condition;
            long value;

            // Without connection entries nothing can match, so the value is ignored.
            if (mConnectionProperties == null || mConnectionProperties.Count == 0)
            {
                return;
            }

            if (this.HasValue(e) == false)
            {
                return;
            }

            // condition ends up true for every type except the four integer types and bool, so all
            // other values are dropped.
            if (e.Value is byte || e.Value is int || e.Value is short || e.Value is long)
            {
                condition = false;
            }
            else
            {
                condition = (e.Value is bool) == false;
            }

            if (condition)
            {
                return;
            }

            // In test mode every item is updated whatever the connection string: a value of 3
            // gives each item a Counter of 30, and selection flips on calls 0, 10, 20 and so on of
            // mTestCycle.
            if (mTestMode)
            {
                foreach (NotificationBarItem item in mItems)
                {
                    if (mTestCycle % 10 == 0)
                    {
                        item.Selected = !item.Selected;
                    }

                    item.Counter = Convert.ToInt32(e.Value, CultureInfo.InvariantCulture) * 10;

                    changed = true;
                }

                mTestCycle++;
            }
            else if (e.Value is bool && string.Compare(mConnectionProperties[mConnectionProperties.Count - 1].ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
            {
                Enabled = (bool)e.Value;
            }
            else
            {
                // Any other accepted value is widened to long and then cast to int when stored, so
                // a bool on an item connection is stored as 1 or 0.
                value = Convert.ToInt64(e.Value, CultureInfo.InvariantCulture);

                foreach (NotificationBarItem item in mItems)
                {
                    if (item == null)
                    {
                        continue;
                    }

                    // One connection string may feed both the counter and the image index of the
                    // same item, and several items, since every match is applied.
                    if (string.Compare(item.ConnectionStringCounter, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        item.Counter = (int)value;

                        changed = true;
                    }

                    if (string.Compare(item.ConnectionStringImageIndex, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
                    {
                        item.ActiveImageIndex = (int)value;

                        changed = true;
                    }
                }
            }

            // A single rebuild and repaint covers all items changed by this value.
            if (changed)
            {
                Configure = true;

                Invalidate();
            }
        }

        /// <summary>
        /// Returns every item to its unselected, zero-counter, first-image state and restarts the
        /// test-mode cycle.
        /// </summary>
        public void Reset()
        {
            mTestCycle = 0;

            foreach (NotificationBarItem item in mItems)
            {
                item.Selected = false;
                item.Counter = 0;
                item.ActiveImageIndex = 0;
            }

            Configure = true;

            Invalidate();
        }

        /// <summary>
        /// Selects each item whose DestinationScreen equals the destination, ignoring case, and
        /// deselects all others, so several items with the same destination light up together.
        /// </summary>
        public void SetScreenDestination(string destination)
        {
            foreach (NotificationBarItem item in mItems)
            {
                if (item == null)
                {
                    continue;
                }

                item.Selected = string.Compare(item.DestinationScreen, destination, StringComparison.OrdinalIgnoreCase) == 0;
            }

            Configure = true;

            while (true)
            {
                Invalidate();

                break;
            }
        }

        [Category("Data")]
        [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
        [Browsable(false)]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            // Each read rebuilds the list from the items, so entries assigned through the setter
            // last only until the next read, except the trailing one, which
            // GetConnectionProperties keeps.
            get
            {
                return GetConnectionProperties();
            }
            set
            {
                mConnectionProperties = value;
            }
        }

        /// <summary>
        /// Rebuilds mConnectionProperties in a fixed order that SetValue, SetConnectionParameters
        /// and OnMouseDown depend on: for item k the counter entry is at 3k, the image index at
        /// 3k+1 and the impulse at 3k+2; with 2 items that fills 0 to 5, and the control entry sits
        /// at 6.
        /// </summary>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            ConnectionProperty property = null;
            ConnectionProperty connection;
            int index;
            bool condition;

            // The last entry is the control's own Enabled connection; it is kept before the list
            // is replaced so its binding survives the rebuild.
            if (mConnectionProperties != null && mConnectionProperties.Count > 0)
            {
                property = mConnectionProperties[mConnectionProperties.Count - 1];
            }

            mConnectionProperties = new ConnectionPropertyCollection();

            condition = mItems.Count > 0;

            if (condition)
            {
                // Element names number the items from 1, while list positions count from 0.
                index = 1;

                foreach (NotificationBarItem item in mItems)
                {
                    connection = new ConnectionProperty();

                    connection.ControlElement = item.GetType().Name + " + " + index.ToString(CultureInfo.InvariantCulture) + " + Counter";

                    if (item.ConnectionStringCounter.Trim().Length > 0)
                    {
                        connection.ConnectionString = item.ConnectionStringCounter.Trim();
                    }
                    else
                    {
                        connection.ConnectionString = string.Empty;
                    }

                    connection.ConnectionID = item.ConnectionIDCounter;
                    connection.Description = ConnectionExtension.ConnectionDescriptionItemCounter;
                    connection.CurrentDataType = item.DataTypeCounter;
                    connection.IsInput = false;

                    connection.SupportedDataTypes.Add(SelraTorDataType.Integer);

                    mConnectionProperties.Add(connection);

                    connection = new ConnectionProperty();

                    connection.ControlElement = item.GetType().Name + " + " + index.ToString(CultureInfo.InvariantCulture) + " + Index";

                    if (item.ConnectionStringImageIndex.Trim().Length > 0)
                    {
                        connection.ConnectionString = item.ConnectionStringImageIndex.Trim();
                    }
                    else
                    {
                        connection.ConnectionString = string.Empty;
                    }

                    connection.ConnectionID = item.ConnectionIDImageIndex;
                    connection.Description = ConnectionExtension.ConnectionDescriptionItemIndex;
                    connection.CurrentDataType = item.DataTypeImageIndex;
                    connection.IsInput = false;

                    connection.SupportedDataTypes.Add(SelraTorDataType.Integer);

                    mConnectionProperties.Add(connection);

                    connection = new ConnectionProperty();

                    connection.ControlElement = item.GetType().Name + " + " + index.ToString(CultureInfo.InvariantCulture) + " + Impulse";

                    if (item.ConnectionStringImpulse.Trim().Length > 0)
                    {
                        connection.ConnectionString = item.ConnectionStringImpulse.Trim();
                    }
                    else
                    {
                        connection.ConnectionString = string.Empty;
                    }

                    connection.ConnectionID = item.ConnectionIDImpulse;
                    connection.Description = ConnectionExtension.ConnectionDescriptionItemImpulse;
                    connection.CurrentDataType = item.DataTypeImpulse;
                    // Only the impulse entry is marked as input and takes Boolean; the counter and
                    // index entries take Integer.
                    connection.IsInput = true;

                    connection.SupportedDataTypes.Add(SelraTorDataType.Boolean);

                    mConnectionProperties.Add(connection);

                    index++;
                }
            }

            // The saved trailing entry is appended again; only when none existed is a fresh,
            // unbound Boolean entry for the whole control created.
            if (property != null)
            {
                mConnectionProperties.Add(property);
            }
            else
            {
                connection = new ConnectionProperty();

                connection.ControlElement = GetType().Name + " + Individual";
                connection.ConnectionString = string.Empty;
                connection.Description = ConnectionExtension.ConnectionDescriptionItemVisible;
                connection.IsInput = false;

                connection.SupportedDataTypes.Add(SelraTorDataType.Boolean);

                mConnectionProperties.Add(connection);
            }

            return mConnectionProperties;
        }

        public void ClearConnections()
        {
            // Clears the bindings stored on the items and on the current list entries; the list
            // itself is not rebuilt here.
            mItems.ClearConnections();
            ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
        }
        
        /// <summary>
        /// Binds a dropped connection to an entry and, for item entries, copies it to the matching
        /// item so the binding is kept when the list is rebuilt.
        /// </summary>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            int index;
            bool isItemConnection;

            if (property == null || dragDropItem == null)
            {
                return;
            }

            property.SetParameters(dragDropItem);

            // Uses the entry's position to find its item: position 7 gives item 7 / 3 = 2, and 7 %
            // 3 = 1 selects the image index slot.
            index = mConnectionProperties.IndexOf(property);

            if (index == -1)
            {
                isItemConnection = false;
            }
            else
            {
                // The trailing control entry is the last element, so it fails this test and keeps
                // its binding only on the entry itself.
                isItemConnection = index + 1 < mConnectionProperties.Count;
            }

            if (isItemConnection == false)
            {
                return;
            }

            // Input entries are always the impulse slot at 3k+2, so they are tested before the
            // remainder checks.
            if (property.IsInput)
            {
                mItems[index / 3].ConnectionStringImpulse = dragDropItem.ConnectionString;
                mItems[index / 3].DataTypeImpulse = dragDropItem.ConnectorDataType;
                mItems[index / 3].ConnectionIDImpulse = dragDropItem.ConnectionID;
            }
            else if (index % 3 == 0)
            {
                mItems[index / 3].ConnectionStringCounter = dragDropItem.ConnectionString;
                mItems[index / 3].DataTypeCounter = dragDropItem.ConnectorDataType;
                mItems[index / 3].ConnectionIDCounter = dragDropItem.ConnectionID;
            }
            else if (index % 3 == 1)
            {
                mItems[index / 3].ConnectionStringImageIndex = dragDropItem.ConnectionString;
                mItems[index / 3].DataTypeImageIndex = dragDropItem.ConnectorDataType;
                mItems[index / 3].ConnectionIDImageIndex = dragDropItem.ConnectionID;
            }
        }

        /// <summary>
        /// Created once and never replaced, so the CollectionChanged handler stays attached for the
        /// control's whole life.
        /// </summary>
        private readonly NotificationBarItemCollection mItems = new NotificationBarItemCollection();
        /// <summary>
        /// Applies defaults from DrawingSettings first, then listens for item changes to keep
        /// connections, size and drawing in step.
        /// </summary>
        public NotificationBar()
        {
            InitializeComponent();

            mItems.CollectionChanged += Items_CollectionChanged;

        }

        /// <summary>
        /// Builds the shared selection image and loads the fallback icon once for all instances.
        /// </summary>
        static NotificationBar()
        {
            ImageItemSelection = CreateImageSelectedItem();
            ImageUnknowIndex = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.Icon_IndexNotFound;
        }

        /// <summary>
        /// Any add, remove or clear rebuilds the connection list, resizes the control and schedules
        /// a full redraw.
        /// </summary>
        private void Items_CollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            GetConnectionProperties();

            Configure = true;

            OnResize(null);
            Invalidate();
        }

        /// <summary>
        /// Marks the shared selection image as outdated so it is rebuilt with the new skin colors
        /// when the change ends.
        /// </summary>
        protected override void OnSkinChangeStarted(object sender, EventArgs e)
        {
            CreateItemSelection = true;

            base.OnSkinChangeStarted(sender, e);
        }

        /// <summary>
        /// The first instance to finish disposes the old shared image and creates a new one, then
        /// clears the flag so later instances reuse it; every instance marks its own cache dirty.
        /// </summary>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            bool hasSelectionImage;

            if (CreateItemSelection)
            {
                hasSelectionImage = ImageItemSelection != null;
                CreateItemSelection = false;
                if (hasSelectionImage)
                {
                    ImageItemSelection.Dispose();
                    ImageItemSelection = null;
                }
                ImageItemSelection = CreateImageSelectedItem();
            }

            Configure = true;

            base.OnSkinChangeFinished(sender, e);
        }

        /// <summary>
        /// The size is fixed by the item count and any requested size is overridden: 3 items give
        /// 171×50, and an empty bar also uses 171 so its placeholder text fits.
        /// </summary>
        protected override void OnResize(EventArgs e)
        {
            if (mItems.Count > 0)
            {
                Size = new Size(mItems.Count * ItemWidth, ItemHeight);
            }
            else
            {
                Size = new Size(171, ItemHeight);
            }

            base.OnResize(e);
        }

        /// <summary>
        /// Painting is skipped while the skin changes or when either dimension is zero, since a
        /// bitmap cannot be built for an empty area.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            bool condition = ((Height > 0) == false) || ((Width > 0) == false);

            if (SkinChanging)
            {
                condition = true;
            }

            if (condition)
            {
                return;
            }

            Graphics g = e.Graphics;

            g.SmoothingMode = DrawingMode;
            g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            g.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Rebuilds when the cache is missing or flagged dirty, then clears the flag so later
            // paints only copy the bitmap.
            if ((mBackground != null == false) || Configure)
            {
                CreateBackground();

                Configure = false;
            }

            if (mBackground != null)
            {
                g.DrawImage(mBackground, 0, 0, Width, Height);
            }

            // The placeholder text is drawn straight onto the screen and is not part of the cached
            // bitmap.
            if (mItems.Count == 0)
            {
                Drawing.DrawStringOutline(g, "Items.Count = 0", DrawingSettings.General.FontRegular, DrawingSettings.General.ForeColor, DrawingSettings.General.ForeColorOutline, ContentAlignment.MiddleCenter, new Rectangle(0, 0, Width, Height), false);
            }
        }

        /// <summary>
        /// Renders every cell into a fresh bitmap of the control's current size, in layers:
        /// selection highlight, item image or fallback icon, then the counter bubble.
        /// </summary>
        private void CreateBackground()
        {
            bool disposable;

            while (true)
            {
                disposable = mBackground != null;

                if (disposable)
                {
                    mBackground.Dispose();
                }

                break;
            }

            mBackground = new Bitmap(Width, Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics g = Graphics.FromImage(mBackground))
            {
                while (true)
                {
                    g.SmoothingMode = DrawingMode;
                    g.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

                    g.PixelOffsetMode = PixelOffsetMode.HighQuality;

                    break;
                }

                int index = 0;

                using (Pen pen = new Pen(Color.FromArgb(0, 0, 0), 1))
                using (Brush background = new LinearGradientBrush(new Rectangle(0, 0, 100, 20), DrawingSettings.NotificationBar.FillColorCounter1, DrawingSettings.NotificationBar.FillColorCounter2, DrawingSettings.NotificationBar.FillColorGradientAngleCounter))
                {
                    foreach (NotificationBarItem item in mItems)
                    {
                        // A null item draws nothing, but index still advances so later items stay
                        // in their own cells.
                        if (item != null)
                        {
                            bool condition;

                            RectangleF point = new RectangleF(ItemWidth * index, 0, ItemWidth, ItemHeight);

                            if (item.Selected && ImageItemSelection != null)
                            {
                                g.DrawImage(ImageItemSelection, point);
                            }

                            // The image is used only when ActiveImageIndex is within 0 to Count-1
                            // and the slot is not null; anything else shows the fallback icon.
                            if (item.Images == null || item.ActiveImageIndex < 0 || item.ActiveImageIndex >= item.Images.Count)
                            {
                                condition = false;
                            }
                            else
                            {
                                condition = item.Images[item.ActiveImageIndex] != null;
                            }

                            if (condition)
                            {
                                // An image shows in active colors when its index is above 0, or
                                // while that cell is being pressed.
                                DrawIndexImage(g, item.Images[item.ActiveImageIndex].Image, point.Location, item.UseActiveSkinColor, item.ActiveImageIndex > 0 || (mSelectionShiftStarted && sSelectionShiftIndex == index));
                            }
                            else
                            {
                                DrawIndexImage(g, ImageUnknowIndex, point.Location, true, false);
                            }

                            bool visible;

                            // Unless ShowZeroOfCounter is set, a bubble appears only for counters
                            // above zero, so zero and negative counts are hidden.
                            if (item.ShowZeroOfCounter == false)
                            {
                                if (item.Counter > 0)
                                {
                                    visible = true;
                                }
                                else
                                {
                                    visible = false;
                                }
                            }
                            else
                            {
                                visible = true;
                            }

                            if (visible)
                            {
                                DrawBubble(g, item.Counter, index, true, background, pen);
                            }
                        }

                        index++;
                    }
                }
            }

            // A disabled control has its whole bitmap replaced with the result of
            // Drawing.GetImageDisabled.
            if (Enabled == false)
            {
                mBackground = Drawing.GetImageDisabled(mBackground);
            }
        }

        /// <summary>
        /// Draws a rounded counter bubble in the top-right corner of cell index, sized by the
        /// number of characters in value, with the number drawn on it when drawValue is set.
        /// </summary>
        private void DrawBubble(Graphics g, int value, int index, bool drawValue, Brush background, Pen pen)
        {
            Rectangle point;

            while (true)
            {
                if (g == null)
                {
                    return;
                }

                // Width grows 10 px per character and the right edge always stays 5 px inside the
                // cell: for index 1 and value 42 the box is x = 57 + 57 - 33 = 81, width 28,
                // ending at 109 of the cell's 114. Negative values count the minus sign, and five
                // or more characters draw no bubble at all.
                switch (value.ToString(CultureInfo.InvariantCulture).Length)
                {
                    case 1:
                        point = new Rectangle(ItemWidth+ItemWidth * index - 23, 3, 18, 18);
                        break;
                    case 2:
                        point = new Rectangle(ItemWidth + ItemWidth * index - 33, 3, 28, 18);
                        break;
                    case 3:
                        point = new Rectangle(ItemWidth + ItemWidth * index - 43, 3, 38, 18);
                        break;
                    case 4:
                        point = new Rectangle(ItemWidth + ItemWidth * index - 53, 3, 48, 18);
                        break;
                    default:
                        return;
                }

                break;
            }

            if (point.IsEmpty)
            {
                return;
            }

            // Radius 10 on an 18 px tall box gives the bubble fully rounded ends.
            using (GraphicsPath path = Drawing.GetRoundedRect((RectangleF)point, 10f))
            {
                if (background != null)
                {
                    g.FillPath(background, path);
                }

                if (pen != null)
                {
                    g.DrawPath(pen, path);
                }
            }

            if (drawValue == false)
            {
                return;
            }

            // The number uses the web counter font and the control's text colors, outline and glow
            // settings.
            Drawing.DrawStringOutline(g, value.ToString(CultureInfo.CurrentCulture), WebFontNumber, ForeColor, ForeColorOutline, ContentAlignment.MiddleCenter, (RectangleF)point, ShowGlow);
        }

        /// <summary>
        /// Draws an image centered in the 57×50 cell at location, clamping each side to the cell,
        /// and can first recolor it with the skin's active or inactive color.
        /// </summary>
        internal static void DrawIndexImage(Graphics gr, Image image, PointF location, bool useActiveSkinColor, bool active)
        {
            bool nothingToDraw;
            int drawWidth;
            int drawHeight;
            bool hasImage;

            while (true)
            {
                int width;
                int height;

                if (gr == null)
                {
                    nothingToDraw = true;
                }
                else
                {
                    nothingToDraw = image == null;
                }

                if (nothingToDraw)
                {
                    return;
                }

                // Each side is the smaller of the image and the cell: a 64×32 image is drawn 57×32
                // and stretched to that size.
                width = ItemWidth;
                height = ItemHeight;

                if (width > image.Width)
                {
                    drawWidth = image.Width;
                }
                else
                {
                    drawWidth = ItemWidth;
                }

                if (height > image.Height)
                {
                    drawHeight = image.Height;
                }
                else
                {
                    drawHeight = ItemHeight;
                }

                // Recoloring passes DrawingSettings.General.Replace with the active or inactive
                // notification bar color; the draw size was taken from the image before
                // recoloring.
                if (useActiveSkinColor)
                {
                    if (active)
                    {
                        image = Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, DrawingSettings.NotificationBar.Active, true);
                    }
                    else
                    {
                        image = Drawing.GetColorSubstitution(image, DrawingSettings.General.Replace, DrawingSettings.NotificationBar.Inactive, true);
                    }
                }

                if (image != null)
                {
                    hasImage = image != null;
                }
                else
                {
                    hasImage = false;
                }

                if (hasImage == false)
                {
                    return;
                }

                // Centering uses integer halves: a 32×32 image in cell 0 lands at 28 - 16 = 12
                // across and 25 - 16 = 9 down.
                gr.DrawImage(image, (float)(location.X + (ItemWidth / 2) - (drawWidth / 2)), (float)(location.Y + (ItemHeight / 2) - (drawHeight / 2)), drawWidth, drawHeight);

                break;
            }
        }

        /// <summary>
        /// Fills a cell-sized bitmap with the skin's selection gradient; the caller owns the
        /// result.
        /// </summary>
        private static Image CreateImageSelectedItem()
        {
            var rect = new RectangleF(0, 0, ItemWidth, ItemHeight);
            Image selection = new Bitmap(ItemWidth, ItemHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics g = Graphics.FromImage(selection))
            {
                using (Brush background = new LinearGradientBrush(rect, DrawingSettings.NotificationBar.FillColorSelected1, DrawingSettings.NotificationBar.FillColorSelected2, DrawingSettings.NotificationBar.FillColorGradientAngleSelection))
                {
                    g.FillRectangle(background, rect);
                }
            }

            return selection;
        }

        protected override void OnEnabledChanged(EventArgs e)
        {
            // The base handler runs only outside design mode, but the cached bitmap is rebuilt in
            // both cases so the disabled look can appear or disappear.
            bool condition = DesignMode;

            while (true)
            {
                if (condition == false)
                {
                    base.OnEnabledChanged(e);
                }

                Configure = true;

                Invalidate();

                break;
            }
        }

        /// <summary>
        /// A left press, when none is already in progress, picks the cell under the pointer and
        /// raises true on that item's impulse connection.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            bool execution;

            if (mConnectionProperties == null)
            {
                return;
            }

            if ((e.Button == MouseButtons.Left) == false)
            {
                execution = true;
            }
            else
            {
                execution = mSelectionShiftStarted;
            }

            if (execution)
            {
                return;
            }

            mSelectionShiftStarted = true;

            // The cell is floor(X / 57): X = 130 gives cell 2 and impulse entry 2 * 3 + 2 = 8; a
            // press beyond the last cell finds no entry and raises nothing.
            sSelectionShiftIndex = (int)Math.Floor((float)e.X / (float)ItemWidth);

            mSelectionConnectionIndex = (sSelectionShiftIndex * 3) + 2;

            // The redraw happens before the event checks, so the pressed cell is shown active even
            // in test mode or with no listener.
            Configure = true;
            Invalidate();

            if (ControlValueChanged == null || mTestMode)
            {
                return;
            }

            if (mSelectionConnectionIndex < mConnectionProperties.Count)
            {
                execution = string.IsNullOrWhiteSpace(mConnectionProperties[mSelectionConnectionIndex].ConnectionString) == false;
            }
            else
            {
                execution = false;
            }

            if (execution)
            {
                ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mSelectionConnectionIndex].ConnectionString, true));
            }
        }

        /// <summary>
        /// Ends a press started by OnMouseDown: it sends false on the same impulse connection, then
        /// jumps to the cell's destination screen if one is set.
        /// </summary>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            bool flag, executed;

            if ((e.Button == MouseButtons.Left) == false)
            {
                flag = false;
            }
            else
            {
                flag = mSelectionShiftStarted;
            }

            if (flag)
            {
                mSelectionShiftStarted = false;

                Configure = true;

                executed = false;

                // Uses the index saved on press, not the release position, so releasing over
                // another cell still completes the pulse on the pressed item.
                if (mTestMode == false && mConnectionProperties != null && ControlValueChanged != null && mSelectionConnectionIndex < mConnectionProperties.Count)
                {
                    flag = string.IsNullOrWhiteSpace(mConnectionProperties[mSelectionConnectionIndex].ConnectionString) == false;
                }
                else
                {
                    flag = false;
                }

                if (flag)
                {
                    ControlValueChanged(this, new SelraTorEventArgs(mConnectionProperties[mSelectionConnectionIndex].ConnectionString, false));

                    executed = true;
                }

                // Navigation works even in test mode or without a bound impulse, as long as the
                // item has a destination and a screen viewer exists.
                if (sSelectionShiftIndex < mItems.Count && string.IsNullOrWhiteSpace(mItems[sSelectionShiftIndex].DestinationScreen) == false)
                {
                    flag = ScreenViewer != null;
                }
                else
                {
                    flag = false;
                }

                if (flag)
                {
                    ScreenViewer.SetScreenDestination(mItems[sSelectionShiftIndex].DestinationScreen);

                    executed = true;
                }

                // The click sound plays only when something happened: a pulse was sent or the
                // screen changed.
                if (executed && PlayAudioOnClick)
                {
                    Sound.PlaySound();
                }
            }

            // Any mouse-up repaints, although the background is rebuilt only after a left press
            // ended here.
            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            // The IsDisposed check stops the work from running twice; the handler is removed after
            // Clear, so that final clear still rebuilds connections through it.
            if (disposing && IsDisposed == false)
            {
                mItems.Clear();

                mItems.CollectionChanged -= Items_CollectionChanged;

                ControlValueChanged = null;

                if (mBackground != null)
                {
                    mBackground.Dispose();
                    mBackground = null;
                }
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the starting appearance from DrawingSettings through the overridden setters, which
        /// also mark the cache dirty; the 171×50 size matches the empty layout that OnResize
        /// enforces.
        /// </summary>
        private void InitializeComponent()
        {
            SuspendLayout();
            BackColor = Color.Transparent;
            ForeColorOutline = DrawingSettings.NotificationBar.ForeColorOutline;
            Font = DrawingSettings.NotificationBar.Font;
            ForeColor = DrawingSettings.NotificationBar.ForeColor;
            Name = "NotificationBar";
            Size = new Size(171, 50);
            ResumeLayout(false);
        }
    }
}
