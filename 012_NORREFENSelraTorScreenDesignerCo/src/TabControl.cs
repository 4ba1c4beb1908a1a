/*
 * Draws a row of tab headers across the top of the control and shows one child item panel below
 * them, chosen by a selected index. GetWebImageOrItem composes the header strip into an off-screen
 * bitmap. It starts at the offset from GetTabPosition, sizes each tab by the current size mode,
 * and asks GetTabPage for each tab's image; GetTabIndexAt applies the same width rules in reverse
 * to turn a click into an index. Clicks, bound values in SetValue, and load, visibility and add
 * events all pass through SetSelectedTabIndex, which wraps the index and brings the matching item
 * forward. Connections form a lazily built three-entry list: entry 0 sets the index, entry 1
 * toggles Enabled, and the last entry receives the clicked index through ControlValueChanged. Two
 * static header images are shared by every instance; they are built once, disposed when a skin
 * change starts and rebuilt when it finishes.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    using Convert = System.Convert;
    using NORREFEN.SelraTor.Controls.ResourceManager;
    using NORREFEN.SelraTor.Data;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
    using NORREFEN.SelraTor.ScreenDesigner.Controls.Properties;
    using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
    using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
    using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
    using System;
    using System.ComponentModel;
    using System.ComponentModel.Design;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>Represents a tabcontrol.</summary>
    [Serializable]
    [Category("Container")]
    [Designer(typeof(System.Windows.Forms.Design.ControlDesigner))]
    [ToolboxBitmap(typeof(TabControl), "TabControl.ico")]
    public class TabControl : BaseSkinControl, IControlInterface
    {
        /// <summary>The padding of the tab control.</summary>
        private const int TabPadding = 5;

        /// <summary>The minimum width of the tab control.</summary>
        private const int TabMinWidth = 100;

        /// <summary>The height of the tab items.</summary>
        private const int TabHeight = 55;

        /// <summary>The padding of the text of the tab items.</summary>
        private const int FontPadding = 18;

        /// <summary>The image of the tab control.</summary>
        [NonSerialized]
        private static Image toScreenImage;

        /// <summary>The selected image of the tab control.</summary>
        [NonSerialized]
        private static Image toScreenImageSelected;

        /// <summary>Indictates, whether the control is in test mode.</summary>
        [NonSerialized]
        private bool InTestMode;

        /// <summary>Indictates, whether the mouse is pressed.</summary>
        [NonSerialized]
        private bool mIsMousePressed;

        /// <summary>The selection service of the control.</summary>
        [NonSerialized]
        private ISelectionService SelectionService;

        /// <summary>The event handler for the interface to transfer values.</summary>
        public event EventHandler<SelraTorEventArgs> ControlValueChanged;

        /// <summary>Indictates, whether the control is a taskbar.</summary>
        private bool mIsTaskBar;

        /// <summary>The selected tab.</summary>
        private int mSelectedTabIndex = 0;

        /// <summary>The collection of connections between devices and pages.</summary>
        private ConnectionPropertyCollection mConnectionProperties;

        /// <summary>The forecolor if active.</summary>
        private Color cForeColorActive = DrawingSettings.TabControl.ForeColorActive;

        /// <summary>The forecolor outline if active.</summary>
        private Color cForeColorOutlineActive = DrawingSettings.TabControl.ForeColorOutlineActive;

        /// <summary>The collection of tabcontrol pages.</summary>
        private readonly TabControlItemCollection mTabPages = new TabControlItemCollection();

        /// <summary>The align of the text.</summary>
        private ContentAlignment mTextAlign = ContentAlignment.MiddleCenter;

        /// <summary>The mode of the tabs.</summary>
        private TabSizeMode mTabSizeMode = TabSizeMode.Normal;

        /// <summary>The fixed width of the tabs.</summary>
        private int mFixedTabWidth = 100;

        /// <summary>Initializes a new instance of the TabControl class.</summary>
        public TabControl()
        {
            // Appearance defaults are applied before the collection handler is attached, so only
            // later additions to the tab pages are wired into Controls and positioned by
            // OnTabpagesCollectionChanged.
            this.InitializeComponent();

            // Items Collection
            this.mTabPages.CollectionChanged += this.OnTabpagesCollectionChanged;
        }

        /// <summary>Sets the mode of the control.</summary>
        /// <param name="isTestMode">A value indicating whether the control is test mode.</param>
        public void SetDesignAndTestMode(bool isTestMode)
        {
            // Test mode changes two paths: SetValue ignores incoming values, and a click still
            // switches tabs but raises no ControlValueChanged.
            if (this.InTestMode != isTestMode)
            {
                this.InTestMode = isTestMode;
            }
        }

        /// <summary>Sets the value of the control.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The poll event.</param>
        public void SetValue(object sender, SelraTorEventArgs e)
        {
            // In test mode external values are dropped before any connection is inspected.
            if (this.InTestMode)
            {
                return;
            }

            // A null or empty connection list cannot match anything; unlike the
            // ConnectionProperties getter, this path does not build the default entries.
            if (this.mConnectionProperties == null || this.mConnectionProperties.Count == 0)
            {
                return;
            }

            // Events that fail the inherited HasValue check are dropped before any connection
            // string is compared.
            if (!this.HasValue(e))
            {
                return;
            }

            // The counter is the entry's position in the list, not a count of matches. Position 0
            // drives the selected index and position 1 drives Enabled, matching the order in which
            // GetConnectionProperties builds the defaults.
            int connectionIndex = 0;

            foreach (var connection in this.mConnectionProperties)
            {
                try
                {
                    // Input entries and entries whose connection string differs, ignoring case,
                    // are skipped. The continue still runs the finally block, so the position
                    // counter advances for skipped entries too.
                    if (connection.IsInput || string.Compare(connection.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    switch (connectionIndex)
                    {
                        case 0:
                            // Only the integral types byte, short, int and long are accepted; a
                            // double such as 2.0 is ignored. A long outside the Int32 range makes
                            // Convert.ToInt32 throw, and because the finally block only advances
                            // the counter, the exception leaves SetValue. In-range values are then
                            // wrapped by SetSelectedTabIndex; with three pages, 5 becomes 0 and -1
                            // becomes 2.
                            if (e.Value is long || e.Value is int || e.Value is short || e.Value is byte)
                            {
                                this.SetSelectedTabIndex(Convert.ToInt32(e.Value, System.Globalization.CultureInfo.InvariantCulture));
                            }

                            break;

                        case 1:
                            // Position 1 accepts only a boxed bool; any other value type leaves
                            // Enabled unchanged.
                            object newValue = e.Value;
                            if (newValue is bool)
                            {
                                this.Enabled = (bool)newValue;
                            }

                            break;
                    }
                }
                finally
                {
                    // Incrementing here rather than at the end of the try block keeps positions
                    // aligned when an entry is skipped by continue.
                    connectionIndex++;
                }
            }
        }

        /// <summary>Can be called to reset the control.</summary>
        public void Reset()
        {
        }

        /// <summary>Gets or sets the ConnectionConfiguration.</summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
        [Category("Data")]
        [Editor(typeof(System.ComponentModel.Design.CollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [Browsable(false)]
        public ConnectionPropertyCollection ConnectionProperties
        {
            get
            {
                // The getter never returns null or an empty list, because GetConnectionProperties
                // fills in the defaults whenever the field is null or empty.
                return this.GetConnectionProperties();
            }

            set
            {
                // The value is stored unchanged, null included. A null or empty assignment is
                // replaced by the three defaults on the next read through the getter.
                this.mConnectionProperties = value;
            }
        }

        /// <summary>Gets the ConnectionConfiguration.</summary>
        /// <returns>The ConnectionConfiguration.</returns>
        public ConnectionPropertyCollection GetConnectionProperties()
        {
            bool hasNoConnection;
            ConnectionProperty temp;

            // Null and an empty collection are treated alike; both lead to the default list being
            // built.
            if (this.mConnectionProperties != null)
            {
                hasNoConnection = this.mConnectionProperties.Count == 0;
            }
            else
            {
                hasNoConnection = true;
            }

            if (hasNoConnection)
            {
                // Order matters here: SetValue reads positions 0 and 1 by index, and OnMouseDown
                // writes through the last entry, so inserting or reordering defaults changes which
                // binding does what.
                this.mConnectionProperties = new ConnectionPropertyCollection();

                temp = new ConnectionProperty();
                // The first and third entries share the same ControlElement string and differ only
                // in IsInput and description.
                temp.ControlElement = this.GetType().Name + Definitions.ControlElement.OutputFeedback;
                temp.ConnectionString = string.Empty;
                temp.IsInput = false;
                temp.Description = "Selected Tab Index";
                temp.SupportedDataTypes.Add(SelraTorDataType.Long);
                this.mConnectionProperties.Add(temp);

                temp = new ConnectionProperty();
                temp.ControlElement = this.GetType().Name + Definitions.ControlElement.Enable;
                temp.ConnectionString = string.Empty;
                temp.IsInput = false;
                temp.Description = "Enable TabControl";
                temp.SupportedDataTypes.Add(SelraTorDataType.Boolean);
                this.mConnectionProperties.Add(temp);

                temp = new ConnectionProperty();
                // This entry is the last of the three defaults, so OnMouseDown sends the clicked
                // tab index through its connection string.
                temp.ControlElement = this.GetType().Name + Definitions.ControlElement.OutputFeedback;
                temp.ConnectionString = string.Empty;
                temp.IsInput = true;
                temp.Description = "Last Event Value";
                temp.SupportedDataTypes.Add(SelraTorDataType.Long);
                this.mConnectionProperties.Add(temp);
            }

            return this.mConnectionProperties;
        }

        /// <summary>Clears the ConnectionConfiguration.</summary>
        public void ClearConnections()
        {
            // The current field is passed as it stands, without first building the defaults
            // through GetConnectionProperties.
            ConnectionPropertyCollection.ClearConnections(this.mConnectionProperties);
        }

        /// <summary>Sets the connection parameter.</summary>
        /// <param name="property">The connectionproperty.</param>
        /// <param name="dragDropItem">The dragDropItem.</param>
        public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
        {
            // A missing property or drag item is ignored without any error.
            if (property == null || dragDropItem == null)
            {
                return;
            }

            property.SetParameters(dragDropItem);
        }

        /// <summary>Gets or sets the selected tab index.</summary>
        [Description("Get or sets the selected tab index.")]
        [Browsable(false)]
        public int SelectedTabIndex
        {
            get
            {
                // Before initialization finishes this can be any value stored by
                // SetSelectedTabIndex, unvalidated against the page count.
                return this.mSelectedTabIndex;
            }

            set
            {
                // Assignments go through the wrapping logic, so after initialization an
                // out-of-range value becomes 0 or the last index instead of being stored as given.
                this.SetSelectedTabIndex(value);
            }
        }

        /// <summary>Gets the fixed value for wizards.</summary>
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string DragDropWizard
        {
            get 
            {
                // Always null for this control.
                return null;
            }
        }

        /// <summary>Raises the System.Windows.Forms.Control.Load event.</summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected override void OnLoad(EventArgs e)
        {
            // Base load runs first, so InitializeFinished and the base state are set before the
            // selection is reapplied below.
            base.OnLoad(e);

            // The selection service is obtained only at design time; OnMouseDown uses it to select
            // this control when a tab is clicked in the designer.
            if (this.DesignMode)
            {
                // Selection Service
                this.SelectionService = this.GetService(typeof(ISelectionService)) as ISelectionService;
            }

            // Select the tab page
            this.SetSelectedTabIndex(this.mSelectedTabIndex);
        }

        /// <summary>Raises the System.Windows.Forms.Control.OnSkinChangeStarted event.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Skin args.</param>
        protected override void OnSkinChangeStarted(object sender, EventArgs e)
        {
            // Dispose
            if (toScreenImage != null)
            {
                // These images are static, so one instance's skin change disposes them for every
                // instance. Until OnSkinChangeFinished rebuilds them, OnPaint returns early while
                // SkinChanging is set, and GetTabPage produces no image.
                toScreenImage.Dispose();
                toScreenImage = null;
            }

            // Dispose
            if (toScreenImageSelected != null)
            {
                toScreenImageSelected.Dispose();
                toScreenImageSelected = null;
            }

            // Base handling runs only after both shared images are released.
            base.OnSkinChangeStarted(sender, e);
        }

        /// <summary>Raises the System.Windows.Forms.Control.OnSkinChanged event.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The Skin args.</param>
        protected override void OnSkinChangeFinished(object sender, EventArgs e)
        {
            // Reinitialize the images
            SetTabImages();

            // SetTabImages rebuilds only the images that are null, so it is safe here even if
            // another instance has already rebuilt them.
            base.OnSkinChangeFinished(sender, e);
        }

        /// <summary>Raises the System.Windows.Forms.Control.ControlAdded event.</summary>
        /// <param name="e">A System.Windows.Forms.ControlEventArgs that contains the event data.</param>
        protected override void OnControlAdded(ControlEventArgs e)
        {
            // The try/finally ensures that base handling runs and the collection handler is
            // reattached on every path, including the early returns below.
            try
            {
                // Do not raise changed event during the process.
                this.mTabPages.CollectionChanged -= this.OnTabpagesCollectionChanged;

                // Outside design mode, added controls are not merged into the page collection
                // here; at run time pages enter through the collection, whose handler adds them to
                // Controls.
                if (!this.DesignMode)
                {
                    return;
                }

                // Controls that are not tab items are accepted as children but are not treated as
                // pages.
                var item = e.Control as TabControlItem;
                if (item == null)
                {
                    return;
                }

                // Ignore items already contained
                foreach (TabControlItem tab in this.mTabPages)
                {
                    // Duplicates are detected by exact Name. This also stops a second insertion
                    // when the item came through OnTabpagesCollectionChanged, which adds it to
                    // Controls after it is already in the page list.
                    if (string.Compare(tab.Name, item.Name, StringComparison.Ordinal) == 0)
                    {
                        return;
                    }
                }

                // Sorting copies the pages in their current order and then moves each page to the
                // slot named by its Index when that slot exists. For pages [B(Index 1), A(Index
                // 0)], the copy is [B, A]; placing B gives [B, B] and placing A gives [A, B]. With
                // duplicate Index values the later page wins the slot, so [X(0), Y(0)] ends as [Y,
                // Y].
                this.mTabPages.Add(item);

                // sort
                var sorted = new TabControlItemCollection();
                foreach (TabControlItem tab in this.mTabPages)
                {
                    sorted.Add(tab);
                }

                for (int i = 0; i < this.mTabPages.Count; i++)
                {
                    if (this.mTabPages[i].Index < sorted.Count)
                    {
                        sorted[this.mTabPages[i].Index] = this.mTabPages[i];
                    }
                }

                // Clear TabPages collection
                this.mTabPages.Clear();
                // The page list is rebuilt while the handler is detached, so re-adding the sorted
                // pages does not trigger wiring, repositioning or invalidation.
                foreach (TabControlItem tab in sorted)
                {
                    this.mTabPages.Add(tab);
                }

                // The stored selection is reapplied so that the item at that index, after sorting,
                // is the one placed and brought to the front.
                this.SetSelectedTabIndex(this.mSelectedTabIndex);
            }
            finally
            {
                // Base handling runs before the handler is reattached, so any ControlAdded
                // subscribers see the finished page order.
                base.OnControlAdded(e);

                this.mTabPages.CollectionChanged += this.OnTabpagesCollectionChanged;
            }
        }

        /// <summary>Raises the System.Windows.Forms.Control.VisibleChanged event.</summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnVisibleChanged(EventArgs e)
        {
            // On started, it may be invisible.
            bool isVisible = this.Visible;
            // Page placement depends on the current size, so the selection is reapplied each time
            // the control becomes visible; before initialization this only stores the index.
            if (isVisible)
            {
                this.SetSelectedTabIndex(this.mSelectedTabIndex);
            }

            base.OnVisibleChanged(e);
        }

        /// <summary>Raises the System.Windows.Forms.Control.MouseDown event.</summary>
        /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            // Base handling and MouseDown subscribers run before the left-button filter, so they
            // also see right clicks and clicks that change nothing.
            base.OnMouseDown(e);

            // The pressed flag ignores further left presses until OnMouseUp clears it.
            if ((e.Button != MouseButtons.Left) || this.mIsMousePressed)
            {
                return;
            }

            // Clearing and then setting the selection makes the designer select this control
            // itself on every tab click; outside design mode the service is null and this is
            // skipped.
            if (this.SelectionService != null)
            {
                this.SelectionService.SetSelectedComponents(null);
                this.SelectionService.SetSelectedComponents(new Control[] { this });
            }

            this.mIsMousePressed = true;

            var temp = this.mSelectedTabIndex;
            // The hit test is written straight into the field. A miss (-1) or the already-selected
            // tab restores the old value and returns, so re-clicking the current tab plays no
            // sound and raises no event.
            this.mSelectedTabIndex = this.GetTabIndexAt(e.Location);

            if ((this.mSelectedTabIndex == temp) || (this.mSelectedTabIndex < 0))
            {
                this.mSelectedTabIndex = temp;
                return;
            }

            // The click sound plays only at run time and only when PlayAudioOnClick is set.
            if (!this.DesignMode && this.PlayAudioOnClick)
            {
                Sound.PlaySound();
            }

            // Set the selected tab
            this.SetSelectedTabIndex(this.mSelectedTabIndex);

            // In test mode the tab still switches visually, but no value is sent out.
            if (this.InTestMode)
            {
                return;
            }

            if ((this.ControlValueChanged != null) && (this.mConnectionProperties != null) && (this.mConnectionProperties.Count > 0))
            {
                // The last connection entry is used, which with the defaults is the "Last Event
                // Value" input. The event fires only when that entry has a non-blank connection
                // string, and the index is boxed as a long to match its Long data type.
                int index = this.mConnectionProperties.Count - 1;
                if (!string.IsNullOrWhiteSpace(this.mConnectionProperties[index].ConnectionString))
                {
                    this.ControlValueChanged(this, new SelraTorEventArgs(this.mConnectionProperties[index].ConnectionString, (long)this.mSelectedTabIndex));
                }
            }
        }

        /// <summary>Raises the System.Windows.Forms.Control.MouseUp event.</summary>
        /// <param name="e">A System.Windows.Forms.MouseEventArgs that contains the event data.</param>
        protected override void OnMouseUp(MouseEventArgs e)
        {
            base.OnMouseUp(e);

            // Releasing any button clears the flag, allowing the next left press to be handled.
            this.mIsMousePressed = false;
        }

        /// <summary>Raises the System.Windows.Forms.Control.Resize event.</summary>
        /// <param name="e">A System.EventArgs that contains the event data.</param>
        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);

            // Tabitem must at least visible a bit
            if (this.Height < 70)
            {
                // The 70-pixel minimum is 15 pixels more than the 55-pixel header band, leaving
                // room for the page area. Setting Height re-enters OnResize, but 70 then passes
                // the check, so the recursion stops.
                this.Height = 70;
            }
        }

        /// <summary>Raises the System.Windows.Forms.Control.EnabledChanged event.</summary>
        /// <param name="e">An System.EventArgs that contains the event data.</param>
        protected override void OnEnabledChanged(EventArgs e)
        {
            // In design mode neither the base handler nor the redraw runs. The header bitmap reads
            // Enabled only when it is repainted, and then draws itself through GetImageDisabled
            // when disabled.
            if (!this.DesignMode)
            {
                base.OnEnabledChanged(e);

                // Redraw all
                this.Invalidate();
            }
        }

        /// <summary>Raises the System.Windows.Forms.Control.Paint event.</summary>
        /// <param name="e">A System.Windows.Forms.PaintEventArgs that contains the event data.</param>
        protected override void OnPaint(PaintEventArgs e)
        {
            // Painting is skipped at zero size, before initialization finishes, and during a skin
            // change, when the shared images may already be disposed.
            var isNotValidSize = (this.Width <= 0) || (this.Height <= 0);
            var isNotValidState = !this.InitializeFinished || this.SkinChanging;
            if (isNotValidSize || isNotValidState)
            {
                return;
            }

            Graphics graphics = e.Graphics;
            graphics.SmoothingMode = this.DrawingMode;
            graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

            // Only visible tabs count; hidden pages alone produce the hint text instead of a
            // header strip.
            int count = this.GetTabCount();
            if (count == 0)
            {
                Drawing.DrawStringOutline(graphics, "Please drop SelraTorTabControlItems into the TabControl", DrawingSettings.General.FontRegular, this.ForeColor, this.ForeColorOutline, ContentAlignment.MiddleCenter, this.ClientRectangle, false);
                return;
            }

            // Passing null makes each tab's state follow the selected index. A fresh full-size
            // bitmap is composed on every paint and disposed in the finally block.
            Image image = this.GetWebImageOrItem(null);

            try
            {
                if (image != null)
                {
                    // The bitmap already has the control's size, so drawing it into Width by
                    // Height places it pixel for pixel.
                    graphics.DrawImage(image, 0, 0, this.Width, this.Height);
                }
            }
            finally
            {
                if (image != null)
                {
                    image.Dispose();
                }
            }
        }

        /// <summary>Gets the web image of inactive tabs.</summary>
        [Category("Appearance")]
        [Description("Gets the web image of inactive tabs.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.Default)]
        public Image WebImageTabs
        {
            get
            {
                // Every tab is drawn inactive. Each read creates a new bitmap, or returns null
                // when there are no visible tabs or the size is zero, and the reader must dispose
                // it.
                return GetWebImageOrItem(false);
            }
        }

        /// <summary>Gets the web image of active tabs.</summary>
        [Category("Appearance")]
        [Description("Gets the web image of active tabs.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.Default)]
        public Image WebImageTabsActive
        {
            get
            {
                // Every tab is drawn active; as with WebImageTabs, each read returns a new bitmap
                // owned by the caller.
                return GetWebImageOrItem(true);
            }
        }

        /// <summary>Gets the web tab height.</summary>
        [Category("Appearance")]
        [Description("Gets the web tab height.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.Default)]
        public int WebTabHeight
        {
            get
            {
                // The constant 55-pixel header height that is used for layout and hit testing.
                return TabHeight;
            }
        }

        /// <summary>Gets the web tabs start position.</summary>
        [Category("Appearance")]
        [Description("Gets the web tabs start position.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.Default)]
        public float WebTabsStartPosition
        {
            get
            {
                // The integer start offset from GetTabPosition, widened to float.
                return GetTabPosition();
            }
        }

        /// <summary>Gets the web tab pages names.</summary>
        [Category("Appearance")]
        [Description("Gets the web tab pages names.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.Default)]
        public string WebTabPages
        {
            get 
            {
                // With no pages, the result is an empty string rather than null.
                if (this.mTabPages == null || this.mTabPages.Count == 0)
                {
                    return string.Empty;
                }

                var list = new System.Collections.ObjectModel.Collection<string>();
                foreach (var item in this.mTabPages)
                {
                    // Names of all pages are listed, hidden ones included, whereas WebTabsWidth
                    // lists widths only for visible tabs.
                    list.Add(item.Name);
                }

                return string.Join(";", list.ToArray());
            }
        }

        /// <summary>Gets the web tabs width.</summary>
        [Category("Appearance")]
        [Description("Gets the web tabs width.")]
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Browsable(false)]
        [Serialization(SerializationMode.Default)]
        public string WebTabsWidth
        {
            get
            {
                if (this.mTabPages == null || this.mTabPages.Count == 0)
                {
                    return string.Empty;
                }

                var list = new System.Collections.Generic.List<string>();
                // The FillToRight width is the control width minus 10, divided by the visible tab
                // count: at width 460 with three visible tabs it is 150, and at width 461 it is
                // about 150.33. It is kept as a float here, while GetWebImageOrItem truncates the
                // same value to an int.
                var tabPadding = (this.Width - 10f) / this.GetTabCount();

                foreach (var item in this.mTabPages)
                {
                    if (!item.TabVisible)
                    {
                        continue;
                    }
                    var tabWidth = 0;
                    switch (this.mTabSizeMode)
                    {
                        case TabSizeMode.Normal:
                            // Normal width is the measured caption width plus 18 pixels of padding
                            // on each side, never less than 100. A caption measuring 50 gives 86,
                            // raised to 100; one measuring 120 gives 156.
                            tabWidth = TabMinWidth;
                            if (!string.IsNullOrEmpty(item.Caption))
                            {
                                var itemSize = Drawing.GetAutoSize(item.Caption, this.Font);
                                tabWidth = (int)itemSize.Width + (FontPadding * 2);
                            }

                            if (tabWidth < TabMinWidth)
                            {
                                tabWidth = TabMinWidth;
                            }

                            // Invariant culture keeps the decimal separator and digits independent
                            // of the user's locale, so the joined string, for example "100;156",
                            // parses the same everywhere.
                            list.Add(tabWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            break;

                        case TabSizeMode.Fixed:
                            // Fixed mode reports FixedTabWidth for every visible tab.
                            list.Add(this.mFixedTabWidth.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            break;

                        case TabSizeMode.FillToRight:
                            // FillToRight values may carry a fractional part, unlike the integer
                            // widths of the other modes.
                            list.Add(tabPadding.ToString(System.Globalization.CultureInfo.InvariantCulture));
                            break;
                    }
                }

                // Values are separated by semicolons, in page order, for visible tabs only.
                return string.Join(";", list);
            }
        }

        /// <summary>Gets or sets the font style.</summary>
        [ControlUserMode(ControlUserModes.All)]
        [Description("Get or sets the FontStyle.")]
        [Category("Appearance")]
        [DefaultValueEx(typeof(Font), "TabControl.Font")]
        public override Font Font
        {
            get
            {
                return base.Font;
            }

            set
            {
                base.Font = value;
            }
        }

        /// <summary>Gets or sets the color of the font.</summary>
        [ControlUserMode(ControlUserModes.ScreenDesigner)]
        [Description("Get or sets the color of the font style.")]
        [Category("Appearance")]
        [DefaultValueEx(typeof(Color), "TabControl.ForeColor")]
        public override Color ForeColor
        {
            get
            {
                return base.ForeColor;
            }

            set
            {
                // Assigning the current color returns early, so no redundant invalidation occurs;
                // the other appearance setters below follow the same pattern.
                if (base.ForeColor == value)
                {
                    return;
                }

                base.ForeColor = value;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the color of the font style in active mode.</summary>
        [ControlUserMode(ControlUserModes.ScreenDesigner)]
        [Description("Get or sets the color of the font style in active mode.")]
        [Category("Appearance")]
        [DefaultValueEx(typeof(Color), "TabControl.ForeColorActive")]
        public Color ForeColorActive
        {
            get
            {
                return this.cForeColorActive;
            }

            set
            {
                if (this.cForeColorActive == value)
                {
                    return;
                }

                this.cForeColorActive = value;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the item forecolor of outline in active mode.</summary>
        [ControlUserMode(ControlUserModes.ScreenDesigner)]
        [Description("Get or sets the item forecolor of outline in active mode.")]
        [Category("Appearance")]
        [DefaultValueEx(typeof(Color), "TabControl.ForeColorOutlineActive")]
        public Color ForeColorOutlineActive
        {
            get
            {
                return this.cForeColorOutlineActive;
            }

            set
            {
                if (this.cForeColorOutlineActive == value)
                {
                    return;
                }

                this.cForeColorOutlineActive = value;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets collection of tabcontrol items.</summary>
        [ControlUserMode(ControlUserModes.All)]
        [Description("Get or sets collection of tabcontrol items.")]
        [Category("Data")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        [Editor(typeof(TabCollectionEditor), typeof(System.Drawing.Design.UITypeEditor))]
        public TabControlItemCollection TabPages
        {
            get
            {
                // Reading this property has a side effect: once initialization has finished, it
                // renumbers every page's Index to its current position. The sorting in
                // OnControlAdded and the check in OnTabpagesCollectionChanged rely on those Index
                // values, which before initialization stay as they were assigned.
                if (this.InitializeFinished)
                {
                    int count = 0;
                    foreach (TabControlItem tab in this.mTabPages)
                    {
                        tab.Index = count++;
                    }
                }
                return this.mTabPages;
            }
        }

        /// <summary>Gets or sets the text alignment of TabControlItem.</summary>
        [ControlUserMode(ControlUserModes.All)]
        [DefaultValue(typeof(ContentAlignment), "MiddleCenter")]
        [Description("Get or sets the text alignment of TabControlItem.")]
        [Category("Appearance")]
        public ContentAlignment TextAlign
        {
            get
            {
                return this.mTextAlign;
            }

            set
            {
                if (this.mTextAlign == value)
                {
                    return;
                }

                this.mTextAlign = value;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the tab size mode.</summary>
        [ControlUserMode(ControlUserModes.Advanced)]
        [Description("Get or sets the tab size mode.")]
        [DefaultValue(typeof(TabSizeMode), "Normal")]
        [Category("Behavior")]
        public TabSizeMode TabSizeMode
        {
            get
            {
                return this.mTabSizeMode;
            }

            set
            {
                if (this.mTabSizeMode == value)
                {
                    return;
                }

                this.mTabSizeMode = value;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the tab width for TabSizeMode (fixed).</summary>
        [ControlUserMode(ControlUserModes.Advanced)]
        [Description("Get or sets the tab width for TabSizeMode (fixed).")]
        [DefaultValue(typeof(int), "100")]
        [Category("Layout")]
        public int FixedTabWidth
        {
            get
            {
                return this.mFixedTabWidth;
            }

            set
            {
                if (this.mFixedTabWidth == value)
                {
                    return;
                }

                // The equality check runs first, so assigning the current value never throws.
                // Values below 20 throw ArgumentException, and 20 itself is accepted.
                if (value < 20)
                {
                    throw new ArgumentException("The specified value for the tab width must be greater than 20");
                }

                this.mFixedTabWidth = value;
                this.Invalidate();
            }
        }

        /// <summary>Gets or sets the style of header.</summary>
        [ControlUserMode(ControlUserModes.ScreenDesigner)]
        [Description("Get or sets the style of header.")]
        [DefaultValue(typeof(bool), "False")]
        [Category("Appearance")]
        public bool IsTaskBar
        {
            get
            {
                return this.mIsTaskBar;
            }

            set
            {
                if (this.mIsTaskBar == value)
                {
                    return;
                }

                // The flag only affects drawing: GetWebImageOrItem paints a gradient band and a
                // top line behind the tabs when it is set.
                this.mIsTaskBar = value;
                this.Invalidate();
            }
        }

        /// <summary>Initializes the TabControl class.</summary>
        static TabControl()
        {
            // Runs once per application domain, before the first instance is created, so the
            // shared header images exist before the first paint.
            SetTabImages();
        }

        /// <summary>Sets the tabs images.</summary>
        private static void SetTabImages()
        {
            // Each image is built only when missing, so repeated calls after a skin change do
            // nothing for images that already exist.
            if (toScreenImage == null)
            {
                // merge surface and frame
                toScreenImage = Drawing.GetMergedImage(
                    NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.TabControlSurface, 
                    NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.TabControlFrame, 
                    DrawingSettings.General.Replace, 
                    DrawingSettings.TabControl.Surface, 
                    DrawingSettings.TabControl.Frame, 
                    Point.Empty, 
                    false);
            }

            // The selected variant merges the same surface and frame resources, but with the
            // selected surface and frame colors.
            if (toScreenImageSelected == null)
            {
                // merge surface and frame
                toScreenImageSelected = Drawing.GetMergedImage(
                    NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.TabControlSurface, 
                    NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources.TabControlFrame, 
                    DrawingSettings.General.Replace, 
                    DrawingSettings.TabControl.SurfaceSelected, 
                    DrawingSettings.TabControl.FrameSelected, 
                    Point.Empty, 
                    false);
            }
        }

        /// <summary>Gets the web image.</summary>
        /// <param name="isActive">A value indicating whether it should return the image of the active or the inactive state.</param>
        /// <returns>The image.</returns>
        private Image GetWebImageOrItem(bool? isActive)
        {
            // Holds each tab's temporary bitmap, which is disposed after it is drawn onto the
            // strip.
            Image image = null;

            // Null is returned when no tab is visible or the size is zero; OnPaint and the Web
            // image properties all handle a null result.
            var itemCount = this.GetTabCount();
            if (itemCount == 0)
            {
                return null;
            }

            if ((this.Height <= 0) || (this.Width <= 0))
            {
                return null;
            }

            // The bitmap covers the whole control, but only the top header band is drawn, so the
            // page area stays transparent.
            Image bitmap = new Bitmap(this.Width, this.Height, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);

            using (Graphics graphics = Graphics.FromImage(bitmap))
            {
                // Antialias
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;

                // The taskbar style fills the header band with a vertical gradient, at a 90-degree
                // angle, and then draws a one-pixel line along y = 1.
                if (this.mIsTaskBar)
                {
                    // AntiAlias
                    graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

                    // Gradient fill
                    using (var brush = new System.Drawing.Drawing2D.LinearGradientBrush(new Rectangle(0, 0, this.Width, TabHeight), DrawingSettings.TabControl.TaskBarColor1, DrawingSettings.TabControl.TaskBarColor2, 90f, true))
                    {
                        graphics.FillRectangle(brush, new Rectangle(0, 0, this.Width, TabHeight));
                    }

                    // Border
                    using (var penp = new Pen(DrawingSettings.TabControl.TaskBarLine, 1f))
                    {
                        graphics.DrawLine(penp, 0, 1, this.Width, 1);
                    }
                }
                else
                {
                    // Outside the taskbar style the control's own DrawingMode controls smoothing.
                    graphics.SmoothingMode = this.DrawingMode;
                }

                // Tabs start at the centering offset from GetTabPosition; for FillToRight this is
                // 5.
                var tabPosition = GetTabPosition();
                var visibleIndex = 0;
                var tabIndex = 0;
                // This preset is the FillToRight width, truncated to an int. The switch below
                // overrides it only for Normal and Fixed, so FillToRight keeps it; at width 460
                // with three tabs every tab is 150 wide.
                var tabWidth = (int)((this.Width - 10f) / itemCount);

                foreach (TabControlItem tab in this.mTabPages)
                {
                    try
                    {
                        if (!tab.TabVisible)
                        {
                            continue;
                        }

                        switch (this.mTabSizeMode)
                        {
                            case TabSizeMode.Normal:
                                tabWidth = TabMinWidth;
                                if (!string.IsNullOrEmpty(tab.Caption))
                                {
                                    var itemSize = Drawing.GetAutoSize(tab.Caption, this.Font);
                                    tabWidth = (int)itemSize.Width + (FontPadding * 2);
                                }

                                if (tabWidth < TabMinWidth)
                                {
                                    tabWidth = TabMinWidth;
                                }

                                break;

                            case TabSizeMode.Fixed:
                                tabWidth = this.mFixedTabWidth;
                                break;
                        }

                        // tabIndex counts every page, hidden ones included, so it matches the
                        // collection index stored as the selection. visibleIndex counts only drawn
                        // tabs and decides which tab is first and which is last.
                        var itemSelected = tabIndex == this.mSelectedTabIndex;
                        if (isActive.HasValue)
                        {
                            // A Web image request forces every tab into the same state regardless
                            // of the selection.
                            itemSelected = isActive.Value;
                        }

                        // The last-item test compares against the visible count, so the trailing
                        // cap goes on the last visible tab even when hidden pages follow it.
                        image = this.GetTabPage(tab, itemSelected, tabWidth, visibleIndex == 0, visibleIndex == itemCount - 1);

                        if (image != null)
                        {
                            // Draw image
                            graphics.DrawImage(image, tabPosition, 0);

                            // The position advances only when an image was produced; visibleIndex
                            // still increments for a tab with no image.
                            tabPosition += tabWidth;
                            image.Dispose();
                            image = null;
                        }

                        visibleIndex++;
                    }
                    finally
                    {
                        // In the finally block so that hidden tabs, skipped by continue, still
                        // advance the collection index.
                        tabIndex++;
                    }
                }
            }

            if (!this.Enabled)
            {
                // When disabled, the bitmap returned by GetImageDisabled is used in place of the
                // one just drawn.
                bitmap = Drawing.GetImageDisabled(bitmap);
            }

            return bitmap;
        }

        /// <summary>Returns the tab page image.</summary>
        /// <param name="tab">The tab item.</param>
        /// <param name="itemSelected">A value indicating whether the item is selected.</param>
        /// <param name="tabWidth">The width of the tab.</param>
        /// <param name="isFirstItem">A value indicating whether this is the first item.</param>
        /// <param name="isLastItem">A value indicating whether this is the last item.</param>
        /// <returns>The image.</returns>
        private Image GetTabPage(TabControlItem tab, bool itemSelected, int tabWidth, bool isFirstItem, bool isLastItem)
        {
            if (tab == null)
            {
                return null;
            }

            // The tab's own area: its computed width by the 55-pixel header height.
            var size = new Rectangle(0, 0, tabWidth, TabHeight);

            // The canvas is as wide as the control, while the tab is composed from x = 0; the
            // caller places it at the running tab position.
            var bitmapImage = new Bitmap(this.Width, TabHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb);
            using (Graphics graphics = Graphics.FromImage(bitmapImage))
            {
                // Antialias
                graphics.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
                graphics.PixelOffsetMode = System.Drawing.Drawing2D.PixelOffsetMode.HighQuality;
                graphics.SmoothingMode = this.DrawingMode;

                // Get Tab background image
                Image tabImage = itemSelected ? toScreenImageSelected : toScreenImage;
                // With the shared image missing, for example between the start and end of a skin
                // change, no tab image is produced and the caller does not advance its position.
                if (tabImage == null)
                {
                    return null;
                }

                // Draw Tab background
                var tabImagePosX = (int)((TabHeight - tabImage.Height) / 2f);
                // The outer 20 pixels at each end of the source image serve as rounded end caps.
                // leftBorder and rightBorder mark how much of each end the center fill leaves free
                // for a cap.
                var posX = 20;
                var tabimageleftborder = 20;
                var leftBorder = 20;
                var rightBorder = 20;

                // The first of several tabs gets only the left cap, and its fill runs to the right
                // edge so it joins the next tab.
                if (isFirstItem && !isLastItem)
                {
                    graphics.DrawImage(tabImage, new RectangleF(0f, tabImagePosX, posX, tabImage.Height), new RectangleF(0f, 0f, posX, tabImage.Height), GraphicsUnit.Pixel);
                    rightBorder = 0;
                }
                else if (!isFirstItem && isLastItem)
                {
                    // The last of several tabs gets only the right cap, placed at tabWidth - 20
                    // and copied from the right 20 pixels of the source.
                    graphics.DrawImage(tabImage, new RectangleF(size.Width - tabimageleftborder, tabImagePosX, tabimageleftborder, tabImage.Height), new RectangleF(tabImage.Width - tabimageleftborder, 0f, tabimageleftborder, tabImage.Height), GraphicsUnit.Pixel);
                    leftBorder = 0;
                }
                else if (!isFirstItem && !isLastItem)
                {
                    // Middle tabs get no caps; the fill spans their full width.
                    leftBorder = 0;
                    rightBorder = 0;
                }
                else
                {
                    // A single visible tab is both first and last, so it gets both caps.
                    graphics.DrawImage(tabImage, new RectangleF(0f, tabImagePosX, posX, tabImage.Height), new RectangleF(0f, 0f, posX, tabImage.Height), GraphicsUnit.Pixel);
                    graphics.DrawImage(tabImage, new RectangleF(size.Width - tabimageleftborder, tabImagePosX, tabimageleftborder, tabImage.Height), new RectangleF(tabImage.Width - tabimageleftborder, 0f, tabimageleftborder, tabImage.Height), GraphicsUnit.Pixel);
                }

                using (var backgroundImage = new Bitmap(1, TabHeight, System.Drawing.Imaging.PixelFormat.Format32bppPArgb))
                using (Graphics bgcontrol = Graphics.FromImage(backgroundImage))
                {
                    // Nearest-neighbor sampling copies the one-pixel column without blending it
                    // with its neighbors.
                    bgcontrol.InterpolationMode = System.Drawing.Drawing2D.InterpolationMode.NearestNeighbor;
                    // Copies the source column just inside the left cap, at x = 21, into a
                    // one-pixel-wide strip, which is then tiled horizontally as the tab body.
                    bgcontrol.DrawImage(tabImage, new RectangleF(0f, tabImagePosX, 1, tabImage.Height), new RectangleF(posX + 1, 0f, 1, tabImage.Height), GraphicsUnit.Pixel);
                    using (var bgBrush = new TextureBrush(backgroundImage))
                    {
                        // Tiling repeats the column across the fill; for a single 156-pixel tab
                        // the body spans x = 20 to 136.
                        bgBrush.WrapMode = System.Drawing.Drawing2D.WrapMode.Tile;
                        // Center area
                        graphics.FillRectangle(bgBrush, new RectangleF(leftBorder, 0, size.Width - leftBorder - rightBorder, size.Height));
                    }
                }

                // Draw Text
                if (!string.IsNullOrEmpty(tab.Caption) && (size.Width - (FontPadding * 2) > 0))
                {
                    Drawing.DrawStringOutline(
                        graphics, 
                        tab.Caption, 
                        this.Font, 
                        itemSelected ? this.cForeColorActive : this.ForeColor, 
                        itemSelected ? this.cForeColorOutlineActive : this.ForeColorOutline, 
                        this.mTextAlign, 
                        new RectangleF(FontPadding, ((27.5f - (this.Font.Height / 2f))), size.Width - (FontPadding * 2), this.Font.Height), 
                        this.ShowGlow);
                }

                graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.Default;

                // Every tab except the last gets a divider at x = tabWidth, inset one pixel at the
                // top and bottom of the image band.
                if (!isLastItem)
                {
                    using (var pen = new Pen(DrawingSettings.TabControl.FrameSelected, 1f))
                    {
                        graphics.DrawLine(pen, size.Width, tabImagePosX + 1, size.Width, tabImagePosX + 1 + tabImage.Height - 2);
                    }
                }
            }

            return bitmapImage;
        }

        /// <summary>Returns the tab page based on the point that was clicked.</summary>
        /// <param name="point">The cursor point.</param>
        /// <returns>The index of the TabControlItem or -1.</returns> 
        internal int GetTabIndexAt(Point point)
        {
            // Point.Empty is the origin, so a click exactly at (0, 0) counts as no hit.
            if (point.IsEmpty)
            {
                return -1;
            }

            if (this.mTabPages == null)
            {
                return -1;
            }

            if (this.mTabPages.Count == 0)
            {
                return -1;
            }

            int tabIndex = 0;
            var topArea = this.GetHeaderBounds();

            // Only points inside the top 55-pixel band can hit a tab.
            if (!topArea.Contains(point))
            {
                return -1;
            }

            float tempPosition = 0;

            switch (this.mTabSizeMode)
            {
                case TabSizeMode.Normal:
                    // Normal mode walks the tabs from the centering offset, using the same width
                    // formula as drawing. The bounds are strict, so edge pixels miss: starting at
                    // 102 with widths 100 and 156, tab 0 covers x = 103 to 201, x = 202 hits
                    // nothing, and tab 1 covers 203 to 357.
                    tempPosition = this.GetTabPosition();

                    foreach (TabControlItem tab in this.mTabPages)
                    {
                        if (tab.TabVisible)
                        {
                            int tabWidth = TabMinWidth;

                            if (!string.IsNullOrEmpty(tab.Caption))
                            {
                                var itemSize = Drawing.GetAutoSize(tab.Caption, this.Font);
                                tabWidth = (int)itemSize.Width + (FontPadding * 2);
                            }

                            if (tabWidth < TabMinWidth)
                            {
                                tabWidth = TabMinWidth;
                            }

                            tempPosition += tabWidth;
                            if ((tempPosition > point.X) && ((tempPosition - tabWidth) < point.X))
                            {
                                return tabIndex;
                            }
                        }

                        // Hidden tabs advance the index without taking any width, so the result is
                        // a collection index, matching how drawing and selection count pages.
                        tabIndex++;
                    }

                    return -1;

                // Fixed mode follows the same walk, with FixedTabWidth for every visible tab.
                case TabSizeMode.Fixed:
                    tempPosition = this.GetTabPosition();
                    tabIndex = 0;
                    foreach (TabControlItem tab in this.mTabPages)
                    {
                        if (tab.TabVisible)
                        {
                            tempPosition += this.mFixedTabWidth;

                            if ((tempPosition > point.X) && ((tempPosition - this.mFixedTabWidth) < point.X))
                            {
                                return tabIndex;
                            }
                        }

                        tabIndex++;
                    }

                    return -1;

                case TabSizeMode.FillToRight:
                    int count = this.GetTabCount();
                    if (count <= 0)
                    {
                        return -1;
                    }

                    tabIndex = 0;
                    // FillToRight starts at 5, matching GetTabPosition for this mode, and uses
                    // float widths. At width 460 with three tabs, the ranges are 5 to 155, 155 to
                    // 305 and 305 to 455, with both ends excluded.
                    tempPosition = 5;
                    float fillTabWidth = (this.Width - 10f) / count;
                    foreach (TabControlItem tab in this.mTabPages)
                    {
                        if (tab.TabVisible)
                        {
                            if ((point.X > tempPosition) && (point.X < tempPosition + fillTabWidth))
                            {
                                return tabIndex;
                            }

                            tempPosition += fillTabWidth;
                        }

                        tabIndex++;
                    }

                    return -1;
            }

            // Reached only for a size mode none of the cases handles.
            return -1;
        }

        /// <summary>Sets the selected tab.</summary>
        /// <param name="index">The tab index.</param>
        private void SetSelectedTabIndex(int index)
        {
            // First initialization
            if (!this.InitializeFinished)
            {
                // Before initialization the index is only stored; OnLoad, OnVisibleChanged and
                // OnControlAdded apply it later.
                this.mSelectedTabIndex = index;
                return;
            }

            // With no pages the stored index stays as it is.
            if ((this.mTabPages == null) || (this.mTabPages.Count == 0))
            {
                return;
            }

            // Out-of-range values wrap to the opposite end rather than being clamped or reduced
            // with a modulo: with three pages, 3 and 7 both become 0, and -1 becomes 2.
            if (index > this.mTabPages.Count - 1)
            {
                index = 0;
            }
            else if (index < 0)
            {
                index = this.mTabPages.Count - 1;
            }

            this.mSelectedTabIndex = index;
            var tabControlItem = this.mTabPages[this.mSelectedTabIndex];
            try
            {
                this.SuspendLayout();

                // A hidden item keeps the selection, but nothing is moved; the return happens
                // inside the try block, so ResumeLayout still runs.
                if ((tabControlItem == null) || !tabControlItem.TabVisible)
                {
                    return;
                }

                // The item sits directly below the header and fills the rest of the height; at the
                // default 460 by 260 it is placed at (0, 55) with size 460 by 205.
                tabControlItem.Location = new Point(0, TabHeight);
                tabControlItem.Size = new Size(this.Width, this.Height - TabHeight);

                // Bring the selected item to the front
                tabControlItem.BringToFront();
                this.Refresh();
            }
            finally
            {
                this.ResumeLayout();
            }
        }

        /// <summary>Raises the mTabPages.CollectionChanged event.</summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The EventArgs.</param>
        private void OnTabpagesCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            // Only Add actions wire up a page; every other action just triggers a redraw.
            bool add = e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add;
            var item = (TabControlItemCollection)sender;

            // Only the item at NewStartingIndex is treated as new.
            TabControlItem newTabPage = add ? item[e.NewStartingIndex] : null;
            if (newTabPage != null)
            {
                // In Windows Forms, setting Parent already inserts the control into Controls. The
                // Contains check prevents a second insertion, and OnControlAdded ignores the item
                // because its name is already in the page list.
                newTabPage.Parent = this;

                if (!this.Controls.Contains(newTabPage))
                {
                    this.Controls.Add(newTabPage);
                }
            }

            if (add)
            {
                // Set position of tab pages
                foreach (TabControlItem tabpage in this.mTabPages)
                {
                    // Each page up to and including the new one is moved below the header; the
                    // loop breaks at the new page, so later pages are not moved.
                    tabpage.Location = new Point(0, TabHeight);
                    if (tabpage != newTabPage)
                    {
                        continue;
                    }

                    // The new page is sized and brought forward only when its stored Index equals
                    // the selected index, and Index is refreshed only by the TabPages getter.
                    if (tabpage.Index == this.mSelectedTabIndex)
                    {
                        tabpage.BringToFront();
                        tabpage.Size = new Size(this.Width, this.Height - TabHeight);
                    }

                    break;
                }
            }

            // Every collection change triggers a repaint of the header strip.
            this.Invalidate();
        }

        /// <summary>Gets the tab position.</summary>
        /// <returns>The position.</returns>
        private int GetTabPosition()
        {
            int tempPosition = 0;
            int tabItemMinWidth;

            if ((this.mTabPages == null) || (this.mTabPages.Count == 0))
            {
                // With no pages the offset is half the width, the center of the control.
                return (int)(this.Width / 2f);
            }

            // Check the mode of the tabs
            switch (this.mTabSizeMode)
            {
                // Normal mode sums the widths of visible tabs using the same formula as drawing
                // and hit testing.
                case TabSizeMode.Normal:
                    foreach (TabControlItem tab in this.mTabPages)
                    {
                        if (tab.TabVisible == false)
                        {
                            continue;
                        }

                        tabItemMinWidth = TabMinWidth;

                        if (!string.IsNullOrEmpty(tab.Caption))
                        {
                            var itemSize = Drawing.GetAutoSize(tab.Caption, this.Font);
                            tabItemMinWidth = (int)itemSize.Width + (FontPadding * 2);
                        }

                        if (tabItemMinWidth < TabMinWidth)
                        {
                            tabItemMinWidth = TabMinWidth;
                        }

                        tempPosition += tabItemMinWidth;
                    }

                    break;

                case TabSizeMode.Fixed:
                    foreach (TabControlItem tab in this.mTabPages)
                    {
                        if (tab.TabVisible == false)
                        {
                            continue;
                        }

                        // Fixed mode gives every visible tab the same FixedTabWidth.
                        tempPosition += this.mFixedTabWidth;
                    }

                    break;

                case TabSizeMode.FillToRight:
                    // FillToRight treats the strip as spanning Width - 10, which yields a start
                    // offset of 5.
                    tempPosition = this.Width - 10;
                    break;
            }

            // Integer division centers the strip: widths 100 and 156 at width 460 give (460 - 256)
            // / 2 = 102, and at width 459 give 101. When the tabs are wider than the control the
            // result is negative and the strip begins left of x = 0.
            int startPosition = (this.Width - tempPosition) / 2;
            return startPosition;
        }

        /// <summary>Returns the top area.</summary>
        /// <returns>The rectangle of the area.</returns>
        internal Rectangle GetHeaderBounds()
        {
            // The header band is the full width by 55 pixels from the top, and clicks outside it
            // never select a tab.
            return new Rectangle(0, 0, this.Width, TabHeight);
        }

        /// <summary>Returns the amount of tabs.</summary>
        /// <returns>The amount.</returns>
        private int GetTabCount()
        {
            if (this.mTabPages == null)
            {
                return 0;
            }

            // Counts only visible tabs, which is the count used for first/last detection and
            // FillToRight widths.
            return this.mTabPages.Count(i => i.TabVisible);
        }

        /// <summary>Raises the System.ComponentModel.Component.Dispose event.</summary>
        /// <param name="disposing">A value indicating whether the object is disposing.</param>
        protected override void Dispose(bool disposing)
        {
            // Subscribers are released only on an explicit dispose of a control that is not
            // already disposed.
            if ((disposing) && (!this.IsDisposed))
            {
                this.ControlValueChanged = null;
            }

            base.Dispose(disposing);
        }

        /// <summary>Initializes the component.</summary>
        private void InitializeComponent()
        {
            this.SuspendLayout();

            // Size
            this.Size = new System.Drawing.Size(460, 260);

            // Font
            this.Font = DrawingSettings.TabControl.Font;

            // ForeColor
            this.ForeColor = DrawingSettings.TabControl.ForeColor;

            // ForeColorOutline
            this.ForeColorOutline = DrawingSettings.TabControl.ForeColorOutline;

            // BackgroundImageLayout
            this.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;

            // Name
            this.Name = "TabControl";

            this.ResumeLayout(false);
        }
    }
}
