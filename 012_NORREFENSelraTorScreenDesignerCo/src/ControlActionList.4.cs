using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using Button = System.Windows.Forms.Button;
using GroupBoxBase = System.Windows.Forms.GroupBox;
using IWin32Window = System.Windows.Forms.IWin32Window;
using Rectangle = System.Drawing.Rectangle;
using TextFormatFlags = System.Windows.Forms.TextFormatFlags;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
  public partial class ControlActionList : DesignerActionList
  {
    #region Button

    /// <summary>
    /// Each property reads its value through GetProperty by name and unboxes the result. For value
    /// types the stored object must be exactly the declared type, or the cast throws
    /// InvalidCastException. A null result throws NullReferenceException.
    /// </summary>
    public string Country
    {
      get => (string) GetPropertyValue(nameof(Country));
      set => SetPropertyValue(value);
    }

    #endregion Button

    #region CurrencyTextBox

    /// <summary>
    /// The enum unbox also needs the stored object to be this exact enum type; an underlying
    /// integer of the same value fails.
    /// </summary>
    public DimensionModes DimensionMode
    {
      get => (DimensionModes) GetPropertyValue(nameof(DimensionMode));
      set => SetPropertyValue(value);
    }

    /// <summary>
    /// The unbox to byte succeeds only if the stored value is a boxed byte. A boxed int holding 2
    /// still fails the cast.
    /// </summary>
    public byte DecimalPlaces
    {
      get => (byte) GetPropertyValue(nameof(DecimalPlaces));
      set => SetPropertyValue(value);
    }

    #endregion CurrencyTextBox

    #region DateTimePicker

    public DateTimeTypes DisplayModeDateTimeFlip
    {
      get => (DateTimeTypes) GetPropertyValue(nameof(DisplayModeDateTimeFlip));
      set => SetPropertyValue(value);
    }

    #endregion DateTimePicker

    #region VideoView

    public FPSs FramesPerSeconds
    {
      get => (FPSs) GetPropertyValue(nameof(FramesPerSeconds));
      set => SetPropertyValue(value);
    }

    /// <summary>
    /// DefaultValue(null) tells the designer that an empty image is the default state. It then
    /// shows a set image as changed and offers Reset to clear it.
    /// </summary>
    [DefaultValue(null)]
    public Image Frame
    {
      // Reference-type casts accept null, so an unset image reads back as null instead of
      // throwing.
      get => (Image) GetPropertyValue(nameof(Frame));
      set => SetPropertyValue(value);
    }

    [DefaultValue(null)]
    public Image FrameValue
    {
      get => (Image) GetPropertyValue(nameof(FrameValue));
      set => SetPropertyValue(value);
    }

    public bool FullScreenOnDoubleClick
    {
      get => (bool) GetPropertyValue(nameof(FullScreenOnDoubleClick));
      set => SetPropertyValue(value);
    }

    /// <summary>
    /// Color is a struct, so an unset or null stored value fails here instead of producing
    /// Color.Empty.
    /// </summary>
    public Color HeaderColor
    {
      get => (Color) GetPropertyValue(nameof(HeaderColor));
      set => SetPropertyValue(value);
    }

    public bool HeaderCaptionVisible
    {
      get => (bool) GetPropertyValue(nameof(HeaderCaptionVisible));
      set => SetPropertyValue(value);
    }

    public bool HeaderDateTimeVisible
    {
      get => (bool) GetPropertyValue(nameof(HeaderDateTimeVisible));
      set => SetPropertyValue(value);
    }

    public VideoViewHeaderVisibility HeaderVisibility
    {
      get => (VideoViewHeaderVisibility) GetPropertyValue(nameof(HeaderVisibility));
      set => SetPropertyValue(value);
    }

    [DefaultValue(null)]
    public Image ImageFrame
    {
      get => (Image) GetPropertyValue(nameof(ImageFrame));
      set => SetPropertyValue(value);
    }

    [DefaultValue(null)]
    public Image ImageSurface
    {
      get => (Image) GetPropertyValue(nameof(ImageSurface));
      set => SetPropertyValue(value);
    }

    #endregion VideoView

    #region ButtonGroupBaseImage

    [DefaultValue(null)]
    public Image ImageOn
    {
      get => (Image) GetPropertyValue(nameof(ImageOn));
      set => SetPropertyValue(value);
    }

    [DefaultValue(null)]
    public Image ImageOff
    {
      get => (Image) GetPropertyValue(nameof(ImageOff));
      set => SetPropertyValue(value);
    }

    #endregion ButtonGroupBaseImage

    #region RoundValueBar, VerticalRoundValueBar

    /// <summary>
    /// The float unbox fails if the stored value is a boxed double or int, even when the number is
    /// the same.
    /// </summary>
    public float Increment
    {
      get => (float) GetPropertyValue(nameof(Increment));
      set => SetPropertyValue(value);
    }

    #endregion RoundValueBar, VerticalRoundValueBar

    #region RoundValueBar, VerticalRoundValueBar, CircularValueBar

    public Color FillColor
    {
      get => (Color) GetPropertyValue(nameof(FillColor));
      set => SetPropertyValue(value);
    }

    /// <summary>
    /// This attribute makes the property grid edit the value with ValueTrackBarAlphaEditor instead
    /// of the default byte text field. The byte type keeps the alpha within 0 to 255.
    /// </summary>
    [Editor(typeof(ValueTrackBarAlphaEditor), typeof(UITypeEditor))]
    public byte FillColorAlpha
    {
      get => (byte) GetPropertyValue(nameof(FillColorAlpha));
      set => SetPropertyValue(value);
    }

    #endregion RoundValueBar, VerticalRoundValueBar, CircularValueBar

    #region CircularValueBar

    public Color FillColor1
    {
      get => (Color) GetPropertyValue(nameof(FillColor1));
      set => SetPropertyValue(value);
    }

    public Color FillColor2
    {
      get => (Color) GetPropertyValue(nameof(FillColor2));
      set => SetPropertyValue(value);
    }

    public Color FillColorOn
    {
      get => (Color) GetPropertyValue(nameof(FillColorOn));
      set => SetPropertyValue(value);
    }

    public Color FillColorOff
    {
      get => (Color) GetPropertyValue(nameof(FillColorOff));
      set => SetPropertyValue(value);
    }

    public Color FillColorDominant
    {
      get => (Color) GetPropertyValue(nameof(FillColorDominant));
      set => SetPropertyValue(value);
    }

    /// <summary>
    /// Editing goes through ValueTrackBarRotationEditor. Nothing here limits the int to a range of
    /// angles.
    /// </summary>
    [Editor(typeof(ValueTrackBarRotationEditor), typeof(UITypeEditor))]
    public int FillColorGradientAngle
    {
      get => (int) GetPropertyValue(nameof(FillColorGradientAngle));
      set => SetPropertyValue(value);
    }

    public bool FillOnValueOff
    {
      get => (bool) GetPropertyValue(nameof(FillOnValueOff));
      set => SetPropertyValue(value);
    }

    /// <summary>
    /// DescriptiveCollectionEditor replaces the standard collection editor. The getter returns
    /// whatever collection GetProperty holds, so edits may act on that instance.
    /// </summary>
    [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
    public LayerCollection MultiViewItems
    {
      get => (LayerCollection) GetPropertyValue(nameof(MultiViewItems));
      set => SetPropertyValue(value);
    }

    #endregion CircularValueBar

    #region NotificationBar

    /// <summary>
    /// Same editor choice as MultiViewItems, applied to the notification bar items.
    /// </summary>
    [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
    public NotificationBarItemCollection NotificationBarItems
    {
      get => (NotificationBarItemCollection) GetPropertyValue(nameof(NotificationBarItems));
      set => SetPropertyValue(value);
    }

    #endregion NotificationBar

    #region SplitList

    public Color ListBackColor
    {
      get => (Color) GetPropertyValue(nameof(ListBackColor));
      set => SetPropertyValue(value);
    }

    [DefaultValue(null)]
    public Image ListBackgroundImage
    {
      get => (Image) GetPropertyValue(nameof(ListBackgroundImage));
      set => SetPropertyValue(value);
    }

    #endregion SplitList

    #region ValueBar

    /// <summary>
    /// Maximum is a float, so the stored value must be a boxed float for the unbox to succeed.
    /// </summary>
    public float Maximum
    {
      get => (float) GetPropertyValue(nameof(Maximum));
      set => SetPropertyValue(value);
    }

    #endregion ValueBar
  }
}
