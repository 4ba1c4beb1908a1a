namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>
    /// Texts of the diagram layer.
    /// </summary>
    internal static class DiagramTexts
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.StructureEditor.Data.DiagramTexts", typeof(DiagramTexts).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string NotDefined => ResourceManager.GetString("NotDefined", Culture);
    }
}
