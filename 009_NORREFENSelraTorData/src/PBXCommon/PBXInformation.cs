using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Net;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;

namespace NORREFEN.SelraTor.Data.PBXCommon
{
    /// <summary>
    /// A known Powerbox position: its name, address, PID and the configuration client that runs
    /// on it. The list of known positions (<see cref="Infos"/>) is kept in a settings file.
    /// </summary>
    [Serializable]
    public class PBXInformation
    {
        private static List<PBXInformation> infos;
        private static string settingsFileName = Path.Combine(Globals.DataFolder, "PBXInformation.xml");

        public string Name { get; set; }

        [XmlIgnore]
        public IPAddress IP { get; set; }

        /// <summary>
        /// The address as text, the form in which the settings file keeps it.
        /// </summary>
        [XmlElement("IP")]
        [Browsable(false)]
        [EditorBrowsable(EditorBrowsableState.Never)]
        public string IPText
        {
            get { return IP == null ? null : IP.ToString(); }
            set { IP = string.IsNullOrEmpty(value) ? null : IPAddress.Parse(value); }
        }

        public ushort PID { get; set; }

        /// <summary>
        /// Id of the configuration client that runs on this position.
        /// </summary>
        public int ClientId { get; set; }

        /// <summary>
        /// The position new devices are given.
        /// </summary>
        public bool IsDefault { get; set; }

        /// <summary>
        /// Text shown in lists: name and address.
        /// </summary>
        public string DisplayFormat
        {
            get { return Name + " (" + IPText + ")"; }
        }

        /// <summary>
        /// File the known positions are loaded from and saved to. Setting it drops the loaded list,
        /// so the next read of <see cref="Infos"/> loads the new file.
        /// </summary>
        public static string SettingsFileName
        {
            get { return settingsFileName; }
            set
            {
                settingsFileName = value;
                infos = null;
            }
        }

        /// <summary>
        /// The known positions, loaded from the settings file on first use. Without a file the list
        /// holds one default position without an address.
        /// </summary>
        public static List<PBXInformation> Infos
        {
            get
            {
                if (infos == null)
                    infos = Load();
                return infos;
            }
        }

        /// <summary>
        /// Writes <see cref="Infos"/> to the settings file.
        /// </summary>
        public static void Save()
        {
            SaveLoadHelper.SaveToXmlFile(Infos, SettingsFileName);
        }

        private static List<PBXInformation> Load()
        {
            if (File.Exists(SettingsFileName))
                return SaveLoadHelper.LoadFromXmlFile<List<PBXInformation>>(SettingsFileName);

            return new List<PBXInformation>
            {
                new PBXInformation { Name = "Default", IP = IPAddress.Any, IsDefault = true }
            };
        }
    }
}
