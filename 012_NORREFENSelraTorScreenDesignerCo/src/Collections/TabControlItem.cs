/*
 * Defines a tab page as a designer panel with caption, visibility and index properties, plus a
 * collection that holds each page at most once. Pages get a unique Name at construction. Disposing
 * a page that sits in a TabControl takes it out of that control's TabPages.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections {
    using System;
    using System.ComponentModel;
    using System.Windows.Forms;
    using NORREFEN.SelraTor.ScreenDesigner.Controls;
    using TabControl = NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.TabControl;

    [Serializable()]
    [DesignTimeVisible(true)]
    [TypeConverter(typeof(TabControlItemTypeConverter))]
    [ToolboxVisible(false)]
    public class TabControlItem : NORREFEN.SelraTor.ScreenDesigner.Controls.Panel {
        private String mCaption = "TabPage";
        private bool bTabVisible = true;
        private int mIndex = (0);

        [Description("Get or sets the text of the item.")]
        [DefaultValue(typeof(String), "Caption")]
        [Category("Appearance")]
        public String Caption {
            get {
                return mCaption;
            }
            set {
                // Ordinal comparison means a change in letter case alone still counts as a new
                // caption.
                if (!((String.Compare(mCaption, value, StringComparison.Ordinal) == 0))) {
                    mCaption = value;
                }
            }
        }

        [Description("Get or sets the visibility of the item.")]
        [Category("Appearance")]
        [DefaultValue(typeof(bool), "True")]
        public bool TabVisible {
            get {
                return bTabVisible;
            }
            set {
                bool visible = (bTabVisible == value);
                if ((visible == false)) {
                    bTabVisible = value;
                }
            }
        }

        /// <summary>
        /// Hidden from the property grid and from editor completion, yet still publicly settable.
        /// </summary>
        [EditorBrowsable(EditorBrowsableState.Never)]
        [Category("Appearance")]
        [Browsable(false)]
        [Description("Get or sets the index.")]
        public int Index {
            get {
                return mIndex;
            }
            set {
                bool edit = (mIndex == value);
                if ((edit == false)) {
                    mIndex = value;
                }
            }
        }

        public TabControlItem() {
            // A GUID with its hyphens removed makes each name unique, giving "TabPage" followed by
            // 32 hex digits. This avoids clashes when several pages are added.
            Name = "TabPage" + Guid.NewGuid().ToString().Replace("-", String.Empty);
            BackgroundImageLayout = ImageLayout.None;
        }

        public TabControlItem(String caption)
                    : this() {
            // The parameterless constructor runs first, so the page also gets the GUID-based Name.
            mCaption = caption;
        }

        /// <summary>
        /// Falls back to Name when the caption is null, empty or only whitespace, so lists never
        /// show a blank entry.
        /// </summary>
        public override String ToString() {
            
            String vName = "";
            
            if ((String.IsNullOrWhiteSpace(mCaption) == false)) {
                vName = mCaption;
            } else {
                vName = Name;
            }
            return vName;
        }

        protected override void Dispose(bool disposing) {
            if (disposing) {
                // Only a parent of the standard-controls TabControl type is handled here. Pages
                // under any other parent are disposed without being detached.
                var tabControl = Parent as TabControl;

                if (tabControl != null) {
                    // Reset is called before the page is removed from TabPages.
                    tabControl.Reset();
                    tabControl.TabPages.Remove(this);
                }
            }

            base.Dispose(disposing);
        }
    }

    /// <summary>
    /// InsertItem backs both Add and Insert. A second insert of a page that Contains already finds
    /// returns silently, with no CollectionChanged event.
    /// </summary>
    public class TabControlItemCollection : System.Collections.ObjectModel.ObservableCollection<TabControlItem> {
        protected override void InsertItem(int index, TabControlItem item) {
            if ((this.Items.Contains(item))) {
                return;
            }
            base.InsertItem(index, item);            
        }
    }
}
