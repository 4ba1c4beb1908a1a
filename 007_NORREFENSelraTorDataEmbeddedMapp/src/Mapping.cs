/*
 * Writes every generated table of one client into a single folder and fills the system index with
 * their checksums. SaveToFiles saves the tables one after another in a fixed order and stops at
 * the first failure, passing that table's error message out. Each table's checksum is copied into
 * its own index field right after it is saved. The table properties must all be set before saving;
 * only the CAN configuration may be null. The system index is written last, once every checksum is
 * in place.
 */
using System;
using System.IO;
using System.Security.Permissions;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.CANConfguration;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
    /// <summary>
    /// All tables generated for one client. SaveToFiles writes them into one folder and puts the
    /// checksum of each into the system index, which is written last.
    /// </summary>
    public class Mapping
    {
        /// <summary>
        /// Created with the Mapping and never replaced. Its checksum fields are filled only by
        /// SaveToFiles, so read SysIdx after a successful save.
        /// </summary>
        private readonly SystemIndex sysIdx = new SystemIndex();

        public SystemIndex SysIdx { get { return sysIdx; } }

        public CallTable CallTab { get; set; }

        public LinkTableInternalInput LinkTabInternal { get; set; }

        public LinkTableExternalInput LinkTabFromExternal { get; set; }

        public LinkTableExternalInputVisu LinkTabFromExternalVisu { get; set; }

        public LinkTableExternalOutput LinkTabToExternal { get; set; }

        public LinkTableExternalOutputVisu LinkTabToExternalVisu { get; set; }

        public ConnectorTableLoggingEnabled ConnectorTabLogEnabled { get; set; }

        public FunctionBlockConfigs FBConfigs { get; set; }

        public DefaultFunctionBlockImage DefaultImage { get; set; }

        /// <summary>
        /// The CAN output signals of the client; null when the client has no CAN configuration.
        /// </summary>
        public ConfigurationFile CANConfigurationFile { get; set; }

        /// <summary>
        /// Writes every table into outputFolderName. With a debug folder, the tables that have one
        /// also write a CSV copy there, and the function block configs are also written to the
        /// FbConfig folder inside outputFolderName.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool SaveToFiles(string outputFolderName, string debugOutputFolderName, out string errorMessage)
        {
            // A single out variable serves every table. Each value is stored in the index before
            // the next Save overwrites it, so that store must stay right after its own call.
            uint checksum;

            // CreateDirectory also creates any missing parent folders.
            if (!Directory.Exists(outputFolderName))
                Directory.CreateDirectory(outputFolderName);

            if (!CallTab.Save(outputFolderName, debugOutputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.CallTableChecksum = checksum;

            if (!LinkTabInternal.Save(outputFolderName, debugOutputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.LinkTableInternalChecksum = checksum;

            if (!LinkTabFromExternal.Save(outputFolderName, debugOutputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.LinkTableExternalInputChecksum = checksum;

            if (!LinkTabFromExternalVisu.Save(outputFolderName, debugOutputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.LinkTableExternalInputVisuChecksum = checksum;

            if (!LinkTabToExternal.Save(outputFolderName, debugOutputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.LinkTableExternalOutputChecksum = checksum;

            if (!LinkTabToExternalVisu.Save(outputFolderName, debugOutputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.LinkTableExternalOutputVisuChecksum = checksum;

            if (!ConnectorTabLogEnabled.Save(outputFolderName, debugOutputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.ConnectorTableLoggingEnabledChecksum = checksum;

            // The default image and the configs take no debug folder, so neither writes a CSV
            // copy. The configs return no checksum, so the index gets no field for them.
            if (!DefaultImage.Save(outputFolderName, out errorMessage, out checksum))
                return false;
            sysIdx.DefaultFunctionBlockImageChecksum = checksum;

            if (!FBConfigs.Save(outputFolderName, out errorMessage))
                return false;

            // With a debug folder, the configs are saved a second time into the FbConfig
            // subfolder. A failure to create that subfolder returns the exception message.
            if (!String.IsNullOrEmpty(debugOutputFolderName))
            {
                string configFolderName = Path.Combine(outputFolderName, GeneratorConstants.FB_CONFIG_FOLDER_NAME);
                try
                {
                    Directory.CreateDirectory(configFolderName);
                }
                catch (Exception ex)
                {
                    errorMessage = ex.Message;
                    return false;
                }
                if (!FBConfigs.Save(configFolderName, out errorMessage))
                    return false;
            }

            // A client without a CAN configuration skips this step without error.
            if (CANConfigurationFile != null && !CANConfigurationFile.Save(outputFolderName, out errorMessage))
                return false;

            // Reached only when every earlier save succeeded, so this call never writes an index
            // with some checksums missing.
            return sysIdx.Save(outputFolderName, out errorMessage);
        }
    }
}
