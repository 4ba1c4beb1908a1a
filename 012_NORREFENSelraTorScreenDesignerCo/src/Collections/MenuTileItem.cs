/*
 * Holds one menu tile's designer settings: caption, image, destination screen, a read-only tag, a
 * selected flag, and an input and an output connection, each made of an id, a connection string
 * name and a data type. Each setter compares the new value with the stored one, returns early when
 * they match, and otherwise just stores it without raising any event. The constructors chain from
 * the caption upward, each adding one field. Clear resets everything and calls ClearConnections,
 * which alone restores the six connection fields to 0, empty and SelraTorDataType.VOString.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Design;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
  /// <summary>
  /// The type converter is named by type, so renaming MenuTileItemTypeConverter is checked at
  /// compile time.
  /// </summary>
  [Serializable]
  [DesignTimeVisible(true)]
  [TypeConverter(typeof (MenuTileItemTypeConverter))]
  public class MenuTileItem
  {
    /// <summary>
    /// mCaption starts null, unlike the string fields below, which start empty; ToString falls back
    /// to the type name while it is null or empty.
    /// </summary>
    private string mCaption;
    private string mDestinationScreen = string.Empty;
    private Image mImage;
    /// <summary>
    /// NonSerialized keeps the tag out of binary serialization; Tag has no setter, so only the
    /// four-argument constructor sets it and only Clear resets it.
    /// </summary>
    [NonSerialized] private object mTag;
    private int mConnectionIDInput;
    private string mConnectionStringInput = string.Empty;
    /// <summary>
    /// Both data types are stored boxed as object and default to SelraTorDataType.VOString, the
    /// same value ClearConnections restores.
    /// </summary>
    private object mCurrentDataTypeInput = (object) SelraTorDataType.VOString;
    private int mConnectionIDOutput;
    private string mConnectionStringOutput = string.Empty;
    private object mCurrentDataTypeOutput = (object) SelraTorDataType.VOString;
    private bool mSelected;

    [Description("Get or sets the caption of MenuTileItem.")]
    public string Caption
    {
      get
      {
        return this.mCaption;
      }
      set
      {
        // Ordinal comparison treats null and empty as different, so switching between them still
        // stores the new value.
        if (string.Compare(this.mCaption, value, StringComparison.Ordinal) == 0)
          return;
        this.mCaption = value;
      }
    }

    /// <summary>
    /// XmlIgnore leaves the image out of XML serialization of the tile.
    /// </summary>
    [XmlIgnore]
    [Description("Get or sets the image of MenuTileItem.")]
    public Image Image
    {
      get
      {
        return this.mImage;
      }
      set
      {
        // This is a reference comparison, so a different Image object always replaces the stored
        // one, and the old image is not disposed here.
        if (this.mImage == value)
          return;
        this.mImage = value;
      }
    }

    [Description("Gets the object of MenuTileItem.")]
    [Browsable(false)]
    public object Tag
    {
      get
      {
        return this.mTag;
      }
    }

    [Description("Get or sets the screen destination.")]
    [Editor(typeof (DestinationScreenEditor), typeof (UITypeEditor))]
    [Category("Destination Screen")]
    public string DestinationScreen
    {
      get
      {
        return this.mDestinationScreen;
      }
      set
      {
        // Trimming runs before the comparison, so " Main " and "Main" count as the same
        // destination; null and empty values are stored as given.
        if (!string.IsNullOrEmpty(value))
          value = value.Trim();
        bool unchanged = string.Compare(this.mDestinationScreen, value, StringComparison.Ordinal) == 0;
        if (unchanged)
          return;
        this.mDestinationScreen = value;
      }
    }

    [Browsable(false)]
    [Description("Get or sets the connection id (Input).")]
    public int ConnectionIDInput
    {
      get
      {
        return this.mConnectionIDInput;
      }
      set
      {
        if (this.mConnectionIDInput == value)
          return;
        this.mConnectionIDInput = value;
      }
    }

    [Description("Get or sets the name of connection string (Input).")]
    [Browsable(false)]
    public string ConnectionStringInput
    {
      get
      {
        return this.mConnectionStringInput;
      }
      set
      {
        if (string.Compare(this.mConnectionStringInput, value, StringComparison.Ordinal) == 0)
          return;
        this.mConnectionStringInput = value;
      }
    }

    [Description("Get or sets the data type (Input).")]
    [Browsable(false)]
    public object CurrentDataTypeInput
    {
      get
      {
        return this.mCurrentDataTypeInput;
      }
      set
      {
        // == on two object values compares references, so an equal data type boxed separately is
        // still stored.
        if (this.mCurrentDataTypeInput == value)
          return;
        this.mCurrentDataTypeInput = value;
      }
    }

    [Description("Get or sets the connection id (Output).")]
    [Browsable(false)]
    public int ConnectionIDOutput
    {
      get
      {
        return this.mConnectionIDOutput;
      }
      set
      {
        if (this.mConnectionIDOutput == value)
          return;
        this.mConnectionIDOutput = value;
      }
    }

    [Description("Get or sets the name of connection string (Output).")]
    [Browsable(false)]
    public string ConnectionStringOutput
    {
      get
      {
        return this.mConnectionStringOutput;
      }
      set
      {
        if (string.Compare(this.mConnectionStringOutput, value, StringComparison.Ordinal) == 0)
          return;
        this.mConnectionStringOutput = value;
      }
    }

    [Browsable(false)]
    [Description("Get or sets the data type (Output).")]
    public object CurrentDataTypeOutput
    {
      get
      {
        return this.mCurrentDataTypeOutput;
      }
      set
      {
        if (this.mCurrentDataTypeOutput == value)
          return;
        this.mCurrentDataTypeOutput = value;
      }
    }

    [Description("Get or sets the selected style.")]
    [Browsable(false)]
    public bool Selected
    {
      get
      {
        return this.mSelected;
      }
      set
      {
        bool unchanged = this.mSelected == value;
        if (unchanged)
          return;
        this.mSelected = value;
      }
    }

    public MenuTileItem()
    {
    }

    public MenuTileItem(string caption)
    {
      this.mCaption = caption;
    }

    public MenuTileItem(string caption, Image activeImage)
      : this(caption)
    {
      this.mImage = activeImage;
    }

    public MenuTileItem(string caption, Image activeImage, string screenDestination)
      : this(caption, activeImage)
    {
      // Constructors assign fields directly, so a destination passed here is not trimmed the way
      // the DestinationScreen setter trims it.
      this.mDestinationScreen = screenDestination;
    }

    public MenuTileItem(string caption, Image activeImage, object tag, string screenDestination)
      : this(caption, activeImage, screenDestination)
    {
      // This is the only place a tag can be supplied.
      this.mTag = tag;
    }

    public override string ToString()
    {
      // For example, a tile with a null or empty caption shows as "MenuTileItem".
      return !string.IsNullOrEmpty(this.mCaption) ? this.mCaption : this.GetType().Name;
    }

    public void Clear()
    {
      this.mCaption = string.Empty;
      this.mDestinationScreen = string.Empty;
      // Clear disposes the image, so any other holder of the same Image must not use it
      // afterwards.
      if (this.mImage != null)
      {
        this.mImage.Dispose();
        this.mImage = (Image) null;
      }
      this.mTag = null;
      this.mSelected = false;
      this.ClearConnections();
    }

    /// <summary>
    /// Resets only the connection settings and keeps the caption, image, destination, tag and
    /// selection; MenuTileItemCollection calls this for each tile it holds.
    /// </summary>
    public void ClearConnections()
    {
      this.mConnectionIDInput = 0;
      this.mConnectionStringInput = string.Empty;
      this.mCurrentDataTypeInput = (object) SelraTorDataType.VOString;
      this.mConnectionIDOutput = 0;
      this.mConnectionStringOutput = string.Empty;
      this.mCurrentDataTypeOutput = (object) SelraTorDataType.VOString;
    }
  }
}
