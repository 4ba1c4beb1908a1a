namespace NORREFEN.SelraTor.StructureEditorMain.Properties {
    
    /// <summary>
    ///   Tool and ribbon-tab keys of the plug-in window. The keys are the plain names that
    ///   FrmStructureEditor.InitializeComponent gives the tools.
    /// </summary>
    internal static class Resources {
        
        internal static string ConfigTab => "ConfigTab";
        
        internal static string SaveView => "SaveView";
        
        internal static string SaveViewAs => "SaveViewAs";
        
        internal static string SaveViewDiagram => "SaveViewDiagram";
        
        internal static string SaveViewDiagramAs => "SaveViewDiagramAs";
        
        internal static string DefineReplacements => "DefineReplacements";
        
        internal static string DefineLayoutHelpers => "DefineLayoutHelpers";
        
        internal static string ManageLayoutHelpers => "ManageLayoutHelpers";
        
        internal static string UndoMenuTag => "UndoMenuTag";
        
        internal static string RedoMenuTag => "RedoMenuTag";
    }
}
