// Stand-in for the Infragistics WinForms controls (assembly Infragistics.Win): assembly attributes.
// The grid stand-in (Infragistics.Win.UltraWinGrid) builds on the internal helpers of this one.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Infragistics.Win.UltraWinGrid")]
