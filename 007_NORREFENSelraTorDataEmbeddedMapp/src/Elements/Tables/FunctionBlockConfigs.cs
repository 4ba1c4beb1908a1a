/*
 * Writes each function block config to its own file named after its call table entry number and
 * chains a CRC32 over all of them. It then saves a FunctionBlockConfigIndex that holds that
 * checksum and the config count.
 */
using NORREFEN.Common.Security.Cryptography;
using System;
using System.Collections.Generic;
using System.IO;
using System.Security.Permissions;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    public class FunctionBlockConfigs
    {
        private List<FunctionBlockConfig> _parameters = new List<FunctionBlockConfig>();

        public List<FunctionBlockConfig> Entries { get { return _parameters; } }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool Save(string outputFolderName, out string errorMessage)
        {
            UInt32 confChecksum = 0;
            string filename;
            byte[] data;
            errorMessage = default;
            try
            {
                foreach(FunctionBlockConfig settings in _parameters)
                {
                    data = settings.GetBytes();
                    // D3 pads the number to three digits, so entry 7 becomes 007FBConf.bin.
                    filename = Path.Combine(outputFolderName, settings.CallTableEntryNo.ToString("D3") + "FBConf.bin");
                    // Passing the running value as initialValue makes the final checksum depend on
                    // every config's bytes and on list order. With no configs it stays 0.
                    confChecksum = (UInt32)CRC32.Calculate(data, offset: 0, length: data.Length, initialValue: confChecksum);
                    File.WriteAllBytes(filename, data);
                }
            }
            catch (Exception ex)
            {
                // A failure stops the loop, leaves files already written in place and skips the
                // index.
                errorMessage = ex.Message;
                return false;
            }

            FunctionBlockConfigIndex index = new FunctionBlockConfigIndex();
            index.ConfigChecksum = confChecksum;
            index.ConfigEntries = (UInt16)_parameters.Count;

            if (!index.Save(outputFolderName, out errorMessage))
            {
                return false;
            }

            return true;
        }
    }
}
