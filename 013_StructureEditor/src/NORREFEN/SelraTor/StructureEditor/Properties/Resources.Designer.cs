namespace NORREFEN.SelraTor.StructureEditor.Properties
{
    /// <summary>
    ///   Strongly typed access to the editor library's own resources (the messages of the link
    ///   definition dialog).
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "16.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    internal static class Resources
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.StructureEditor.Properties.Resources", typeof(Resources).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string ANTRAG_FPA_HEADER => ResourceManager.GetString("ANTRAG_FPA_HEADER", Culture);

        internal static string ANTRAG_NAME_MANDATORY => ResourceManager.GetString("ANTRAG_NAME_MANDATORY", Culture);

        internal static string DEFINITION_EXIST => ResourceManager.GetString("DEFINITION_EXIST", Culture);
    }
}
