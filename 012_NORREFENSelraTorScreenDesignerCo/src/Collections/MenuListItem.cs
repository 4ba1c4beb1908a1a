using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Xml.Serialization;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
    /// <summary>
    /// An entry of a MenuList: text and image, its sub items, and the page (found among the
    /// MenuList's child controls under the item's GUID) that is shown while it is selected.
    /// </summary>
    [Serializable]
    [DesignTimeVisible(true)]
    public class MenuListItem
    {
        private readonly MenuListItemCollection mItems = new MenuListItemCollection();
        [NonSerialized] private Panel mMenuListPage;
        [NonSerialized] private MenuList mParent;

        public MenuListItem()
        {
            mItems.CollectionChanged += (sender, e) =>
            {
                if (e.NewItems != null)
                    foreach (MenuListItem item in e.NewItems)
                        item.Owner = this;
            };
        }

        [Description("Get or sets the text of the item.")]
        public string Text { get; set; } = string.Empty;

        [XmlIgnore]
        [Description("Get or sets the image of the item.")]
        public Image Image { get; set; }

        [Browsable(false)]
        public bool Selected { get; set; }

        [DefaultValue(true)]
        public bool Visible { get; set; } = true;

        /// <summary>Key of the page among the MenuList's child controls.</summary>
        [Browsable(false)]
        public string GUID { get; set; } = Guid.NewGuid().ToString();

        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public MenuListItemCollection Items => mItems;

        /// <summary>The item this item is a sub item of; null for a root item.</summary>
        [Browsable(false), XmlIgnore]
        public MenuListItem Owner { get; internal set; }

        /// <summary>The MenuList that holds the item.</summary>
        [Browsable(false), XmlIgnore]
        public MenuList Parent
        {
            get => mParent;
            set => mParent = value;
        }

        /// <summary>The page shown while the item is selected.</summary>
        [Browsable(false), XmlIgnore]
        public Panel MenuListPage
        {
            get => mMenuListPage;
            set
            {
                mMenuListPage = value;
                if (mMenuListPage != null)
                    mMenuListPage.Name = GUID;
            }
        }

        /// <summary>The page to show for this item: its own, else the nearest owner's.</summary>
        public Control getParentParent()
        {
            for (var item = this; item != null; item = item.Owner)
                if (item.MenuListPage != null)
                    return item.MenuListPage;
            return null;
        }

        public override string ToString() => Text;
    }
}
