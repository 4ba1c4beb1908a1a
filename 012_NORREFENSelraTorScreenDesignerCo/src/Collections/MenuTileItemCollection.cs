/*
 * An observable list of menu tiles whose ClearConnections resets the connections of each non-null
 * tile and keeps their captions, images and destinations.
 */
using System;
using System.Collections.ObjectModel;

namespace NORREFEN.SelraTor.ScreenDesigner.ControlsStandard.Collections
{
  [Serializable]
  public class MenuTileItemCollection : ObservableCollection<MenuTileItem>
  {
    public void ClearConnections()
    {
      if (this.Items == null)
        return;
      foreach (MenuTileItem menuTileItem in this.Items)
      {
        if (menuTileItem != null)
          menuTileItem.ClearConnections();
      }
    }
  }
}
