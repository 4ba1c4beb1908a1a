using System;

namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Events
{
    /// <summary>
    /// Raised by RealControlVisibility when the polled clip state changes.
    /// </summary>
    public class RealControlVisibilityEventArgs : EventArgs
    {
        /// <summary>
        ///     Gets the type of the clip.
        /// </summary>
        /// <value>The type of the clip.</value>
        public ClipTypes ClipType { get; }

        public RealControlVisibilityEventArgs(ClipTypes clipType)
        {
            // Holds the clip type in effect before the change.
            ClipType = clipType;
        }
    }
}
