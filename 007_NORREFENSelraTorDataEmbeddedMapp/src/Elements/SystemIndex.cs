/*
 * Holds a fixed set of counts, checksums and sizes for the generated tables and images, and writes
 * them to FBSys.bin in an output folder as one binary record marshaled with 4-byte packing.
 * Callers set each value through its property and then call Save, so the file reflects whatever
 * was set before that call. The byte layout comes from the field declarations, not from the
 * properties.
 */
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.Common.Security.Cryptography;
using System;
using System.IO;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements
{
    /// <summary>
    /// Sequential layout with Pack = 4 makes the declaration order of the fields below the byte
    /// order of the marshaled record. For example, _version lands at offset 0, one padding byte
    /// follows, _callTableEntries sits at 2 and _callTableChecksum at 4. Reordering, adding or
    /// retyping a field therefore changes the written file format.
    /// </summary>
    [StructLayout(LayoutKind.Sequential, Pack = 4)]
    public sealed class SystemIndex
    {
        private const string Identifier = "FBSYS";

        /// <summary>
        /// There is no setter, so the first byte of every saved record is 6.
        /// </summary>
        private byte _version = 6;
        /// <summary>
        /// Each 16-bit entry count below is paired with the 32-bit checksum after it. Under 4-byte
        /// packing such a pair occupies 8 bytes, with two padding bytes before the checksum.
        /// </summary>
        private UInt16 _callTableEntries;
        private UInt32 _callTableChecksum;
        private UInt16 _linkTableInternalInputEntries;
        private UInt32 _linkTableInternalInputChecksum;
        private UInt16 _linkTableExternalInputEntries;
        private UInt32 _linkTableExternalInputChecksum;
        private UInt16 _linkTableExternalInputVisuEntries;
        private UInt32 _linkTableExternalInputVisuChecksum;
        private UInt16 _linkTableExternalOutputEntries;
        private UInt32 _linkTableExternalOutputChecksum;
        private UInt16 _linkTableToExternalOutputVisuEntries;
        private UInt32 _linkTableExternalOutputVisuChecksum;
        private UInt16 _connectorTableLoggingEnabledEntries;
        private UInt32 _connectorTableLoggingEnabledChecksum;
        /// <summary>
        /// From here the fields are 32-bit values that follow each other without padding, until the
        /// final 16-bit client id.
        /// </summary>
        private UInt32 _fullFunctionBlockImageSize;
        private UInt32 _defaultFunctionBlockImageChecksum;
        private UInt32 _functionBlockConfigSize;
        private UInt32 _functionBlockMemorySize;
        private UInt32 _externalOutputImageSize;
        private UInt32 _externalOutputVisuImageSize;
        private UInt16 _clientId;
        public byte Version                                   { get { return _version; }}
        public UInt16 CallTableEntries                        { get { return _callTableEntries; }                       set { _callTableEntries = value; } }
        public UInt32 CallTableChecksum                       { get { return _callTableChecksum; }                      set { _callTableChecksum = value; } }
        public UInt16 LinkTableInternalInputEntries           { get { return _linkTableInternalInputEntries; }          set { _linkTableInternalInputEntries = value; } }
        public UInt32 LinkTableInternalChecksum               { get { return _linkTableInternalInputChecksum; }         set { _linkTableInternalInputChecksum = value; } }
        public UInt16 LinkTableExternalInputEntries           { get { return _linkTableExternalInputEntries; }          set { _linkTableExternalInputEntries = value; } }
        public UInt32 LinkTableExternalInputChecksum          { get { return _linkTableExternalInputChecksum; }         set { _linkTableExternalInputChecksum = value; } }
        public UInt16 LinkTableExternalInputVisuEntries       { get { return _linkTableExternalInputVisuEntries; }      set { _linkTableExternalInputVisuEntries = value; } }
        public UInt32 LinkTableExternalInputVisuChecksum      { get { return _linkTableExternalInputVisuChecksum; }     set { _linkTableExternalInputVisuChecksum = value; } }
        public UInt16 LinkTableExternalOutputEntries          { get { return _linkTableExternalOutputEntries; }         set { _linkTableExternalOutputEntries = value; } }
        public UInt32 LinkTableExternalOutputChecksum         { get { return _linkTableExternalOutputChecksum; }        set { _linkTableExternalOutputChecksum = value; } }
        public UInt16 LinkTableToExternalOutputVisuEntries    { get { return _linkTableToExternalOutputVisuEntries; }   set { _linkTableToExternalOutputVisuEntries = value; } }
        public UInt32 LinkTableExternalOutputVisuChecksum     { get { return _linkTableExternalOutputVisuChecksum; }    set { _linkTableExternalOutputVisuChecksum = value; } }
        public UInt16 ConnectorTableLoggingEnabledEntries     { get { return _connectorTableLoggingEnabledEntries; }    set { _connectorTableLoggingEnabledEntries = value; } }
        public UInt32 ConnectorTableLoggingEnabledChecksum    { get { return _connectorTableLoggingEnabledChecksum; }   set { _connectorTableLoggingEnabledChecksum = value; } }
        public UInt32 FullFunctionBlockImageSize              { get { return _fullFunctionBlockImageSize; }             set { _fullFunctionBlockImageSize = value; } }
        public UInt32 DefaultFunctionBlockImageChecksum       { get { return _defaultFunctionBlockImageChecksum; }      set { _defaultFunctionBlockImageChecksum = value; } }
        public UInt32 FunctionBlockConfigSize                 { get { return _functionBlockConfigSize; }                set { _functionBlockConfigSize = value; } }
        public UInt32 FunctionBlockMemorySize                 { get { return _functionBlockMemorySize; }                set { _functionBlockMemorySize = value; } }
        public UInt32 ExternalOutputImageSize                 { get { return _externalOutputImageSize; }                set { _externalOutputImageSize = value; } }
        public UInt32 ExternalOutputVisuImageSize             { get { return _externalOutputVisuImageSize; }            set { _externalOutputVisuImageSize = value; } }
        public UInt16 ClientId                                { get { return _clientId; }                               set { _clientId = value; } }

        /// <summary>
        /// Under code access security, any method that links to this one must itself hold the
        /// UnmanagedCode permission.
        /// </summary>
        [SecurityPermission(SecurityAction.LinkDemand, Flags = SecurityPermissionFlag.UnmanagedCode)]
        public bool Save(String outputFolderName, out string errorMessage)
        {
            // Serializing happens before the try block, so a failure here propagates as an
            // exception instead of being reported through errorMessage.
            byte[] data = MarshalExtensions.ToBytes(this, packingSize: PackingSize.Size4);
            // The name is fixed, so each save replaces any earlier FBSys.bin in the same folder. A
            // null folder name makes Path.Combine throw before the try.
            string filename = Path.Combine(outputFolderName, "FBSys.bin");
            // It stays null on success, so callers should test the return value rather than the
            // message.
            errorMessage = default;
            try
            {
                File.WriteAllBytes(filename, data);
            }
            catch (Exception ex)
            {
                // Any write failure, such as a missing folder or denied access, becomes a false
                // result that carries only the exception message. The folder is not created here.
                errorMessage = ex.Message;
                return false;
            }
            return true;
        }
    }
}
