/*
 * The root FaultMemory holds three sections that XmlSerializer fills from attributes and repeated
 * child elements. Locations and Types each pair a ushort Value with a Desc text. Information nests
 * deeper: each ErrorType, keyed by Value, holds groups of ErrorLocations that share one ErrorText
 * and list the Start and End bounds they cover. The classes hold data only and run no logic of
 * their own.
 */
using System;
using System.Xml.Serialization;

// XML classes of FaultMemory.xml, the fault texts of a device, in the shape xsd.exe gives them
// (one class per element, named by its path): error location and error type definitions, and per
// error type the texts for ranges of locations. Each element may name a Default text.
namespace NORREFEN.SelraTor.Data.PBXCommon.PST
{
    /// <summary>
    /// Namespace is empty, so the root element must carry no XML namespace to be read.
    /// </summary>
    [Serializable]
    [XmlRoot("FaultMemory", Namespace = "", IsNullable = false)]
    public class FaultMemory
    {
        public FaultMemoryLocations Locations { get; set; }

        public FaultMemoryTypes Types { get; set; }

        public FaultMemoryInformation Information { get; set; }
    }

    [Serializable]
    public class FaultMemoryLocations
    {
        /// <summary>
        /// XmlElement on an array maps each repeated child element straight to one item, with no
        /// wrapping container element; the same holds for every array below.
        /// </summary>
        [XmlElement("ErrorLocationDefinition")]
        public FaultMemoryLocationsErrorLocationDefinition[] ErrorLocationDefinition { get; set; }

        [XmlAttribute]
        public string Default { get; set; }
    }

    [Serializable]
    public class FaultMemoryLocationsErrorLocationDefinition
    {
        /// <summary>
        /// A Value that is not a whole number from 0 to 65535 makes deserialization fail, as for
        /// every ushort attribute here.
        /// </summary>
        [XmlAttribute]
        public ushort Value { get; set; }

        [XmlAttribute]
        public string Desc { get; set; }
    }

    [Serializable]
    public class FaultMemoryTypes
    {
        [XmlElement("ErrorTypeDefinition")]
        public FaultMemoryTypesErrorTypeDefinition[] ErrorTypeDefinition { get; set; }

        [XmlAttribute]
        public string Default { get; set; }
    }

    [Serializable]
    public class FaultMemoryTypesErrorTypeDefinition
    {
        [XmlAttribute]
        public ushort Value { get; set; }

        [XmlAttribute]
        public string Desc { get; set; }
    }

    [Serializable]
    public class FaultMemoryInformation
    {
        [XmlElement("ErrorType")]
        public FaultMemoryInformationErrorType[] ErrorType { get; set; }

        [XmlAttribute]
        public string Default { get; set; }
    }

    [Serializable]
    public class FaultMemoryInformationErrorType
    {
        [XmlElement("ErrorLocations")]
        public FaultMemoryInformationErrorTypeErrorLocations[] ErrorLocations { get; set; }

        [XmlAttribute]
        public ushort Value { get; set; }
    }

    [Serializable]
    public class FaultMemoryInformationErrorTypeErrorLocations
    {
        [XmlElement("ErrorLocation")]
        public FaultMemoryInformationErrorTypeErrorLocationsErrorLocation[] ErrorLocation { get; set; }

        /// <summary>
        /// One text shared by every range listed in ErrorLocation.
        /// </summary>
        [XmlAttribute]
        public string ErrorText { get; set; }
    }

    [Serializable]
    public class FaultMemoryInformationErrorTypeErrorLocationsErrorLocation
    {
        [XmlAttribute]
        public ushort Start { get; set; }

        [XmlAttribute]
        public ushort End { get; set; }
    }
}
