namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>
    /// Texts of the tooltips and messages of the diagram nodes.
    /// </summary>
    internal static class Language
    {
        private static global::System.Resources.ResourceManager resourceMan;

        internal static global::System.Resources.ResourceManager ResourceManager
        {
            get
            {
                if (resourceMan == null)
                    resourceMan = new global::System.Resources.ResourceManager("NORREFEN.SelraTor.StructureEditor.Data.Language", typeof(Language).Assembly);
                return resourceMan;
            }
        }

        internal static global::System.Globalization.CultureInfo Culture { get; set; }

        internal static string PropertyId => ResourceManager.GetString("PropertyId", Culture);

        internal static string PropertyType => ResourceManager.GetString("PropertyType", Culture);

        internal static string PropertyHostname => ResourceManager.GetString("PropertyHostname", Culture);

        internal static string PropertyCycleTimeMin => ResourceManager.GetString("PropertyCycleTimeMin", Culture);

        internal static string PropertyCycleTimeMax => ResourceManager.GetString("PropertyCycleTimeMax", Culture);

        internal static string PropertyLogChange => ResourceManager.GetString("PropertyLogChange", Culture);

        internal static string PropertyLogCycle => ResourceManager.GetString("PropertyLogCycle", Culture);

        internal static string PropertyDescription => ResourceManager.GetString("PropertyDescription", Culture);

        internal static string TipNodes => ResourceManager.GetString("TipNodes", Culture);

        internal static string HasNoUiItemAssigned => ResourceManager.GetString("HasNoUiItemAssigned", Culture);

        internal static string ItemIsWrongType => ResourceManager.GetString("ItemIsWrongType", Culture);
    }
}
