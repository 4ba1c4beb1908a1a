using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Offers methods for conversion of SelraTorFunctionBlock configurations.
    /// </summary>
    public static partial class SelraTorFunctionBlockConfiguration
    {
        #region Constants

        /// <summary>
        /// Character used to separate parameter values/configuration in a pipe string.
        /// </summary>
        public const char Separator = '|';

        /// <summary>
        /// Name of the comment column.
        /// </summary>
        public const string ColumnComment = "Comment";

        /// <summary>
        /// Name of the data type column.
        /// </summary>
        public const string ColumnDataType = "DataType";

        /// <summary>
        /// Name of the minimum column.
        /// </summary>
        public const string ColumnMinimum = "Minimum";

        /// <summary>
        /// Name of the maximum column.
        /// </summary>
        public const string ColumnMaximum = "Maximum";

        /// <summary>
        /// Name of the name column.
        /// </summary>
        public const string ColumnName = "Name";

        /// <summary>
        /// Name of the parameter value column.
        /// </summary>
        public const string ColumnValue = "Value";

        /// <summary>
        /// Name of the security level column.
        /// </summary>
        public const string ColumnSecurityLevel = "SecurityLevel";

        /// <summary>
        /// Default security level.
        /// </summary>
        private const byte DefaultSecurityLevel = 10;

        #endregion Constants

        #region Static methods

        #region Infrastructure methods

        /// <summary>
        /// Creates a standard configuration data table for internal/external processing.
        /// </summary>
        /// <returns>Requested data table.</returns>
        public static DataTable CreateSettingDataTable()
        {
            #region Prepare result object

            // Invariant locale keeps sorting and parsing inside the table independent of the
            // user's regional settings.
            var result = new DataTable(NameTable)
            { Locale = System.Globalization.CultureInfo.InvariantCulture };

            #endregion Prepare result object

            #region Extend data table with required columns

            // Text
            result.Columns.Add(ColumnName, typeof(string));

            // Value
            result.Columns.Add(ColumnValue, typeof(object));

            // Comment
            result.Columns.Add(ColumnComment, typeof(string));

            // Data type
            result.Columns.Add(ColumnDataType, typeof(int));
            // A default of 4 makes rows without an explicit type fall into the text branch when
            // values are converted.
            result.Columns[ColumnDataType].DefaultValue = 4;

            // Minimum
            result.Columns.Add(ColumnMinimum, typeof(double));
            // New rows start with the minimum that StringTool defines for the string type,
            // matching the default text data type.
            result.Columns[ColumnMinimum].DefaultValue = StringTool.GetDefaultMinimum(SelraTorDataType.String);

            // Maximum
            result.Columns.Add(ColumnMaximum, typeof(double));
            result.Columns[ColumnMaximum].DefaultValue = StringTool.GetDefaultMaximum(SelraTorDataType.String);

            // Security Level
            result.Columns.Add(ColumnSecurityLevel, typeof(byte));
            // Rows without an explicit level get 10. GetSettingParameters only returns a row when
            // the requested level is at or below its stored level.
            result.Columns[ColumnSecurityLevel].DefaultValue = DefaultSecurityLevel;

            #endregion Extend data table with required columns

            var r = result;

            // Return result
            return r;
        }

        /// <summary>
        /// Writes a pipe string to a function block.
        /// </summary>
        /// <param name="functionBlock">Specifies the function block which shall be updated.</param>
        /// <param name="settings">Specifies the pipe string to update.</param>
        public static void SetSettingPipeString(SelraTorFunctionBlock functionBlock, DataTable settings)
        {
            // The table is flattened to a pipe string first, so it goes through the same
            // field-count check as a string passed in directly.
            SetSettingPipeString(functionBlock, GetPipeStringFromDataTable(settings));
        }

        /// <summary>
        /// Writes a settings table to a function block; with <paramref name="verify"/> the pipe
        /// string is first checked against the block's catalogue settings.
        /// </summary>
        public static void SetSettingPipeString(SelraTorFunctionBlock functionBlock, DataTable settings, bool verify)
        {
            var pipeString = GetPipeStringFromDataTable(settings);

            if (verify)
                VerifyPipestringCompatibility(functionBlock, pipeString);

            SetSettingPipeString(functionBlock, pipeString);
        }

        /// <summary>
        /// Writes a pipe string to a function block.
        /// </summary>
        /// <param name="functionBlock">Specifies the function block which shall be updated.</param>
        /// <param name="pipeString">Specifies the pipe string to update.</param>
        public static void SetSettingPipeString(SelraTorFunctionBlock functionBlock, string pipeString)
        {
            #region Is function block suitable for the conversion

            var fields = pipeString.Split(new[] { Separator });
            bool isInvalid;

            using (var settings = GetSettingDataTable(functionBlock.Catalogue))
            {
                // Splitting an empty string yields one empty field, so this is how an empty pipe
                // string shows up. It is accepted only when the block has at most one setting.
                if ((fields.Length == 1) && (fields[0].Length == 0))
                    // An empty pipe string suits at most one setting
                    isInvalid = settings.Rows.Count > 1;
                else
                    isInvalid = (fields.Length != settings.Rows.Count) && (fields[0].Length > 0);
            }

            if (isInvalid)
                throw new FormatException(
                    "Pipe string does not include required information or is missing.");

            #endregion Is function block suitable for the conversion

            // Prepare target connectors
            var connector = (functionBlock["Setting", true] ??
                             throw new ArgumentException(
                                 "Received function block type has no pipe string property (correct?)."));

            // Both the "Setting" and the "Parameter" property get the same string. Readers of
            // either one therefore see identical values.
            var configuration = (functionBlock["Parameter", false] ??
                                 throw new ArgumentException(
                                     "Received function block type has no parameter property (correct?)."));

            // Update both properties
            connector.DefaultValue = pipeString;
            configuration.DefaultValue = pipeString;
        }

        /// <summary>
        /// Converts a configuration data table with required data of a received string array to a pipe string
        /// configuration.
        /// </summary>
        /// <param name="settings">Specifies the data table to convert.</param>
        /// <param name="fields">Indicates the array with data which shall be used to create the configuration.</param>
        /// <returns>Requested converted buffer.</returns>
        private static DataTable ConvertConfigurationDataTable(DataTable settings, string[] fields)
        {
            #region Already OK?

            // A null table gives null back. A null or empty field list leaves the table's values
            // untouched.
            if (settings == null)
                return null;

            // Nothing to take over
            if ((fields == null) || ((fields.Length == 1) && (fields[0].Length == 0)))
                return settings;

            #endregion Already OK?

            // Every row needs exactly one field, in table order. Field i is written to row i.
            if (settings.Rows.Count != fields.Length)
                throw new FormatException(
                    "Received fields are incompatible with tablerows (number of rows and number of fields differ).");

            // Columns[name] returns null for an absent column. Without a DataType column, every
            // field is stored as raw text.
            var hasDataType = settings.Columns[ColumnDataType] != null;

            for (var i = 0; i < fields.Length; i++)
            {
                if (hasDataType == false)
                {
                    settings.Rows[i][ColumnValue] = fields[i];
                    continue;
                }

                // DataType must be stored as a boxed int for this cast to succeed. Code 1 is
                // parsed as bool, 2 as double, 3 as long, and every other code, including the
                // default 4, is kept as text.
                switch ((int)settings.Rows[i][ColumnDataType])
                {
                    case 1:
                        // bool.Parse accepts "True" or "false" in any case, and throws
                        // FormatException on anything else.
                        settings.Rows[i][ColumnValue] = bool.Parse(fields[i]);
                        break;

                    case 2:
                        // Invariant culture expects a dot as the decimal separator, for example
                        // "1.5". That is the same form GetPipeStringFromDataTable writes.
                        settings.Rows[i][ColumnValue] = double.Parse(fields[i], CultureInfo.InvariantCulture);
                        break;

                    case 3:
                        settings.Rows[i][ColumnValue] = long.Parse(fields[i], CultureInfo.InvariantCulture);
                        break;

                    default:
                        settings.Rows[i][ColumnValue] = fields[i];
                        break;
                }
            }

            return settings;
        }

        #endregion Infrastructure methods

        #region Conversion methods

        #region Retrieval

        /// <summary>
        /// Provides the pipe string for the specified function block configuration.
        /// </summary>
        /// <param name="catalogue">Specifies the function block configuration which shall be used to provide the
        /// pipestring for.</param>
        /// <returns>Requested pipe string.</returns>
        public static string GetSettingPipeString(SelraTorFunctionBlockCatalogue catalogue)
        {
            #region Prepare result object

            // Prepare characteristic parameter dependent property
            var parameter = (catalogue["Setting", true] ??
                             throw new ArgumentException(
                                 "Received function block has no characteristic 'Setting' connector/property (correct?)."));

            // Define result object
            var result = parameter.DefaultValue;

            #endregion Prepare result object

            // Provide result
            return result;
        }

        /// <summary>
        /// Provides the pipe string for the specified function block configuration.
        /// </summary>
        /// <param name="functionBlock">Specifies the function block configuration which shall be used to provide the
        /// pipestring for.</param>
        /// <returns>Requested pipestring.</returns>
        public static string GetSettingPipeString(SelraTorFunctionBlock functionBlock)
        {
            #region Prepare result object

            // Prepare characteristic parameter dependent property
            var parameter = (functionBlock["Setting", true] ??
                             throw new ArgumentException(
                                 "Received function block has no characteristic 'Setting' property (correct?)."));

            // Define result object
            var result = parameter.DefaultValue;

            #endregion Prepare result object

            // Provide result
            return result;
        }

        /// <summary>
        /// Provides the XML string for the specified function block configuration.
        /// </summary>
        /// <param name="functionBlock">Specifies the function block configuration which shall be used to provide the
        /// XML string for.</param>
        /// <returns>Requested XML string.</returns>
        public static string GetSettingXmlString(SelraTorFunctionBlock functionBlock)
        {
            #region Already OK?

            // Prepare result object
            var result = default(string);
            // The null check comes before any stream work, so a null block fails with
            // ArgumentException instead of a null reference inside GetSettingDataTable.
            if (functionBlock == null)
                throw new ArgumentException("Received function block object is invalid (null is an illegal value).");

            #endregion Already OK?

            #region Prepare asistiting memory stream

            // Prepare assisting memory stream
            using (var stream = new MemoryStream())
            {
                // The reader is created before anything is written, but it reads only after the
                // position is reset to 0. Without the reset it would return an empty string.
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    #region Prepare required data table

                    // Obtain data table
                    using (var settings = GetSettingDataTable(functionBlock))
                    {
                        // Write XML with schema to stream
                        settings.WriteXml(stream, XmlWriteMode.WriteSchema);
                        // Retract stream to starting position
                        stream.Position = 0;
                        // Obtain XML string
                        result = reader.ReadToEnd();
                    }

                    #endregion Prepare required data table
                }
            }

            #endregion Prepare asistiting memory stream

            return result;
        }

        /// <summary>
        /// Provides a configuration data table according to a specified XML string.
        /// </summary>
        /// <param name="xmlString">Specifies the XML string for extracting the configuration.</param>
        /// <returns>Requested configuration data table.</returns>
        public static DataTable GetSettingDataTable(string xmlString)
        {
            #region Prepare result object

            // Prepare result buffer
            var result = default(DataTable);

            // Do we have anything to do at all?
            if (string.IsNullOrWhiteSpace(xmlString))
                return CreateSettingDataTable();

            #endregion Prepare result object

            // Prepare stream to save data
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                #region Datentabelle erstellen

                // Define configuration buffer
                var configuration = default(DataTable);
                // Define outcome buffer
                var outcome = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture };

                // Extract data in buffer
                outcome.ReadXml(stream);

                // The Minimum column read from XML is discarded. On the path without the copy, it
                // is re-added below with default 0, so any stored minimums are not kept.
                if (outcome.Columns.Contains("Minimum"))
                    outcome.Columns.Remove("Minimum");

                // Only a Value column read back as string is retyped. Copying it into the standard
                // table turns it into an object column that can hold typed values.
                if (outcome.Columns.Contains(ColumnValue) &&
                    (outcome.Columns[ColumnValue].DataType == typeof(string)))
                {
                    configuration = CreateSettingDataTable();

                    foreach (DataRow row in outcome.Rows)
                    {
                        var newDataRow = configuration.NewRow();

                        // Values are copied by column name. Columns read from XML that the standard
                        // table does not know are skipped.
                        for (var columnIndex = 0; columnIndex < outcome.Columns.Count; columnIndex++)
                            if (configuration.Columns.Contains(outcome.Columns[columnIndex].ColumnName))
                                newDataRow[outcome.Columns[columnIndex].ColumnName] = row[columnIndex];

                        configuration.Rows.Add(newDataRow);
                    }

                    outcome = configuration;
                }

                var nonstringColumn = default(DataColumn);
                // Each missing column is added with a default, so later lookups by column name
                // never fail. A missing DataType becomes 4, which falls into the string branch of
                // ConvertConfigurationDataTable.
                if (!outcome.Columns.Contains(ColumnDataType))
                {
                    nonstringColumn = new DataColumn(ColumnDataType, typeof(int)) { DefaultValue = 4 };
                    outcome.Columns.Add(nonstringColumn);
                }

                if (!outcome.Columns.Contains(ColumnMinimum))
                {
                    // The default minimum here is 0, while a fresh table uses StringTool's string
                    // default.
                    nonstringColumn = new DataColumn(ColumnMinimum, typeof(double)) { DefaultValue = 0 };
                    outcome.Columns.Add(nonstringColumn);
                }

                if (!outcome.Columns.Contains(ColumnMaximum))
                {
                    // The default maximum here is short.MaxValue (32767). This differs from the
                    // string default that CreateSettingDataTable takes from StringTool.
                    nonstringColumn = new DataColumn(ColumnMaximum, typeof(double)) { DefaultValue = short.MaxValue };
                    outcome.Columns.Add(nonstringColumn);
                }

                if (!outcome.Columns.Contains(ColumnSecurityLevel))
                {
                    // This matches DefaultSecurityLevel (10), which CreateSettingDataTable uses.
                    nonstringColumn = new DataColumn(ColumnSecurityLevel, typeof(byte)) { DefaultValue = 10 };
                    outcome.Columns.Add(nonstringColumn);
                }

                result = outcome;

                #endregion Datentabelle erstellen

                // Return result
                return result;
            }
        }

        /// <summary>
        /// Provides a configuration data table according to a specified function block catalogue configuration.
        /// </summary>
        /// <param name="catalogue">Specifies the function block configuration to provide a configuration data table of.</param>
        /// <returns>Requested configuration data table.</returns>
        public static DataTable GetSettingDataTable(SelraTorFunctionBlockCatalogue catalogue) => ConvertConfigurationDataTable(
                GetSettingDataTable(catalogue.Configuration), GetSettingPipeString(catalogue).Split('|'));

        /// <summary>
        /// Provides a configuration data table according to a specified function block configuration.
        /// </summary>
        /// <param name="functionBlock">Specifies the function block to provide a configuration data table of.</param>
        /// <returns>Requested configuration data table.</returns>
        public static DataTable GetSettingDataTable(SelraTorFunctionBlock functionBlock) => ConvertConfigurationDataTable(
                    GetSettingDataTable(functionBlock.Catalogue.Configuration), GetSettingPipeString(functionBlock).Split('|'));

        /// <summary>
        /// Provides a configuration data table according to a specified XML string.
        /// </summary>
        /// <param name="functionBlock">Specifies the function block to retrieve from.</param>
        /// <returns>Requested configuration data table.</returns>
        [Obsolete]
        public static DataTable GetConfigurationDataTable(SelraTorFunctionBlock functionBlock)
        {
            return GetSettingDataTable(functionBlock);
        }

        #endregion Retrieval

        #region Conversion

        /// <summary>
        /// Converts a specified configuration data table into a pipe string.
        /// </summary>
        /// <param name="settings">Specifies the data table to convert.</param>
        /// <returns>Requested pipe string.</returns>
        public static string GetPipeStringFromDataTable(DataTable settings)
        {
            #region Prepare result object

            // Prepare result object
            var result = new List<string>();

            #endregion Prepare result object

            #region Extract settings

            // Loop through each row
            foreach (var row in settings.Rows.OfType<DataRow>())
            {
                #region Ensure validity

                // The indexer returns DBNull rather than null for an empty cell. Such a cell
                // passes this check and is written as an empty string by the final branch.
                if (row[ColumnValue] == null)
                    throw new FormatException(
                        "Data/value not processable (unsupported, corrupt or incomplete).");

                // Prepare value object
                var value = row[ColumnValue];

                #endregion Ensure validity

                #region Create string with value information

                #region Double

                // Numbers are written with invariant culture so they round-trip through
                // ConvertConfigurationDataTable. For example, 1.5 becomes "1.5" regardless of the
                // user's locale.
                if (value is double)
                    result.Add(((double)value).ToString(CultureInfo.InvariantCulture));

                #endregion Double

                #region Float

                else if (value is float)
                    result.Add(((float)value).ToString(CultureInfo.InvariantCulture));

                #endregion Float

                #region Long

                else if (value is long)
                    result.Add(((long)value).ToString(CultureInfo.InvariantCulture));

                #endregion Long

                #region Integer

                else if (value is int)
                    result.Add(((int)value).ToString(CultureInfo.InvariantCulture));

                #endregion Integer

                #region Short

                else if (value is short)
                    result.Add(((short)value).ToString(CultureInfo.InvariantCulture));

                #endregion Short

                #region Byte

                else if (value is byte)
                    result.Add(((byte)value).ToString(CultureInfo.InvariantCulture));

                #endregion Byte

                #region Boolean

                else if (value is bool)
                    result.Add(((bool)value).ToString());

                #endregion Boolean

                #region String

                else
                    result.Add(value.ToString());

                #endregion String

                #endregion Create string with value information

                // Go to next table row
            }

            // Return result
            return string.Join(Separator.ToString(), result);

            #endregion Extract settings
        }

        /// <summary>
        /// Converts a specified XML string to a pipe string.
        /// </summary>
        /// <param name="xmlString">Specifies the XML string to convert.</param>
        /// <returns>Requested pipestring.</returns>
        public static string GetPipeStringFromXmlString(string xmlString)
        {
            #region Prepare result object

            // Define result object
            var result = string.Empty;

            // Do we have anything to do at all?
            if (string.IsNullOrWhiteSpace(xmlString))
                return result;

            #endregion Prepare result object

            // The text is encoded as UTF-8 before parsing, matching the encoding the XML reader
            // expects.
            using (var stream = new MemoryStream(Encoding.UTF8.GetBytes(xmlString)))
            {
                #region Prepare and fill local buffer

                using (var settings = new DataTable { Locale = System.Globalization.CultureInfo.InvariantCulture })
                {
                    // Save table/list
                    settings.ReadXml(stream);

                    // Convert configuration into pipe string
                    result = GetPipeStringFromDataTable(settings);
                }

                #endregion Prepare and fill local buffer

            }

            return result;
        }

        /// <summary>
        /// Converts a specified data table to a XML string.
        /// </summary>
        /// <param name="settings">Specifies the data table to convert.</param>
        /// <returns>Requested XML string.</returns>
        public static string GetXmlStringFromDataTable(DataTable settings)
        {
            // Check whether data table is okay
            if (settings == null)
                throw new ArgumentException("Received data table is invalid (corrupt or incomplete).");

            // Prepare required objects
            using (var stream = new MemoryStream())
            {
                // Transfer data table to XML stream
                settings.WriteXml(stream, XmlWriteMode.WriteSchema);

                // Retract to begin
                stream.Position = 0;

                // The stream is rewound before this reader is created, so ReadToEnd returns the
                // whole XML document including the schema.
                using (var reader = new StreamReader(stream, Encoding.UTF8))
                {
                    // Obtain result string
                    return reader.ReadToEnd();
                }
            }
        }

        #endregion Conversion

        #region Verification

        /// <summary>
        /// Checks whether the specified pipe string is compatible with the settings of the specified function block.
        /// </summary>
        /// <param name="functionBlock">Specifies the function block to check for compatibility.</param>
        /// <param name="pipeString">Specifies the pipestring which shall be checked for compatibility.</param>
        internal static void VerifyPipestringCompatibility(SelraTorFunctionBlock functionBlock, string pipeString)
        {
            #region Prepare required data set

            // Compile catalogue settings
            var settings = GetSettingPipeString(functionBlock.Catalogue);

            #endregion Prepare required data set

            #region Do we have anything to process?

            // No setting available, so any pipestring is accepted
            if (string.IsNullOrWhiteSpace(settings))
                return;

            #endregion Do we have anything to process?

            #region Is a setting but not a pipestring in place?

            // Once the catalogue defines settings, a blank pipe string is rejected outright.
            if (string.IsNullOrWhiteSpace(pipeString))
                throw new InvalidCastException(
                    "Provided pipestring is incomplete or missing although it is required.");

            #endregion Is a setting but not a pipestring in place?

            #region Do both have the same number of entries

            // Only the number of fields is compared, not their contents. For example, "1|2"
            // against a catalogue string "a|b|c" throws, while "x|y|z" passes.
            if (settings.Split(new[] { Separator }).Length != pipeString.Split(new[] { Separator }).Length)
                throw new InvalidCastException(
                    "Provided pipestring is incomplete or missing although it is required.");

            #endregion Do both have the same number of entries
        }

        #endregion Verification

        #region Extensions

        /// <summary>
        /// Provides settings from an array of function blocks according to a specified security level.
        /// </summary>
        /// <param name="securityLevel">Defines the security level.</param>
        /// <param name="functionBlocks">Defines the function block catalogues to retrieve settings from.</param>
        /// <returns>Requested settings.</returns>
        /// <remarks>
        /// This method tries to find settings in the provided function block catalogues regarding the specified security level. Therefore all settings will
        /// be compared for matching names, data types, minimum and maximum values and security levels. Only compatible settings will be added when the
        /// specified security level does not exceed the security level demand for each setting.
        /// <para>
        /// If the count of function block catalogues is equal 1 only the security level precondition is applied.
        /// </para>
        /// </remarks>
        /// <exception cref="ArgumentException" />
        public static IEnumerable<DataRow> GetSettingParameters(int securityLevel,
            params SelraTorFunctionBlock[] functionBlocks)
        {
            #region Check for format errors

            // Only a null array is rejected here. An array whose blocks yield no catalogues
            // returns an empty result below.
            if (functionBlocks == null)
                throw new ArgumentException(
                    "Received function blocks is invalid - cannot compare null(NULL) with settings/configuration.");

            #endregion Check for format errors

            #region Prepare conditions and data sets

            // Prepare function block catalogues
            var catalogues = SelraTorElements.GetCatalogues(functionBlocks, false);

            // Define data table buffer of the remaining catalogues
            var dataTables = new Dictionary<SelraTorFunctionBlockCatalogue, DataTable>();

            // Define buffer of compatible settings
            var compatibleSettings = new Dictionary<string, DataRow>(StringComparer.Ordinal);

            #endregion Prepare conditions and data sets

            // Check whether something has to be done at all
            if (catalogues.Any() == false)
                return compatibleSettings.Values;

            // The finally block disposes the cached tables and clears the name buffer. The result
            // survives because it is held in the separate settingsInRange list.
            try
            {
                #region Prepare local variables

                // Prepare match buffer
                var matches = new List<bool>();

                // Extract first data set
                var firstCatalogue = catalogues.ElementAt(0);

                #endregion Prepare local variables

                // The first catalogue drives the search, so only its setting names can appear in
                // the result. Its rows are the instances that get returned.
                using (var dataTable = GetSettingDataTable(firstCatalogue.Configuration))
                {
                    #region Extract data from value tables

                    // Loop through each data table row
                    foreach (var row in dataTable.Rows.OfType<DataRow>())
                    {
                        #region Single catalogue

                        // With a single catalogue, every row is taken. A later row with the same
                        // name replaces an earlier one.
                        if (catalogues.Count() == 1)
                        {
                            compatibleSettings[row[ColumnName].ToString()] = row;
                            continue;
                        }

                        #endregion Single catalogue

                        // Clear match buffer to work on a blank one
                        matches.Clear();

                        // Loop through remaining catalogues
                        foreach (var subCatalogue in catalogues)
                        {
                            #region Do not extract first catalogue again

                            // The first catalogue is skipped by reference, so it is never compared
                            // with itself.
                            if (ReferenceEquals(firstCatalogue, subCatalogue))
                                continue;

                            #endregion Do not extract first catalogue again

                            #region Do not try to retrieve a catalogue twice

                            // Each remaining catalogue's table is parsed once and reused for all
                            // rows of the first table. All cached tables are disposed in finally.
                            if (dataTables.ContainsKey(subCatalogue) == false)
                                // Retrieve data table
                                dataTables[subCatalogue] = GetSettingDataTable(subCatalogue.Configuration);

                            #endregion Do not try to retrieve a catalogue twice

                            #region Process individual setting rows

                            foreach (var subRow in dataTables[subCatalogue].Rows.OfType<DataRow>())
                            {
                                // Rows are compared on the text form of name, type, minimum,
                                // maximum and security level. All five must match exactly, using
                                // ordinal comparison.
                                if ((string.Compare(row[ColumnName].ToString(),
                                         subRow[ColumnName].ToString(), StringComparison.Ordinal) == 0) &&
                                    (string.Compare(row[ColumnDataType].ToString(),
                                         subRow[ColumnDataType].ToString(), StringComparison.Ordinal) == 0) &&
                                    (string.Compare(row[ColumnMinimum].ToString(),
                                         subRow[ColumnMinimum].ToString(), StringComparison.Ordinal) == 0) &&
                                    (string.Compare(row[ColumnMaximum].ToString(),
                                         subRow[ColumnMaximum].ToString(), StringComparison.Ordinal) == 0) &&
                                    (string.Compare(row[ColumnSecurityLevel].ToString(),
                                         subRow[ColumnSecurityLevel].ToString(), StringComparison.Ordinal) == 0))
                                    matches.Add(true);
                            }

                            #endregion Process individual setting rows

                            #region Matching setting

                            // Setting has to be present in all remaining catalogues
                            if ((matches.Count == catalogues.Count() - 1) &&
                                (compatibleSettings.ContainsKey(row[ColumnName].ToString()) == false))
                                compatibleSettings.Add(row[ColumnName].ToString(), row);

                            #endregion Matching setting
                        }
                    }

                    #endregion Extract data from value tables
                }

                #region Populate settings in range of security levels

                var settingsInRange = new List<DataRow>();

                foreach (var entry in compatibleSettings)
                {
                    // A row qualifies when the requested level is at or below its stored level.
                    // For example, a request at level 5 admits a row with the default level 10,
                    // and a request at 11 does not. Rows whose level does not parse as a number
                    // are skipped.
                    if (long.TryParse(entry.Value[ColumnSecurityLevel].ToString(), NumberStyles.Any,
                            CultureInfo.InvariantCulture, out var securityLevelWithinData) &&
                        (securityLevel <= securityLevelWithinData))
                        settingsInRange.Add(entry.Value);
                }

                #endregion Populate settings in range of security levels

                // Return result
                return settingsInRange;
            }
            finally
            {
                #region Clean up assisting catalogue data table buffer

                // Only the cached tables of the other catalogues are disposed here. The first
                // catalogue's table was already disposed by its using block.
                foreach (var pair in dataTables)
                    pair.Value.Dispose();

                dataTables.Clear();

                #endregion Clean up assisting catalogue data table buffer

                #region Clean up local buffers and processing data

                compatibleSettings.Clear();

                #endregion Clean up local buffers and processing data
            }
        }

        /// <summary>
        /// Checks whether the specified function blocks are compatible in terms of settings based on the secuirty level.
        /// </summary>
        /// <param name="securityLevel">Defines the security level.</param>
        /// <param name="functionBlocks">Defines the function block catalogues to retrieve settings from.</param>
        /// <returns>Result of the operation (<b>true</b> on success; otherwise <b>false</b>).</returns>
        /// <exception cref="ArgumentException" />
        public static bool CompatibilityOfSettingParameters(int securityLevel,
            params SelraTorFunctionBlock[] functionBlocks) => GetSettingParameters(securityLevel, functionBlocks).Any();

        #endregion Extensions

        #endregion Conversion methods

        #endregion Static methods
    }
}
