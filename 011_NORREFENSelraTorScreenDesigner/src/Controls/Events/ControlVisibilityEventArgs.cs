/*
 * Immutable event data pairing a Windows Forms control with a ClipTypes value; a null control is
 * rejected with ArgumentNullException, so handlers can rely on Control being set.
 */
namespace NORREFEN.SelraTor.ScreenDesigner.Controls.Events
{
    using System;
    using System.Windows.Forms;

    public class ControlVisibilityEventArgs : EventArgs
    {
        public ControlVisibilityEventArgs(Control control, ClipTypes clipType) {
            Control = control ?? throw new ArgumentNullException(global::Module.ak<string>(934189251u));
            ClipType = clipType;
        }

        public ClipTypes ClipType { get; }

        public Control Control { get; }
    }
}
