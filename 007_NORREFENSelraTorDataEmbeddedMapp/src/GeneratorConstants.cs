namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
    /// <summary>
    /// Names shared by the tables and the generator.
    /// </summary>
    public static class GeneratorConstants
    {
        /// <summary>
        /// Extension of the CSV copies written to the debug folder.
        /// </summary>
        public const string CSV_FILE_EXTENSION = ".csv";

        /// <summary>
        /// Folder, beside the tables, that takes a copy of the function block configs when debug
        /// information is requested (Generator copies it next to the container).
        /// </summary>
        public const string FB_CONFIG_FOLDER_NAME = "FbConfig";
    }
}
