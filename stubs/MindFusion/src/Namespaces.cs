// Stand-in for MindFusion diagramming: namespaces that the Structure Editor (parts 013-015) imports
// with using directives but takes no type from. Not the vendor's code.
namespace MindFusion.Diagramming.WinForms { internal static class NamespaceMarker { } }
namespace MindFusion.Diagramming.WinForms.Controls { internal static class NamespaceMarker { } }
namespace MindFusion.Diagramming.Actions { internal static class NamespaceMarker { } }
namespace MindFusion.Common { internal static class NamespaceMarker { } }
namespace MindFusion.LayeredLayout { internal static class NamespaceMarker { } }
