/*
 * Identifies a cluster node by device type, device class, a 12-bit id and, for nodes built from
 * received data, the sender's IP address. GetTransportId packs type, class and id into two bytes
 * using the protocol version 0 or 1 layout, and FromTransport decodes the same layouts. Decoded
 * values go through the validating constructor, so undefined enum values or a version above 1
 * throw. Equality and hashing use only type, class and address, so ids differing only in Id or
 * ProtocolVersion compare equal. A static constructor builds one shared broadcast instance per
 * device type, each of class Embedded with id 0.
 */
using System;
using System.Net;

namespace NORREFEN.Data.VCCCommunication
{
    public class ClusterNodeId : IEquatable<ClusterNodeId>
    {
        #region Fields / properties

        /// <summary>
        /// Default version used by the three-argument constructor; the four-argument constructor
        /// accepts only 0 and 1.
        /// </summary>
        internal const byte CLUSTER_PROTOCOL_VERSION = 1;

        /// <summary>
        /// Largest value that fits in the 12 id bits of the transport layout (0x0FFF).
        /// </summary>
        public const ushort MaxId = 4095;

        public const ushort BroadcastId = 0;

        /// <summary>
        /// Shares the value 4095 with MaxId, so an unassigned id is still a valid, encodable id.
        /// </summary>
        public const ushort UnassignedId = MaxId;

        /// <summary>
        /// Shared instances returned by GetBroadcastClusterNodeId; their Address stays null.
        /// </summary>
        private static readonly ClusterNodeId s_broadcastClusterNodeIdManagement;

        private static readonly ClusterNodeId s_broadcastClusterNodeIdVisualization;

        private static readonly ClusterNodeId s_broadcastClusterNodeIdEngine;

        private static readonly ClusterNodeId s_broadcastClusterNodeIdEngineAndVisualization;

        private DeviceTypes _deviceType;

        private DeviceClasses _deviceClass;

        private ushort _id;

        private IPAddress _address;

        private byte _protocolVersion;

        public DeviceTypes DeviceType
        {
            get { return _deviceType; }
            set
            {
                // Rejects undefined numeric values as the constructor does, but GetTransportId
                // still encodes only the low two bits.
                if (!Enum.IsDefined(typeof(DeviceTypes), value)) throw new ArgumentOutOfRangeException("value");
                _deviceType = value;
            }
        }

        public DeviceClasses DeviceClass
        {
            get { return _deviceClass; }
            set
            {
                if (!Enum.IsDefined(typeof(DeviceClasses), value)) throw new ArgumentOutOfRangeException("value");
                _deviceClass = value;
            }
        }

        public ushort Id
        {
            get { return _id; }
            set
            {
                if (value > MaxId) throw new ArgumentOutOfRangeException("value");
                _id = value;
            }
        }

        public IPAddress Address
        {
            get { return _address; }
            // Internal setter: FromTransport fills this with the sender address, while locally
            // constructed ids keep null.
            internal set { _address = value; }
        }

        public byte ProtocolVersion
        {
            get { return _protocolVersion; }
            internal set { _protocolVersion = value; }
        }

        #endregion


        public ClusterNodeId(DeviceTypes deviceType, DeviceClasses deviceClass, ushort id)
            : this(deviceType, deviceClass, id, CLUSTER_PROTOCOL_VERSION)
        {
        }

        public ClusterNodeId(DeviceTypes deviceType, DeviceClasses deviceClass, ushort id, byte protocolVersion)
        {
            if (!Enum.IsDefined(typeof (DeviceTypes), deviceType)) throw new ArgumentOutOfRangeException("deviceType");
            if (!Enum.IsDefined(typeof (DeviceClasses), deviceClass)) throw new ArgumentOutOfRangeException("deviceClass");
            if (id > MaxId) throw new ArgumentOutOfRangeException("id");
            if (protocolVersion > 1) throw new ArgumentOutOfRangeException("protocolVersion");

            _deviceType = deviceType;
            _deviceClass = deviceClass;
            _id = id;
            _protocolVersion = protocolVersion;
        }


        #region operators

        public static bool operator ==(ClusterNodeId a, ClusterNodeId b)
        {
            // Handles both-null and same-instance before any member access; exactly one null
            // yields false.
            if (ReferenceEquals(a, b)) return true;
            if (ReferenceEquals(a, null) || ReferenceEquals(b, null)) return false;
            return a.Equals(b);
        }

        public static bool operator !=(ClusterNodeId a, ClusterNodeId b)
        {
            return !(a == b);
        }

        #endregion


        #region overrides

		public override int GetHashCode()
		{
            unchecked
            {
                // Mixes the same fields Equals compares and leaves out Id and ProtocolVersion, so
                // equal objects hash equally; unchecked lets the multiplication wrap instead of
                // throwing.
                int hash = _deviceType.GetHashCode() * 397 ^ _deviceClass.GetHashCode();
                return hash * 397 ^ (_address != null ? _address.GetHashCode() : 0);
            }
		}

        public override bool Equals(object obj)
        {
            ClusterNodeId clusterNodeId = obj as ClusterNodeId;
            bool ret = false;
            // The as-cast yields null for objects of other types, so those compare unequal.
            if (!(obj == null) && !ReferenceEquals(clusterNodeId, null))
            {
                ret = this.Equals(clusterNodeId);
            }
            return ret;
        }

