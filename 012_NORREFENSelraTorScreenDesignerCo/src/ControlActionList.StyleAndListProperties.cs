/*
 * Exposes settings of the control being designed as typed properties of a designer action list, so
 * they can be edited from its smart-tag panel. No property stores a value itself: each getter asks
 * GetProperty for the entry named by a Const.PropertyCaption key and casts the result to the
 * property type, and each setter passes the new value and the same key to SetProperty. Three
 * collection properties share one key and so are different typed views of the same entry.
 * WizardStateButton is the only method and just opens a modal window.
 */
using System;
using System.ComponentModel.Design;
using System.Collections.ObjectModel;

using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using System.Drawing;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using System.Drawing.Design;
using System.ComponentModel;
using System.Drawing.Drawing2D;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class ControlActionList : DesignerActionList
    {
        #region LabelPath

        public LineStyle LineStyle
        {
            // The cast from object to an enum is an unboxing conversion, so the stored object must
            // be a boxed LineStyle or the getter throws InvalidCastException, and a null entry
            // throws NullReferenceException. The same applies to every value-type property below,
            // including the int, Color, bool and other enum ones.
            get { return (LineStyle)GetProperty(Const.PropertyCaption.LineStyle); }
            set { SetProperty(value, Const.PropertyCaption.LineStyle); }
        }

        public SmoothingMode DrawingMode
        {
            get { return (SmoothingMode)GetProperty(Const.PropertyCaption.DrawingMode); }
            set { SetProperty(value, Const.PropertyCaption.DrawingMode); }
        }

        #endregion

        /// <summary>
        /// TabControl ActionList
        /// </summary>
        public int FixedTabWidth
        {
            get { return (int)GetProperty(Const.PropertyCaption.FixedTabWidth); }
            set { SetProperty(value, Const.PropertyCaption.FixedTabWidth); }
        }

        /// <summary>
        /// TabControl ActionList
        /// </summary>
        public Font Font
        {
            // Font is a reference type, so a null entry comes back as null instead of throwing,
            // unlike the Color and int properties around it.
            get { return (Font)GetProperty(Const.PropertyCaption.Font); }
            set { SetProperty(value, Const.PropertyCaption.Font); }
        }

        /// <summary>
        /// TabControl ActionList
        /// </summary>
        public Color ForeColor
        {
            get { return (Color)GetProperty(Const.PropertyCaption.ForeColor); }
            set { SetProperty(value, Const.PropertyCaption.ForeColor); }
        }

        /// <summary>
        /// Gets the color of the outline for the normal tab.
        /// </summary>
        public Color ForeColorOutline
        {
            get { return (Color)GetProperty(Const.PropertyCaption.ForeColorOutline); }
            set { SetProperty(value, Const.PropertyCaption.ForeColorOutline); }
        }

        /// <summary>
        /// Gets the color of the text of the active tab.
        /// </summary>
        public Color ForeColorActive
        {
            get { return (Color)GetProperty(Const.PropertyCaption.ForeColorActive); }
            set { SetProperty(value, Const.PropertyCaption.ForeColorActive); }
        }

        /// <summary>
        /// Gets the color of the outline for the active tab.
        /// </summary>
        public Color ForeColorOutlineActive
        {
            set { SetProperty(value, Const.PropertyCaption.ForeColorOutlineActive); }
            get { return (Color)GetProperty(Const.PropertyCaption.ForeColorOutlineActive); }
        }

        /// <summary>
        /// Gets the collection of menu list items.
        /// </summary>
        [Editor(typeof(TabCollectionEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuListItemCollection MenuListItems
        {
            // Content serialization tells the designer serializer to write the items inside the
            // collection rather than assign the collection object itself, and the property grid
            // opens TabCollectionEditor to edit it.
            get { return (MenuListItemCollection)GetProperty(Const.PropertyCaption.MenuListItems); }
            set { SetProperty(value, Const.PropertyCaption.MenuListItems); }
        }

        /// <summary>
        /// The editor is named by an assembly-qualified string rather than typeof, so this assembly
        /// needs no compile-time reference to System.Design; the designer resolves the type by name
        /// when the property is edited.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public Collection<string> ComboBoxItems
        {
            // Reads and writes the MenuListItems entry, the same one MenuListItems and
            // MenuListExItems use, so the cast succeeds only when that entry holds a
            // Collection<string> or a derived type.
            get { return (Collection<string>)GetProperty(Const.PropertyCaption.MenuListItems); }
            set { SetProperty(value, Const.PropertyCaption.MenuListItems); }
        }

        /// <summary>
        /// Gets the collection of extended menu list items.
        /// </summary>
        [Editor(typeof(TabCollectionEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuListExItemCollection MenuListExItems
        {
            // Also keyed by MenuListItems; the cast succeeds only when the stored object is a
            // MenuListExItemCollection or derived from it, otherwise InvalidCastException is
            // thrown.
            get { return (MenuListExItemCollection)GetProperty(Const.PropertyCaption.MenuListItems); }
            set { SetProperty(value, Const.PropertyCaption.MenuListItems); }
        }


        /// <summary>
        /// Gets the tab pages contained in the tab control.
        /// </summary>
        [Editor(typeof(TabCollectionEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TabControlItemCollection TabPages
        {
            get { return (TabControlItemCollection)GetProperty(Const.PropertyCaption.TabPages); }
            set { SetProperty(value, Const.PropertyCaption.TabPages); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether play audio file
        /// </summary>
        public bool PlayAudioOnClick
        {
            get { return (bool)GetProperty(Const.PropertyCaption.PlayAudioOnClick); }
            set { SetProperty(value, Const.PropertyCaption.PlayAudioOnClick); }
        }

        public TabSizeMode TabSizeMode
        {
            get { return (TabSizeMode)GetProperty(Const.PropertyCaption.TabSizeMode); }
            set { SetProperty(value, Const.PropertyCaption.TabSizeMode); }
        }

        public WeatherIconStyle WeatherIconStyle
        {
            get { return (WeatherIconStyle)GetProperty(Const.PropertyCaption.WeatherIconStyle); }
            set { SetProperty(value, Const.PropertyCaption.WeatherIconStyle); }
        }

        public bool EnabledPopup
        {
            // Comparing with true adds nothing to the unboxed value, so the result is exactly the
            // stored bool.
            get { return (bool)GetProperty(Const.PropertyCaption.EnabledPopup) == true; }
            set { SetProperty(value, Const.PropertyCaption.EnabledPopup); }
        }

        public void WizardStateButton()
        {
            // The using block disposes the form once ShowDialog returns, releasing its window
            // handle even though the dialog result is ignored.
            using (Form f = new Form())
            {
                // Strings.WizardStateButtonTitle is a resource string, so the title follows the
                // resources for the current UI culture.
                f.Text = Strings.WizardStateButtonTitle;
                f.StartPosition = FormStartPosition.CenterParent;
                // ShowDialog blocks the designer until the user closes the window; no controls are
                // added, so it shows only the title and an empty client area.
                f.ShowDialog();
            }
        }

        public SensorBarTypes SensorType
        {
            get { return (SensorBarTypes)GetProperty(Const.PropertyCaption.SensorType); }
            set { SetProperty(value, Const.PropertyCaption.SensorType); }
        }

        /// <summary>
        /// String properties cast with a reference conversion, so a null entry is returned as null
        /// and an entry of another type throws InvalidCastException.
        /// </summary>
        public String Url
        {
            get { return (String)GetProperty(Const.PropertyCaption.Url); }
            set { SetProperty(value, Const.PropertyCaption.Url); }
        }

        /// <summary>
        /// Update Line Anchor
        /// </summary>
        public AnchorStyles Anchor
        {
            get { return (AnchorStyles)GetProperty(Const.PropertyCaption.Anchor); }
            set { SetProperty(value, Const.PropertyCaption.Anchor); }
        }

        /// <summary>
        /// Update Label AutoSize
        /// </summary>
        public bool AutoSize
        {
            get { return (bool)GetProperty(Const.PropertyCaption.AutoSize); }
            set { SetProperty(value, Const.PropertyCaption.AutoSize); }
        }

        /// <summary>
        /// A default of null makes the property grid show any assigned image as a changed value,
        /// and resetting the property sets it back to null.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public Image BackgroundImage
        {
            get { return (Image)GetProperty(Const.PropertyCaption.BackgroundImage); }
            set { SetProperty(value, Const.PropertyCaption.BackgroundImage); }
        }

        /// <summary>
        /// Same null default as BackgroundImage, but the value is kept under its own
        /// BackgroundEffect key, so the two images are independent.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public Image BackgroundEffect
        {
            get { return (Image)GetProperty(Const.PropertyCaption.BackgroundEffect); }
            set { SetProperty(value, Const.PropertyCaption.BackgroundEffect); }
        }

        public ImageLayout BackgroundImageLayout
        {
            get { return (ImageLayout)GetProperty(Const.PropertyCaption.BackgroundImageLayout); }
            set { SetProperty(value, Const.PropertyCaption.BackgroundImageLayout); }
        }

        /// <summary>
        /// Update Background Color
        /// </summary>
        public Color BackColor
        {
            get { return (Color)GetProperty(Const.PropertyCaption.BackColor); }
            set { SetProperty(value, Const.PropertyCaption.BackColor); }
        }

        /// <summary>
        /// Update Page Border Color
        /// </summary>
        public Color BorderColor
        {
            // Uses the LineColor key rather than a key of its own name, so this property reads and
            // writes whatever the LineColor entry holds.
            get { return (Color)GetProperty(Const.PropertyCaption.LineColor); }
            set { SetProperty(value, Const.PropertyCaption.LineColor); }
        }
        
        /// <summary>
        /// Gets the value for the camera. 
        /// </summary>
        public CameraTypes CameraType
        {
            get { return (CameraTypes)GetProperty(Const.PropertyCaption.CameraType); }
            set { SetProperty(value, Const.PropertyCaption.CameraType); }
        }

        /// <summary>
        /// Caption and PopupCaption use separate keys, so setting one leaves the other unchanged.
        /// </summary>
        public string Caption
        {
            get { return (string)GetProperty(Const.PropertyCaption.Caption); }
            set { SetProperty(value, Const.PropertyCaption.Caption); }
        }

        public string PopupCaption
        {
            get { return (string)GetProperty(Const.PropertyCaption.PopupCaption); }
            // The explicit this qualifier makes no difference; the call is the same SetProperty
            // used by the other setters.
            set { this.SetProperty(value, Const.PropertyCaption.PopupCaption); }
        }

        public string City
        {
            get { return (string)GetProperty(Const.PropertyCaption.City); }
            set { SetProperty(value, Const.PropertyCaption.City); }
        }

        public string ZipCode
        {
            get { return (string)GetProperty(Const.PropertyCaption.ZipCode); }
            set { SetProperty(value, Const.PropertyCaption.ZipCode); }
        }
    }
}
