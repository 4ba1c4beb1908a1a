using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// Catalogue (type) of a function block: its name within a namespace, its input and output
    /// connector catalogues, the settings configuration, the driver it needs and the pictures and
    /// documentation shown in the editor. Function blocks are created from it.
    /// </summary>
    [Serializable]
    public sealed class SelraTorFunctionBlockCatalogue : IDeserializationCallback
    {
        private string mName;

        private string mNamespace;

        private string mDescription;

        private string mCategory;

        private string mConfiguration;

        private string mDllWizard;

        private SelraTorDriver mDriver;

        private TargetClientTypes mTargetClientType;

        private Image mCataloguePicture;

        private Image mFunctionBlockPicture;

        private SelraTorFunctionBlockCatalogueDocumentation mDocumentation = new SelraTorFunctionBlockCatalogueDocumentation();

        private readonly Collection<SelraTorConnectorCatalogue> mConnectorInputs = new Collection<SelraTorConnectorCatalogue>();

        private readonly Collection<SelraTorConnectorCatalogue> mConnectorOutputs = new Collection<SelraTorConnectorCatalogue>();

        private readonly Collection<SelraTorRunMode> mValidRunModes = new Collection<SelraTorRunMode>();

        /// <summary>
        /// Returns the default skin color of function blocks, which is <see cref="Color.White"/>.
        /// </summary>
        public static Color DefaultBackColor => Color.White;

        /// <summary>
        /// Returns the default text color of function blocks, which is <see cref="Color.Black"/>.
        /// </summary>
        public static Color DefaultForeColor => Color.Black;

        public SelraTorFunctionBlockCatalogue(string nameSpace, string name)
        {
            Namespace = nameSpace;
            Name = name;
        }

        [Category("Data"), Description("Get or sets the name of the catalogue.")]
        public string Name
        {
            get => mName;
            set => mName = value?.Trim();
        }

        [Category("Data"), Description("Get or sets the namespace of the catalogue.")]
        public string Namespace
        {
            get => mNamespace;
            set => mNamespace = value?.Trim();
        }

        [Category("Data"), Description("Get or sets the description.")]
        public string Description
        {
            get => mDescription;
            set => mDescription = value?.Trim();
        }

        [Category("Data"), Description("Get or sets the category shown in the editor's toolbox.")]
        public string Category
        {
            get => mCategory;
            set => mCategory = value?.Trim();
        }

        /// <summary>
        /// The XML of the settings table (see <see cref="SelraTorFunctionBlockConfiguration"/>).
        /// </summary>
        [Category("Data"), Description("Get or sets the settings configuration (XML).")]
        public string Configuration
        {
            get => mConfiguration;
            set => mConfiguration = value;
        }

        [Category("Data"), Description("Get or sets the file name of the wizard library of the catalogue.")]
        public string DllWizard
        {
            get => mDllWizard;
            set => mDllWizard = value?.Trim();
        }

        [Category("Data"), Description("Get or sets the driver of the catalogue.")]
        public SelraTorDriver Driver
        {
            get => mDriver;
            set => mDriver = value;
        }

        [Category("Data"), Description("Flag, whether the catalogue needs a driver.")]
        public bool IsDriver => mDriver != null;

        [Category("Data"), Description("Get or sets the client type the catalogue runs on.")]
        public TargetClientTypes TargetClientType
        {
            get => mTargetClientType;
            set => mTargetClientType = value;
        }

        [Category("Appearance")]
        public Image CataloguePicture
        {
            get => mCataloguePicture;
            set => mCataloguePicture = value;
        }

        [Category("Appearance")]
        public Image FunctionBlockPicture
        {
            get => mFunctionBlockPicture;
            set => mFunctionBlockPicture = value;
        }

        [Category("Data")]
        public SelraTorFunctionBlockCatalogueDocumentation Documentation => mDocumentation;

        [Category("Data")]
        public IReadOnlyList<SelraTorConnectorCatalogue> ConnectorInputs => mConnectorInputs;

        [Category("Data")]
        public IReadOnlyList<SelraTorConnectorCatalogue> ConnectorOutputs => mConnectorOutputs;

        /// <summary>
        /// The run modes a block of this catalogue may take. Empty means every mode.
        /// </summary>
        [Category("Data")]
        public IList<SelraTorRunMode> ValidRunModes => mValidRunModes;

        /// <summary>
        /// A convenience indexer for the connector catalogue of the given name and direction.
        /// </summary>
        public SelraTorConnectorCatalogue this[string name, bool isInput = true] =>
            isInput ? GetConnectorInputByName(name) : GetConnectorOutputByName(name);

        /// <summary>
        /// Adds a connector catalogue to the inputs or outputs, as its <see cref="SelraTorConnectorCatalogue.IsInput"/> says.
        /// </summary>
        public SelraTorConnectorCatalogue AddConnector(string name, bool isInput, SelraTorDataType dataType, string defaultValue = null)
        {
            var connector = new SelraTorConnectorCatalogue(this)
            {
                Name = name,
                IsInput = isInput,
                DataType = dataType,
                DefaultValue = defaultValue
            };

            if (isInput)
                mConnectorInputs.Add(connector);
            else
                mConnectorOutputs.Add(connector);

            return connector;
        }

        public SelraTorConnectorCatalogue GetConnectorInputByName(string name) =>
            mConnectorInputs.FirstOrDefault(c => string.Compare(c.Name, name, StringComparison.OrdinalIgnoreCase) == 0);

        public SelraTorConnectorCatalogue GetConnectorOutputByName(string name) =>
            mConnectorOutputs.FirstOrDefault(c => string.Compare(c.Name, name, StringComparison.OrdinalIgnoreCase) == 0);

        public override string ToString() => mName;

        public string ToStringWithNamespace() => mNamespace + "." + mName;

        /// <summary>
        /// The catalogue's documentation text (plain or RTF) in the current UI language: an exact
        /// culture match first, then the same language, then the first text; without any, the
        /// catalogue's description.
        /// </summary>
        public static string GetDescription(SelraTorFunctionBlockCatalogue catalogue)
        {
            var texts = catalogue.Documentation.Descriptions;
            var ui = System.Globalization.CultureInfo.CurrentUICulture;
            var text = texts.FirstOrDefault(l => string.Equals(l.Culture, ui.Name, StringComparison.OrdinalIgnoreCase))
                       ?? texts.FirstOrDefault(l => l.Culture != null && l.Culture.StartsWith(ui.TwoLetterISOLanguageName, StringComparison.OrdinalIgnoreCase))
                       ?? texts.FirstOrDefault();
            return text?.Text ?? catalogue.Description;
        }

        /// <summary>
        /// The catalogue's text for a block's tooltip: its plain description (the documentation
        /// may be RTF).
        /// </summary>
        public static string GetToolTip(SelraTorFunctionBlockCatalogue catalogue) => catalogue.Description;

        /// <summary>
        /// Two catalogues are the same when they have the same namespaced name (ignoring case),
        /// the same configuration, driver name and client type, and the same connector catalogues
        /// in the same order.
        /// </summary>
        public bool IsSameCatalogue(SelraTorFunctionBlockCatalogue catalogue)
        {
            if (catalogue == null)
                return false;

            if (catalogue == this)
                return true;

            if (string.Compare(ToStringWithNamespace(), catalogue.ToStringWithNamespace(), StringComparison.OrdinalIgnoreCase) != 0)
                return false;

            if (string.Compare(mConfiguration, catalogue.mConfiguration, StringComparison.Ordinal) != 0 ||
                string.Compare(mDriver?.Name, catalogue.mDriver?.Name, StringComparison.OrdinalIgnoreCase) != 0 ||
                mTargetClientType != catalogue.mTargetClientType)
                return false;

            if (mConnectorInputs.Count != catalogue.mConnectorInputs.Count ||
                mConnectorOutputs.Count != catalogue.mConnectorOutputs.Count)
                return false;

            for (var i = 0; i < mConnectorInputs.Count; i++)
                if (!mConnectorInputs[i].IsSameCatalogue(catalogue.mConnectorInputs[i]))
                    return false;

            for (var i = 0; i < mConnectorOutputs.Count; i++)
                if (!mConnectorOutputs[i].IsSameCatalogue(catalogue.mConnectorOutputs[i]))
                    return false;

            return true;
        }

        /// <summary>
        /// Lists stored as null by older files are replaced with empty ones.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var type = typeof(SelraTorFunctionBlockCatalogue);

            if (mConnectorInputs == null)
                type.GetField(nameof(mConnectorInputs), flags).SetValue(this, new Collection<SelraTorConnectorCatalogue>());

            if (mConnectorOutputs == null)
                type.GetField(nameof(mConnectorOutputs), flags).SetValue(this, new Collection<SelraTorConnectorCatalogue>());

            if (mValidRunModes == null)
                type.GetField(nameof(mValidRunModes), flags).SetValue(this, new Collection<SelraTorRunMode>());

            if (mDocumentation == null)
                mDocumentation = new SelraTorFunctionBlockCatalogueDocumentation();
        }
    }
}
