/*
 * Draws a designer menu as side-by-side columns of fixed-size items and shows a page panel beside
 * the selected branch. Property setters and skin, size or collection changes only raise the
 * bLayoutChange flag. OnPaint then rebuilds a cached bitmap by walking DrawMenuListControls from
 * the root column into the children of each column's first selected item with children, and blits
 * it, greyed when disabled. A left click is mapped to a column and row by integer division with
 * ItemSize, bounded by the column count of the last rebuild. selectMenuListItem clears all
 * selections, marks the new item and its owner chain, and moves its page next to the columns.
 * SetValue switches Enabled from boolean values whose connection string matches an output
 * connection property.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Windows.Forms;
using System.ComponentModel.Design;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.DragDrop;
using NORREFEN.SelraTor.ScreenDesigner.Interfaces;
using TextureBrush = System.Drawing.TextureBrush;
using NORREFEN.SelraTor.Controls;

using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
  /// <summary>
  /// This control renders a multi-stage list element.
  /// </summary>
  [Serializable]
  [Category("Container")]
  [DisplayName("MenuList - Vertical")]
  [ToolboxBitmap(typeof(MenuList), "MenuList.ico")]
  [Designer(typeof(ControlDesigner))]
  public class MenuList : BaseSkinControl, IControlInterface
  {
    #region fields

    /// <summary>
    /// Number of columns drawn by the last rebuild. GetMenuListBounds multiplies it by the item
    /// width to bound clicks. It starts at 1 so the first column is clickable before any paint,
    /// OnPaint sets it to 0 for an empty list, and DrawMenuListControls adds one per nested column.
    /// </summary>
    [NonSerialized]
    private int iMenuListCount = 1;

    /// <summary>
    /// When true, SetValue ignores external values; only SetDesignAndTestMode changes it.
    /// </summary>
    [NonSerialized]
    bool bIsTestMode;
    /// <summary>
    /// Dirty flag for the cached list bitmap: any set forces the next OnPaint to dispose and redraw
    /// mListImage, and OnPaint clears it on every exit path.
    /// </summary>
    [NonSerialized]
    bool bLayoutChange;

    /// <summary>
    /// Item that was selected by the previous successful click. PaintMenuListItem draws it with the
    /// gradient fill, while other selected items (its owners) get the flat indirect fill, and a
    /// change of this item is what plays the click sound.
    /// </summary>
    [NonSerialized]
    MenuListItem oLastSelectedMenuListItem;

    /// <summary>
    /// Deepest item chosen by the last click. Its text uses the active colors, selectMenuListItem
    /// navigates relative to it, and OnSizeChanged re-places its page.
    /// </summary>
    [NonSerialized]
    MenuListItem oCurrentSelectedMenuListItem;

    /// <summary>
    /// Zero-based column of oCurrentSelectedMenuListItem; 0 is the root column.
    /// </summary>
    [NonSerialized]
    int iSelectedColumn;

    /// <summary>
    /// Drawing cursor shared by DrawMenuListControls and DrawMenuListControl: the top-left corner
    /// of the cell being drawn. Each column resets it and each drawn row moves iPosY down by one
    /// item height.
    /// </summary>
    [NonSerialized]
    int iPosX;
    [NonSerialized]
    int iPosY;

    /// <summary>
    /// Root column items. The field is readonly, so the Items setter copies entries into it instead
    /// of replacing it, and the handler attached in the constructor stays valid.
    /// </summary>
    private readonly MenuListItemCollection mItems = new MenuListItemCollection();

    // Layout
    private Image mListBackgroundImage;
    /// <summary>
    /// Cached rendering of all columns at the control's size, rebuilt in OnPaint and disposed
    /// before each rebuild and in Dispose.
    /// </summary>
    [NonSerialized]
    private Image mListImage;

    /// <summary>
    /// Tiles the whole background image; built in the ListBackgroundImage setter and consumed only
    /// while the image is non-null.
    /// </summary>
    [NonSerialized]
    private Brush mListBackgroundImageBrush;

    /// <summary>
    /// Designer selection service, fetched in OnLoad only in design mode; at run time it stays null
    /// and OnMouseDown skips the selection update.
    /// </summary>
    [NonSerialized]
    private ISelectionService iSelectionContainer;

    /// <summary>
    /// Static and shared by every instance: the flat fill for selected items that are not the last
    /// selected one, built once from the drawing settings.
    /// </summary>
    private static readonly Brush BrushSelectedIndirect = new SolidBrush(ResourceManager.DrawingSettings.MenuList.FillColorIndirect);
    /// <summary>
    /// Drawn on the right side of every selected item's cell; Dispose releases it, so the control
    /// owns an assigned image.
    /// </summary>
    private Image mActiveIcon;
    /// <summary>
    /// X is measured leftwards from the cell's right edge, Y downwards from the vertical center of
    /// the cell.
    /// </summary>
    private Point mActiveIconOffset = ResourceManager.DrawingSettings.MenuList.ActiveIconOffset;


    /// <summary>
    /// Event is raised before end value was set during design mode.
    /// </summary>
    public event EventHandler<SelraTorEventArgs> ControlValueChanged;

    // Data connection
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    public string DragDropWizard { get { return null; } }
    /// <summary>
    /// Filled lazily by GetConnectionProperties; SetValue treats null or empty as no connection.
    /// </summary>
    private ConnectionPropertyCollection mConnectionProperties;           // variable properties

    /// <summary>
    /// Size of every cell. It is also the column width and the hit-test grid: with 276 x 60, a
    /// click at x 300 falls in column 1.
    /// </summary>
    private Size mItemSize = new Size(276, 60);
    private Color cForeColorActive = ResourceManager.DrawingSettings.MenuList.ForeColorActive;
    private Color cForeColorOutlineActive = ResourceManager.DrawingSettings.MenuList.ForeColorOutlineActive;
    private Color cListBackColor = ResourceManager.DrawingSettings.MenuList.BackColor;
    private Color cFillColorSelected1 = ResourceManager.DrawingSettings.MenuList.FillColorSelected1;
    private Color cFillColorSelected2 = ResourceManager.DrawingSettings.MenuList.FillColorSelected2;
    private bool bShowShadow = ResourceManager.DrawingSettings.MenuList.ShowShadow;

    #endregion fields

    #region properties

    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    [Description("Get or sets collection of list control items.")]
    [ControlUserMode(ControlUserModes.NoDataMode)]
    [Editor(typeof(TabCollectionEditor), typeof(UITypeEditor))]
    [Category("Data")]
    public MenuListItemCollection Items
    {
      get { return mItems; }
      set
      {
        // Reference comparison, so assigning the current collection again does nothing.
        if (mItems != value)
        {
          // Detached while copying so each Clear and Add does not reset the selection in
          // Items_CollectionChanged. As a result, the owner, parent and page registration done by
          // that handler are not applied to the copied items here, while setItemReference still
          // wires their nested collections.
          mItems.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Items_CollectionChanged);
          mItems.Clear();

          if (value != null)
          {
            foreach (MenuListItem menuListItem in value)
            {
              mItems.Add(menuListItem);
              setItemReference(menuListItem);
            }
          }

          // Reattached after the copy so later edits to the root collection are handled again.
          mItems.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Items_CollectionChanged);

          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(SmoothingMode), "General.DrawingMode")]
    [ControlUserMode(ControlUserModes.NoDataMode)]
    [Description("Get or sets drawing mode.")]
    [Category("Appearance")]
    public override SmoothingMode DrawingMode
    {
      get { return base.DrawingMode; }
      set
      {
        // No Invalidate here; the new mode takes effect in the cached image on the next paint,
        // whatever causes it.
        var bEqual = base.DrawingMode == value;
        if (!bEqual)
        {
          bLayoutChange = true;
          base.DrawingMode = value;
        }
      }
    }

    [ControlUserMode(ControlUserModes.Test)]
    [Description("Get or sets the list background image.")]
    [Category("Appearance")]
    public Image ListBackgroundImage
    {
      get { return mListBackgroundImage; }
      set
      {
        var bEqual = mListBackgroundImage == value;
        if (!bEqual)
        {
          mListBackgroundImage = value;
          // The brush covers the full image bounds and is built only for a non-null image.
          if (mListBackgroundImage != null)
          {
            mListBackgroundImageBrush = new TextureBrush(mListBackgroundImage,
                                                         new Rectangle(0, 0, mListBackgroundImage.Width, mListBackgroundImage.Height));
          }
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// Reset and ShouldSerialize methods follow the WinForms designer naming convention, so the
    /// image is written out only when set and the property grid can clear it.
    /// </summary>
    protected void ResetListBackgroundImage()
    {
      ListBackgroundImage = null;
    }

    protected bool ShouldSerializeListBackgroundImage()
    {
      return ListBackgroundImage != null;
    }

    [ControlUserMode(ControlUserModes.NoDataMode)]
    [Description("Get or sets the active icon.")]
    [Category("Appearance")]
    public Image ActiveIcon
    {
      get { return mActiveIcon; }
      set
      {
        if (mActiveIcon != value)
        {
          mActiveIcon = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    protected void ResetActiveIcon()
    {
      ActiveIcon = null;
    }

    protected bool ShouldSerializeActiveIcon()
    {
      return ActiveIcon != null;
    }

    [DefaultValueEx(typeof(Point), "MenuList.ActiveIconOffset")]
    [ControlUserMode(ControlUserModes.NoDataMode)]
    [Description("Get or sets the offset point of the active icon.")]
    [Category("Appearance")]
    public Point ActiveIconOffset
    {
      get { return mActiveIconOffset; }
      set
      {
        // Any change marks the layout dirty because the icon position is baked into the cached
        // bitmap.
        var bEqual = mActiveIconOffset == value;
        if (!bEqual)
        {
          mActiveIconOffset = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    /// <summary>
    /// The default matches the field initializer, so the designer does not serialize an unchanged
    /// size.
    /// </summary>
    [DefaultValue(typeof(Size), "276, 60")]
    [ControlUserMode(ControlUserModes.NoDataMode)]
    [Description("Get or sets the items size.")]
    [Category("Layout")]
    public Size ItemSize
    {
      get { return mItemSize; }
      set
      {
        var bEqual = mItemSize == value;
        if (!bEqual)
        {
          mItemSize = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(Font), "MenuList.Font")]
    [ControlUserMode(ControlUserModes.NoDataMode)]
    [Description("Get or sets the item font.")]
    [Category("Appearance")]
    public override Font Font
    {
      get { return base.Font; }
      set
      {
        // Font, colors and glow are all baked into the cached bitmap, so each change must raise
        // bLayoutChange or the old rendering stays on screen.
        if (base.Font != value)
        {
          base.Font = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(Color), "MenuList.ForeColor")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the item font.")]
    [Category("Appearance")]
    public override Color ForeColor
    {
      get { return base.ForeColor; }
      set
      {
        if (base.ForeColor != value)
        {
          base.ForeColor = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(Color), "MenuList.ForeColorActive")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the color of the font style in active mode.")]
    [Category("Appearance")]
    public Color ForeColorActive
    {
      get { return cForeColorActive; }
      set
      {
        if (cForeColorActive != value)
        {
          cForeColorActive = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(Color), "MenuList.ForeColorOutline")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the outline forecolor.")]
    [Category("Appearance")]
    public override Color ForeColorOutline
    {
      get { return base.ForeColorOutline; }
      set
      {
        if (base.ForeColorOutline != value)
        {
          // Like DrawingMode and ShowGlow, this setter flags a rebuild but calls no Invalidate
          // itself.
          bLayoutChange = true;
          base.ForeColorOutline = value;
        }
      }
    }

    [DefaultValueEx(typeof(Color), "MenuList.ForeColorOutlineActive")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the item forecolor of outline in active mode.")]
    [Category("Appearance")]
    public Color ForeColorOutlineActive
    {
      get { return cForeColorOutlineActive; }
      set
      {
        if (cForeColorOutlineActive != value)
        {
          cForeColorOutlineActive = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValue(typeof(bool), "False")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the glow effect of font style.")]
    [Category("Appearance")]
    public override bool ShowGlow
    {
      get { return base.ShowGlow; }
      set
      {
        var bEqual = base.ShowGlow == value;
        if (!bEqual)
        {
          bLayoutChange = true;
          base.ShowGlow = value;
        }
      }
    }

    [DefaultValueEx(typeof(Color), "MenuList.BackColor")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the layout color of the control.")]
    [Category("Appearance")]
    public Color ListBackColor
    {
      get { return cListBackColor; }
      set
      {
        var bEqual = cListBackColor == value;
        if (!bEqual)
        {
          cListBackColor = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(Color), "MenuList.FillColorSelected1")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the selected fill color.")]
    [Category("Appearance")]
    public Color FillColorSelected1
    {
      get { return cFillColorSelected1; }
      set
      {
        var bEqual = cFillColorSelected1 == value;
        if (!bEqual)
        {
          cFillColorSelected1 = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(Color), "MenuList.FillColorSelected2")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the selected fill color.")]
    [Category("Appearance")]
    public Color FillColorSelected2
    {
      get { return cFillColorSelected2; }
      set
      {
        var bEqual = cFillColorSelected2 == value;
        if (!bEqual)
        {
          cFillColorSelected2 = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }

    [DefaultValueEx(typeof(bool), "MenuList.ShowShadow")]
    [ControlUserMode(ControlUserModes.StaticPreview)]
    [Description("Get or sets the visibility of MenuList shadow effect.")]
    [Category("Appearance")]
    public bool ShowShadow
    {
      get { return bShowShadow; }
      set
      {
        if (bShowShadow != value)
        {
          bShowShadow = value;
          bLayoutChange = true;
          Invalidate();
        }
      }
    }


    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the image of the selected state.")]
    [Category("Appearance")]
    public Image WebImageSelected
    {
      get
      {
        // A new premultiplied ARGB bitmap of one cell is returned on every get, and the caller
        // owns and must dispose it. The Bitmap constructor throws when ItemSize has a zero
        // dimension.
        var wTarget = new Bitmap(mItemSize.Width, mItemSize.Height, PixelFormat.Format32bppPArgb);
        using (var oTarget = System.Drawing.Graphics.FromImage(wTarget))
        {
          // Passing true selects the gradient fill of the last selected item, not the flat
          // indirect fill.
          PaintMenuListItem(oTarget, new Rectangle(0, 0, mItemSize.Width, mItemSize.Height), true);
        }
        return wTarget;
      }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Get the inner area line color.")]
    [Category("Appearance")]
    public Color WebColorLineInner
    {
      // This and the following Web properties read the drawing settings without caching, so a skin
      // change is picked up on the next access; DrawMenuListControl uses several of them for
      // offsets and colors.
      get { return ResourceManager.DrawingSettings.MenuList.LineInner; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Get the outer area line color.")]
    [Category("Appearance")]
    public Color WebColorLineOuter
    {
      get { return ResourceManager.DrawingSettings.MenuList.LineOuter; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the fill color 1 of shadow.")]
    [Category("Appearance")]
    public Color WebColorShadowFill1
    {
      get { return ResourceManager.DrawingSettings.MenuList.FillColorShadow1; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the fill color 2 of shadow.")]
    [Category("Appearance")]
    public Color WebColorShadowFill2
    {
      get { return ResourceManager.DrawingSettings.MenuList.FillColorShadow2; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the indirect selected fill color of element.")]
    [Category("Appearance")]
    public Color WebFillColorIndirect
    {
      get { return ResourceManager.DrawingSettings.MenuList.FillColorIndirect; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the forecolor of indirect selected element.")]
    [Category("Appearance")]
    public Color WebForeColorIndirect
    {
      get { return ResourceManager.DrawingSettings.MenuList.ForeColorIndirect; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the forecolor outline of indirect selected element.")]
    [Category("Appearance")]
    public Color WebForeColorOutlineIndirect
    {
      get { return ResourceManager.DrawingSettings.MenuList.ForeColorOutlineIndirect; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the text offset of menu entry.")]
    [Category("Appearance")]
    public int WebTextOffset
    {
      get { return ResourceManager.DrawingSettings.MenuList.TextOffset; }
    }

    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Serialization(SerializationMode.NoTestMode)]
    [Description("Gets the text image offset of menu entry.")]
    [Category("Appearance")]
    public int WebTextImageOffset
    {
      get { return ResourceManager.DrawingSettings.MenuList.TextImageOffset; }
    }

    [Category("Data")]
    [Editor(typeof(CollectionEditor), typeof(UITypeEditor))]
    [Browsable(false)]
    [DesignerSerializationVisibility(DesignerSerializationVisibility.Visible)]
    public ConnectionPropertyCollection ConnectionProperties
    {
      // Never returns null: the getter creates a default collection when none exists or the stored
      // one is empty.
      get { return GetConnectionProperties(); }
      set { mConnectionProperties = value; }
    }
    #endregion properties

    #region constructor/destructor

    /// <summary>
    /// Creates a new instance of a list label control.
    /// </summary>
    public MenuList()
    {
      // Runs the overridden property setters, which flag a rebuild and invalidate; the item
      // collection is untouched at this point.
      setControlToDefaults();

      if (ListBackgroundImage != null)
      {
        mListBackgroundImageBrush = new TextureBrush(mListBackgroundImage,
                                                     new Rectangle(0, 0, mListBackgroundImage.Width, mListBackgroundImage.Height));
      }
      // Only the root collection is wired here; nested item collections are wired by
      // setItemReference when items are assigned or added.
      mItems.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Items_CollectionChanged);
    }
    #endregion constructor

    #region methods

    #region overrides

    /// <summary>
    /// Event OnSkinChanged.
    /// </summary>
    /// <param name="sender">Sender.</param>
    /// <param name="e">Event data.</param>
    protected override void OnSkinChangeFinished(object sender, EventArgs e)
    {
      // Flag set before the base call so any repaint it causes redraws the cache with the new skin
      // settings.
      bLayoutChange = true;
      base.OnSkinChangeFinished(sender, e);
    }

    /// <summary>
    /// Event Load.
    /// </summary>
    /// <param name="e">Event data.</param>
    protected override void OnLoad(EventArgs e)
    {
      if (DesignMode)
      {
        // Only the designer offers this service; OnMouseDown uses it to make the list the selected
        // component.
        iSelectionContainer = GetService(typeof(ISelectionService)) as ISelectionService;
      }

      // Layout is suspended while pages are re-linked and moved off screen, so no intermediate
      // layout pass runs.
      SuspendLayout();

      var bEnabled = mItems.Count > 0;
      if (bEnabled)
      {
        foreach (MenuListItem oItem in mItems)
        {
          // Re-links each item and its descendants to page panels already present in Controls
          // under the item's GUID and sets their parent.
          setItemChilds(oItem);
        }
      }

      // Clears every Selected flag and parks all pages outside the client area before the first
      // selection.
      InitMenuListItems(mItems);

      // Show first menu entries
      if (!DesignMode && (mItems.Count > 0))
      {
        // A synthetic left click at (1, 1). With at least one column counted, 1 / width and 1 /
        // height both give 0, so column 0, row 0 selects the first visible root item.
        OnMouseDown(new MouseEventArgs(MouseButtons.Left, 1, 1, 1, 0));
      }

      ResumeLayout();

      base.OnLoad(e);
    }

    /// <summary>
    /// Event SizeChanged size changed.
    /// </summary>
    /// <param name="e">Event data.</param>
    protected override void OnSizeChanged(EventArgs e)
    {
      base.OnSizeChanged(e);
      if (oCurrentSelectedMenuListItem != null)
      {
        // The page width depends on the control width, so the selected item's page is re-placed
        // and resized to fill the remaining area.
        MoveItemPage(oCurrentSelectedMenuListItem.getParentParent(), oCurrentSelectedMenuListItem);
      }
    }

    /// <summary>
    /// Event VisibleChanged.
    /// </summary>
    /// <param name="e">Event data.</param>
    protected override void OnVisibleChanged(EventArgs e)
    {
      base.OnVisibleChanged(e);
      // In the designer a visibility change forces a full redraw of the cached image.
      if (DesignMode)
      {
        bLayoutChange = true;
        Invalidate();
      }
    }

    /// <summary>
    /// Event MouseDown.
    /// </summary>
    /// <param name="e">Event data.</param>
    protected override void OnMouseDown(MouseEventArgs e)
    {
      // Clicks right of the columns drawn by the last rebuild are ignored, which lets the page
      // area to the right take its own clicks.
      if ((e.Button != MouseButtons.Left) || !GetMenuListBounds().Contains(e.Location))
      {
        return;
      }

      if (iSelectionContainer != null)
      {
        // Clearing and then selecting this control makes the designer show the list itself in the
        // property grid.
        iSelectionContainer.SetSelectedComponents(null);
        iSelectionContainer.SetSelectedComponents(new Control[] {this});
      }

      // Only a successful selection rebuilds the image, and Refresh repaints at once instead of
      // waiting for the message loop.
      if (selectMenuListItem(e.Location))
      {
        bLayoutChange = true;
        Refresh();
      }
    }

    /// <summary>
    /// Event OnCollectionChanged.
    /// </summary>
    /// <param name="o">Sender.</param>
    /// <param name="e">Event data.</param>
    private void Items_CollectionChanged(object o, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
    {
      // The handler is attached to the root collection and to every nested collection, so o is
      // whichever collection changed. On Add, the item at NewStartingIndex gets handler wiring,
      // this control as parent and its page registered as a child control.
      if (e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Add)
      {
        var oChild = ((MenuListItemCollection) o)[e.NewStartingIndex];
        setItemReference(oChild);
        oChild.Parent = this;

        // A depth-first search from the root returns the item whose Items holds the new child, or
        // null for a root item. All NewItems belong to the same collection and so share that
        // owner.
        var oOwner = getOwnerItem(oChild, mItems, null);
        foreach (MenuListItem oitem in e.NewItems)
        {
          oitem.Owner = oOwner;
        }

        // The contains check avoids adding a page twice when items are re-added or were linked in
        // OnLoad.
        if (!Controls.Contains(oChild.MenuListPage))
        {
          Controls.Add(oChild.MenuListPage);
        }
      }

      if ((e.Action == System.Collections.Specialized.NotifyCollectionChangedAction.Remove) && (e.OldItems[0] is MenuListItem))
      {
        // Only the first removed entry is passed to removeItemChilds, which takes its page and all
        // descendant pages out of Controls.
        removeItemChilds((MenuListItem) e.OldItems[0]);
      }

      // Every collection change drops the selection references and column, so navigation never
      // starts from an item that may have left the tree.
      oLastSelectedMenuListItem = null;
      oCurrentSelectedMenuListItem = null;
      iSelectedColumn = 0;
      bLayoutChange = true;
      Invalidate();
    }

    /// <summary>
    /// Sets the design and test mode depending on the current user mode.
    /// Can't be invoked.
    /// </summary>
    /// <param name="isTestMode">Flag for test mode.</param>
    public void SetDesignAndTestMode(bool isTestMode)
    {
      if (bIsTestMode != isTestMode)
      {
        bIsTestMode = isTestMode;
      }
    }

    /// <summary>
    /// Sets the control over an external value.
    /// </summary>
    /// <param name="sender">External sender.</param>
    /// <param name="e">Event data.</param>
    public void SetValue(object sender, SelraTorEventArgs e)
    {
      // Only boolean values are applied, and nothing is applied in test mode or when no connection
      // properties exist.
      if ((e == null) || (e.Value == null) || bIsTestMode)
      {
        return;
      }

      if (!(e.Value is bool))
      {
        return;
      }

      if (mConnectionProperties == null || mConnectionProperties.Count == 0)
      {
        return;
      }

      foreach (var property in mConnectionProperties)
      {
        // Only output properties (IsInput false) whose connection string equals the event's,
        // ignoring case, switch Enabled. Several matches simply apply the same value again.
        if (!property.IsInput)
        {
          if (string.Compare(property.ConnectionString, e.ConnectionString, StringComparison.OrdinalIgnoreCase) == 0)
          {
            Enabled = (bool) e.Value;
          }
        }
      }
    }

    /// <summary>
    /// Resets the control to default values.
    /// </summary>
    public void Reset()
    {
    }

    /// <summary>
    /// Gets the connection properties of the control, creating the default one if none exist.
    /// </summary>
    /// <returns>Collection of connection properties.</returns>
    public ConnectionPropertyCollection GetConnectionProperties()
    {
      // Replaces a null or empty collection with a single default output property that accepts
      // Boolean. ControlElement combines the runtime type name with a fixed suffix.
      if (mConnectionProperties == null || mConnectionProperties.Count == 0)
      {
        mConnectionProperties = new ConnectionPropertyCollection();
        var property = new ConnectionProperty();
        property.ConnectionString = string.Empty;
        property.IsInput = false;
        property.SupportedDataTypes.Add(SelraTorDataType.Boolean);
        property.ControlElement = GetType().Name + "<element>";
        property.Description = "<description>";
        mConnectionProperties.Add(property);
      }

      return mConnectionProperties;
    }

    /// <summary>
    /// Clears all connections of the control.
    /// </summary>
    public void ClearConnections()
    {
      ConnectionPropertyCollection.ClearConnections(mConnectionProperties);
    }

    /// <summary>
    /// Sets the parameters of a connection property from a drag and drop item.
    /// </summary>
    /// <param name="property">Connection property.</param>
    /// <param name="dragDropItem">Drag and drop item.</param>
    public void SetConnectionParameters(ConnectionProperty property, DragDropItem dragDropItem)
    {
      // Both arguments must be non-null; otherwise the call does nothing.
      if (property != null && dragDropItem != null)
      {
        property.SetParameters(dragDropItem);
      }
    }

    /// <summary>
    /// Resizes the control.
    /// </summary>
    /// <param name="e">Event data.</param>
    /// <seealso cref="OnSizeChanged(EventArgs e)">Event of changed size.</seealso>
    protected override void OnResize(EventArgs e)
    {
      base.OnResize(e);
      // The cached bitmap is created at the control's size, so any resize must force a new one.
      bLayoutChange = true;
    }

    /// <summary>
    /// Enabled state changed.
    /// </summary>
    /// <param name="e">Event data.</param>
    protected override void OnEnabledChanged(EventArgs e)
    {
      // In design mode the whole change is skipped, including the base call, so the designer keeps
      // showing the enabled rendering.
      var bDesign = DesignMode;
      if (!bDesign)
      {
        base.OnEnabledChanged(e);
        bLayoutChange = true;
        Invalidate();
      }
    }

    /// <summary>
    /// Paint the control.
    /// </summary>
    /// <param name="e">Event data.</param>
    protected override void OnPaint(PaintEventArgs e)
    {
      try
      {
        // Creating a bitmap with a zero dimension would fail, so nothing is drawn for an empty
        // client area.
        if (Width <= 0 || Height <= 0)
        {
          return;
        }

        Graphics oTarget = e.Graphics;

        // Set some quality settings
        oTarget.SmoothingMode = DrawingMode;
        oTarget.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
        oTarget.PixelOffsetMode = PixelOffsetMode.HighQuality;

        if (mItems.Count == 0)
        {
          // With no items, the column count becomes 0, so GetMenuListBounds has zero width and
          // every click is ignored until items exist.
          iMenuListCount = 0;
          Drawing.DrawStringOutline(oTarget, "<menu list>", ResourceManager.DrawingSettings.General.FontRegular,
                                    ResourceManager.DrawingSettings.General.ForeColor,
                                    ResourceManager.DrawingSettings.General.ForeColorOutline,
                                    ContentAlignment.MiddleCenter, ClientRectangle, false);
          return;
        }

        // The guard keeps DrawMenuListControls from running with a zero height, where its filler
        // loop would never move iPosY and would never end.
        if (mItemSize.Width <= 0 || mItemSize.Height <= 0)
        {
          return;
        }

        // Render list image
        if (mListImage == null || bLayoutChange)
        {
          // The old bitmap is released before a new one is allocated; a resize changes its
          // dimensions.
          if (mListImage != null)
          {
            mListImage.Dispose();
            mListImage = null;
          }

          // The count restarts at 1 for the root column; each recursion into a selected item's
          // children adds one.
          iMenuListCount = 1;

          mListImage = new Bitmap(Width, Height, PixelFormat.Format32bppPArgb);

          using (Graphics oTempTarget = Graphics.FromImage(mListImage))
          {
            // Set some quality settings
            oTempTarget.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;
            // The offscreen graphics gets the same quality settings as the screen, because the
            // bitmap is later copied 1:1.
            oTempTarget.SmoothingMode = DrawingMode;
            oTempTarget.PixelOffsetMode = PixelOffsetMode.HighQuality;

            // Render items
            DrawMenuListControls(oTempTarget, mItems, 0, 0);
          }
        }

        if (mListImage != null)
        {
          if (Enabled)
          {
            // If enabled .. render image to target graphics
            oTarget.DrawImage(mListImage, 0, 0, mListImage.Width, mListImage.Height);
          }
          else
          {
            // If not enabled .. render greyscale image to target graphics
            Drawing.DrawImageDisabled(oTarget, mListImage);
          }
        }
      }
      catch
      {
      }
      finally
      {
        // Cleared even after the early returns. Those leave mListImage untouched, and a null
        // mListImage forces a rebuild by itself on the next paint.
        bLayoutChange = false;
      }
    }

    #endregion overwrites

    // Methods

    /// <summary>
    /// Renders all visible items of a collection as a column and continues with the sub items of the selected item.
    /// </summary>
    /// <param name="oTarget">Target graphics.</param>
    /// <param name="oItems">Items of the column.</param>
    /// <param name="iX">X position of the column.</param>
    /// <param name="iY">Y position of the first item.</param>
    private void DrawMenuListControls(Graphics oTarget, MenuListItemCollection oItems, int iX, int iY)
    {
      // Draws one column at the cursor and then recurses into the children of the first selected
      // visible item with children, one column further right. Each column restarts at y 0.
      if (oTarget == null || oItems == null)
      {
        return;
      }

      iPosX = iX;
      iPosY = iY;

      MenuListItem oSelectedItem = null;
      int iCount = 0;
      bool bIsLastColumn = true;
      // The first pass decides two column-wide flags. bHasImages shifts every text to the image
      // offset so texts line up. bIsLastColumn means no visible item has children, which makes the
      // cells 20 pixels narrower with a fade strip. The pass stops once both flags can no longer
      // change.
      bool bHasImages = false;

      foreach (MenuListItem oItem in oItems)
      {
        if (!oItem.Visible)
        {
          continue;
        }

        if (oItem.Image != null)
        {
          bHasImages = true;
        }

        if (oItem.Items != null && oItem.Items.Count > 0)
        {
          bIsLastColumn = false;
        }

        if (bHasImages && !bIsLastColumn)
        {
          break;
        }
      }

      foreach (MenuListItem oItem in oItems)
      {
        if (!oItem.Visible)
        {
          continue;
        }

        iCount++;
        // Counts only visible items; an invisible one takes no row, which matches the row lookup
        // in ScrollValueOfMenuList.
        DrawMenuListControl(oTarget, oItem, bHasImages, bIsLastColumn);

        if (oItem.Selected && oItem.Items != null && oItem.Items.Count > 0 && oSelectedItem == null)
        {
          // Only the first selected visible item with children opens the next column;
          // selectOwnerItems keeps one selected item per level.
          oSelectedItem = oItem;
        }

        iPosY += mItemSize.Height;
      }

      // Fill the remaining space with empty entries
      while (iPosY < Height && iCount > 0)
      {
        // Filler rows (null item) pad the column to the bottom and are skipped for a column with
        // no visible items. Example: height 200, rows of 60 and two items leave iPosY at 120;
        // fillers are drawn at 120 and 180, and then 240 ends the loop with the last row clipped.
        DrawMenuListControl(oTarget, null, bHasImages, bIsLastColumn);
        iPosY += mItemSize.Height;
      }

      if (oSelectedItem != null)
      {
        iMenuListCount++;
        // Called after the column is finished because the recursion overwrites the shared iPosX
        // and iPosY.
        DrawMenuListControls(oTarget, oSelectedItem.Items, iX + mItemSize.Width, 0);
      }
    }

    /// <summary>
    /// Draws one cell (or a filler when the item is null) at the shared cursor, in layers.
    /// Background and selection fill go directly on the target. Icon, text and separator lines go
    /// into an item-sized temporary bitmap, the optional shadow and fade go on the target, and the
    /// bitmap is then composited on top.
    /// </summary>
    private void DrawMenuListControl(Graphics oTarget, MenuListItem oMenuListItem, bool bHasImages, bool bIsLastColumn)
    {
      int iRealOffset = 0;

      if (oTarget == null)
      {
        return;
      }

      if (bIsLastColumn)
      {
        // Last-column cells are narrowed by 20 pixels; with a width of 276, the cell spans 256 and
        // the strip 256 to 276 receives the fade when the shadow is on.
        iRealOffset = 20;
      }

      // Paint the inner area (this is the entry with icon and text)
      Rectangle olistrect = new Rectangle(iPosX, iPosY, mItemSize.Width - iRealOffset, mItemSize.Height);
      // The shadow covers the left fifth of the cell: 276 / 5 = 55 pixels.
      Rectangle oShadowRect = new Rectangle(iPosX, iPosY, mItemSize.Width / 5, mItemSize.Height);

      // Items narrower than 5 pixels give a zero-width shadow rectangle, which LinearGradientBrush
      // does not accept, so such cells are skipped entirely.
      if (oShadowRect.Width <= 0 || oShadowRect.Height <= 0)
      {
        return;
      }

      // Fill background color
      using (SolidBrush oListBrush = new SolidBrush(cListBackColor))
      {
        oTarget.FillRectangle(oListBrush, olistrect);
      }

      // Render background image
      if (mListBackgroundImage != null && mListBackgroundImageBrush != null)
      {
        // The tiled image stops 3 pixels short of the cell's right edge, leaving that strip in the
        // plain background color.
        oTarget.FillRectangle(mListBackgroundImageBrush,
                              new RectangleF(olistrect.Left, olistrect.Top, olistrect.Width - 3, olistrect.Height));
      }

      // Render selection
      if (oMenuListItem != null && oMenuListItem.Selected)
      {
        // The fill stops 3 pixels above the bottom where the separator lines sit. With the shadow
        // on, it spans the full item width and so also covers the fade strip of a last-column
        // cell.
        PaintMenuListItem(oTarget, new Rectangle(olistrect.Left, olistrect.Top, bShowShadow ? mItemSize.Width : olistrect.Width, olistrect.Height - 3),
                          oLastSelectedMenuListItem == oMenuListItem);
      }

      // The temporary bitmap always has the full item size. For a last-column cell it is squeezed
      // into the 20-pixel-narrower rectangle when composited at the end.
      using (Bitmap oTempImage = new Bitmap(mItemSize.Width, mItemSize.Height, PixelFormat.Format32bppPArgb))
      {
        using (Graphics oTempTarget = Graphics.FromImage(oTempImage))
        {
          // Set some quality settings
          oTempTarget.InterpolationMode = InterpolationMode.NearestNeighbor;
          oTempTarget.SmoothingMode = DrawingMode;
          oTempTarget.PixelOffsetMode = PixelOffsetMode.HighQuality;
          oTempTarget.TextRenderingHint = System.Drawing.Text.TextRenderingHint.AntiAlias;

          if (oMenuListItem != null)
          {
            // Paint the icon of the menu list item
            if (oMenuListItem.Image != null)
            {
              // The icon is centered in a left strip as wide as WebTextImageOffset and as high as
              // the cell.
              Drawing.DrawImage(oTempTarget, oMenuListItem.Image, new Rectangle(0, 0, WebTextImageOffset, mItemSize.Height) , ContentAlignment.MiddleCenter);
            }

            if (oMenuListItem.Selected && mActiveIcon != null)
            {
              // Right-aligned by the X offset and vertically centered plus the Y offset: width
              // 276, height 60, icon 16 x 16, offset (10, 0) gives x 250, y 22.
              oTempTarget.DrawImage(mActiveIcon,
                                    mItemSize.Width - mActiveIconOffset.X - mActiveIcon.Width, 
                                    ((mItemSize.Height - mActiveIcon.Height) / 2) + mActiveIconOffset.Y, mActiveIcon.Width, mActiveIcon.Height);
            }

            // Paint the text
            if (!string.IsNullOrEmpty(oMenuListItem.Text))
            {
              // Three text styles. The current item uses the active colors, other selected items
              // (its owners) the indirect colors, and unselected items the normal colors. Glow is
              // requested only for the first two and still needs ShowGlow to be on.
              Boolean ShowGlowTemp = false;
              Color ForeColorTemp = ForeColor;
              Color ForeColorOutlineTemp = ForeColorOutline;

              if (oMenuListItem == oCurrentSelectedMenuListItem)
              {
                ShowGlowTemp = true;
                ForeColorTemp = cForeColorActive;
                ForeColorOutlineTemp = cForeColorOutlineActive;
              }
              else if (oMenuListItem.Selected)
              {
                ShowGlowTemp = true;
                ForeColorTemp = WebForeColorIndirect;
                ForeColorOutlineTemp = WebForeColorOutlineIndirect;
              }

              Rectangle oTextRect = new Rectangle(WebTextImageOffset, 0, mItemSize.Width - WebTextImageOffset, mItemSize.Height);
              // The text starts at the image offset whenever any visible item in the column has an
              // image, so texts align even in rows without an icon.
              if (!bHasImages)
              {
                oTextRect = new Rectangle(WebTextOffset, 0, mItemSize.Width - WebTextOffset, mItemSize.Height);
              }

              // Paint the content of the menu list item
              Drawing.DrawStringOutline(oTempTarget, oMenuListItem.Text, Font, ForeColorTemp, 
                                        ForeColorOutlineTemp, ContentAlignment.MiddleLeft, oTextRect,
                                        ShowGlowTemp ? ShowGlow : false, false, false, false);
            }
          }

          // The separator lines are drawn without anti-aliasing so they stay one pixel sharp.
          oTempTarget.SmoothingMode = SmoothingMode.Default;

          if (oMenuListItem != null)
          {
            using (
              Pen oPen = new Pen(WebColorLineInner, 1f))
            {
              // Two bottom separator lines are drawn only under real items; filler rows get none.
              oTempTarget.DrawLine(oPen, 0, mItemSize.Height - 1, mItemSize.Width - 2, mItemSize.Height - 1);
              oTempTarget.DrawLine(oPen, 0, mItemSize.Height - 2, mItemSize.Width - 2, mItemSize.Height - 2);
              oPen.Color = WebColorLineOuter;
            }
          }

          using (
            Pen oPen = new Pen(WebColorLineInner, 1f))
          {
            // Vertical lines at the right edge are drawn for every row, fillers included, so the
            // column border runs to the bottom.
            oTempTarget.DrawLine(oPen, mItemSize.Width - 1, 0, mItemSize.Width - 1, mItemSize.Height );
            oTempTarget.DrawLine(oPen, mItemSize.Width, 0, mItemSize.Width, mItemSize.Height );
            oPen.Color = WebColorLineOuter;
          }

          if (bShowShadow)
          {
            using (
              LinearGradientBrush oDropShadowBrush = new LinearGradientBrush(oShadowRect, WebColorShadowFill1,
                                                                             WebColorShadowFill2, LinearGradientMode.Horizontal))
            {
              // The shadow goes onto the target before the temporary bitmap is composited, so icon
              // and text stay above it.
              oTarget.FillRectangle(oDropShadowBrush, oShadowRect);
            }
          }

          if (bIsLastColumn && bShowShadow)
          {
            // The fade runs from the list color at alpha 170 to the background behind the list.
            // That background is the control's BackColor, or the back color of the control
            // returned by getParentParent for the current item when that control exists.
            Color oFadeColor = Color.FromArgb(170, cListBackColor);
            Color backcolor = BackColor;

            if (oCurrentSelectedMenuListItem != null)
            {
              Control oParentPage = oCurrentSelectedMenuListItem.getParentParent();
              if (oParentPage != null)
              {
                backcolor = oParentPage.BackColor;
              }
            }

            // The strip is iRealOffset (20) pixels wide, directly right of the narrowed cell.
            Rectangle oFadeRect = new Rectangle(olistrect.Right, olistrect.Top, iRealOffset, olistrect.Height);
            using (LinearGradientBrush oLinerBrush = new LinearGradientBrush(oFadeRect, oFadeColor, backcolor, 0.0f))
            {
              ColorBlend oColorBlend = new ColorBlend();
              oColorBlend.Colors = new[] {oFadeColor, backcolor, backcolor};
              // The blend reaches the background color at 45 percent of the strip and stays flat
              // to the end, so the fade takes the first 9 of its 20 pixels.
              oColorBlend.Positions = new[] {0.0f, 0.45f, 1.0f};
              oLinerBrush.InterpolationColors = oColorBlend;
              oTarget.FillRectangle(oLinerBrush, oFadeRect);
            }
          }

          // Paint previously rendered layers
          oTarget.DrawImage(oTempImage, olistrect, 0, 0, oTempImage.Width, oTempImage.Height, GraphicsUnit.Pixel);
        }

      }
    }

    /// <summary>
    /// Paints the selection background of a menu list item.
    /// </summary>
    /// <param name="oTarget">Target graphics.</param>
    /// <param name="oRect">Area of the item.</param>
    /// <param name="bLastSelected">True if the item is the last selected item.</param>
    private void PaintMenuListItem(Graphics oTarget, Rectangle oRect, bool bLastSelected)
    {
      // An empty rectangle is skipped, as the gradient brush cannot be built from it.
      if (oTarget == null || oRect.IsEmpty)
      {
        return;
      }

      if (!bLastSelected)
      {
        oTarget.FillRectangle(BrushSelectedIndirect, oRect);
        return;
      }

      // At 90 degrees the gradient runs top to bottom, from FillColorSelected1 to
      // FillColorSelected2.
      using (LinearGradientBrush oLinerBrush = new LinearGradientBrush(oRect, cFillColorSelected1, cFillColorSelected2, 90.0f))
      {
        oTarget.FillRectangle(oLinerBrush, oRect);
      }
    }

    /// <summary>
    /// Gets the area covered by the rendered menu list columns.
    /// </summary>
    /// <returns>Area of the menu list columns.</returns>
    internal Rectangle GetMenuListBounds()
    {
      // Spans the counted columns at full control height: three columns of 276 give a width of
      // 828.
      return new Rectangle(0, 0, mItemSize.Width * iMenuListCount, Height);
    }

    /// <summary>
    /// Selects the menu list item at the given location.
    /// </summary>
    /// <returns>True if a menu list item was selected.</returns>
    /// <param name="location">Location inside the control.</param>
    private bool selectMenuListItem(Point location)
    {
      // Integer division maps a point to a cell: (600, 130) with 276 x 60 gives column 2, row 2. A
      // zero item size would make this division fail.
      return selectMenuListItem(location.X / mItemSize.Width, location.Y / mItemSize.Height);
    }

    /// <summary>
    /// Selects the menu list item at the given column and row.
    /// </summary>
    /// <returns>True if a menu list item was selected.</returns>
    /// <param name="column">Column of the menu list.</param>
    /// <param name="row">Row inside the column.</param>
    private bool selectMenuListItem(int column, int row)
    {
      var bSelected = false;

      SuspendLayout();
      try
      {
        MenuListItem oItem = null;

        // In the root column the row is looked up directly among the visible root items, whatever
        // was selected before.
        if (column == 0)
        {
          var oRootItem = ScrollValueOfMenuList(mItems, row);
          if (oRootItem != null)
          {
            oCurrentSelectedMenuListItem = oRootItem;
            bSelected = true;
          }
        }
        else if ((column != iSelectedColumn) || (oCurrentSelectedMenuListItem == null))
        {
          // A click in another column, or any non-root click with nothing selected, starts from
          // the current item; with no current item nothing is selected.
          oItem = oCurrentSelectedMenuListItem;

          if ((column < iSelectedColumn) && (oItem != null))
          {
            // Moving left climbs one level per column. Each pass scans the siblings of the current
            // item's owner and keeps the selected one, which is the owner itself. Example: current
            // C in column 2 under B under A, click in column 1. One pass scans A.Items and finds
            // B. Then row 0 of B's own collection, A.Items, is chosen. Column 0 never reaches
            // here, so Owner.Owner exists for every level climbed.
            for (int i = 0; i < iSelectedColumn - column; i++)
            {
              foreach (MenuListItem oSibling in oItem.Owner.Owner.Items)
              {
                if (oSibling.Selected)
                {
                  oItem = oSibling;
                }
              }
            }

            oItem = ScrollValueOfMenuList(oItem.Owner.Items, row);
          }

          if (oItem != null)
          {
            for (int i = 0; i < column - iSelectedColumn; i++)
            {
              // Moving right descends one level per column, taking the visible child at the
              // clicked row; when moving left the loop count is negative and it does not run.
              oItem = ScrollValueOfMenuList(oItem.Items, row);
            }
          }

          if (oItem != null)
          {
            oCurrentSelectedMenuListItem = oItem;
            bSelected = true;
          }
        }
        else if ((oCurrentSelectedMenuListItem.Owner != null) && (oCurrentSelectedMenuListItem.Owner.Items.Count > row))
        {
          // The same column re-picks a sibling from the current item's own collection; the count
          // check uses all items, visible or not, and the lookup still returns null past the
          // visible ones.
          oItem = ScrollValueOfMenuList(oCurrentSelectedMenuListItem.Owner.Items, row);
          if (oItem != null)
          {
            oCurrentSelectedMenuListItem = oItem;
            bSelected = true;
          }
        }

        if (bSelected && (oCurrentSelectedMenuListItem != null))
        {
          // The whole tree is deselected and every page parked before the owner chain and the new
          // item are marked, so exactly one branch stays selected.
          InitMenuListItems(mItems);
          selectOwnerItems(oCurrentSelectedMenuListItem);

          iSelectedColumn = column;
          oCurrentSelectedMenuListItem.Selected = true;
          Control oPage = oCurrentSelectedMenuListItem.getParentParent();
          MoveItemPage(oPage, oCurrentSelectedMenuListItem);

          if (oLastSelectedMenuListItem != oCurrentSelectedMenuListItem)
          {
            // The sound plays only at run time, after initialization, and only when the click
            // selected an item other than the previous one.
            if (!DesignMode && InitializeFinished && PlayAudioOnClick)
            {
              Sound.PlaySound();
            }

            oLastSelectedMenuListItem = oCurrentSelectedMenuListItem;
          }
        }
      }
      finally
      {
        ResumeLayout();
      }

      return bSelected;
    }

    /// <summary>
    /// Moves the page of a selected menu list item next to the visible columns.
    /// </summary>
    /// <param name="oPage">Page control.</param>
    /// <param name="oItem">The selected menu list item.</param>
    private void MoveItemPage(Control oPage, MenuListItem oItem)
    {
      if (oPage == null || oItem == null)
      {
        return;
      }

      if (oItem.Items != null && oItem.Items.Count > 0)
      {
        // With children, the page goes after the child column: in column 0 at width 276 it starts
        // at 552. Without children it starts right after the item's column, at 276.
        oPage.Location = new Point((mItemSize.Width * (iSelectedColumn + 1)) + mItemSize.Width, 0);
      }
      else
      {
        oPage.Location = new Point(mItemSize.Width * (iSelectedColumn + 1), 0);
      }

      // The page fills the rest of the control's width and its full height.
      oPage.Size = new Size(Width - oPage.Location.X, Height);

      if (DesignMode)
      {
        oPage.Visible = true;
      }
    }

    /// <summary>
    /// Deselects all menu list items and moves their pages off screen.
    /// </summary>
    /// <param name="oChild">Menu list items.</param>
    private void InitMenuListItems(MenuListItemCollection oChild)
    {
      if (oChild == null || oChild.Count == 0)
      {
        return;
      }

      foreach (MenuListItem item in oChild)
      {
        if (item == null)
        {
          continue;
        }

        item.Selected = false;

        if (item.MenuListPage != null)
        {
          // Pages are parked 1000 pixels beyond the right edge instead of hidden; their Visible
          // flag is left as it is.
          item.MenuListPage.Location = new Point(Width + 1000, 0);
        }

        InitMenuListItems(item.Items);
      }
    }

    /// <summary>
    /// Gets the visible menu list item at the given row.
    /// </summary>
    /// <returns>Menu list item or null.</returns>
    /// <param name="childs">Menu list items of a column.</param>
    /// <param name="value">Row of the item.</param>
    private static MenuListItem ScrollValueOfMenuList(MenuListItemCollection childs, int value)
    {
      // Rows count only non-null visible items: with [A visible, B hidden, C visible], row 1 gives
      // C. A negative row, an empty collection or a row past the visible items gives null.
      if ((childs == null) || (childs.Count == 0) || (value < 0))
      {
        return null;
      }

      int minus = -1;

      foreach (MenuListItem child in childs)
      {
        if (child != null && child.Visible)
        {
          ++minus;
          if (minus == value)
          {
            return child;
          }
        }
      }
      return null;
    }

    /// <summary>
    /// Selects all owners of the given menu list item.
    /// </summary>
    /// <param name="item">Selected item.</param>
    private void selectOwnerItems(MenuListItem item)
    {
      if (item == null || item.Owner == null)
      {
        return;
      }

      // Recurses up the owner chain and marks every ancestor; root items have no owner and end the
      // walk.
      item.Owner.Selected = true;
      selectOwnerItems(item.Owner);
    }

    /// <summary>
    /// Finds the owner of a menu list item.
    /// </summary>
    /// <returns>Owner item or null.</returns>
    /// <param name="item">Item to search for.</param>
    /// <param name="items">Collection to search in.</param>
    /// <param name="owner">Owner of the collection.</param>
    private MenuListItem getOwnerItem(MenuListItem item, MenuListItemCollection items, MenuListItem owner)
    {
      if (items == null || item == null || items.Count == 0)
      {
        return null;
      }

      foreach (MenuListItem oChild in items)
      {
        // A direct hit returns the owner passed in, which is null at the root level, so root items
        // and items not found both yield null.
        if (oChild == item)
        {
          return owner;
        }

        var oFound = getOwnerItem(item, oChild.Items, oChild);
        if (oFound != null)
        {
          return oFound;
        }
      }

      return null;
    }

    /// <summary>
    /// Registers the collection change handler for the sub items.
    /// </summary>
    /// <param name="item">MenuListItem.</param>
    private void setItemReference(MenuListItem item)
    {
      if (item == null || item.Items == null)
      {
        return;
      }

      // Removing before adding keeps one subscription per collection, even though both the Items
      // setter and the Add handler call this for the same item.
      item.Items.CollectionChanged -= new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Items_CollectionChanged);
      item.Items.CollectionChanged += new System.Collections.Specialized.NotifyCollectionChangedEventHandler(Items_CollectionChanged);

      foreach (MenuListItem oChild in item.Items)
      {
        setItemReference(oChild);
      }
    }

    /// <summary>
    /// Sets the params of the sub controls of a given menu list item.
    /// </summary>
    /// <param name="item">MenuListItem.</param>
    /// <returns>Void.</returns>
    private void setItemChilds(MenuListItem item)
    {
      if (item == null)
      {
        return;
      }

      bool bContains = false;
      if (item.MenuListPage == null)
      {
        // A page is looked up only for items without one, by the Controls key, which matches a
        // child control's Name against the item's GUID.
        bContains = Controls.ContainsKey(item.GUID);
      }

      if (bContains)
      {
        // The found panel becomes the item's page, parked off screen but visible, ready for
        // MoveItemPage to bring it into view.
        item.MenuListPage = Controls[item.GUID] as Panel;
        item.MenuListPage.Location = new Point(Width + 1000, 0);
        item.MenuListPage.Visible = true;
      }

      if (item.Parent == null)
      {
        item.Parent = this;
      }

      if (item.Items == null || item.Items.Count == 0)
      {
        return;
      }

      foreach (MenuListItem child in item.Items)
      {
        setItemChilds(child);
      }
    }

    /// <summary>
    /// Removes the sub controls of a given menu list item.
    /// </summary>
    /// <param name="item">MenuListItem.</param>
    internal void removeItemChilds(MenuListItem item)
    {
      if (item == null)
      {
        return;
      }

      if (item.MenuListPage != null)
      {
        // The page's own child controls are removed from this control's Controls too, then the
        // page itself, for the item and every descendant.
        foreach (Control child in item.MenuListPage.Controls)
        {
          Controls.Remove(child);
        }
        Controls.Remove(item.MenuListPage);
      }

      if (item.Items != null && item.Items.Count > 0)
      {
        foreach (MenuListItem child in item.Items)
        {
          removeItemChilds(child);
        }
      }
    }

    /// <summary>
    /// Releases resources used by the object.
    /// </summary>
    /// <param name="disposing">Actual status.</param>
    protected override void Dispose(bool disposing)
    {
      // Background image and active icon are disposed here, so images assigned to those properties
      // belong to the control afterwards. The shared static brush is not touched.
      if (disposing && !IsDisposed)
      {
        if (mListBackgroundImage != null)
        {
          mListBackgroundImage.Dispose();
          mListBackgroundImage = null;
        }

        if (mListImage != null)
        {
          mListImage.Dispose();
          mListImage = null;
        }

        if (mListBackgroundImageBrush != null)
        {
          mListBackgroundImageBrush.Dispose();
          mListBackgroundImageBrush = null;
        }

        if (mActiveIcon != null)
        {
          mActiveIcon.Dispose();
          mActiveIcon = null;
        }

        ControlValueChanged = null;
      }

      base.Dispose(disposing);
    }

    #region definitions

    /// <summary>
    /// Initialises the control after construction.
    /// </summary>
    private void setControlToDefaults()
    {
      SuspendLayout();

      // Setting ForeColor, ForeColorOutline and Font through the overrides flags a rebuild;
      // ResumeLayout(false) does not force an immediate layout pass.
      Name = this.GetType().Name;
      ForeColor = ResourceManager.DrawingSettings.MenuList.ForeColor;
      ForeColorOutline = ResourceManager.DrawingSettings.MenuList.ForeColorOutline;
      Font = ResourceManager.DrawingSettings.MenuList.Font;

      Dock = DockStyle.Fill;
      ResumeLayout(false);
    }

    #endregion definitions

    #endregion methods
  }
}
