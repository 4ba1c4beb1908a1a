using System.Windows.Forms;

namespace NORREFEN.SelraTor.PowerboxManager
{
  /// <summary>
  /// Simple list view class having DoubleBuffered active
  /// </summary>
  internal class DoubleBufferedListView : ListView
  {
    public DoubleBufferedListView()
    {
      // Enabling double buffering reduces flicker when the list redraws frequently.
      this.DoubleBuffered = true;
    }
  }
}
