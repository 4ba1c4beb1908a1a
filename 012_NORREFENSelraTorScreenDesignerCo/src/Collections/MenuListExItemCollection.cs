/*
 * Observable list of MenuListExItem pages that raises change events on adds and removes.
 */
using System;
using System.Collections.ObjectModel;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
    [Serializable]
    public class MenuListExItemCollection : ObservableCollection<MenuListExItem>
    {
    }
}
