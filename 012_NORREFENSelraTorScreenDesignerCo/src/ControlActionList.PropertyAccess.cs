/*
 * Exposes designer smart-tag properties that forward reads and writes to the designed component by
 * name, through TypeDescriptor. Each accessor passes its own name to GetProperty or SetProperty
 * via CallerMemberName and casts or boxes the value. Reads throw if the component lacks the named
 * property. Writes go to the component when it has the property; otherwise they go to the other
 * selected controls that do. Also holds a guarded transaction factory and a dialog that exports
 * the control's background image.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Design;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
using NORREFEN.SelraTor.ScreenDesigner.Controls.Editor;
using NORREFEN.SelraTor.ScreenDesigner.Controls.TypeEditor;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Converter;
using NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Enums;
using SaveFileDialog = System.Windows.Forms.SaveFileDialog;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard
{
    public partial class ControlActionList : DesignerActionList
    {
        /// <summary>
        /// The property name here must match the component's property exactly, because
        /// CallerMemberName supplies "Minimum" as the lookup key; the unboxing cast also needs the
        /// stored value to be exactly float.
        /// </summary>
        public float Minimum
        {
            get => (float) GetProperty();
            set => SetProperty(value);
        }

        [Editor(typeof(DescriptiveCollectionEditor), typeof(UITypeEditor))]
        public MenuTileItemCollection MenuTileItems
        {
            get => (MenuTileItemCollection) GetProperty();
            set => SetProperty(value);
        }

        public Orientation Orientation
        {
            get => (Orientation) GetProperty();
            set => SetProperty(value);
        }

        [TypeConverter(typeof(PasswordConverter))]
        public string Password
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        public string PreText
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        public string ProxyDomain
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        [TypeConverter(typeof(PasswordConverter))]
        public string ProxyPassword
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        public uint ProxyPort
        {
            get => (uint) GetProperty();
            set => SetProperty(value);
        }

        public string ProxyServer
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        public string ProxyUsername
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        public string PostText
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        [Editor(typeof(ValueTrackBarRotationEditor), typeof(UITypeEditor))]
        public int RotationAngle
        {
            get => (int) GetProperty();
            set => SetProperty(value);
        }

        public string Server
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        public bool ShowArrows
        {
            get => (bool) GetProperty();
            set => SetProperty(value);
        }

        public bool ShowFullWeekday
        {
            get => (bool) GetProperty();
            set => SetProperty(value);
        }

        public bool ShowForecast
        {
            get => (bool) GetProperty();
            set => SetProperty(value);
        }

        public bool ShowValue
        {
            get => (bool) GetProperty();
            set => SetProperty(value);
        }

        public StreamTypes StreamType
        {
            get => (StreamTypes) GetProperty();
            set => SetProperty(value);
        }

        public ContentAlignment TextAlign
        {
            get => (ContentAlignment) GetProperty();
            set => SetProperty(value);
        }

        [DefaultValue(null)]
        public Image Tracker
        {
            get => (Image) GetProperty();
            set => SetProperty(value);
        }


        public Color TransparencyKey
        {
            get => (Color) GetProperty();
            set => SetProperty(value);
        }

        public string Username
        {
            get => (string) GetProperty();
            set => SetProperty(value);
        }

        /// <summary>
        /// Called only from getters, so propertyName is the calling property's name. If the
        /// component has no descriptor of that name, a plain Exception is thrown rather than
        /// returning null.
        /// </summary>
        private object GetProperty([CallerMemberName] string propertyName = null)
        {
            var property = TypeDescriptor.GetProperties(Component)[propertyName];

            if (property == null) throw new Exception("Property: " + propertyName + " can not read");

            return property.GetValue(Component);
        }

        /// <summary>
        /// When the primary component has the property, only it is changed and the selection is
        /// never consulted. The fallback runs only when the component lacks the property and an
        /// ISelectionService is available.
        /// </summary>
        private void SetProperty(object value, [CallerMemberName] string propertyName = null)
        {
            var property = TypeDescriptor.GetProperties(Component)[propertyName];

            if (property != null)
            {
                property.SetValue(Component, value);
                return;
            }

            if (!(GetService(typeof(ISelectionService)) is ISelectionService selectionService)) return;

            // The foreach casts each selected item to Control, so the selection is expected to
            // hold controls. The primary component is skipped because it lacked the property.
            // Controls without a descriptor of that name are left unchanged.
            foreach (Control control in selectionService.GetSelectedComponents())
            {
                if (control == Component)
                    continue;

                property = TypeDescriptor.GetProperties(control)[propertyName];

                if (property == null)
                    continue;

                property.SetValue(control, value);
            }
        }

        /// <summary>
        /// Returns null for a blank description or a missing host, so callers must handle a null
        /// transaction. An already running transaction raises WarningException instead of nesting.
        /// </summary>
        private static DesignerTransaction CreateTransaction(IDesignerHost host, string description)
        {
            if (string.IsNullOrWhiteSpace(description) || host == null) return null;

            if (host.InTransaction)
                throw new WarningException("A transaction is already running. Can not create a transaction: " + description);

            return host.CreateTransaction(description);
        }

        /// <summary>
        /// Returns before the try when there is no control or image, so the finally that hides the
        /// smart-tag panel does not run in that case.
        /// </summary>
        private void SaveBackgroundImage()
        {
            var control = designer.Control;

            if (control == null || control.BackgroundImage == null)
                return;

            try
            {
                using (var dialog = new SaveFileDialog())
                {
                    dialog.AddExtension = true;
                    dialog.Filter =
                        @"bitmap (*.bmp)|*.bmp|jpg image (*.jpg)|*.jpg|png image (*.png)|*.png";
                    // FilterIndex is 1-based, so 2 preselects the jpg entry, the second pair in
                    // the filter string.
                    dialog.FilterIndex = 2;

                    // Abbrechen?
                    if (dialog.ShowDialog() != DialogResult.OK) return;

                    // After OK, FilterIndex holds the filter the user picked. For example,
                    // choosing "png image" gives 3 and saves as Png. An index outside 1–3 saves
                    // nothing.
                    switch (dialog.FilterIndex)
                    {
                        case 1:
                            control.BackgroundImage.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Bmp);
                            break;
                        case 2:
                            control.BackgroundImage.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
                            break;
                        case 3:
                            control.BackgroundImage.Save(dialog.FileName, System.Drawing.Imaging.ImageFormat.Png);
                            break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message);
            }
            finally
            {
                // Runs after a cancel or a failure too, because the return inside the try still
                // passes through finally. The null-conditional skips this when no action service
                // is held.
                _designerActionSvc?.HideUI(control);
            }
        }
    }
}
