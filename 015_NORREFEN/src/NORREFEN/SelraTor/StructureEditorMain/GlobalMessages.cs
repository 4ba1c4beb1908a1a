namespace NORREFEN.SelraTor.StructureEditorMain
{
    /// <summary>
    /// Keys and tags of the ribbon that FrmStructureEditor looks tools and groups up by: the
    /// explorer-bar tool, the tag of the status-bar tool (never disabled) and the tag of the
    /// ribbon groups shown in the diagram view.
    /// </summary>
    internal static class GlobalMessages
    {
        internal const string Explorerbar = "Explorerbar";

        internal const string StatusBar = "StatusBar";

        internal const string DiagramTab = "Diagram_Sort_Filter";
    }
}
