/*
 * Holds one function block made from a catalogue, with its connectors, client and run settings.
 * The constructor builds one connector for each of the catalogue's input and output connector
 * catalogues and attaches the block to its client. Property setters return early when the value is
 * unchanged, check the new value, store it and then notify the Elements object. AssignClient keeps
 * the client's block list in step with mClient. ApplyDriver loads a driver component from a
 * library file, and Dispose disposes the catalogue's driver. After deserialization, null
 * collections on the base class are replaced through reflection, and an empty ID gets a new Guid.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;

    /// <summary>
    /// Represents a function block within a <see cref="SelraTorElements"/> design document: an
    /// instance of a <see cref="SelraTorFunctionBlockCatalogue"/> with one connector per connector
    /// catalogue, placed in a container and run by a client.
    /// </summary>
    [Serializable]
    public sealed class SelraTorFunctionBlock : DesignBlock, IDeserializationCallback, IDisposable
    {
        /// <summary>
        /// Set once in the constructor and never null after it returns, so Driver, RunMode and
        /// ApplyDriver use it without a null check.
        /// </summary>
        private readonly SelraTorFunctionBlockCatalogue mCatalogue;

        /// <summary>
        /// Changed only through AssignClient, so the old and new clients' block lists are updated
        /// together with this field.
        /// </summary>
        private SelraTorClient mClient;

        private Guid mID = Guid.NewGuid();

        /// <summary>
        /// Taken from a running counter on Elements; see the constructor.
        /// </summary>
        private int mIDSimple;

        private SelraTorRunMode mRunMode = SelraTorRunMode.Always;

        private SelraTorEventMode mEventMode = SelraTorEventMode.None;

        private int mCyclePriority;

        private int mCycleOffset;

        /// <summary>
        /// Defaults to 1, which runs the block every cycle; the setter rejects anything below 1.
        /// </summary>
        private int mCycleFrequency = 1;

        /// <summary>
        /// Creates the block with one connector per input and output catalogue and registers it
        /// with the client. The base constructor has already put it into the parent.
        /// </summary>
        internal SelraTorFunctionBlock(string name, SelraTorFunctionBlockCatalogue catalogue, SelraTorContainer parent,
            SelraTorClient client, PointF location) : base(name, parent)
        {
            // The catalogue is checked before any field is set; a null catalogue throws
            // ArgumentException rather than ArgumentNullException.
            mCatalogue = catalogue ?? throw new ArgumentException(@"The catalogue of a function block can not be null.");

            mLocation = location;
            mBackColor = SelraTorFunctionBlockCatalogue.DefaultBackColor;
            mForeColor = SelraTorFunctionBlockCatalogue.DefaultForeColor;
            mDescription = catalogue.Description;
            // Pre-increment advances the shared counter first and stores the new value. For
            // example, a counter at 4 becomes 5 and this block gets 5.
            mIDSimple = ++Elements.OngoingFunctionBlockID;

            // Connectors are added in catalogue order, so input connector i belongs to catalogue
            // input i. Outputs follow the same rule.
            foreach (var connectorCatalogue in catalogue.ConnectorInputs)
                mConnectorInputs.Add(new SelraTorConnector(this, connectorCatalogue));

            foreach (var connectorCatalogue in catalogue.ConnectorOutputs)
                mConnectorOutputs.Add(new SelraTorConnector(this, connectorCatalogue));

            // sendEvents is false, so building the block raises no client events. A null client
            // leaves the block unassigned.
            if (client != null)
                AssignClient(client, false);
        }

        [Category("Data"), Description("Get parent instance.")]
        public override SelraTorContainer Parent
        {
            get => mParent;
            internal set
            {
                // Assigning the same container again raises no change notification.
                if (mParent == value)
                    return;

                mParent = value;

                Elements.OnFunctionBlockChanged(this, nameof(Parent));
            }
        }

        [Category("Data"), Description("Get the catalogue of the function block.")]
        public SelraTorFunctionBlockCatalogue Catalogue => mCatalogue;

        [Category("Data"), Description("Get the driver of the function block's catalogue.")]
        public SelraTorDriver Driver => mCatalogue.Driver;

        [Category("Data"), Description("Get the client the function block runs on.")]
        public SelraTorClient Client => mClient;

        [Category("Data"), Description("Get or sets the unique identifier.")]
        public Guid ID
        {
            get => mID;
            set => mID = value;
        }

        [Category("Data"), Description("Get or sets the simple identifier.")]
        public int IDSimple
        {
            get => mIDSimple;
            set => mIDSimple = value;
        }

        /// <summary>
        /// True during the first cycle of the block's client.
        /// </summary>
        [Browsable(false)]
        public bool IsFirstRun => mClient != null && mClient.IsFirstRun;

        [Category("Runtime"), Description("Get or sets when the function block runs.")]
        public SelraTorRunMode RunMode
        {
            get => mRunMode;
            set
            {
                if (mRunMode == value)
                    return;

                // An empty ValidRunModes list allows every mode. For example, with the list
                // {Always}, any other value throws here and the mode stays unchanged.
                if (mCatalogue.ValidRunModes.Count > 0 && !mCatalogue.ValidRunModes.Contains(value))
                    throw new ArgumentException(@"The run mode " + value + @" is not valid for " + mCatalogue.ToStringWithNamespace() + @".");

                // The label passed is "catalogue name block name". This check runs before the
                // field is assigned, so a throw leaves the old mode in place.
                SelraTorElements.CheckModify(mClient, mCatalogue.Name + " " + Name);

                var old = mRunMode;
                mRunMode = value;

                // Unlike the other setters, this one raises a typed event that carries both the
                // old and the new value, not just a property name.
                Elements.OnRunModeChanged(new Events.ValueChangedEventArgs<SelraTorFunctionBlock, SelraTorRunMode>(this, old, value));
            }
        }

        [Category("Runtime"), Description("Get or sets which connectors send events.")]
        public SelraTorEventMode EventMode
        {
            get => mEventMode;
            set
            {
                if (mEventMode == value)
                    return;

                mEventMode = value;

                Elements.OnFunctionBlockChanged(this, nameof(EventMode));
            }
        }

        [Category("Runtime"), Description("Get or sets the priority within a cycle.")]
        public int CyclePriority
        {
            get => mCyclePriority;
            set
            {
                if (mCyclePriority == value)
                    return;

                mCyclePriority = value;

                Elements.OnFunctionBlockChanged(this, nameof(CyclePriority));
            }
        }

        [Category("Runtime"), Description("Get or sets the number of cycles before the first run.")]
        public int CycleOffset
        {
            get => mCycleOffset;
            set
            {
                if (mCycleOffset == value)
                    return;

                // Zero is allowed and means no delay. A negative value throws before the field
                // changes.
                if (value < 0)
                    throw new ArgumentOutOfRangeException(nameof(CycleOffset));

                mCycleOffset = value;

                Elements.OnFunctionBlockChanged(this, nameof(CycleOffset));
            }
        }

        [Category("Runtime"), Description("Get or sets that the function block runs every n-th cycle.")]
        public int CycleFrequency
        {
            get => mCycleFrequency;
            set
            {
                if (mCycleFrequency == value)
                    return;

                // For example, 3 runs the block every third cycle. Zero or a negative value
                // throws.
                if (value < 1)
                    throw new ArgumentOutOfRangeException(nameof(CycleFrequency));

                mCycleFrequency = value;

                Elements.OnFunctionBlockChanged(this, nameof(CycleFrequency));
            }
        }

        /// <summary>
        /// The input connectors (name used in change notifications).
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.IReadOnlyList<SelraTorConnector> InputConnectors => ConnectorInputs;

        /// <summary>
        /// The output connectors (name used in change notifications).
        /// </summary>
        [Browsable(false)]
        public System.Collections.Generic.IReadOnlyList<SelraTorConnector> OutputConnectors => ConnectorOutputs;

        public override string ToString() => Name;

        /// <summary>
        /// True when the block is of the given catalogue.
        /// </summary>
        public static bool IsSameCatalogue(SelraTorFunctionBlock functionBlock, SelraTorFunctionBlockCatalogue catalogue) =>
            functionBlock != null && functionBlock.Catalogue.IsSameCatalogue(catalogue);

        /// <summary>
        /// Moves the block to another client (or to none). Returns true when the client changed.
        /// </summary>
        internal bool AssignClient(SelraTorClient client, bool sendEvents)
        {
            // When the client is the same, including when both are null, nothing changes, no
            // events are raised and the method returns false.
            if (mClient == client)
                return false;

            // The block is removed from the old client before the field changes and is added to
            // the new client only afterwards. Either step is skipped when that client is null.
            mClient?.RemoveFunctionBlocks(sendEvents, this);

            mClient = client;

            mClient?.AddFunctionBlocks(sendEvents, this);

            return true;
        }

        /// <summary>
        /// Copies the values of the original: its block properties (see <see cref="CloneProperties"/>)
        /// and the settings of every connector whose catalogue name and direction match.
        /// </summary>
        public void Clone(SelraTorFunctionBlock original, bool cloneLocation)
        {
            // Block properties are copied first, then the connector settings. A null original
            // throws inside CloneProperties before the loop can dereference it.
            CloneProperties(original, cloneLocation);

            foreach (var connector in original.ConnectorInputs.Concat(original.ConnectorOutputs))
            {
                // The matching connector is found by catalogue name and direction. Connectors of
                // the original with no counterpart here give null and are skipped.
                var own = this[connector.Catalogue.Name, connector.IsInput];

                own?.Clone(connector);
            }
        }

        /// <summary>
        /// Copies the block properties of the original: description, colors, categories, run
        /// mode, event mode and cycle settings, and the location when asked for.
        /// </summary>
        public void CloneProperties(SelraTorFunctionBlock original, bool cloneLocation)
        {
            if (original == null)
                throw new ArgumentException(@"The original function block can not be null.");

            mDescription = original.Description;
            mBackColor = original.BackColor;
            mForeColor = original.ForeColor;

            // Clearing first means the original's categories replace this block's categories
            // instead of being merged with them.
            mCategories.Clear();

            foreach (var category in original.Categories)
                mCategories.Add(category);

            if (cloneLocation)
                mLocation = original.Location;

            // These fields are written directly, which bypasses the setters' ValidRunModes check,
            // range checks, CheckModify and change notifications.
            mRunMode = original.RunMode;
            mEventMode = original.EventMode;
            mCyclePriority = original.CyclePriority;
            mCycleOffset = original.CycleOffset;
            mCycleFrequency = original.CycleFrequency;
        }

        /// <summary>
        /// Loads the component of the block's driver from the given folder, if the catalogue has
        /// a driver whose component is not loaded yet.
        /// </summary>
        internal void ApplyDriver(string folder)
        {
            var driver = mCatalogue.Driver;

            // The method returns without doing anything when the catalogue has no driver, its
            // component is already loaded, or its library name is blank.
            if (driver == null || driver.Instance != null || string.IsNullOrWhiteSpace(driver.DllName))
                return;

            // A rooted library name is used as it is. A relative name is combined with folder, and
            // a null folder is treated as empty, so the name stays relative to the working
            // directory.
            var fileName = Path.IsPathRooted(driver.DllName) ? driver.DllName : Path.Combine(folder ?? string.Empty, driver.DllName);

            if (!File.Exists(fileName))
                throw new FileNotFoundException(@"The driver library of " + mCatalogue.ToStringWithNamespace() + @" was not found.", fileName);

            // Every type in the assembly is scanned, and the first one found that implements
            // ISelraTorComponent and is not abstract is used. Interfaces count as abstract, so
            // they are excluded.
            var type = Assembly.LoadFrom(fileName).GetTypes()
                .FirstOrDefault(t => !t.IsAbstract && typeof(ISelraTorComponent).IsAssignableFrom(t));

            if (type == null)
                throw new ArgumentException(@"The driver library " + fileName + @" has no SelraTor component.");

            // Activator.CreateInstance needs a public parameterless constructor on the found type.
            driver.Instance = (ISelraTorComponent)Activator.CreateInstance(type);
        }

        /// <summary>
        /// Releases the runtime state of the block: the loaded driver component.
        /// </summary>
        public void Dispose()
        {
            // The driver belongs to the catalogue, so disposing any block disposes it for every
            // block that shares that catalogue object.
            mCatalogue.Driver?.Dispose();
        }

        /// <summary>
        /// Collections missing from older files are replaced with empty ones; a missing Guid gets
        /// a new one.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // The fields are looked up on DesignBlock with non-public instance flags, not on this
            // class.
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
            var type = typeof(DesignBlock);

            if (mConnectorInputs == null)
                type.GetField(nameof(mConnectorInputs), flags).SetValue(this, new System.Collections.ObjectModel.Collection<SelraTorConnector>());

            if (mConnectorOutputs == null)
                type.GetField(nameof(mConnectorOutputs), flags).SetValue(this, new System.Collections.ObjectModel.Collection<SelraTorConnector>());

            if (mCategories == null)
                type.GetField(nameof(mCategories), flags).SetValue(this, new System.Collections.ObjectModel.Collection<string>());

            if (mLayers == null)
                type.GetField(nameof(mLayers), flags).SetValue(this, new System.Collections.ObjectModel.Collection<SelraTorLayer>());

            // The jump label maps are keyed by connector and are restored as empty dictionaries of
            // the same shape.
            if (jumpLabelInputs == null)
                type.GetField(nameof(jumpLabelInputs), flags).SetValue(this, new System.Collections.Generic.Dictionary<SelraTorConnector, System.Collections.Generic.List<JumpLabelInput>>());

            if (jumpLabelOutputs == null)
                type.GetField(nameof(jumpLabelOutputs), flags).SetValue(this, new System.Collections.Generic.Dictionary<SelraTorConnector, System.Collections.Generic.List<JumpLabelOutput>>());

            if (jumpLabelPublished == null)
                type.GetField(nameof(jumpLabelPublished), flags).SetValue(this, new System.Collections.Generic.Dictionary<SelraTorConnector, JumpLabelPublished>());

            // A Guid.Empty ID gets a fresh Guid here, so two such blocks still end up with
            // different IDs.
            if (mID == Guid.Empty)
                mID = Guid.NewGuid();
        }
    }
}
