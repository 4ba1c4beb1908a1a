/*
 * Models one configuration record, a 16-bit cluster node id plus optional container and config
 * names, and converts it to and from a compact byte layout. The name setters keep each string
 * paired with its UTF-8 bytes. Serialize writes those bytes behind one-byte length prefixes, and
 * Deserialize reads the same layout back, returning null when the input is too short. Save and
 * Load wrap both with protocol version 1 for files.
 */
using System;
using System.IO;
using System.Text;

namespace NORREFEN.Data.VCCCommunication
{
    public class ConfigEntry
    {
        /// <summary>
        /// Two bytes of node id plus the two one-byte name length prefixes; the name bytes follow
        /// these.
        /// </summary>
        internal const int FixedHeaderLength = 4;

        private ushort _clusterNodeId;
        private byte[] _containerName;
        private string _containerNameString;
        private byte[] _configName;
        private string _configNameString;

        public ushort ClusterNodeId
        {
            get => _clusterNodeId;
            set => _clusterNodeId = value;
        }

        /// <summary>
        /// Counts bytes of the UTF-8 encoding, not characters; 0 when no container name is set.
        /// </summary>
        public byte ContainerNameLength => (byte)(_containerName != null ? _containerName.Length : 0);

        public string ContainerName
        {
            get => _containerNameString;
            set
            {
                if (value == null)
                {
                    _containerName = null;
                    _containerNameString = null;
                }
                else if (string.Compare(_containerNameString, value, StringComparison.Ordinal) != 0)
                {
                    // Re-encoding happens only when the value differs by ordinal comparison, so
                    // assigning the same string again keeps the cached bytes.
                    var containerName = Encoding.UTF8.GetBytes(value);
                    // The limit is on encoded bytes because the length is written as a single
                    // byte; a rejected assignment leaves the previous name in place.
                    if (containerName.Length > 255)
                        throw new ArgumentOutOfRangeException("Container name must be 255 max");
                    _containerName = containerName;
                    _containerNameString = value;
                }
            }
        }

        public byte ConfigNameLength => (byte)(_configName != null ? _configName.Length : 0);

        public string ConfigName
        {
            get => _configNameString;
            set
            {
                if (value == null)
                {
                    _configName = null;
                    _configNameString = null;
                }
                else if (string.Compare(_configNameString, value, StringComparison.Ordinal) != 0)
                {
                    // Same byte-length rule as ContainerName; for example, 100 three-byte
                    // characters encode to 300 bytes and are rejected.
                    var configName = Encoding.UTF8.GetBytes(value);
                    if (configName.Length > 255)
                        throw new ArgumentOutOfRangeException("Config name must be 255 max");
                    _configName = configName;
                    _configNameString = value;
                }
            }
        }

        /// <summary>
        /// Total serialized size; for example, names "ab" and "xyz" give 4 + 2 + 3 = 9 bytes.
        /// </summary>
        internal int EntryDataLength => FixedHeaderLength + (_containerName != null ? _containerName.Length : 0) + ConfigNameLength;

        public ConfigEntry(ushort clusterNodeId, string containerName, string configName)
        {
            _clusterNodeId = clusterNodeId;
            // Assigned through the properties so the 255-byte check and the encoding also apply to
            // constructor input.
            ContainerName = containerName;
            ConfigName = configName;
        }

        internal byte[] Serialize(byte protocolVersion)
        {
            var answer = new byte[FixedHeaderLength + (_containerName != null ? _containerName.Length : 0) + ConfigNameLength];

            // Version 0 writes the id in the machine's native byte order through BitConverter; any
            // other version writes it big-endian, so 0x1234 becomes 0x12, 0x34.
            if (protocolVersion == 0)
            {
                var clusterNodeIdBytes = BitConverter.GetBytes(_clusterNodeId);
                Buffer.BlockCopy(clusterNodeIdBytes, 0, answer, 0, clusterNodeIdBytes.Length);
            }
            else
            {
                answer[0] = (byte)(_clusterNodeId >> 8);
                answer[1] = (byte)_clusterNodeId;
            }

            int i = 2;

            // When a name is null, its length byte stays zero from array initialization and
            // nothing is copied.
            if (_containerNameString != null)
            {
                answer[i] = (byte)_containerName.Length;
                Buffer.BlockCopy(_containerName, 0, answer, i + 1, _containerName.Length);
                i += _containerName.Length;
            }

            // Steps past the container length byte so i points at the config length byte: for
            // "ab", i goes 2, then 4, then 5.
            i++;

            if (_configNameString != null)
            {
                answer[i] = (byte)_configName.Length;
                Buffer.BlockCopy(_configName, 0, answer, i + 1, _configName.Length);
            }

            return answer;
        }

        internal static ConfigEntry Deserialize(byte[] data, byte protocolVersion)
        {
            return Deserialize(data, 0, protocolVersion);
        }

        internal static ConfigEntry Deserialize(byte[] data, int offset, byte protocolVersion)
        {
            if (data == null)
                return null;

            // Fewer than four bytes cannot hold the id and both length prefixes.
            if (data.Length - offset < FixedHeaderLength)
                return null;

            ushort clusterNodeId;
            if (protocolVersion == 0)
            {
                clusterNodeId = BitConverter.ToUInt16(data, offset);
            }
            else
            {
                clusterNodeId = (ushort)((data[offset] << 8) + data[offset + 1]);
            }
            offset += 2;

            byte containerNameByteLength = data[offset];
            offset++;
            // The +1 makes sure the config length byte read next is inside the array.
            if (data.Length - offset < containerNameByteLength + 1)
                return null;
            var containerName = Encoding.UTF8.GetString(data, offset, containerNameByteLength);
            offset += containerNameByteLength;

            byte configNameByteLength = data[offset];
            offset++;

            if (data.Length - offset < configNameByteLength)
                return null;
            // Names always come back as strings, so an entry saved with a null name loads with an
            // empty one.
            var configName = Encoding.UTF8.GetString(data, offset, configNameByteLength);

            var entry = new ConfigEntry(clusterNodeId, containerName, configName);
            return entry;
        }

        public void Save(string fileName)
        {
            // Files always use version 1, the big-endian id layout.
            var data = Serialize(1);
            File.WriteAllBytes(fileName, data);
        }

        public static ConfigEntry Load(string fileName)
        {
            var bytes = File.ReadAllBytes(fileName);
            // Returns null when the file is too short for the layout; file access errors come
            // straight from File.ReadAllBytes.
            return Deserialize(bytes, 1);
        }
    }
}
