using System;
using System.Collections.ObjectModel;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
    /// <summary>The items of a MenuList or of a MenuListItem.</summary>
    [Serializable]
    public class MenuListItemCollection : ObservableCollection<MenuListItem>
    {
    }
}
