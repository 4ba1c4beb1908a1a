using System;
using System.Collections.Generic;

namespace NORREFEN.Data.VCCCommunication.FileManagement
{
    /// <summary>
    /// An entry of the containers.fbsdn that holds information about the .fbcfg the contents of the .norrefen (serialized machine config class) and the .vcm files
    /// </summary>
    public class ConfigTriple
    {
        #region Properties

        private const string configTripleNameBase = "FBCFG";
        private const string dot = ".";
        private const string configExtension = "CFG";
        private const string afcExtension = "AFC";
        private const string metaExtension = "VCM";

        private const int maxNumberOfConfigTripleNames = 999;

        /// <summary>
        /// The 000 after the FBCFG since FBCFG may be a series (000, 001, 002, 003, ..)
        /// </summary>
        private const string configTripleNameModificationTag = "000";

        private static readonly int configTripleNameBaseLength = configTripleNameBase.Length;
        private static readonly int configTripleNameModificationTagLength = configTripleNameModificationTag.Length;
        private static readonly int configTripleNameLength = configTripleNameBaseLength + configTripleNameModificationTagLength;
        /// <summary>
        /// Length of a stored container name (ContainerFile, as SaveMetaData writes it): 5 for FBCFG,
        /// 3 for the tag and 3 for AFC, giving 11.
        /// </summary>
        private static readonly int configTripleLength = configTripleNameLength + afcExtension.Length;

        /// <summary>
        /// The name of the triple minus extensions
        /// </summary>
        public string TripleName { get; set; }

        /// <summary>
        /// triple + configExtension
        /// </summary>
        public string ConfigFile { get; set; }

        /// <summary>
        /// triple + afcExtension
        /// </summary>
        public string ContainerFile { get; set; }

        /// <summary>
        /// triple + metaExtension
        /// </summary>
        public string MetaFile { get; set; }

        /// <summary>
        /// The original filename of the .fbcfg (since the entries in the .fbsdn have generated container names)
        /// </summary>
        public string RealConfigFileName { get; set; }

        /// <summary>
        /// Together with RealConfigFileName, this identifies an existing entry when a triple name
        /// is chosen.
        /// </summary>
        public ushort ClusterNodeId { get; set; }

        #endregion

        #region Methods

        /// <summary>
        /// Constructor for a 3 file parameterset
        /// </summary>
        /// <param name="tripleName"></param>
        public ConfigTriple(string tripleName)
        {
            SetFileNamesFromTripleName(tripleName);
        }

        /// <summary>
        /// Constructor for a 3 file parameterset that incorporates the metadata for these files to be part of the .fbsdn
        /// </summary>
        /// <param name="tripleName"></param>
        /// <param name="realConfigFileName"></param>
        /// <param name="clusterNodeId"></param>
        public ConfigTriple(string tripleName, string realConfigFileName, ushort clusterNodeId)
            : this(tripleName)
        {
            this.RealConfigFileName = realConfigFileName;
            this.ClusterNodeId = clusterNodeId;
        }

        /// <summary>
        /// Constructor to create a parameterset out of a ConfigEntry (to be able to work with it)
        /// </summary>
        /// <param name="configEntry"></param>
        public ConfigTriple(ConfigEntry configEntry)
        {
            // A null entry and a null ContainerName both throw ArgumentNullException before the
            // length check.
            if (configEntry == null ||
                configEntry.ContainerName == null)
            {
                throw new ArgumentNullException("The configEntry object can't be null!");
            }

            // ContainerName must be exactly 11 characters. Only the first 8 are kept as the triple
            // name, and the rest is discarded.
            if (configEntry.ContainerName.Length != configTripleLength)
            {
                throw new ArgumentOutOfRangeException("The configEntry object can't be null!");
            }

            this.TripleName = configEntry.ContainerName.Substring(0, configTripleNameLength);

            SetFileNamesFromTripleName(this.TripleName);

            this.RealConfigFileName = configEntry.ConfigName;
            this.ClusterNodeId = configEntry.ClusterNodeId;
        }

        /// <summary>
        /// Creates a .vcm file out of this parameterset
        /// </summary>
        /// <param name="outputFileName"></param>
        public void SaveMetaData(string outputFileName)
        {
            // The ConfigEntry is built from ContainerFile, the name with the AFC extension, and
            // not from TripleName.
            SaveMetaData(new ConfigEntry(this.ClusterNodeId, ContainerFile, RealConfigFileName), outputFileName);
        }

