/*
 * Extends the WinForms PropertyGrid for a screen designer with tabs chosen by user-mode flags, a
 * tracked tab index and a context menu for resetting properties and for removing or exporting
 * Image properties of the selected controls. The constructor gets the grid's private toolstrip by
 * reflection and restyles it. Each visibility change adds the tab types for the mode, hides
 * disabled toolstrip buttons and reapplies the stored tab index through the SelectedTabIndex
 * setter. That setter and the toolstrip access rely on private PropertyGrid members found by name.
 */
using System;
using System.Windows.Forms;
using System.Windows.Forms.PropertyGridInternal;
using System.Drawing;
using System.Drawing.Imaging;
using System.ComponentModel;
using System.Reflection;
using System.Windows.Forms.Design;
using System.IO;
using System.Globalization;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls
{
	public class PropertyGridEx : PropertyGrid
    {
        #region Fields

        /// <summary>
        /// Flags read in OnVisibleChanged, where Developer is checked first, then Expert, then
        /// Intermediate, and Beginner is the fallback.
        /// </summary>
        private readonly ControlUserModes _userMode;
        /// <summary>
        /// May be null when reflection finds no such field; every use checks for null first.
        /// </summary>
        private readonly ToolStrip _toolStripControl;
        /// <summary>
        /// The Tag of this item and the export item holds the property name written by
        /// ContextMenu_Popup, which both click handlers read back.
        /// </summary>
        private readonly MenuItem _menuItemRemove;
        private readonly MenuItem _menuItemExportImage;
        /// <summary>
        /// Index into PropertyTabs, starting at 0; OnPropertyTabChanged and the SelectedTabIndex
        /// setter update it, and OnVisibleChanged reapplies it.
        /// </summary>
        private int _selectedTabIndex;

		#endregion

		#region Properties 

		/// <summary>
		/// Reads PropertyTabs at the stored index rather than asking the grid which tab is showing.
		/// </summary>
		public PropertyTab ActiveTab
		{
			get { return this.PropertyTabs[_selectedTabIndex]; }
		}

		public int SelectedTabIndex
		{
			get
			{
				return _selectedTabIndex;
			}
			set
			{
				// No need to check if it is the same as already shown tab.
				if (value < 0) return;
				Type type = typeof(PropertyGrid);
				BindingFlags flags = BindingFlags.NonPublic | BindingFlags.Instance;
				// A missing field or a value of another type gives null here, and the setter then
				// leaves both the grid and the stored index unchanged.
				ToolStripButton[] tabButtons = type.GetField("viewTabButtons", flags)?.GetValue(this) as ToolStripButton[];
				if (tabButtons is null) return;

				// If there are no buttons the activeTab wont be set by the ShowTab even if we provide the index. 
				// So we need to verify if there are buttons before we can use ShowTab methodically.
				bool canShowTherefore = tabButtons.Length - 1 >= value;
				if (canShowTherefore)
				{
					// The stored index changes only after ShowTab has run, so an exception from
					// the call leaves the old index in place.
					type.GetMethod("ShowTab", flags).Invoke(this, new object[] { tabButtons[value], true });
					_selectedTabIndex = value;
				}
			}
		}

        #endregion

        #region Constructor

        /// <summary>
        /// When removePropertiesTab is true, the standard PropertiesTab is removed, so only the
        /// tabs added in OnVisibleChanged remain.
        /// </summary>
        public PropertyGridEx(ControlUserModes userMode, bool removePropertiesTab) : base()
        {
            this._userMode = userMode;

            if (removePropertiesTab)
            {
                this.PropertyTabs.RemoveTabType(typeof(PropertiesTab));
            }
            
            this.SetStyle(ControlStyles.OptimizedDoubleBuffer, true);
            this.SetStyle(ControlStyles.SupportsTransparentBackColor, false);

            // The reset item is always visible, and the remove and export items start hidden;
            // ContextMenu_Popup toggles them each time the menu opens.
            this.ContextMenu = new ContextMenu();
            MenuItem miReset = new MenuItem("Reset the selected item");

            this.ContextMenu.MenuItems.Add(miReset);

            this._menuItemRemove = new MenuItem("Remove Image From Control");
            this._menuItemRemove.Visible = false;
            this._menuItemRemove.Click += new EventHandler(this.MenuItemRemove_Click);
            this.ContextMenu.MenuItems.Add(this._menuItemRemove);

            this._menuItemExportImage = new MenuItem("Export Image");
            this._menuItemExportImage.Visible = false;
            this._menuItemExportImage.Click += new EventHandler(this.MenuItemExportImage_Click);
            this.ContextMenu.MenuItems.Add(this._menuItemExportImage);

            this.ContextMenu.Popup += new EventHandler(this.ContextMenu_Popup);
            miReset.Click += new EventHandler(MenuItemReset_Click);

            //Little trick in order to make correct graphics and color on the PropertyGrid toolstrip
            // The field is looked up as such, so a grid without it (Mono's names it otherwise) gives null, which the callers allow.
            _toolStripControl = typeof(PropertyGrid).GetField("toolStrip", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(this) as ToolStrip;
            // Applies the flat renderer and icons at construction; a null strip is skipped inside
            // the method.
            SetPropertyGridToolStripMode(_toolStripControl);
        }

        #endregion

        #region Private Methods
        
        /// <summary>
        /// Both image items are hidden first, so they stay hidden when nothing is selected or a
        /// category row is selected.
        /// </summary>
        private void ContextMenu_Popup(object sender, EventArgs e)
        {
            _menuItemExportImage.Visible = false;
            _menuItemRemove.Visible = false;

            if (this.SelectedGridItem == null) return;
            if (this.SelectedGridItem.GridItemType == GridItemType.Property)
            {
                bool isImageProp = this.SelectedGridItem.PropertyDescriptor.PropertyType == typeof(Image);
                
                MenuItem menuItemReset = this._menuItemRemove;
                MenuItem menuItemExport = this._menuItemExportImage;
                string propName = this.SelectedGridItem.PropertyDescriptor.Name;
                menuItemExport.Tag = propName;
                menuItemReset.Tag = propName;

                // Shown for an Image property when one object is selected and has a value, or when
                // several are selected and the grid reports null. One control without an image
                // hides both items, and two selected controls with a null value show them.
                bool show = isImageProp && ((this.SelectedGridItem.Value != null && this.SelectedObjects.Length == 1) || (this.SelectedGridItem.Value == null && this.SelectedObjects.Length > 1));
                menuItemExport.Visible = show;
                menuItemReset.Visible = show;
            }
        }

        /// <summary>
        /// Sets the property named by the Tag to null on each selected Control; objects that are
        /// not controls, and controls without that property, are skipped.
        /// </summary>
        private void MenuItemRemove_Click(object sender, EventArgs e)
        {
            if (_menuItemRemove.Tag == null || string.IsNullOrEmpty(_menuItemRemove.Tag.ToString())) return;

            for (int i = 0; i < this.SelectedObjects.Length; i++)
            {
                Control c = this.SelectedObjects[i] as Control;
                if (c == null) continue;
                PropertyDescriptor pd = TypeDescriptor.GetProperties(c)[_menuItemRemove.Tag.ToString()];
                if (pd != null) pd.SetValue(c, null);
            }
        }

        private void MenuItemExportImage_Click(object sender, EventArgs e)
        {
            if (_menuItemExportImage.Tag == null || string.IsNullOrEmpty(_menuItemExportImage.Tag.ToString())) return;
            try
            {
                using (FolderBrowserDialog fbd = new FolderBrowserDialog())
                {
                    fbd.ShowNewFolderButton = true;
                    // Nothing is written unless the user confirms a folder.
                    if (fbd.ShowDialog() != DialogResult.OK) return;

                    string propName = _menuItemExportImage.Tag.ToString();
                    for (int i = 0; i < this.SelectedObjects.Length; i++)
                    {
                        Control c = this.SelectedObjects[i] as Control;
                        if (c == null) continue;

                        PropertyDescriptor PD = TypeDescriptor.GetProperties(c)[propName];
                        if (PD == null) continue;

                        Image image = PD.GetValue(c) as Image;
                        if (image == null) continue;

                        // Uses the control's site name when it has a site, otherwise a new GUID,
                        // and always adds a .png extension.
                        string fileName = c.Site == null ? Guid.NewGuid().ToString() : c.Site.Name;
                        image.Save(Path.Combine(fbd.SelectedPath, fileName + ".png"), ImageFormat.Png);
                    }
                }
            }
            catch (Exception ex)
            {
                // Any exception ends the loop, so controls after the failing one are not exported,
                // and only the message is shown.
                MessageBox.Show(ex.Message);
            }
        }

        private void MenuItemReset_Click(object sender, EventArgs e)
        {
            ResetSelectedProperty();
        }

        /// <summary>
        /// Enum, string and Font properties are reset on every selected control, and other
        /// properties only where CanResetValue allows it.
        /// </summary>
        public void ResetSelectedControls()
        {
            PropertyDescriptorCollection list;
            Control c;
            for (int i = 0; i < this.SelectedObjects.Length; i++)
            {
                c = this.SelectedObjects[i] as Control;
                if (c == null) continue;
                list = TypeDescriptor.GetProperties(c);
                if (list == null || list.Count == 0)
                    continue;
                foreach (PropertyDescriptor pd in list)
                {              
                    // These three kinds call ResetValue without checking CanResetValue first.
                    if (pd.PropertyType.IsEnum
                        || pd.PropertyType == typeof(string)
                        || string.Compare(pd.Name, "Font", StringComparison.OrdinalIgnoreCase) == 0
                        )
                    {
                        pd.ResetValue(c);
                    }
                    else if (pd.CanResetValue(c))
                    {
                        pd.ResetValue(c);
                    }
                }
            }
        }

        /// <summary>
        /// Finds the new tab's position by reference in PropertyTabs; if it is not found, the index
        /// ends up equal to the tab count.
        /// </summary>
        protected override void OnPropertyTabChanged(PropertyTabChangedEventArgs e)
        {
            base.OnPropertyTabChanged(e);

            int i = 0;
            foreach (PropertyTab tab in this.PropertyTabs)
            {
                if (tab == e.NewTab)
                    break;
                i++;
            }
            this._selectedTabIndex = i;
        }

        protected override void OnVisibleChanged(EventArgs e)
        {
            base.OnVisibleChanged(e);

            // Skips the work once disposal has started, because it touches PropertyTabs and the
            // toolstrip.
            if (this.IsDisposed || this.Disposing) return;

            try
            {
                bool showDeveloper = this._userMode.HasFlag(ControlUserModes.Developer);

                if (showDeveloper)
                {
                    // The call order sets the tab order, so in Developer mode Expert comes first
                    // and Intermediate last.
                    PropertyTabs.AddTabType(typeof(PropertyTabExpert), PropertyTabScope.Static);
                    this.PropertyTabs.AddTabType(typeof(PropertyTabDeveloper), PropertyTabScope.Static);
                    this.PropertyTabs.AddTabType(typeof(PropertyTabBeginner), PropertyTabScope.Static);
                    PropertyTabs.AddTabType(typeof(PropertyTabIntermediate), PropertyTabScope.Static);
                }
                else
                {
                    bool addExpert = this._userMode.HasFlag(ControlUserModes.Expert);
                    if (addExpert)
                    {
                        PropertyTabs.AddTabType(typeof(PropertyTabBeginner), PropertyTabScope.Static);
                        PropertyTabs.AddTabType(typeof(PropertyTabIntermediate), PropertyTabScope.Static);
                        PropertyTabs.AddTabType(typeof(PropertyTabExpert), PropertyTabScope.Static);
                    }
                    else
                    {
                        bool addIntermediate = this._userMode.HasFlag(ControlUserModes.Intermediate);
                        if (addIntermediate)
                        {
                            PropertyTabs.AddTabType(typeof(PropertyTabBeginner), PropertyTabScope.Static);
                            PropertyTabs.AddTabType(typeof(PropertyTabIntermediate), PropertyTabScope.Static);
                        }
                        else
                        {
                            PropertyTabs.AddTabType(typeof(PropertyTabBeginner), PropertyTabScope.Static);
                        }
                    }
                }

                // Hides each disabled button. When the hidden button is the last item and a
                // separator comes just before it, the separator is hidden too, so the strip does
                // not end with a lone separator.
                if (_toolStripControl != null)
                {
                    for (int i = 0; i < _toolStripControl.Items.Count; i++)
                    {
                        ToolStripItem button = this._toolStripControl.Items[i];
                        if (!button.Enabled)
                        {
                            button.Visible = false;

                            if (i > 0 && i == _toolStripControl.Items.Count - 1 && _toolStripControl.Items[i - 1] is ToolStripSeparator)
                                _toolStripControl.Items[i - 1].Visible = false;
                        }
                    }
                }

                // Goes through the setter, so ShowTab runs again against the buttons now present
                // and the earlier selection is restored.
                this.SelectedTabIndex = _selectedTabIndex;
            }
            catch { }
        }

        /// <summary>
        /// Adds nothing to the base refresh.
        /// </summary>
        public override void Refresh()
        {
            base.Refresh();
        }

		/// <summary>
		/// With showBorder true, the system renderer is used; by default, a professional renderer
		/// without rounded edges is used. Either way, the images of the first two items, when
		/// present, are replaced with project resources.
		/// </summary>
		private static void SetPropertyGridToolStripMode(ToolStrip toolStrip, bool showBorder = false)
		{
			//No rounded border
			ToolStripProfessionalRenderer renderer = new ToolStripProfessionalRenderer();
			renderer.RoundedEdges = false;
			if (toolStrip != null)
			{
				if (showBorder)
				{
					toolStrip.Renderer = new ToolStripSystemRenderer();
				}
				else
				{
					toolStrip.Renderer = renderer;
				}
				if (toolStrip.Items.Count > 0)
				{
					//Use a custom image given project resource
					toolStrip.Items[0].Image = global::SelraTor.ScreenDesigner.ControlsInterface.ControlWizard.WizardResources.Categories;
					if (toolStrip.Items.Count > 1)
					{
						toolStrip.Items[1].Image = global::SelraTor.ScreenDesigner.ControlsInterface.ControlWizard.WizardResources.Alphabetical;
					}
				}
			}
		}
        #endregion
    }
}
