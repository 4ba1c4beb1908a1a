// Stand-in for the Infragistics WinForms controls: the event data that names the UI element the mouse
// entered (raised by the tree stand-in with the node as the element's context).
using System;

namespace Infragistics.Win
{
    public class UIElementEventArgs : EventArgs
    {
        public UIElementEventArgs(UIElement element) { Element = element; }

        public UIElement Element { get; }
    }

    public delegate void UIElementEventHandler(object sender, UIElementEventArgs e);
}
