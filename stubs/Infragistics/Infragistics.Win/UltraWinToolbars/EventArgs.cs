// Stand-in for the Infragistics WinForms controls: the event data and handlers of the toolbars manager and
// its tools.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinToolbars
{
    /// <summary>An item of a list tool (only passed on with a click).</summary>
    public class ListToolItem
    {
        /// <summary>
        /// This stub's item has no members at all, unlike the library's list tool item, which
        /// carries its own text and key.
        /// </summary>
        public ListToolItem() { }
    }

    public class ToolEventArgs : EventArgs
    {
        public ToolEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; }
    }

    public delegate void ToolEventHandler(object sender, ToolEventArgs e);

    public class ToolClickEventArgs : ToolEventArgs
    {
        public ToolClickEventArgs(ToolBase tool, ListToolItem listToolItem) : base(tool) { ListToolItem = listToolItem; }

        public ListToolItem ListToolItem { get; }
    }

    public delegate void ToolClickEventHandler(object sender, ToolClickEventArgs e);

    public class BeforeToolDropdownEventArgs : CancelEventArgs
    {
        public BeforeToolDropdownEventArgs(ToolBase tool) { Tool = tool; }

        public ToolBase Tool { get; }
    }

    public delegate void BeforeToolDropdownEventHandler(object sender, BeforeToolDropdownEventArgs e);

    public class ToolDropdownEventArgs : ToolEventArgs
    {
        public ToolDropdownEventArgs(ToolBase tool) : base(tool) { }
    }

    public delegate void ToolDropdownEventHandler(object sender, ToolDropdownEventArgs e);

    public class ToolKeyPressEventArgs : KeyPressEventArgs
    {
        public ToolKeyPressEventArgs(ToolBase tool, char keyChar) : base(keyChar) { Tool = tool; }

        public ToolBase Tool { get; }
    }

    public delegate void ToolKeyPressEventHandler(object sender, ToolKeyPressEventArgs e);
}
