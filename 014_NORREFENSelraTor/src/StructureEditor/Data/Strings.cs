namespace NORREFEN.SelraTor.StructureEditor.Data
{
    /// <summary>
    /// Format texts of the execution parameters shown in a block's title row.
    /// </summary>
    internal static class Strings
    {
        /// <summary>{0} a caption, {1} its value.</summary>
        internal const string R1 = "{0}: {1}";
        internal const string R12 = "{0}: {1}";
        internal const string R13 = "{0}: {1}";
        /// <summary>{0} design blocks in a container, {1} of them function blocks.</summary>
        internal const string R403 = "{0} / {1}";
        /// <summary>{0} function blocks in a container.</summary>
        internal const string R404 = "{0}";
    }
}
