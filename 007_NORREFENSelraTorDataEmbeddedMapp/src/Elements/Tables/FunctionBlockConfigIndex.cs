using System;
using System.IO;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Security.Permissions;
using NORREFEN.Common.Runtime.InteropServices;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables
{
    /// <summary>
    /// Index of the function block config files: their number and the CRC32 chained over all of
    /// them in call table order. Marshalled as one block with 4-byte packing.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public sealed class FunctionBlockConfigIndex
    {
        /// <summary>
        /// File name of the index; the config files beside it are NNNFBConf.bin.
        /// </summary>
        public const string FileName = "FBConf.bin";

        private UInt16 _configEntries;
        private UInt32 _configChecksum;

        public UInt16 ConfigEntries { get { return _configEntries; } set { _configEntries = value; } }
        public UInt32 ConfigChecksum { get { return _configChecksum; } set { _configChecksum = value; } }

        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool Save(String outputFolderName, out string errorMessage)
        {
            byte[] data = MarshalExtensions.ToBytes(this, packingSize: PackingSize.Size4);
            errorMessage = null;
            try
            {
                File.WriteAllBytes(Path.Combine(outputFolderName, FileName), data);
            }
            catch (Exception ex)
            {
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }
    }
}
