// Stand-in for the Infragistics WinForms controls: UltraFormManager and UltraFormDockArea
// (Infragistics.Win.UltraWinForm). These draw the vendor's window chrome; in the stand-in the form keeps
// the framework's own frame, so the dock areas take no room and draw nothing.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.UltraWinForm
{
    public enum DockedPosition { Top, Bottom, Left, Right }

    public class UltraFormManager : Component, ISupportInitialize
    {
        public UltraFormManager() { }

        public UltraFormManager(IContainer container) : this() { container?.Add(this); }

        /// <summary>The form whose chrome is managed.</summary>
        public Form Form { get; set; }

        public int DesignerFlags { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }

    public class UltraFormDockArea : Control
    {
        DockedPosition dockedPosition;

        public UltraFormDockArea()
        {
            // The framework's frame stands in for the chrome, so the area stays out of the layout.
            Visible = false;
        }

        public DockedPosition DockedPosition
        {
            get => dockedPosition;
            set
            {
                dockedPosition = value;
                Dock = value == DockedPosition.Top ? DockStyle.Top : value == DockedPosition.Bottom ? DockStyle.Bottom
                    : value == DockedPosition.Left ? DockStyle.Left : DockStyle.Right;
            }
        }

        public UltraFormManager FormManager { get; set; }

        public int InitialResizeAreaExtent { get; set; }
    }
}
