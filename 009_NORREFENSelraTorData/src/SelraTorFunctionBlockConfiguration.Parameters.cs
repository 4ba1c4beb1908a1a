using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    public static partial class SelraTorFunctionBlockConfiguration
    {
        /// <summary>
        /// Name of the settings data table.
        /// </summary>
        public const string NameTable = "Settings";

        /// <summary>
        /// Name of the input connector that takes a block's configuration from outside.
        /// </summary>
        public const string NameFbConfigIn = "FbConfigIn";

        /// <summary>
        /// Name of the output connector that passes a block's configuration on.
        /// </summary>
        public const string NameFbConfigOut = "FbConfigOut";

        /// <summary>
        /// Name of the setting that holds the catalogue id of an embedded function block.
        /// </summary>
        public const string CatalogIdParameterName = "CatalogId";

        /// <summary>
        /// Name of the setting that holds the memory size of an embedded function block's
        /// configuration.
        /// </summary>
        public const string FBConfigLengthParameterName = "FBConfigLength";

        /// <summary>
        /// Takes a configuration (pipe string) given to a block's FbConfig connector over as the
        /// block's settings. A blank value, or a block without settings, changes nothing; a pipe
        /// string with the wrong number of fields throws.
        /// </summary>
        internal static void ParseAndSetValues(SelraTorFunctionBlock functionBlock, string pipeString)
        {
            if (functionBlock == null || string.IsNullOrWhiteSpace(pipeString) || functionBlock["Setting", true] == null)
                return;

            VerifyPipestringCompatibility(functionBlock, pipeString);

            SetSettingPipeString(functionBlock, pipeString);
        }
    }
}
