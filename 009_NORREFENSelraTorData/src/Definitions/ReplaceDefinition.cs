/*
 * Builds and maintains a serializable rule that maps an original function block catalogue onto a
 * replacement catalogue, together with pairs of connectors and pairs of setting rows that say
 * which part of one corresponds to which part of the other. Create checks the supplied pairs,
 * takes both catalogues from the first complete connector pair, and fills a new instance through
 * the private constructor and the private Add methods. Settings are held as raw value arrays and
 * turned back into DataRows each time the Settings property is read. Internal helpers rebind
 * connectors by name, drop repeated pairs or swap the two sides, and a serialization binder
 * resolves types from their names.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Runtime.Serialization;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data.Definitions
{
    #region Implementation

    /// <summary>
    /// Item1 of every stored pair belongs to the original catalogue (FunctionBlockCatalogue1), and
    /// Item2 belongs to the replacement catalogue (FunctionBlockCatalogue2).
    /// </summary>
    [Serializable]
    public class ReplaceDefinition : Definition
    {
        #region Members
        /// <summary>
        /// Gets the connector catalogues.
        /// </summary>
        /// <value>The connector catalogues.</value>
        public IEnumerable<RelationItem<SelraTorConnectorCatalogue>> ConnectorCatalogues
        {
            get
            {
                return mConnectorCatalogues;
            }
        }
        /// <summary>
        /// Gets the settings.
        /// </summary>
        /// <value>The settings.</value>
        public IEnumerable<RelationItem<DataRow>> Settings
        {
            get
            {
                // Each read builds two new tables with the setting schema, one per side, so the
                // returned rows are new objects on every access.
                var tdataTable1 = SelraTorFunctionBlockConfiguration.CreateSettingDataTable();
                var tdataTable2 = SelraTorFunctionBlockConfiguration.CreateSettingDataTable();
                DataRow dataRow;
                foreach (var setting in mSettings)
                {
                    dataRow = tdataTable1.NewRow();
                    // Assigning ItemArray copies the stored values into the row's columns, so the
                    // array must fit the setting table's columns.
                    dataRow.ItemArray = setting.Item1;
                    tdataTable1.Rows.Add(dataRow);
                    dataRow = tdataTable2.NewRow();
                    dataRow.ItemArray = setting.Item2;
                    tdataTable2.Rows.Add(dataRow);
                }
                var nresult = new List<RelationItem<DataRow>>();
                // Both tables received one row per stored setting in the same order, so index i
                // rejoins them; for two settings, rows 0 and 1 of each table form the two returned
                // pairs.
                for (var i = 0; i < tdataTable1.Rows.Count; i++)
                    nresult.Add(new RelationItem<DataRow>(tdataTable1.Rows[i], tdataTable2.Rows[i]));
                return nresult;
            }
        }
        /// <summary>
        /// Gets the catalogue to replace.
        /// </summary>
        /// <value>The catalogue.</value>
        public SelraTorFunctionBlockCatalogue FunctionBlockCatalogue1
        {
            get
            {
                return mFunctionBlockCatalogue1;
            }
        }
        /// <summary>
        /// Gets the replace catalogue.
        /// </summary>
        /// <value>The catalogue.</value>
        public SelraTorFunctionBlockCatalogue FunctionBlockCatalogue2
        {
            get
            {
                return mFunctionBlockCatalogue2;
            }
        }
        private readonly SelraTorFunctionBlockCatalogue mFunctionBlockCatalogue1;
        private readonly SelraTorFunctionBlockCatalogue mFunctionBlockCatalogue2;
        private readonly List<RelationItem<SelraTorConnectorCatalogue>> mConnectorCatalogues = new List<RelationItem<SelraTorConnectorCatalogue>>();
        /// <summary>
        /// Settings are kept as plain value arrays rather than DataRows, which are tied to a table.
        /// </summary>
        private readonly List<RelationItem<Object[]>> mSettings = new List<RelationItem<object[]>>();
        #endregion

        #region Construction
        private ReplaceDefinition(string name, string description, SelraTorFunctionBlockCatalogue catalogue1, SelraTorFunctionBlockCatalogue catalogue2)
            : base(name, description)
        {
            // Both catalogues are required; Create reaches this with null when no connector pair
            // has both sides set, so that case ends here with an exception.
            mFunctionBlockCatalogue1 = catalogue1 ?? throw  new ArgumentException("Catalog1");
            mFunctionBlockCatalogue2 = catalogue2 ?? throw  new ArgumentException("Catalog2");
        }
        #endregion

        #region Methods
        /// <summary>
        /// A pair with a null side is skipped silently, matching the way Create ignores such pairs
        /// during validation.
        /// </summary>
        private void AddRead(SelraTorConnectorCatalogue cc1, SelraTorConnectorCatalogue cc2)
        {
            if (cc1 == null || cc2 == null)
                return;
            mConnectorCatalogues.Add(new RelationItem<SelraTorConnectorCatalogue>(cc1, cc2));
        }
        private void AddSetting(DataRow dataRow1, DataRow dataRow2)
        {
            if (dataRow1 == null || dataRow2 == null)
                return;
            // Only the row values are stored; the row and its table are not kept.
            AddSetting(dataRow1.ItemArray, dataRow2.ItemArray);
        }
        private void AddSetting(Object[] singlevalueArray1, Object[] singlevalueArray2)
        {
            if (singlevalueArray1 == null || singlevalueArray2 == null)
                return;
            mSettings.Add(new RelationItem<object[]>(singlevalueArray1,singlevalueArray2));
        }
        /// <summary>
        /// Validates the definition exist.
        /// </summary>
        /// <param name="catalogue1">The catalogue1.</param>
        /// <param name="catalogue2">The catalogue2.</param>
        /// <returns>System.Boolean.</returns>
        public bool ValidateDefinitionExist(SelraTorFunctionBlockCatalogue catalogue1, SelraTorFunctionBlockCatalogue catalogue2)
        {
            // The match ignores order: a definition built for (A, B) returns true for (A, B) and
            // for (B, A). A given catalogue only has to match either side, so (A, A) also returns
            // true.
            if ((mFunctionBlockCatalogue1.IsSameCatalogue(catalogue1) || mFunctionBlockCatalogue2.IsSameCatalogue(catalogue1))
                && (mFunctionBlockCatalogue2.IsSameCatalogue(catalogue2) || mFunctionBlockCatalogue1.IsSameCatalogue(catalogue2)))
                return true;
            return false;
        }
        /// <summary>
        /// Creates the specified name.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="description">The description.</param>
        /// <param name="catalogues">The catalogues.</param>
        /// <param name="settings">The settings.</param>
        /// <returns>ReplaceDefinition.</returns>
        public static ReplaceDefinition Create(string name, string description, RelationItem<SelraTorConnectorCatalogue>[] catalogues, RelationItem<DataRow>[] settings)
        {

            // Both catalogues are taken from the first pair whose sides are both set, and every
            // later pair must use these same instances.
            SelraTorFunctionBlockCatalogue originalCatalogue = null, replaceCatalogue = null;
            var cconnector = new List<SelraTorConnectorCatalogue>();
            foreach (var connectorCatalogue in catalogues)
            {
                if (connectorCatalogue.Item1 == null || connectorCatalogue.Item2 == null)
                    continue;
                if (originalCatalogue == null)
                    originalCatalogue = connectorCatalogue.Item1.FunctionBlockCatalogue;
                if (replaceCatalogue == null)
                    replaceCatalogue = connectorCatalogue.Item2.FunctionBlockCatalogue;
                // Identity is checked by reference, which is stricter than IsSameCatalogue: two
                // equal but separate catalogue objects fail here.
                if (!ReferenceEquals(originalCatalogue, connectorCatalogue.Item1.FunctionBlockCatalogue) || !ReferenceEquals(replaceCatalogue, connectorCatalogue.Item2.FunctionBlockCatalogue))
                    throw new ArgumentException("All connectors form the same block catalog are not used to replace function blocks.");
                // One list holds connectors from both sides, so a connector may occur in only one
                // pair. For pairs (a, x) and (a, y), the second pair throws on a.
                if (cconnector.Contains(connectorCatalogue.Item1))
                    throw new ArgumentException("Duplicate item");
                cconnector.Add(connectorCatalogue.Item1);
                if (cconnector.Contains(connectorCatalogue.Item2))
                    throw new ArgumentException("Duplicate item");
                cconnector.Add(connectorCatalogue.Item2);
                // An input may only be paired with an input, and an output only with an output.
                if (connectorCatalogue.Item1.IsInput != connectorCatalogue.Item2.IsInput)
                    throw new ArgumentException("Inputs and outputs are connected");
                // The data type check between the two connectors is delegated to SelraTorElements.
                SelraTorElements.CompatibilityOfDataType(connectorCatalogue.Item1, connectorCatalogue.Item2);
            }
            // The setting table serves as the reference schema. The row created below is never
            // added to it and is dropped when the table is disposed.
            using (var settingTable = SelraTorFunctionBlockConfiguration.CreateSettingDataTable())
            {
                foreach (var setting in settings)
                {
                    if (setting.Item1 == null || setting.Item2 == null)
                        continue;
                    // Rows must belong to a table, because the column comparisons read the schema
                    // from the row's table.
                    if (setting.Item1.Table == null || setting.Item2.Table == null)
                        throw new ArgumentException("setting.Item1.Table == null || setting.Item2.Table == null");
                    if (setting.Item1.Table.Columns.Count != setting.Item2.Table.Columns.Count)
                        throw new ArgumentException("setting.Item1.Table.Columns.Count != setting.Item2.Table.Columns.Count");
                    if (settingTable.Columns.Count != setting.Item1.Table.Columns.Count)
                        throw new ArgumentException("setting.Item1.Table.Columns.Count != mSetting1.Columns.Count");
                    // Assigning each side's values to a detached row makes the DataRow run its own
                    // value checks against the setting schema before anything is stored.
                    var row = settingTable.NewRow();
                    row.ItemArray = setting.Item1.ItemArray;
                    row.ItemArray = setting.Item2.ItemArray;
                }
            }
            // Construction happens only after every pair has passed validation, so a failing input
            // leaves no partly filled definition behind.
            var od = new ReplaceDefinition(name, description, originalCatalogue, replaceCatalogue);
            foreach (var connectorCatalogue in catalogues)
                od.AddRead(connectorCatalogue.Item1, connectorCatalogue.Item2);
            foreach (var setting in settings)
                od.AddSetting(setting.Item1, setting.Item2);
            return od;
        }

        /// <summary>
        /// Swaps each stored connector for the connector with the same name and direction in the
        /// given catalogues, so the pairs point to those catalogue instances instead of the ones
        /// used at creation.
        /// </summary>
        internal void RestrictBlockCatalogues(SelraTorFunctionBlockCatalogue original, SelraTorFunctionBlockCatalogue replace)
        {
            // Both catalogues are needed, because every pair is rebound on both sides.
            if (original == null || replace == null)
                throw new ArgumentException("Wrong catalog");
            foreach (var connectorCatalogue in mConnectorCatalogues)
            {
                // The IsInput flag of the current connector decides whether to look the name up
                // among inputs or outputs.
                if (connectorCatalogue.Item1.IsInput)
                    connectorCatalogue.Item1 = original.GetConnectorInputByName(connectorCatalogue.Item1.Name);
                else
                    connectorCatalogue.Item1 = original.GetConnectorOutputByName(connectorCatalogue.Item1.Name);
                if (connectorCatalogue.Item2.IsInput)
                    connectorCatalogue.Item2 = replace.GetConnectorInputByName(connectorCatalogue.Item2.Name);
                else
                    connectorCatalogue.Item2 = replace.GetConnectorOutputByName(connectorCatalogue.Item2.Name);
            }
        }

        /// <summary>
        /// Returns a copy of the definition in which every connector relation and every setting
        /// relation occurs once.
        /// </summary>
        internal static ReplaceDefinition CheckAndCorrectDuplicateRelationItems(ReplaceDefinition definition)
        {
            // The copy keeps the name, description and both catalogues and starts with empty
            // lists, so each pair is added only if it is not already present.
            var rd = new ReplaceDefinition(definition.Name, definition.Description, definition.FunctionBlockCatalogue1, definition.FunctionBlockCatalogue2);
            // Connector pairs are compared side by side with ==, and the order of the first
            // occurrences is kept.
            foreach (var connectorCatalogue in definition.mConnectorCatalogues)
                if (!rd.mConnectorCatalogues.Exists(x => x.Item1 == connectorCatalogue.Item1 && x.Item2 == connectorCatalogue.Item2))
                    rd.AddRead(connectorCatalogue.Item1, connectorCatalogue.Item2);
            // Settings are compared element by element with SequenceEqual, so two separate arrays
            // holding the same values, such as [1, "a"] to [2, "b"] listed twice, are kept once.
            foreach (var setting in definition.mSettings)
                if (!rd.mSettings.Exists(x => System.Linq.Enumerable.SequenceEqual(x.Item1, setting.Item1) && System.Linq.Enumerable.SequenceEqual(x.Item2, setting.Item2)))
                    rd.AddSetting(setting.Item1, setting.Item2);
            return rd;
        }
        /// <summary>
        /// Swaps the roles of the two catalogues and the sides of every connector and setting pair,
        /// so the result maps the replacement back onto the original. Inverting twice gives the
        /// original order again.
        /// </summary>
        internal static ReplaceDefinition Invert(ReplaceDefinition definition)
        {
            var rd = new ReplaceDefinition(definition.Name, definition.Description, definition.FunctionBlockCatalogue2, definition.FunctionBlockCatalogue1);
            foreach (var connectorCatalogue in definition.mConnectorCatalogues)
                rd.AddRead(connectorCatalogue.Item2, connectorCatalogue.Item1);
            foreach (var setting in definition.mSettings)
                rd.AddSetting(setting.Item2, setting.Item1);
            return rd;
        }
        #endregion
    }


    /// <summary>
    /// Resolves serialized type names by combining them with their assembly name.
    /// </summary>
    public class ReplaceDefinitionBinder : SerializationBinder
    {
        #region Implementation of SerializationBinder

        /// <summary>
        /// When overridden in a derived class, controls the binding of a serialized object to a type.
        /// </summary>
        /// <param name="assemblyName">Specifies the <see cref="T:System.Reflection.Assembly"/> name of the serialized object.</param>
        /// <param name="typeName">Specifies the <see cref="T:System.Type"/> name of the serialized object.</param>
        /// <returns>The type of the object the formatter creates a new instance of.</returns>
        public override Type BindToType(string assemblyName, string typeName)
        {
            // Builds an assembly-qualified name in the form "TypeName, AssemblyName". Type.GetType
            // returns null when no such type can be loaded.
            return Type.GetType(typeName + ", " + assemblyName);
        }

        #endregion
    }
    #endregion
}
