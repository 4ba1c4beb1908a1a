using System.Runtime.CompilerServices;

// The standard controls (012) share this library's native calls.
[assembly: InternalsVisibleTo("NORREFEN.SelraTor.ScreenDesigner.ControlsStandard")]
