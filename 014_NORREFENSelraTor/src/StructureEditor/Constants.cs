namespace NORREFEN.SelraTor.StructureEditor
{
    /// <summary>
    /// Names the diagram layer looks up in the model.
    /// </summary>
    public static class Constants
    {
        /// <summary>Names of the function-block inputs that order a block after others.</summary>
        public const string C_RunAfter = "RunAfter";
        public const string C_RunAfter2 = "RunAfter2";

        /// <summary>Shown where there is nothing to show.</summary>
        public const string Placeholder = "-";
    }
}
