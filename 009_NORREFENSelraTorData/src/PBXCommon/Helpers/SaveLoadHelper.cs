using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.PST;

namespace NORREFEN.SelraTor.Data.PBXCommon.Helpers
{
    /// <summary>
    /// Reading and writing of the Powerbox data: XML files, XML data stored in a client of a
    /// configuration (wizard properties), the CAN blocks of a client, and folder copies.
    /// </summary>
    public static class SaveLoadHelper
    {
        /// <summary>
        /// Catalogue name of the blocks that take CAN signals into a client.
        /// </summary>
        public const string CANInCatalogueName = "CAN_In";

        /// <summary>
        /// Catalogue name of the blocks that send their input values as CAN signals.
        /// </summary>
        public const string CANOutCatalogueName = "CAN_Out";

        public static void SaveToXmlFile<T>(T value, string fileName)
        {
            string folder = Path.GetDirectoryName(Path.GetFullPath(fileName));
            if (!Directory.Exists(folder))
                Directory.CreateDirectory(folder);

            using (FileStream stream = new FileStream(fileName, FileMode.Create, FileAccess.Write))
            {
                new XmlSerializer(typeof(T)).Serialize(stream, value);
            }
        }

        public static T LoadFromXmlFile<T>(string fileName)
        {
            using (FileStream stream = new FileStream(fileName, FileMode.Open, FileAccess.Read))
            {
                return (T)new XmlSerializer(typeof(T)).Deserialize(stream);
            }
        }

        /// <summary>
        /// Reads the wizard property of a client: an object of the type asked for as it is, or XML
        /// (text or UTF-8 bytes) deserialized into it. Null when the client lacks the property or
        /// its XML does not fit the type.
        /// </summary>
        public static T ReadPropertyFromClient<T>(string propertyName, SelraTorClient client) where T : class
        {
            if (client == null)
                throw new ArgumentNullException("client");

            object value = client.GetWizardProperty(propertyName);
            T result = value as T;
            if (result != null)
                return result;

            string xml = value as string;
            if (value is byte[])
                xml = Encoding.UTF8.GetString((byte[])value);
            if (string.IsNullOrWhiteSpace(xml))
                return null;

            try
            {
                using (StringReader reader = new StringReader(xml))
                {
                    return (T)new XmlSerializer(typeof(T)).Deserialize(reader);
                }
            }
            catch (InvalidOperationException)
            {
                return null;
            }
        }

        /// <summary>
        /// The CAN signals a client holds in the form of older versions (within its device
        /// description), or null when it holds none.
        /// </summary>
        public static List<CANSignal> LoadLegacyModel(SelraTorClient client)
        {
            DeviceDescription description = ReadPropertyFromClient<DeviceDescription>(DeviceDescription.PropertyName, client);
            if (description == null || description.CANSignals.Count == 0)
                return null;
            return description.CANSignals;
        }

        /// <summary>
        /// The CAN-In and CAN-Out blocks of a client.
        /// </summary>
        public static List<SelraTorFunctionBlock> GetListOfCANBlocks(SelraTorClient client)
        {
            return GetBlocksOfCatalogue(client, CANInCatalogueName, CANOutCatalogueName);
        }

        /// <summary>
        /// The CAN-Out blocks of a client.
        /// </summary>
        public static List<SelraTorFunctionBlock> GetListOfCANOutBlocks(SelraTorClient client)
        {
            return GetBlocksOfCatalogue(client, CANOutCatalogueName);
        }

        private static List<SelraTorFunctionBlock> GetBlocksOfCatalogue(SelraTorClient client, params string[] catalogueNames)
        {
            if (client == null)
                throw new ArgumentNullException("client");

            return client.FunctionBlocks
                .Where(block => block.Catalogue != null && catalogueNames.Any(name => string.Equals(block.Catalogue.Name, name, StringComparison.OrdinalIgnoreCase)))
                .ToList();
        }

        /// <summary>
        /// Each signal with the block of the list it belongs to (by the block's ID), or null when
        /// none of them is its block.
        /// </summary>
        public static Dictionary<CANSignal, SelraTorFunctionBlock> GetFunctionBlocksForSignals(List<CANSignal> signals, List<SelraTorFunctionBlock> functionBlocks)
        {
            Dictionary<CANSignal, SelraTorFunctionBlock> result = new Dictionary<CANSignal, SelraTorFunctionBlock>();
            foreach (CANSignal signal in signals)
            {
                result[signal] = functionBlocks.FirstOrDefault(block => block.ID == signal.FunctionBlockId);
            }
            return result;
        }

        /// <summary>
        /// Copies the files and subfolders of one folder into another, overwriting files of the
        /// same name.
        /// </summary>
        public static void CopyDirectoryContent(string sourceFolder, string targetFolder)
        {
            Directory.CreateDirectory(targetFolder);

            foreach (string file in Directory.GetFiles(sourceFolder))
            {
                File.Copy(file, Path.Combine(targetFolder, Path.GetFileName(file)), true);
            }

            foreach (string folder in Directory.GetDirectories(sourceFolder))
            {
                CopyDirectoryContent(folder, Path.Combine(targetFolder, Path.GetFileName(folder)));
            }
        }
    }
}
