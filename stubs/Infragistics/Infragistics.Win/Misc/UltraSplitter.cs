// Stand-in for the Infragistics WinForms controls: UltraSplitter (Infragistics.Win.Misc), the framework's
// Splitter that also collapses its neighbour on double-click and restores it to RestoreExtent.
using System;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public class UltraSplitter : Splitter
    {
        public UltraSplitter() { }

        /// <summary>The extent the collapsed neighbour gets back when the splitter is restored.</summary>
        public int RestoreExtent { get; set; }

        protected override void OnDoubleClick(EventArgs e)
        {
            base.OnDoubleClick(e);
            if (Parent == null) return;
            int i = Parent.Controls.GetChildIndex(this);
            // The neighbour sized by the splitter is the control docked on the same side just after it.
            for (int k = i + 1; k < Parent.Controls.Count; k++)
            {
                var c = Parent.Controls[k];
                if (c.Dock != Dock) continue;
                bool vertical = Dock == DockStyle.Top || Dock == DockStyle.Bottom;
                int extent = vertical ? c.Height : c.Width;
                int target = extent > 0 ? 0 : Math.Max(RestoreExtent, MinSize);
                if (vertical) c.Height = target; else c.Width = target;
                break;
            }
        }
    }
}
