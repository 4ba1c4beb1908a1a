/*
 * Exposes control settings on the designer action list as typed properties, grouped in regions by
 * the controls they apply to. Each getter asks GetProperty for a boxed value under the property's
 * own name and casts it to the property's type. Each setter hands the new value to SetProperty. No
 * state is kept here, so whatever storage exists lives behind those two helpers.
 */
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

    public string Country
    {
      // nameof keeps the lookup key equal to the property name, so renaming the property renames
      // the key too. A DesignerActionPropertyItem that names this property binds to it by that
      // same string through reflection.
      get => (string) GetProperty(nameof(Country));
      // Only the value is passed, so SetProperty has to work out which property is being set
      // without an explicit name.
      set => SetProperty(value);
    }

    #endregion Button

    #region CurrencyTextBox

    public DimensionModes DimensionMode
    {
      get => (DimensionModes) GetProperty(nameof(DimensionMode));
      set => SetProperty(value);
    }

    public byte DecimalPlaces
    {
      // Unboxing needs the exact boxed type. If GetProperty returned a boxed int such as 2, this
      // cast would throw InvalidCastException rather than convert to (byte)2.
      get => (byte) GetProperty(nameof(DecimalPlaces));
      set => SetProperty(value);
    }

    #endregion CurrencyTextBox

    #region DateTimePicker

    public DateTimeTypes DisplayModeDateTimeFlip
    {
      get => (DateTimeTypes) GetProperty(nameof(DisplayModeDateTimeFlip));
      set => SetProperty(value);
    }

    #endregion DateTimePicker

    #region VideoView

    public FPSs FramesPerSeconds
    {
      get => (FPSs) GetProperty(nameof(FramesPerSeconds));
      set => SetProperty(value);
    }

    /// <summary>
    /// A default of null lets the property grid treat an empty image as unchanged, showing it in
    /// normal weight and allowing Reset.
    /// </summary>
    [DefaultValue(null)]
    public Image Frame
    {
      // Image is a reference type, so a null result passes through this cast. The value-type
      // properties would throw NullReferenceException when unboxing null.
      get => (Image) GetProperty(nameof(Frame));
      set => SetProperty(value);
    }

    [DefaultValue(null)]
    public Image FrameValue
    {
      get => (Image) GetProperty(nameof(FrameValue));
      set => SetProperty(value);
    }

    public bool FullScreenOnDoubleClick
    {
      get => (bool) GetProperty(nameof(FullScreenOnDoubleClick));
      set => SetProperty(value);
    }

    public Color HeaderColor
    {
      // Color is a struct, so the boxed value must be present and of type Color.
      get => (Color) GetProperty(nameof(HeaderColor));
      set => SetProperty(value);
    }

    public bool HeaderCaptionVisible
    {
      get => (bool) GetProperty(nameof(HeaderCaptionVisible));
      set => SetProperty(value);
    }

    public bool HeaderDateTimeVisible
    {
      get => (bool) GetProperty(nameof(HeaderDateTimeVisible));
      set => SetProperty(value);
    }

    public VideoViewHeaderVisibility HeaderVisibility
    {
      get => (VideoViewHeaderVisibility) GetProperty(nameof(HeaderVisibility));
      set => SetProperty(value);
    }

    [DefaultValue(null)]
    public Image ImageFrame
    {
      get => (Image) GetProperty(nameof(ImageFrame));
      set => SetProperty(value);
    }

    [DefaultValue(null)]
    public Image ImageSurface
    {
      get => (Image) GetProperty(nameof(ImageSurface));
      set => SetProperty(value);
    }

    #endregion VideoView

    #region ButtonGroupBaseImage

    [DefaultValue(null)]
    public Image ImageOn
    {
      get => (Image) GetProperty(nameof(ImageOn));
      set => SetProperty(value);
    }

    [DefaultValue(null)]
    public Image ImageOff
    {
      get => (Image) GetProperty(nameof(ImageOff));
      set => SetProperty(value);
    }

    #endregion ButtonGroupBaseImage

    #region RoundValueBar, VerticalRoundValueBar

    public float Increment
    {
      // Same exact-type rule applies: a boxed double such as 0.5 would fail here, while a boxed
      // 0.5f succeeds.
      get => (float) GetProperty(nameof(Increment));
      set => SetProperty(value);
    }

    #endregion RoundValueBar, VerticalRoundValueBar

    #region RoundValueBar, VerticalRoundValueBar, CircularValueBar

    public Color FillColor
    {
      get => (Color) GetProperty(nameof(FillColor));
      set => SetProperty(value);
    }

    /// <summary>
    /// The property grid edits this value through the named UITypeEditor instead of the default
    /// byte text box.
    /// </summary>
    [Editor(typeof(ValueTrackBarAlphaEditor), typeof(UITypeEditor))]
    public byte FillColorAlpha
    {
      get => (byte) GetProperty(nameof(FillColorAlpha));
      set => SetProperty(value);
    }

    #endregion RoundValueBar, VerticalRoundValueBar, CircularValueBar

    #region CircularValueBar

    public Color FillColor1
    {
      get => (Color) GetProperty(nameof(FillColor1));
      set => SetProperty(value);
    }

    public Color FillColor2
    {
      get => (Color) GetProperty(nameof(FillColor2));
      set => SetProperty(value);
    }

    public Color FillColorOn
    {
      get => (Color) GetProperty(nameof(FillColorOn));
      set => SetProperty(value);
    }

    public Color FillColorOff
    {
      get => (Color) GetProperty(nameof(FillColorOff));
      set => SetProperty(value);
    }

    public Color FillColorDominant
    {
      get => (Color) GetProperty(nameof(FillColorDominant));
      set => SetProperty(value);
    }

    /// <summary>
    /// Edited through a rotation track-bar editor. Any int that SetProperty accepts reaches the
    /// stored value, because this setter does no clamping.
    /// </summary>
    [Editor(typeof(ValueTrackBarRotationEditor), typeof(UITypeEditor))]
    public int FillColorGradientAngle
    {
      get => (int) GetProperty(nameof(FillColorGradientAngle));
      set => SetProperty(value);
    }

    public bool FillOnValueOff
    {
      get => (bool) GetProperty(nameof(FillOnValueOff));
      set => SetProperty(value);
    }

    /// <summary>
    /// The collection editor works on the instance the getter returns, so the items it adds or
    /// removes change that same collection object.
    /// </summary>
    [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
    public LayerCollection MultiViewItems
    {
      get => (LayerCollection) GetProperty(nameof(MultiViewItems));
      set => SetProperty(value);
    }

    #endregion CircularValueBar

    #region NotificationBar

    [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
    public NotificationBarItemCollection NotificationBarItems
    {
      get => (NotificationBarItemCollection) GetProperty(nameof(NotificationBarItems));
      set => SetProperty(value);
    }

    #endregion NotificationBar

    #region SplitList

    public Color ListBackColor
    {
      get => (Color) GetProperty(nameof(ListBackColor));
      set => SetProperty(value);
    }

    [DefaultValue(null)]
    public Image ListBackgroundImage
    {
      get => (Image) GetProperty(nameof(ListBackgroundImage));
      set => SetProperty(value);
    }

    #endregion SplitList

    #region ValueBar

    public float Maximum
    {
      // The cast here throws InvalidCastException unless GetProperty returns a boxed float.
      get => (float) GetProperty(nameof(Maximum));
      set => SetProperty(value);
    }

    #endregion ValueBar
  }
}