        public bool Equals(ClusterNodeId nodeId) {
            if (ReferenceEquals(nodeId, null)) return false;
            // Id and ProtocolVersion are not compared, and object.Equals treats two null addresses
            // as equal.
            return (_deviceType == nodeId._deviceType
                && _deviceClass == nodeId._deviceClass
                && object.Equals(_address, nodeId._address)
                );
        }

        #endregion


        #region static members

        public static ClusterNodeId GetBroadcastClusterNodeId(DeviceTypes deviceType)
        {
            switch (deviceType)
            {
                case DeviceTypes.Management: return s_broadcastClusterNodeIdManagement;
                case DeviceTypes.Visualization: return s_broadcastClusterNodeIdVisualization;
                case DeviceTypes.Engine: return s_broadcastClusterNodeIdEngine;
                case DeviceTypes.EngineAndVizualization: return s_broadcastClusterNodeIdEngineAndVisualization;
                // Any value outside the four named types throws rather than returning null.
                default: throw new ArgumentOutOfRangeException("deviceType");
            }
        }

        #endregion


        internal byte[] GetTransportId(byte protocolVersion)
        {
            byte[] ret;
            // Version 0 writes the high byte first: type 2, class 1 and id 0x123 give byte 0 =
            // 0x80|0x10|0x01 = 0x91 and byte 1 = 0x23.
            if (protocolVersion == 0)
            {
                ret = new byte[2];
                ret[0] |= (byte) (((byte) _deviceType & 0x03) << 6);
                ret[0] |= (byte) (((byte) _deviceClass & 0x03) << 4);
                ret[0] |= (byte) ((_id >> 8) & 0x0F);
                ret[1] = (byte) _id;
            }
            else
            {
                // Version 1 builds one 16-bit word (the same example gives 0x9123), and
                // BitConverter emits it in host byte order, which is 0x23, 0x91 on a little-endian
                // machine.
                ushort tmp = _id;
                tmp |= (ushort) (((byte) _deviceType & 0x03) << 14);
                tmp |= (ushort) (((byte) _deviceClass & 0x03) << 12);
                ret = BitConverter.GetBytes(tmp);
            }
            return ret;
        }

        internal static ClusterNodeId FromTransport(byte[] data, byte protocolVersion, IPAddress senderAddress)
        {
            ClusterNodeId ret;
            // Only an exact two-byte array is decoded; null is passed on to the offset overload,
            // which returns null, and any other length yields null.
            if (data == null || data.Length == 2) ret = FromTransport(data, 0, protocolVersion, senderAddress);
            else ret = null;
            return ret;
        }

        internal static ClusterNodeId FromTransport(byte[] data, int offset, byte protocolVersion, IPAddress senderAddress)
        {
            ClusterNodeId ret;
            // Needs at least two bytes from offset; any bytes after those two are ignored.
            if (data != null && data.Length - offset >= 2)
            {
                DeviceTypes deviceType;
                DeviceClasses deviceClass;
                ushort id;
                if (protocolVersion == 0)
                {
                    // Inverse of the version 0 layout: bytes 0x91, 0x23 give type 2, class 1 and
                    // id 0x123.
                    deviceType = (DeviceTypes)((data[offset] >> 6) & 0x03);
                    deviceClass = (DeviceClasses)((data[offset] >> 4) & 0x03);
                    id = (ushort)(((data[offset] & 0x0F) << 8) + data[offset + 1]);
                }
                else
                {
                    // Reads in host byte order, so it matches GetTransportId only when both ends
                    // share endianness.
                    ushort tmp = BitConverter.ToUInt16(data, offset);
                    deviceType = (DeviceTypes)((tmp >> 14) & 0x03);
                    deviceClass = (DeviceClasses)((tmp >> 12) & 0x03);
                    id = (ushort)(tmp & 0x0FFF);
                }
                // The constructor throws ArgumentOutOfRangeException when the decoded bits map to
                // an undefined enum value or protocolVersion exceeds 1; the address is then set
                // through the internal setter.
                ret = new ClusterNodeId(deviceType, deviceClass, id, protocolVersion)
                    {Address = senderAddress};
            }
            else ret = null;
            return ret;
        }

        /// <summary>
        /// Runs once before the type is first used, building the broadcast instances through the
        /// public constructor with the default protocol version.
        /// </summary>
        static ClusterNodeId()
        {
            s_broadcastClusterNodeIdManagement = new ClusterNodeId(DeviceTypes.Management, DeviceClasses.Embedded, BroadcastId);
            s_broadcastClusterNodeIdVisualization = new ClusterNodeId(DeviceTypes.Visualization, DeviceClasses.Embedded, BroadcastId);
            s_broadcastClusterNodeIdEngine = new ClusterNodeId(DeviceTypes.Engine, DeviceClasses.Embedded, BroadcastId);
            s_broadcastClusterNodeIdEngineAndVisualization = new ClusterNodeId(DeviceTypes.EngineAndVizualization, DeviceClasses.Embedded, BroadcastId);
        }
    }
}
