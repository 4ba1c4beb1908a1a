using System;
using System.Collections.Generic;
using System.IO;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.CANConfguration
{
    /// <summary>
    /// The CAN file of a mapping (CANCfg.bin), little-endian: the PID of the device (UInt16),
    /// the number of output signals (UInt16), then per signal its message identifier (UInt32),
    /// start bit and length (UInt16 each) and the offset of its value in the full image (UInt32).
    /// </summary>
    public class ConfigurationFile
    {
        public const string FileName = "CANCfg.bin";

        private readonly List<OutputSignalEntry> outputSignalEntries = new List<OutputSignalEntry>();

        public CANConfigModel Model { get; set; }

        /// <summary>
        /// PID of the device the client runs on.
        /// </summary>
        public ushort PID { get; set; }

        public List<OutputSignalEntry> OutputSignalEntries
        {
            get { return outputSignalEntries; }
        }

        public byte[] GetBytes()
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(PID);
                writer.Write(checked((ushort)outputSignalEntries.Count));
                foreach (OutputSignalEntry entry in outputSignalEntries)
                {
                    writer.Write(entry.OutputSignal.Identifier);
                    writer.Write(entry.OutputSignal.StartBit);
                    writer.Write(entry.OutputSignal.Length);
                    writer.Write(entry.SourceLocalFullFunctionBlockImageOffset);
                }
                writer.Flush();
                return stream.ToArray();
            }
        }

        public bool Save(string outputFolderName, out string errorMessage)
        {
            errorMessage = null;
            try
            {
                File.WriteAllBytes(Path.Combine(outputFolderName, FileName), GetBytes());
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
