/*
 * Builds a two-tab popup for a temperature control and keeps its drawn numbers in step with the
 * values pushed into it. The constructor creates the tab control, the mode menu, two caption
 * labels, the settings list and three step buttons, and wires their events. The mode tab draws
 * nothing through child controls: OnModeTabPaint paints the current and target numbers and the
 * thermometer. The CurrentValue, IsHeating and IsCooling setters only invalidate that tab. The
 * HeaterModesTemperature setter rebuilds every settings row, while Add and Remove rewrite one mode
 * and redraw its row. The first step click stores a copy of the string so Reset can restore it,
 * and a static field carries the last open tab from one popup to the next.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Imaging;
using System.Drawing.Text;
using NORREFEN.SelraTor.ScreenDesigner.Controls;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using ControlResources = NORREFEN.SelraTor.ScreenDesigner.Controls.Properties.Resources;
using Drawing = NORREFEN.SelraTor.ScreenDesigner.Controls.Drawing;
using HeaterTaskModes = NORREFEN.SelraTor.Data.HeaterTaskModes;
using Label = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Label;
using ListView = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ListView;
using ListViewItem = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ListViewItem;
using ResourceManager = NORREFEN.SelraTor.Controls.ResourceManager;
using TabControl = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.TabControl;

/// <summary>
/// Popup with two tabs. The mode tab shows the current and target temperature and a thermometer,
/// and lets the user choose a heating mode. The settings tab lists every mode with its stored
/// target and lets the user step it by WebIncrementValue or reset it. All targets live in the
/// single string heaterModesTemperature, which is read and written per mode index through
/// TryGetTemperatureOfMode and SetTemperatureOfMode.
/// </summary>
internal class TemperaturePopup : PopupForm
{
    #region Constants

    /// <summary>
    /// Height in pixels of each settings row; each row bitmap built by CreateSettingsImage uses it
    /// through the list's ItemSize.
    /// </summary>
    private const int ActionButtonHeight = 47;

    #endregion

    #region Static Fields

    /// <summary>
    /// Shared by every instance: Dispose(true) writes the open tab index here and the constructor
    /// reads it, so a new popup opens on the tab last shown. The static constructor starts it at 0.
    /// </summary>
    private static int lastSelectedTabIndex;
    /// <summary>
    /// Fonts built once by the static constructor and shared by all instances: 16 pt for mode names
    /// in settings rows, 20 pt for the values in those rows and for the list font.
    /// </summary>
    private static readonly Font modeFont;
    private static readonly Font modeValueFont;

    /// <summary>
    /// Number of names in HeaterTaskModes. It sets how many menu tiles and settings rows are built,
    /// and which row is last and so gets no separator line.
    /// </summary>
    private static readonly int heaterModeCount;

    #endregion

    #region Instance Fields

    /// <summary>
    /// The three step buttons on the settings tab are created in the constructor; Dispose unhooks
    /// their Click handlers before disposing them.
    /// </summary>
    [NonSerialized]
    private readonly NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ActionButton
        resetButton;

    [NonSerialized]
    private readonly NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ActionButton
        addButton;

    [NonSerialized]
    private readonly NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ActionButton
        removeButton;

    [NonSerialized]
    private readonly Label targetLabel;

    [NonSerialized]
    private readonly Label currentLabel;

    [NonSerialized]
    private readonly MenuTile modeMenu;

    [NonSerialized]
    private readonly TabControl tabControl;

    [NonSerialized]
    private readonly ListView settingsList;

    /// <summary>
    /// Color.Empty means no colour chosen yet; the paint handler then uses the inactive colour. The
    /// menu handler switches it to the active colour, and the ActiveHeatingMode setter sets it back
    /// to inactive.
    /// </summary>
    [NonSerialized]
    private Color targetColor = Color.Empty;

    /// <summary>
    /// Measured temperature, changed only through the CurrentValue setter. The header thermometer
    /// uses it only once Owner is set, otherwise a fixed 28.
    /// </summary>
    [NonSerialized]
    private double currentValue;

    /// <summary>
    /// Copy of heaterModesTemperature taken by the first Add or Remove click while this is null or
    /// empty; Reset copies it back. Reset leaves it in place, so later resets return to that same
    /// first copy.
    /// </summary>
    [NonSerialized]
    private string savedModesTemperature;

    /// <summary>
    /// Per-mode target string read by every row, by the paint handler and by the step handlers;
    /// each edit replaces it with the string SetTemperatureOfMode returns.
    /// </summary>
    private string heaterModesTemperature;

    /// <summary>
    /// When either flag is true, the current number is painted with the active fore and outline
    /// colours.
    /// </summary>
    private bool isHeating;
    private bool isCooling;

    #endregion

    #region Constructors and Destructors

    /// <summary>
    /// Builds all child controls. Owner and the mode string are not set yet, so the first header
    /// image and rows use defaults until the properties are assigned.
    /// </summary>
    public TemperaturePopup()
    {
        // Must run first: it sets ClientSize to 345 by 595, and the tab control size below is
        // computed from Width and Height.
        this.InitializeLayout();

        this.MessageBoxButtons = MessageBoxButtons.OKCancel;
        // Owner is still null here, so this draws the header thermometer at 28 on its 0 to 50
        // scale.
        this.UpdateHeaderImage();

        this.tabControl = new TabControl
        {
            UseSkin = false,
            BackColor = Color.Transparent,
            ForeColor = ResourceManager.DrawingSettings.Popup.ForeColorTabControl,
            ForeColorActive = ResourceManager.DrawingSettings.Popup.ForeColorActiveTabControl,
            ForeColorOutline = ResourceManager.DrawingSettings.Popup.ForeColorOutlineTabControl,
            ForeColorOutlineActive = ResourceManager.DrawingSettings.Popup.ForeColorOutlineActiveTabControl,
            Location = new Point(2, 120)
        };
        // Fills the width minus 2 pixels on each side, from y 120 down to the top of the bottom
        // panel.
        this.tabControl.Size = new Size(this.Width - 4, this.Height - this.tabControl.Top - this.PanelBottom.Height);
        this.tabControl.Name = "TabControl";

        var tabMode = new TabControlItem(PopupTexts.TemperatureExPopupMode)
        {
            UseSkin = false,
            BackColor = Color.Transparent,
            Name = "Tab_Mode"
        };
        // Only the mode tab paints itself; the numbers and thermometer are drawn in
        // OnModeTabPaint, and the labels there show only their captions.
        tabMode.Paint += this.OnModeTabPaint;

        this.tabControl.TabPages.Add(tabMode);

        var tabSettings = new TabControlItem(PopupTexts.TemperatureExPopupSetting)
        {
            UseSkin = false,
            BackColor = Color.Transparent,
            Name = "Tab_Setting"
        };

        this.tabControl.TabPages.Add(tabSettings);

        // Reopens the tab that was selected when the previous popup was disposed.
        this.tabControl.SelectedTabIndex = TemperaturePopup.lastSelectedTabIndex;
        this.Controls.Add(this.tabControl);

        this.modeMenu = new MenuTile
        {
            UseSkin = false,
            BackColor = Color.Transparent,
            Font = Functions.Clone(ResourceManager.DrawingSettings.MenuTile.Font, 13f),
            ForeColor = ResourceManager.DrawingSettings.Popup.ForeColor,
            ForeColorActive = ResourceManager.DrawingSettings.Popup.ForeColorActive,
            ForeColorOutline = ResourceManager.DrawingSettings.Popup.ForeColorOutline,
            ForeColorOutlineActive = ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive,
            LineColor = ResourceManager.DrawingSettings.Popup.Line,
            Name = "MenuTile_Mode"
        };

        var mItems = new MenuTileItemCollection();

        // The loop index is cast to HeaterTaskModes, so menu positions, list rows and the index
        // given to TryGetTemperatureOfMode and SetTemperatureOfMode all equal the enum value. This
        // holds only while the enum values run from 0 to heaterModeCount - 1 without gaps.
        for (var index = 0; index < TemperaturePopup.heaterModeCount; index++)
        {
            mItems.Add(new MenuTileItem(DefaultResources.GetHeaterText((HeaterTaskModes)index),
                DefaultResources.GetHeaterImage((HeaterTaskModes)index, false)));
        }

        this.modeMenu.Items = mItems;
        this.modeMenu.Width = this.tabControl.Width;
        this.modeMenu.Location = new Point(0, 130);
        this.modeMenu.ShowSelection = false;
        // A menu selection updates the target colour, syncs the settings selection and repaints
        // the mode tab.
        this.modeMenu.SelectedIndexChanged += this.OnModeMenuSelectedIndexChanged;

        this.currentLabel = new Label
        {
            UseSkin = false,
            Name = "Label_Current",
            BackColor = Color.Transparent,
            ShowValue = false,
            PostText = string.Empty,
            PreText = PopupTexts.TemperatureExCurrent,
            TextAlign = ContentAlignment.MiddleCenter,
            Font = this.Font
        };
        // The current caption sits at the left, 165 pixels wide. The target caption below is 170
        // wide and right-aligned to the tab control's width, over the two painted numbers.
        this.currentLabel.Size = new Size(165, this.currentLabel.Height);
        this.currentLabel.Location = new Point(0, 5);

        this.targetLabel = new Label
        {
            UseSkin = false,
            Name = "Label_Target",
            BackColor = Color.Transparent,
            ShowValue = false,
            PostText = string.Empty,
            PreText = PopupTexts.TemperatureExTarget,
            TextAlign = ContentAlignment.MiddleCenter,
            Font = this.Font
        };
        this.targetLabel.Size = new Size(170, this.targetLabel.Height);
        this.targetLabel.TextAlign = ContentAlignment.MiddleCenter;
        this.targetLabel.Location = new Point(this.tabControl.Width - this.targetLabel.Width, 5);

        tabMode.Controls.AddRange(new Control[]
        {
            this.targetLabel,
            this.currentLabel,
            this.modeMenu
        });

        // Rows are as wide as the settings tab and 47 high. The 285 pixel list height fits six
        // rows (6 × 47 = 282) before it needs to scroll.
        this.settingsList = new ListView
        {
            BackColor = Color.Transparent,
            Font = this.WebFontTemperatureMode,
            ItemSize = new Size(tabSettings.Width, TemperaturePopup.ActionButtonHeight),
            Name = "ListView_Settings",
            Location = new Point(0, 7)
        };
        this.settingsList.Size = new Size(this.settingsList.ItemSize.Width, 285);

        // Reset sits at the left and Remove and Add at the right, all at y 302, just below the
        // list that ends at y 292 (7 + 285).
        this.resetButton = new NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.ActionButton
        {
            Name = "ActionButton_Reset",
            BackColor = Color.Transparent,
            Caption = string.Empty,
            Size = new Size(35, 35),
            Location = new Point(33, 302),
            PlayAlwaysClickSound = true,
            ImageSurface = ControlResources.Icon_Reset_35x35,
            ImageFrame = ControlResources.Icon_Radial_Frame_35x35,
            UseSkin = true,
            UseFrameSkinColor = true,
            UseFramePressedSkinColor = true,
            UseSurfaceSkinColor = true,
            UseSurfacePressedSkinColor = true,
            UseNineSlice = false,
            OverrideFrameSkinColor = ResourceManager.DrawingSettings.Popup.Inactive,
            OverrideFramePressedSkinColor = ResourceManager.DrawingSettings.Popup.Active,
            OverrideSurfaceSkinColor = ResourceManager.DrawingSettings.Popup.Inactive,
            OverrideSurfacePressedSkinColor = ResourceManager.DrawingSettings.Popup.Active
        };

        this.resetButton.Click += this.OnResetClick;

        this.addButton = new ActionButton
        {
            Name = "ActionButton_Add",
            BackColor = Color.Transparent,
            Caption = string.Empty,
            Size = new Size(35, 35),
            Location = new Point(290, 302),
            PlayAlwaysClickSound = true,
            ImageSurface = ControlResources.Icon_Add_35x35,
            ImageFrame = ControlResources.Icon_Radial_Frame_35x35,
            UseSkin = true,
            UseFrameSkinColor = true,
            UseFramePressedSkinColor = true,
            UseSurfaceSkinColor = true,
            UseSurfacePressedSkinColor = true,
            UseNineSlice = false,
            OverrideFrameSkinColor = ResourceManager.DrawingSettings.Popup.Inactive,
            OverrideFramePressedSkinColor = ResourceManager.DrawingSettings.Popup.Active,
            OverrideSurfaceSkinColor = ResourceManager.DrawingSettings.Popup.Inactive,
            OverrideSurfacePressedSkinColor = ResourceManager.DrawingSettings.Popup.Active
        };

        this.addButton.Click += this.OnAddClick;

        this.removeButton = new ActionButton
        {
            Name = "ActionButton_Remove",
            BackColor = Color.Transparent,
            Caption = string.Empty,
            Size = new Size(35, 35),
            Location = new Point(240, 302),
            PlayAlwaysClickSound = true,
            ImageSurface = ControlResources.Icon_Remove_35x35,
            ImageFrame = ControlResources.Icon_Radial_Frame_35x35,
            UseSkin = true,
            UseFrameSkinColor = true,
            UseFramePressedSkinColor = true,
            UseSurfaceSkinColor = true,
            UseSurfacePressedSkinColor = true,
            UseNineSlice = false,
            OverrideFrameSkinColor = ResourceManager.DrawingSettings.Popup.Inactive,
            OverrideFramePressedSkinColor = ResourceManager.DrawingSettings.Popup.Active,
            OverrideSurfaceSkinColor = ResourceManager.DrawingSettings.Popup.Inactive,
            OverrideSurfacePressedSkinColor = ResourceManager.DrawingSettings.Popup.Active
        };

        this.removeButton.Click += this.OnRemoveClick;

        tabSettings.Controls.AddRange(new Control[]
        {
            this.resetButton,
            this.addButton,
            this.removeButton,
            this.settingsList
        });

        // Runs last because it needs settingsList. The mode string is still unset, so rows show
        // whatever TryGetTemperatureOfMode yields for it until HeaterModesTemperature is assigned
        // and the rows are rebuilt.
        this.FillSettingsList();
    }

    #endregion

    #region Overrides

    /// <summary>
    /// Repaints the mode tab once the form loads, so values set between construction and showing
    /// are drawn.
    /// </summary>
    protected override void OnLoad(EventArgs e)
    {
        base.OnLoad(e);

        this.InvalidateModeTab();
    }

    #endregion

    #region Methods

    private void OnModeMenuSelectedIndexChanged(object sender, EventArgs e)
    {
        this.InvalidateModeTab();

        // targetColor switches to the active colour only when TryGetTemperatureOfMode yields a
        // value for the chosen mode. The paint handler compares it with the inactive colour to pick
        // the outline colour of the target number.
        if (TemperatureEx.TryGetTemperatureOfMode(this.heaterModesTemperature, this.modeMenu.SelectedItemIndex, out var newValue))
        {
            this.targetColor = TemperatureEx.GetCurrentForeColor(this.Owner, true);
        }

        // Selects the same row in the settings list, so Add and Remove act on the mode chosen in
        // the menu, and RefreshIfSelectedModeActive sees both indices equal.
        this.settingsList.SelectedItemIndex = this.modeMenu.SelectedItemIndex;
    }

    /// <summary>
    /// Redraws the header thermometer into a new bitmap on a fixed 0 to 50 scale, independent of
    /// Minimum and Maximum. It is called on every paint of the mode tab.
    /// </summary>
    private void UpdateHeaderImage()
    {
        var value = 28d;

        if (this.Owner != null)
        {
            value = this.currentValue;
        }

        var image = new Bitmap(Drawing.ThermometerSize.Width,
            Drawing.ThermometerSize.Height, PixelFormat.Format32bppPArgb);

        using (var drawing = Graphics.FromImage(image))
        {
            drawing.SmoothingMode = ResourceManager.DrawingSettings.General.DrawingMode;

            Drawing.DrawThermometer(drawing, value, 0f, 50f, TemperatureEx.GetCurrentBackColor(this.Owner),
                ResourceManager.DrawingSettings.Popup.InactiveIcon, Point.Empty);
        }

        // Disposes the old bitmap before the new one replaces it, because a new one is allocated
        // on every paint.
        if (this.HeaderImage != null)
        {
            this.HeaderImage.Dispose();
            this.HeaderImage = null;
        }

        this.HeaderImage = image;
    }

    /// <summary>
    /// Rebuilds every row from scratch, one per mode in enum order, and adds them in one AddRange
    /// call.
    /// </summary>
    private void FillSettingsList()
    {
        this.settingsList.Items.Clear();

        var newItems = new List<ListViewItem>();

        for (var i = 0; i < TemperaturePopup.heaterModeCount; i++)
        {
            newItems.Add(this.CreateSettingsItem(i));
        }

        this.settingsList.Items.AddRange(newItems);
    }

    private ListViewItem CreateSettingsItem(int index)
    {
        // The first image is drawn with activeIcon true (active colours), the second with the
        // normal colours.
        return new ListViewItem(this.CreateSettingsImage(index, true), this.CreateSettingsImage(index, false));
    }

    /// <summary>
    /// Renders one settings row as a bitmap the size of ItemSize: recoloured icon centred at x 50,
    /// mode name from x 85 over 170 pixels, the stored value in WebRectangleHeaterModeValue, and a
    /// separator at the bottom.
    /// </summary>
    private Image CreateSettingsImage(int index, bool activeIcon)
    {
        var tempimage = new Bitmap(this.settingsList.ItemSize.Width, this.settingsList.ItemSize.Height,
            PixelFormat.Format32bppPArgb);

        using (var drawing = Graphics.FromImage(tempimage))
        {
            drawing.SmoothingMode = ResourceManager.DrawingSettings.General.DrawingMode;
            drawing.TextRenderingHint = TextRenderingHint.AntiAlias;
            drawing.PixelOffsetMode = PixelOffsetMode.HighQuality;

            Image image;

            var foreColor = activeIcon
                ? ResourceManager.DrawingSettings.General.Active1
                : ResourceManager.DrawingSettings.Popup.ForeColor;

            var foreColorOutline = activeIcon
                ? ResourceManager.DrawingSettings.Popup.ForeColorOutlineActive
                : ResourceManager.DrawingSettings.Popup.ForeColorOutline;

            image = DefaultResources.GetHeaterImage((HeaterTaskModes)index, true);

            if (image != null)
            {
                // Replaces the Replace colour in the icon with Active1 or Inactive. The image
                // returned here is disposed once it is drawn.
                image = Drawing.GetColorSubstitution(image, ResourceManager.DrawingSettings.General.Replace,
                    activeIcon ? ResourceManager.DrawingSettings.General.Active1 : ResourceManager.DrawingSettings.General.Inactive,
                    false);

                // Centres the icon on x 50 and on the row's middle: a 32 by 32 icon in a 47 high
                // row lands at x 34, y 7 (23 − 16, integer division).
                drawing.DrawImage(image, 50 - image.Width / 2, this.settingsList.ItemSize.Height / 2 - image.Height / 2,
                    image.Width, image.Height);

                image.Dispose();
            }

            Drawing.DrawStringOutline(drawing, DefaultResources.GetHeaterText((HeaterTaskModes)index),
                TemperaturePopup.modeFont, foreColor, foreColorOutline, ContentAlignment.MiddleLeft,
                new Rectangle(85, 0, 170, tempimage.Height), false);

            // A row shows a value only when TryGetTemperatureOfMode returns true. Otherwise only
            // the icon and the name are drawn.
            var drawNumber = TemperatureEx.TryGetTemperatureOfMode(this.heaterModesTemperature, index, out var number);

            if (drawNumber)
            {
                // Draws the value with one decimal place and a °C suffix.
                Drawing.DrawNumberWithSubscriptDecimalPlaces(drawing, number, 1u, "°C",
                    TemperaturePopup.modeValueFont, foreColor,
                    foreColorOutline, this.WebRectangleHeaterModeValue, false);
            }

            // No separator under the last row. Other rows get two 1 pixel lines at y 45 and 46 in
            // a darker line colour at alpha 100, drawn without smoothing so they stay crisp.
            if (index < TemperaturePopup.heaterModeCount - 1)
            {
                using (var pen = new Pen(ResourceManager.DrawingSettings.Popup.Line))
                {
                    drawing.SmoothingMode = SmoothingMode.Default;

                    pen.Color = Color.FromArgb(100, ControlPaint.Dark(pen.Color));

                    drawing.DrawLine(pen, 0, tempimage.Height - 2, tempimage.Width, tempimage.Height - 2);
                    drawing.DrawLine(pen, 0, tempimage.Height - 1, tempimage.Width, tempimage.Height - 1);
                }
            }
        }

        return tempimage;
    }

    private void InvalidateModeTab()
    {
        // The mode tab is the first page because the constructor adds it first; without pages
        // there is nothing to repaint.
        var noPages = this.tabControl.TabPages == null || this.tabControl.TabPages.Count < 1;

        if (noPages)
        {
            return;
        }

        ((Control)this.tabControl.TabPages[0]).Invalidate();
    }

    /// <summary>
    /// Paints the mode tab: rebuilds the header image, then, only when Owner is set, draws the
    /// current number, the target of the menu's selected mode and the thermometer scaled from
    /// Minimum to Maximum.
    /// </summary>
    private void OnModeTabPaint(object sender, PaintEventArgs e)
    {
        var drawing = e.Graphics;

        // Runs before the Owner check, so the header image is rebuilt even when nothing else is
        // painted.
        this.UpdateHeaderImage();

        if (this.Owner == null)
        {
            return;
        }

        drawing.SmoothingMode = SmoothingMode.AntiAlias;
        drawing.TextRenderingHint = TextRenderingHint.AntiAlias;
        drawing.PixelOffsetMode = PixelOffsetMode.HighQuality;

        var inactiveColor = TemperatureEx.GetCurrentForeColor(this.Owner, false);

        // First paint with no chosen colour falls back to the inactive colour.
        if (this.targetColor == Color.Empty)
        {
            this.targetColor = inactiveColor;
        }

        // Current value in active colours while heating or cooling, otherwise in inactive ones.
        Drawing.DrawNumberWithSubscriptDecimalPlaces(drawing, this.currentValue, 1u, "°C",
            this.WebFontTemperature,
            TemperatureEx.GetCurrentForeColor(this.Owner, this.isCooling || this.isHeating),
            TemperatureEx.GetCurrentForeColorOutline(this.Owner, this.isCooling || this.isHeating), this.WebRectangleTemperatureCurrent, false);

        // The returned flag is not checked; number is drawn as the target and used for the
        // thermometer in either case.
        TemperatureEx.TryGetTemperatureOfMode(this.heaterModesTemperature, this.modeMenu.SelectedItemIndex, out var number);

        // Active outline only while targetColor differs from the inactive colour, that is after a
        // menu change found a value.
        var color = TemperatureEx.GetCurrentForeColorOutline(this.Owner, this.targetColor != inactiveColor);

        Drawing.DrawNumberWithSubscriptDecimalPlaces(drawing, number, 1u, "°C",
            this.WebFontTemperature, this.targetColor,
            color, this.WebRectangleTemperatureTarget, false);

        // Thermometer shows both current and target on the Minimum to Maximum scale, placed at the
        // frame location (157, 45).
        Drawing.DrawThermometer(drawing, this.currentValue, number, this.Minimum, this.Maximum,
            TemperatureEx.GetCurrentBackColor(this.Owner), TemperatureEx.GetCurrentForeColor(this.Owner, false),
            ResourceManager.DrawingSettings.General.Inactive, this.WebTemperatureFrame.Location);
    }

    private void OnResetClick(object sender, EventArgs e)
    {
        // Reset needs a selected row and a stored copy; otherwise the click does nothing.
        var isEmpty = this.settingsList.SelectedItemIndex < 0 || string.IsNullOrEmpty(this.savedModesTemperature);

        if (!isEmpty)
        {
            this.heaterModesTemperature = this.savedModesTemperature;

            // Rebuilds every row, not just the selected one, because the restored string may
            // differ in any mode.
            for (var i = 0; i < TemperaturePopup.heaterModeCount; i++)
            {
                this.settingsList.Items[i] = this.CreateSettingsItem(i);
            }

            this.settingsList.Invalidate();

            this.RefreshIfSelectedModeActive();
        }
    }

    /// <summary>
    /// Raises the selected mode's target by one step and snaps to a half degree. For example, 21.3
    /// + 0.5 = 21.8, × 2 = 43.6, rounds to 44, ÷ 2 = 22.0.
    /// </summary>
    private void OnAddClick(object sender, EventArgs e)
    {
        if (this.settingsList.SelectedItemIndex < 0)
        {
            return;
        }

        // Takes the Reset copy before the first change is written.
        if (string.IsNullOrEmpty(this.savedModesTemperature))
        {
            this.savedModesTemperature = this.heaterModesTemperature;
        }

        if (!TemperatureEx.TryGetTemperatureOfMode(this.heaterModesTemperature, this.settingsList.SelectedItemIndex, out var result))
        {
            // When TryGetTemperatureOfMode returns false, its out value is stored as it is, without
            // the step or the rounding.
            this.SetSelectedModeTemperature(result);

            return;
        }

        result += this.WebIncrementValue;
        // Math.Round uses round-half-to-even here: 20.75 + 0.5 = 21.25, × 2 = 42.5, rounds to 42,
        // giving 21.0 rather than 21.5.
        result = (float)Math.Round(result * 2, 0) / 2;

        this.SetSelectedModeTemperature(result);
    }

    /// <summary>
    /// Mirror of OnAddClick that lowers the target by one step: 22.0 − 0.5 = 21.5, × 2 = 43, ÷ 2 =
    /// 21.5.
    /// </summary>
    private void OnRemoveClick(object sender, EventArgs e)
    {
        if (this.settingsList.SelectedItemIndex < 0)
        {
            return;
        }

        if (string.IsNullOrEmpty(this.savedModesTemperature))
        {
            this.savedModesTemperature = this.heaterModesTemperature;
        }

        if (!TemperatureEx.TryGetTemperatureOfMode(this.heaterModesTemperature, this.settingsList.SelectedItemIndex, out var result))
        {
            this.SetSelectedModeTemperature(result);

            return;
        }

        result -= this.WebIncrementValue;
        result = (float)Math.Round(result * 2, 0) / 2;

        this.SetSelectedModeTemperature(result);
    }

    /// <summary>
    /// Callers check that a row is selected, because the selected index is used both as the mode
    /// index and as the row to replace.
    /// </summary>
    private void SetSelectedModeTemperature(double value)
    {
        // The value goes through LimitToRange with Minimum and Maximum before SetTemperatureOfMode
        // writes it into the mode string at the selected index.
        this.heaterModesTemperature = TemperatureEx.SetTemperatureOfMode(this.heaterModesTemperature, this.settingsList.SelectedItemIndex,
            TemperatureEx.LimitToRange(this.Minimum, this.Maximum, value));

        // Only the edited row is redrawn; the other rows keep their bitmaps.
        this.settingsList.Items[this.settingsList.SelectedItemIndex] = this.CreateSettingsItem(this.settingsList.SelectedItemIndex);
        this.settingsList.Invalidate();

        this.RefreshIfSelectedModeActive();
    }

    /// <summary>
    /// Repaints the mode tab only when the edited row is the mode the menu shows, since only that
    /// mode's target is drawn there.
    /// </summary>
    private void RefreshIfSelectedModeActive()
    {
        if (this.settingsList.SelectedItemIndex != this.modeMenu.SelectedItemIndex)
        {
            return;
        }

        this.InvalidateModeTab();
    }

    #endregion

    #region Properties

    /// <summary>
    /// Gets or sets the headline1.
    /// </summary>
    public override string Headline1
    {
        get => base.Headline1;
        // A null, empty or whitespace headline falls back to the default popup headline.
        set => base.Headline1 = !string.IsNullOrWhiteSpace(value) ? value : PopupTexts.TemperatureExPopupHeadline1;
    }

    /// <summary>
    /// Gets the selected mode.
    /// </summary>
    /// <value>
    /// The selected mode.
    /// </value>
    public int ActiveHeatingMode
    {
        get
        {
            var result = -1;

            // Returns the menu's selected index; the −1 set above is always overwritten.
            result = this.modeMenu.SelectedItemIndex;

            return result;
        }
        set
        {
            // Selects the mode in both the menu and the list, so the list selection matches the
            // menu.
            this.modeMenu.SelectedItemIndex = value;
            this.settingsList.SelectedItemIndex = value;
            // Runs after the menu assignment, so the target ends in the inactive colour even if
            // the menu raised its change event.
            this.targetColor = TemperatureEx.GetCurrentForeColor(this.Owner, false);
        }
    }

    /// <summary>
    /// Gets or sets the current value.
    /// </summary>
    /// <value>
    /// The current value.
    /// </value>
    public double CurrentValue
    {
        set
        {
            // Exact equality check: only a different value repaints the mode tab.
            var changed = this.currentValue != value;

            if (!changed)
            {
                return;
            }

            this.currentValue = value;
            this.InvalidateModeTab();
        }
    }


    /// <summary>
    /// Gets or sets the heater modes temperature.
    /// </summary>
    /// <value>
    /// The heater modes temperature.
    /// </value>
    public string HeaterModesTemperature
    {
        get => this.heaterModesTemperature;
        set
        {
            // Ordinal comparison treats two nulls as equal, so setting null again does not rebuild
            // the rows.
            var changed = string.Compare(this.heaterModesTemperature, value, StringComparison.Ordinal) != 0;

            if (!changed)
            {
                return;
            }

            this.heaterModesTemperature = value;

            // Any change redraws every row because any mode's value may differ.
            this.FillSettingsList();
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is heating.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is heating; otherwise, <c>false</c>.
    /// </value>
    public bool IsHeating
    {
        set
        {
            // Repaints only on a real change; the flag selects the current number's colours.
            var changed = this.isHeating != value;

            if (!changed)
            {
                return;
            }

            this.isHeating = value;

            this.InvalidateModeTab();
        }
    }

    /// <summary>
    /// Gets or sets a value indicating whether this instance is cooling.
    /// </summary>
    /// <value>
    ///   <c>true</c> if this instance is cooling; otherwise, <c>false</c>.
    /// </value>
    public bool IsCooling
    {
        set
        {
            // Same as IsHeating: repaints only on a change, and either flag gives active colours.
            var changed = this.isCooling != value;

            if (!changed)
            {
                return;
            }

            this.isCooling = value;

            this.InvalidateModeTab();
        }
    }


    /// <summary>
    /// Gets or sets the maximum.
    /// </summary>
    /// <value>
    /// The maximum.
    /// </value>
    public float Maximum { get; set; } = 50;

    /// <summary>
    /// Gets or sets the minimum.
    /// </summary>
    /// <value>
    /// The minimum.
    /// </value>
    public float Minimum { get; set; } = 0;

    /// <summary>
    /// Gets or sets the owner.
    /// </summary>
    /// <value>
    /// The owner.
    /// </value>
    public TemperatureEx Owner { get; set; }

    #endregion

    #region Visual Properties

    /// <summary>
    /// Gets the step by which the target temperature changes.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web segment height.")]
    public float WebIncrementValue => 0.5f;

    /// <summary>
    /// Gets the web temperature frame location.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web temperature frame location.")]
    public Rectangle WebTemperatureFrame =>
        new Rectangle(157, 45, Drawing.ThermometerSize.Width,
            Drawing.ThermometerSize.Height);

    /// <summary>
    /// Gets the web temperature bar rectangle.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web temperature bar rectangle.")]
    public Rectangle WebThermometerBar => Drawing.ThermometerBar;

    /// <summary>
    /// Gets the web temperature bar fixed area rectangle.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web temperature bar fixed area rectangle.")]
    public Rectangle WebThermometerBarFixed => Drawing.ThermometerBarFixed;

    /// <summary>
    /// Gets the web font of temperature.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web font of temperature.")]
    public Font WebFontTemperature => ResourceManager.DrawingSettings.TemperatureEx.FontNumber;

    /// <summary>
    /// Gets the web font of temperature.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web font of temperature.")]
    public Font WebFontTemperatureMode => modeValueFont;

    /// <summary>
    /// Gets the web rectangle of current temperature.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web rectangle of current temperature.")]
    public Rectangle WebRectangleTemperatureCurrent => new Rectangle(30 + Drawing.NumberRectangle.X,
        17 + Drawing.NumberRectangle.Top, Drawing.NumberRectangle.Width,
        Drawing.NumberRectangle.Height);

    /// <summary>
    /// Gets the web rectangle of target temperature.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web rectangle of target temperature.")]
    public Rectangle WebRectangleTemperatureTarget => new Rectangle(this.tabControl.Width - 160,
        17 + Drawing.NumberRectangle.Top, Drawing.NumberRectangle.Width,
        Drawing.NumberRectangle.Height);

    /// <summary>
    /// Gets the web heater mode rectangle.
    /// </summary>
    [SerializationAttribute(SerializationMode.Web)]
    [Category("Appearance")]
    [Browsable(false)]
    [EditorBrowsable(EditorBrowsableState.Never)]
    [Description("Gets the web heater mode rectangle.")]
    public Rectangle WebRectangleHeaterModeValue => new Rectangle(this.tabControl.Width - 130, 4, 110, 28);

    #endregion

    #region Static Constructors

    /// <summary>
    /// Creates the two shared fonts and counts the enum names once, before any instance is built.
    /// </summary>
    static TemperaturePopup()
    {
        TemperaturePopup.lastSelectedTabIndex = 0;
        TemperaturePopup.modeFont = Functions.Clone(ResourceManager.DrawingSettings.General.FontRegular, 16f);
        TemperaturePopup.modeValueFont = Functions.Clone(ResourceManager.DrawingSettings.General.FontRegular, 20f);

        // Counts names, not distinct values, so every enum name adds a menu tile and a settings
        // row.
        TemperaturePopup.heaterModeCount = Enum.GetNames(typeof(HeaterTaskModes)).Length;
    }

    #endregion

    /// <summary>
    /// Saves the open tab index, unhooks the event handlers this class added and disposes each
    /// child control. The IsDisposed check returns early if the popup was already disposed.
    /// </summary>
    protected override void Dispose(bool disposing)
    {
        if (this.IsDisposed)
        {
            return;
        }

        if (disposing)
        {
            // Must be read before the tab control is disposed, so the next popup can reopen this
            // tab.
            TemperaturePopup.lastSelectedTabIndex = this.tabControl.SelectedTabIndex;
            this.tabControl.Dispose();

            this.modeMenu.SelectedIndexChanged -= this.OnModeMenuSelectedIndexChanged;
            this.modeMenu.Dispose();

            this.settingsList.Dispose();

            this.resetButton.Click -= this.OnResetClick;
            this.resetButton.Dispose();

            this.currentLabel.Dispose();
            this.targetLabel.Dispose();

            this.addButton.Click -= this.OnAddClick;
            this.addButton.Dispose();

            this.removeButton.Click -= this.OnRemoveClick;
            this.removeButton.Dispose();
        }

        base.Dispose(disposing);
    }

    /// <summary>
    /// Sets the fixed 345 by 595 client size the constructor relies on, shifts both headlines 20
    /// pixels left and the header image panel to x −5 and 5 pixels down, and sets the default
    /// headlines.
    /// </summary>
    private void InitializeLayout()
    {
        this.ClientSize = new Size(345, 595);

        this.Name = "popupform";

        var headline1 = this.LabelHeadline1;
        headline1.Location = new Point(this.LabelHeadline1.Location.X - 20, this.LabelHeadline1.Location.Y);

        var headline2 = this.LabelHeadline2;
        headline2.Location = new Point(this.LabelHeadline2.Location.X - 20, this.LabelHeadline2.Location.Y);

        this.PanelHeaderImage.Location = new Point(-5, this.PanelHeaderImage.Location.Y + 5);

        this.Headline1 = PopupTexts.TemperatureExPopupHeadline1;

        this.Headline2 = PopupTexts.TemperatureExPopupHeadline2;
    }
}
