#region Usings
using System.Collections.Generic;
using System.Windows.Forms;
#endregion

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// Returns only leaf controls, not the block itself.
    /// </summary>
    public interface IBlockControl
    {
        /// <summary>
        /// Gets all controls which are leaf controls.
        /// </summary>
        IEnumerable<Control> GetControls();
    }
}
