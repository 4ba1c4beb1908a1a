using System;
using System.ComponentModel;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
    /// <summary>
    /// Page of a MenuListEx: a panel that is shown when its caption is selected in the list.
    /// Written into generated code by MenuListExItemTypeConverter through the parameterless
    /// constructor.
    /// </summary>
    [Serializable]
    [DesignTimeVisible(true)]
    [TypeConverter(typeof(MenuListExItemTypeConverter))]
    [ToolboxItem(false)]
    public class MenuListExItem : NORREFEN.SelraTor.ScreenDesigner.Controls.Panel
    {
        private string mCaption = "MenuListExItem";

        public MenuListExItem()
        {
        }

        public MenuListExItem(string caption)
        {
            mCaption = caption;
        }

        [Description("Get or sets the text of the item.")]
        [Category("Appearance")]
        public string Caption
        {
            get => mCaption;
            set => mCaption = value;
        }

        public override string ToString() => mCaption ?? GetType().Name;
    }
}
