// Stand-in for the Infragistics WinForms controls: namespaces that the parts name only in using lines
// (Infragistics.Shared, Infragistics.Win.UltraWinMaskedEdit, Infragistics.Win.UltraWinPrintPreviewDialog).
// A namespace exists only with a type in it, so each holds one empty internal class.
namespace Infragistics.Shared
{
    internal static class NamespaceHolder { }
}

namespace Infragistics.Win.UltraWinMaskedEdit
{
    internal static class NamespaceHolder { }
}

namespace Infragistics.Win.UltraWinPrintPreviewDialog
{
    internal static class NamespaceHolder { }
}
