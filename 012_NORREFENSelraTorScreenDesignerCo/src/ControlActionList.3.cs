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
            // Value-type getters like this one unbox the result of GetProperty, so a null or a
            // differently typed value throws instead of yielding a default.
            get { return (LineStyle)GetPropertyValue(Const.PropertyCaption.LineStyle); }
            set { SetPropertyValue(value, Const.PropertyCaption.LineStyle); }
        }

        public SmoothingMode DrawingMode
        {
            get { return (SmoothingMode)GetPropertyValue(Const.PropertyCaption.DrawingMode); }
            set { SetPropertyValue(value, Const.PropertyCaption.DrawingMode); }
        }

        #endregion

        /// <summary>
        /// TabControl ActionList
        /// </summary>
        public int FixedTabWidth
        {
            // Each entry forwards to the selected control's property of the same caption. The
            // getter assumes the control stores an int under this name.
            get { return (int)GetPropertyValue(Const.PropertyCaption.FixedTabWidth); }
            set { SetPropertyValue(value, Const.PropertyCaption.FixedTabWidth); }
        }

        /// <summary>
        /// TabControl ActionList
        /// </summary>
        public Font Font
        {
            get { return (Font)GetPropertyValue(Const.PropertyCaption.Font); }
            set { SetPropertyValue(value, Const.PropertyCaption.Font); }
        }

        /// <summary>
        /// TabControl ActionList
        /// </summary>
        public Color ForeColor
        {
            get { return (Color)GetPropertyValue(Const.PropertyCaption.ForeColor); }
            set { SetPropertyValue(value, Const.PropertyCaption.ForeColor); }
        }

        /// <summary>
        /// Gets the color of the outline for the normal tab.
        /// </summary>
        public Color ForeColorOutline
        {
            get { return (Color)GetPropertyValue(Const.PropertyCaption.ForeColorOutline); }
            set { SetPropertyValue(value, Const.PropertyCaption.ForeColorOutline); }
        }

        /// <summary>
        /// Gets the color of the text of the active tab.
        /// </summary>
        public Color ForeColorActive
        {
            get { return (Color)GetPropertyValue(Const.PropertyCaption.ForeColorActive); }
            set { SetPropertyValue(value, Const.PropertyCaption.ForeColorActive); }
        }

        /// <summary>
        /// Gets the color of the outline for the active tab.
        /// </summary>
        public Color ForeColorOutlineActive
        {
            // The setter comes before the getter here. Accessor order has no effect on behavior.
            set { SetPropertyValue(value, Const.PropertyCaption.ForeColorOutlineActive); }
            get { return (Color)GetPropertyValue(Const.PropertyCaption.ForeColorOutlineActive); }
        }

        /// <summary>
        /// Gets the collection of menu list items.
        /// </summary>
        [Editor(typeof(TabCollectionEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuListItemCollection MenuListItems
        {
            // Reference-type getters return whatever GetProperty yields, including null, and the
            // cast fails only if a different type is stored.
            get { return (MenuListItemCollection)GetPropertyValue(Const.PropertyCaption.MenuListItems); }
            set { SetPropertyValue(value, Const.PropertyCaption.MenuListItems); }
        }

        /// <summary>
        /// The editor is named by an assembly-qualified string rather than typeof, so the type is
        /// resolved only when the panel opens the editor. The string must match the System.Design
        /// assembly identity exactly or no editor is shown.
        /// </summary>
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content), Editor("System.Windows.Forms.Design.StringCollectionEditor, System.Design, Version=2.0.0.0, Culture=neutral, PublicKeyToken=b03f5f7f11d50a3a", typeof(UITypeEditor))]
        public Collection<string> ComboBoxItems
        {
            // ComboBoxItems reads and writes the same MenuListItems caption as MenuListItems and
            // MenuListExItems, so all three panel entries edit one property of the control. The
            // cast here assumes that property holds a Collection<string>.
            get { return (Collection<string>)GetPropertyValue(Const.PropertyCaption.MenuListItems); }
            set { SetPropertyValue(value, Const.PropertyCaption.MenuListItems); }
        }

        /// <summary>
        /// Gets the collection of extended menu list items.
        /// </summary>
        [Editor(typeof(TabCollectionEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuListExItemCollection MenuListExItems
        {
            // This shares the MenuListItems caption with MenuListItems and ComboBoxItems. The cast
            // only holds when the selected control stores a MenuListExItemCollection under that
            // name.
            get { return (MenuListExItemCollection)GetPropertyValue(Const.PropertyCaption.MenuListItems); }
            set { SetPropertyValue(value, Const.PropertyCaption.MenuListItems); }
        }


        /// <summary>
        /// Gets the tab pages contained in the tab control.
        /// </summary>
        [Editor(typeof(TabCollectionEditor), typeof(UITypeEditor)), DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public TabControlItemCollection TabPages
        {
            get { return (TabControlItemCollection)GetPropertyValue(Const.PropertyCaption.TabPages); }
            set { SetPropertyValue(value, Const.PropertyCaption.TabPages); }
        }

        /// <summary>
        /// Gets or sets a value indicating whether play audio file
        /// </summary>
        public bool PlayAudioOnClick
        {
            get { return (bool)GetPropertyValue(Const.PropertyCaption.PlayAudioOnClick); }
            set { SetPropertyValue(value, Const.PropertyCaption.PlayAudioOnClick); }
        }

        public TabSizeMode TabSizeMode
        {
            get { return (TabSizeMode)GetPropertyValue(Const.PropertyCaption.TabSizeMode); }
            set { SetPropertyValue(value, Const.PropertyCaption.TabSizeMode); }
        }

        public WeatherIconStyle WeatherIconStyle
        {
            get { return (WeatherIconStyle)GetPropertyValue(Const.PropertyCaption.WeatherIconStyle); }
            set { SetPropertyValue(value, Const.PropertyCaption.WeatherIconStyle); }
        }

        public bool EnabledPopup
        {
            // The comparison with true adds nothing beyond the unboxing cast. A null result still
            // throws before it is evaluated.
            get { return (bool)GetPropertyValue(Const.PropertyCaption.EnabledPopup) == true; }
            set { SetPropertyValue(value, Const.PropertyCaption.EnabledPopup); }
        }

        /// <summary>
        /// The dialog is modal, so the panel waits until it closes. The using block disposes the
        /// form afterwards, so it cannot be shown again.
        /// </summary>
        public void WizardStateButton()
        {
            using (Form f = new Form())
            {
                f.Text = Strings.WizardStateButtonTitle;
                // CenterParent centers the form on its owner. No owner is passed to ShowDialog, so
                // the active window is used.
                f.StartPosition = FormStartPosition.CenterParent;
                f.ShowDialog();
            }
        }

        public SensorBarTypes SensorType
        {
            get { return (SensorBarTypes)GetPropertyValue(Const.PropertyCaption.SensorType); }
            set { SetPropertyValue(value, Const.PropertyCaption.SensorType); }
        }

        public String Url
        {
            get { return (String)GetPropertyValue(Const.PropertyCaption.Url); }
            set { SetPropertyValue(value, Const.PropertyCaption.Url); }
        }

        /// <summary>
        /// Update Line Anchor
        /// </summary>
        public AnchorStyles Anchor
        {
            // AnchorStyles is a flags enum, so the stored value may combine several edges.
            get { return (AnchorStyles)GetPropertyValue(Const.PropertyCaption.Anchor); }
            set { SetPropertyValue(value, Const.PropertyCaption.Anchor); }
        }

        /// <summary>
        /// Update Label AutoSize
        /// </summary>
        public bool AutoSize
        {
            get { return (bool)GetPropertyValue(Const.PropertyCaption.AutoSize); }
            set { SetPropertyValue(value, Const.PropertyCaption.AutoSize); }
        }

        /// <summary>
        /// A default of null lets the designer treat a cleared image as unchanged, so clearing it
        /// needs no serialized value.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public Image BackgroundImage
        {
            get { return (Image)GetPropertyValue(Const.PropertyCaption.BackgroundImage); }
            set { SetPropertyValue(value, Const.PropertyCaption.BackgroundImage); }
        }

        /// <summary>
        /// A default of null gives an empty effect image the same treatment as an empty background
        /// image.
        /// </summary>
        [System.ComponentModel.DefaultValue(null)]
        public Image BackgroundEffect
        {
            get { return (Image)GetPropertyValue(Const.PropertyCaption.BackgroundEffect); }
            set { SetPropertyValue(value, Const.PropertyCaption.BackgroundEffect); }
        }

        public ImageLayout BackgroundImageLayout
        {
            get { return (ImageLayout)GetPropertyValue(Const.PropertyCaption.BackgroundImageLayout); }
            set { SetPropertyValue(value, Const.PropertyCaption.BackgroundImageLayout); }
        }

        /// <summary>
        /// Update Background Color
        /// </summary>
        public Color BackColor
        {
            get { return (Color)GetPropertyValue(Const.PropertyCaption.BackColor); }
            set { SetPropertyValue(value, Const.PropertyCaption.BackColor); }
        }

        /// <summary>
        /// Update Page Border Color
        /// </summary>
        public Color BorderColor
        {
            // BorderColor is routed to the LineColor caption, so this entry edits the control's
            // LineColor property.
            get { return (Color)GetPropertyValue(Const.PropertyCaption.LineColor); }
            set { SetPropertyValue(value, Const.PropertyCaption.LineColor); }
        }
        
        /// <summary>
        /// Gets the value for the camera. 
        /// </summary>
        public CameraTypes CameraType
        {
            get { return (CameraTypes)GetPropertyValue(Const.PropertyCaption.CameraType); }
            set { SetPropertyValue(value, Const.PropertyCaption.CameraType); }
        }

        public string Caption
        {
            get { return (string)GetPropertyValue(Const.PropertyCaption.Caption); }
            set { SetPropertyValue(value, Const.PropertyCaption.Caption); }
        }

        public string PopupCaption
        {
            get { return (string)GetPropertyValue(Const.PropertyCaption.PopupCaption); }
            // The explicit this makes no difference. The call goes to the same SetProperty helper
            // as the other setters.
            set { this.SetPropertyValue(value, Const.PropertyCaption.PopupCaption); }
        }

        public string City
        {
            get { return (string)GetPropertyValue(Const.PropertyCaption.City); }
            set { SetPropertyValue(value, Const.PropertyCaption.City); }
        }

        public string ZipCode
        {
            get { return (string)GetPropertyValue(Const.PropertyCaption.ZipCode); }
            set { SetPropertyValue(value, Const.PropertyCaption.ZipCode); }
        }
    }
}
