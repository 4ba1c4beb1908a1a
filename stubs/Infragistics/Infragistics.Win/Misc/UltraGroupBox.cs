// Stand-in for the Infragistics WinForms controls: UltraGroupBox (Infragistics.Win.Misc), the framework's
// GroupBox with the style settings that the designers set.
using System.ComponentModel;
using System.Windows.Forms;

namespace Infragistics.Win.Misc
{
    public enum GroupBoxBorderStyle { Default, Rectangular3D, RectangularSolid, None }

    public enum GroupBoxViewStyle { Default, Office2007, XP, VisualStudio2005 }

    public class UltraGroupBox : GroupBox, ISupportInitialize
    {
        public UltraGroupBox() { }

        public GroupBoxBorderStyle BorderStyle { get; set; }

        public GroupBoxViewStyle ViewStyle { get; set; }

        /// <summary>Names of a style library and set; the stand-in draws the framework's group box for every style.</summary>
        public string StyleLibraryName { get; set; }

        public string StyleSetName { get; set; }

        void ISupportInitialize.BeginInit() { }

        void ISupportInitialize.EndInit() { }
    }
}
