// Stand-in for the Infragistics WinForms controls: Office2013ColorTable, the colours of the Office 2013
// look that the parts borrow (a pressed button's light colour marks the active view button).
using System.Drawing;

namespace Infragistics.Win
{
    public static class Office2013ColorTable
    {
        public static Office2013Colors Colors { get; } = new Office2013Colors();
    }

    public class Office2013Colors
    {
        internal Office2013Colors() { }

        public Color ButtonPressedGradientLight => Color.FromArgb(205, 230, 247);
    }
}
