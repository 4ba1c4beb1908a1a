using System;
using System.Xml.Serialization;

namespace NORREFEN.SelraTor.Data.PBXCommon.CANDataModel
{
    /// <summary>
    /// One signal of a CAN message: the message identifier, where the signal lies in the message
    /// (start bit and length in bits) and the function block (CAN block) that gives or takes its
    /// value. Stored in a configuration, as XML or, in older files, binary within the device
    /// description.
    /// </summary>
    [Serializable]
    [XmlInclude(typeof(CANSignal_Out_SIG))]
    public class CANSignal
    {
        public string Name { get; set; }

        /// <summary>
        /// Identifier of the CAN message that carries the signal.
        /// </summary>
        public uint Identifier { get; set; }

        public ushort StartBit { get; set; }

        /// <summary>
        /// Length of the signal in bits.
        /// </summary>
        public ushort Length { get; set; }

        /// <summary>
        /// ID of the function block the signal belongs to; Guid.Empty when it belongs to none.
        /// </summary>
        public Guid FunctionBlockId { get; set; }
    }
}