        /// <summary>
        /// Creates a .vcm file out of a parameterset
        /// </summary>
        /// <param name="clusterNodeId"></param>
        /// <param name="configName"></param>
        /// <param name="containerName"></param>
        /// <param name="outputFileName"></param>
        public static void SaveMetaData(ushort clusterNodeId, string configName, string containerName, string outputFileName)
        {
            // The argument order differs between this overload and the ConfigEntry constructor,
            // which takes container before config.
            SaveMetaData(new ConfigEntry(clusterNodeId, containerName, configName), outputFileName);
        }

        /// <summary>
        /// Creates a .vcm file out of a ConfigEntry
        /// </summary>
        /// <param name="metaEntry"></param>
        /// <param name="outputFileName"></param>
        public static void SaveMetaData(ConfigEntry metaEntry, string outputFileName)
        {
            if (metaEntry == null)
            {
                throw new ArgumentNullException("Config entry may not be null!");
            }

            metaEntry.Save(outputFileName);
        }

        /// <summary>
        /// Returns the config triple name including the modification tag. If the config already has an entry, the number of that entry is used,
        /// otherwise the first free number starting at 1. Returns null if the maximum number of entries is reached.
        /// </summary>
        /// <param name="existingEntries"></param>
        /// <param name="realConfigName"></param>
        /// <param name="clusterNodeId"></param>
        /// <returns></returns>
        public static string GetNextFreeConfigTripleName(List<ConfigEntry> existingEntries, string realConfigName, ushort clusterNodeId)
        {
            int tripleIndex = -1;
            bool foundConfigAlreadyInEntriesForTripleNameEvaluation = false;

            //if the present entries contain the maximum number of entries, there is no free triple name
            if (existingEntries.Count >= maxNumberOfConfigTripleNames)
            {
                return null;
            }

            //check if this config already has at least one entry in the file
            foreach (ConfigEntry currentEntry in existingEntries)
            {
                // An entry matches only on the same node and a case-insensitive name. The first
                // match's number is reused, so saving again keeps the same container slot.
                if ((currentEntry.ClusterNodeId == clusterNodeId) &&
                    (String.Compare(currentEntry.ConfigName, realConfigName, StringComparison.OrdinalIgnoreCase) == 0))
                {
                    foundConfigAlreadyInEntriesForTripleNameEvaluation = true;
                    tripleIndex = GetConfigNumberFromConfigTripleName(currentEntry.ContainerName);
                    break;
                }
            }

            if (!(foundConfigAlreadyInEntriesForTripleNameEvaluation))
            {
                // Free numbers start at 1. The scan repeats until a full pass makes no increment,
                // because one pass over unsorted entries can move past a number that a later entry
                // then takes. For example, with entries 2 and 1 in that order, the first pass ends
                // at 2 and the second at 3.
                tripleIndex = 1;

                int nextIndex;
                do
                {
                    nextIndex = tripleIndex;

                    foreach (ConfigEntry currentEntry in existingEntries)
                    {
                        int currentEntryIndex = GetConfigNumberFromConfigTripleName(currentEntry.ContainerName);

                        //that entry exists already
                        if (currentEntryIndex == tripleIndex)
                        {
                            ++tripleIndex;
                        }
                    }
                }
                while (nextIndex != tripleIndex);
            }

            // The result is FBCFG followed by the index padded to three digits as the tag, so
            // index 4 gives "FBCFG004".
            return configTripleNameBase + tripleIndex.ToString("D3");
        }

        /// <summary>
        /// Gets the triple index from a file name of the container
        /// </summary>
        /// <param name="configName"></param>
        /// <returns></returns>
        public static int GetConfigNumberFromConfigTripleName(string configName)
        {
            if (configName == null)
            {
                throw new ArgumentNullException("configName may not be null!");
            }

            // Only the minimum length of 8 is checked, so a longer name such as a full container
            // name is accepted. Characters 5 to 7 are parsed, and Int32.Parse throws
            // FormatException if they are not digits.
            if (configName.Length < (configTripleNameBaseLength + configTripleNameModificationTagLength))
            {
                throw new ArgumentOutOfRangeException("configName may not be null!");
            }

            return Int32.Parse(configName.Substring(configTripleNameBaseLength, configTripleNameModificationTagLength));
        }

        /// <summary>
        /// Sets the file names from a triple name (without extension)
        /// </summary>
        /// <param name="tripleName"></param>
        private void SetFileNamesFromTripleName(string tripleName)
        {
            if (tripleName == null)
            {
                throw new ArgumentNullException("tripleName may not be null");
            }

            // The triple name must be exactly 8 characters. The extensions are appended without a
            // dot.
            if (tripleName.Length != (configTripleNameLength))
            {
                throw new ArgumentOutOfRangeException("The length of the triplename (without extension) must be " + (configTripleNameLength));
            }

            MetaFile = tripleName + metaExtension;
            ConfigFile = tripleName + configExtension;
            ContainerFile = tripleName + afcExtension;
        }

        #endregion
    }
}
