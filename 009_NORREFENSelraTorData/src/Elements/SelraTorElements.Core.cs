/*
 * Holds the element lists of a SelraTor project, along with its root container, project settings
 * and a wide set of change events, and provides the internal raisers that element classes call
 * when something changes. Most raisers follow one pattern. They return at once while
 * SuppressEvents is set, invoke their specific event inside try, and in finally pass on to a
 * broader raiser, so a chain usually ends in OnDesignChanged and DesignChanged. All events are
 * marked NonSerialized, so subscribers are not stored with the project and have to be attached
 * again after loading. PrepareForSerialization prunes the connector lists before saving, and
 * OnLoaded runs Initialize with events suppressed before raising Loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Diagnostics;
using System.Linq;
using System.Runtime.Serialization;
using NORREFEN.SelraTor.Data.Elements.Events;

namespace NORREFEN.SelraTor.Data.Elements
{
    /// <summary>
    /// Core of the SelraTor project document: the element collections, the root container, the
    /// project properties and the change events that the other partial files raise.
    /// </summary>
    [Serializable]
    public sealed partial class SelraTorElements : IDeserializationCallback
    {
        #region Fields

        /// <summary>
        /// The element lists are internal, so the other partial files and the element classes add
        /// and remove items directly. The public properties below expose the same list objects,
        /// typed only as IEnumerable.
        /// </summary>
        internal readonly List<SelraTorClient> mElementClients = new List<SelraTorClient>();
        internal readonly List<SelraTorFunctionBlock> mElementFunctionBlocks = new List<SelraTorFunctionBlock>();
        internal readonly List<SelraTorFunctionBlockCatalogue> mElementFunctionBlockCatalogues = new List<SelraTorFunctionBlockCatalogue>();
        internal readonly List<SelraTorConnectorCatalogue> mElementConnectorCatalogues = new List<SelraTorConnectorCatalogue>();
        internal readonly List<SelraTorConnector> mElementConnectors = new List<SelraTorConnector>();
        /// <summary>
        /// Meant as a subset of mElementConnectors. PrepareForSerialization drops any entry that is
        /// not also in mElementConnectors, and OnConnectorsDeleted removes deleted connectors from
        /// here.
        /// </summary>
        internal readonly List<SelraTorConnector> mElementPublishedConnectors = new List<SelraTorConnector>();
        /// <summary>
        /// The root container is put in this list by the constructor, so loops over all containers,
        /// such as the one in Initialize, include it.
        /// </summary>
        internal readonly List<SelraTorContainer> mElementContainers = new List<SelraTorContainer>();
        internal readonly List<SelraTorTextLabel> mElementTextLabels = new List<SelraTorTextLabel>();
        internal readonly List<SelraTorLayer> mElementLayers = new List<SelraTorLayer>();
        internal readonly List<SelraTorVariable> mElementVariables = new List<SelraTorVariable>();
        internal readonly List<SelraTorDriver> mElementDrivers = new List<SelraTorDriver>();
        internal readonly List<string> mElementCategories = new List<string>();
        /// <summary>
        /// Exposed only through the read-only WizardProperties view, so outside code can read
        /// entries but not add them through that property.
        /// </summary>
        private readonly Dictionary<string, object> mWizardProperties = new Dictionary<string, object>();

        /// <summary>
        /// Readonly, so it is assigned once in the constructor and cannot be replaced later.
        /// </summary>
        private readonly SelraTorContainer mRootContainer;
        /// <summary>
        /// Saved with the project. OpenLayers never adds this layer to mElementLayers, even when a
        /// design block lists it.
        /// </summary>
        private SelraTorLayer mNotAssignedLayer;
        private ProjectInformation mInformation = new ProjectInformation();
        private string mCommunicationGroup;
        private Version mFileVersion;

        /// <summary>
        /// These three fields are not written to the file. After deserialization the file name and
        /// the active layer are null and SuppressEvents is false, until code sets them again.
        /// </summary>
        [NonSerialized] private string mConfigFileName;
        [NonSerialized] private bool mSuppressEvents;
        [NonSerialized] private SelraTorLayer mActiveLayer;

        /// <summary>
        /// Running counters for the simple IDs of function blocks and connectors.
        /// </summary>
        internal int OngoingFunctionBlockID;
        /// <summary>
        /// Both counters are serialized with the project, so numbering carries on from the stored
        /// values after a load instead of starting again at zero.
        /// </summary>
        internal int OngoingConnectorID;

        #endregion

        #region Constructor

        /// <summary>
        /// Creates an empty project with its root container.
        /// </summary>
        public SelraTorElements()
        {
            // SelraTorContainer.Create is given this project, and the returned container becomes
            // both the readonly root and the first entry of mElementContainers.
            mRootContainer = SelraTorContainer.Create(this);
            mElementContainers.Add(mRootContainer);
            // A new project is stamped with ActualFileVersion. A deserialized project skips the
            // constructor and keeps whatever version the file stored.
            mFileVersion = ActualFileVersion;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Each property returns the live list, not a copy. If the project adds or removes an
        /// element while a caller is enumerating, List's version check throws
        /// InvalidOperationException. Browsable(false) hides these from property grids.
        /// </summary>
        [Browsable(false)] public IEnumerable<SelraTorClient> ElementClients => mElementClients;
        [Browsable(false)] public IEnumerable<SelraTorFunctionBlock> ElementFunctionBlocks => mElementFunctionBlocks;
        [Browsable(false)] public IEnumerable<SelraTorFunctionBlockCatalogue> ElementFunctionBlockCatalogues => mElementFunctionBlockCatalogues;
        [Browsable(false)] public IEnumerable<SelraTorConnector> ElementConnectors => mElementConnectors;
        [Browsable(false)] public IEnumerable<SelraTorConnector> ElementPublishedConnectors => mElementPublishedConnectors;
        [Browsable(false)] public IEnumerable<SelraTorContainer> ElementContainers => mElementContainers;
        [Browsable(false)] public IEnumerable<SelraTorTextLabel> ElementTextLabels => mElementTextLabels;
        [Browsable(false)] public IEnumerable<SelraTorLayer> ElementLayers => mElementLayers;
        [Browsable(false)] public IEnumerable<SelraTorVariable> ElementVariables => mElementVariables;
        [Browsable(false)] public IEnumerable<SelraTorDriver> ElementDrivers => mElementDrivers;
        [Browsable(false)] public IReadOnlyDictionary<string, object> WizardProperties => mWizardProperties;

        /// <summary>
        /// The top container; every design item lies in it or in one of its children.
        /// </summary>
        [Browsable(false)] public SelraTorContainer RootContainer => mRootContainer;

        /// <summary>
        /// The layer that holds the design blocks which belong to no other layer (null until
        /// <see cref="CreateNotAssignedLayer"/> is called).
        /// </summary>
        [Browsable(false)] public SelraTorLayer NotAssignedLayer => mNotAssignedLayer;

        /// <summary>
        /// The layer new design blocks are drawn on in the editor.
        /// </summary>
        [Browsable(false)]
        public SelraTorLayer ActiveLayer
        {
            // Changing the active layer raises no event and marks nothing as changed, and the
            // value is not saved with the project.
            get => mActiveLayer;
            set => mActiveLayer = value;
        }

        /// <summary>
        /// While set, no change event is raised.
        /// </summary>
        [Browsable(false)]
        public bool SuppressEvents
        {
            // This is a plain flag with no nesting count. Code that suppresses events has to save
            // and restore the previous value, as Initialize does. Otherwise an inner section that
            // resets it to false turns events back on for its caller too.
            get => mSuppressEvents;
            set => mSuppressEvents = value;
        }

        /// <summary>
        /// The file format version the project was last saved with (null for files older than
        /// the version field).
        /// </summary>
        [Browsable(false)]
        public Version FileVersion
        {
            // The setter is internal, so only the project assembly updates the stored format
            // version, for example after loading or saving.
            get => mFileVersion;
            internal set => mFileVersion = value;
        }

        /// <summary>
        /// The file the project was loaded from.
        /// </summary>
        [Browsable(false)]
        public string ConfigFileName
        {
            get => mConfigFileName;
            internal set => mConfigFileName = value;
        }

        /// <summary>
        /// The communication group, first part of every connection string.
        /// </summary>
        [Category("Data"), Description("Get or sets the communication group.")]
        public string CommunicationGroup
        {
            get => mCommunicationGroup;
            set
            {
                // Trimming runs before the comparison, so " G1 " and "G1" count as equal and raise
                // nothing. Null stays null. The ordinal comparison is case-sensitive, so "g1"
                // replacing "G1" is a change. Null to null is no change, but "" replacing null is
                // one.
                value = value?.Trim();

                if (string.Compare(mCommunicationGroup, value, StringComparison.Ordinal) == 0)
                    return;

                // The old value is captured before the field is overwritten, so the event
                // arguments carry both the old and the new value.
                var old = mCommunicationGroup;
                mCommunicationGroup = value;

                // The new value is stored even while events are suppressed. Only the notifications
                // are skipped.
                if (SuppressEvents)
                    return;

                // The finally block makes DesignChanged fire even when a CommunicationGroupChanged
                // subscriber throws. The exception then reaches the setter's caller.
                try
                {
                    CommunicationGroupChanged?.Invoke(this, new ValueChangedEventArgs<string>(old, value));
                }
                finally
                {
                    OnDesignChanged();
                }
            }
        }

        /// <summary>
        /// Project information: title, customer, creator, dates and tasks.
        /// </summary>
        [Category("Data")]
        public ProjectInformation Information => mInformation;

        /// <summary>
        /// Message for a connector that is not on a container's border.
        /// </summary>
        internal string ErrorInvalidConnectorName => Resources.ErrorInvalidConnectorName;

        #endregion

        #region Events

        // Project
        [field: NonSerialized] public event EventHandler DesignChanged;
        [field: NonSerialized] public event EventHandler ConfigurationChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<string>> CommunicationGroupChanged;
        [field: NonSerialized] public event EventHandler<CancelEventArgs> FileSaving;
        [field: NonSerialized] public event EventHandler FileSaved;
        [field: NonSerialized] public event EventHandler Loaded;
        [field: NonSerialized] public event Action<object, string> ElementPropertyChanged;

        // Catalogues and drivers
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlockCatalogue> CatalogueAdded;
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlockCatalogue> CatalogueChanged;
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlockCatalogue> CatalogueDeleted;
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlockCatalogue> FunctionBlockCreated;
        [field: NonSerialized] public event EventHandler<SelraTorDriver> DriverAdded;
        [field: NonSerialized] public event EventHandler<SelraTorDriver> DriverDeleted;

        // Clients
        [field: NonSerialized] public event EventHandler<SelraTorClient> ClientAdded;
        [field: NonSerialized] public event EventHandler<SelraTorClient> ClientChanged;
        [field: NonSerialized] public event EventHandler<SelraTorClient> ClientDeleted;
        [field: NonSerialized] public event Action<SelraTorClient, string> ClientConfigurationSettingChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorClient, string>> ClientPropertyChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorClient, string>> ClientNameChanged;

        // Function blocks
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlock> FunctionBlockAdded;
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlock> FunctionBlockRemoved;
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlock> FunctionBlockChanged;
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlock[]> FunctionBlocksAdded;
        [field: NonSerialized] public event EventHandler<SelraTorFunctionBlock[]> FunctionBlocksDeleted;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorFunctionBlock, string>> FunctionBlockPropertyChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorFunctionBlock, string>> FunctionBlockNameChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorFunctionBlock, SelraTorRunMode>> RunModeChanged;
        [field: NonSerialized] public event Action<SelraTorFunctionBlock, string> FunctionBlockPropertyUpdated;

        // Connectors
        [field: NonSerialized] public event EventHandler<SelraTorConnector> ConnectorChanged;
        [field: NonSerialized] public event Action<SelraTorConnector, string> ConnectorPropertyUpdated;
        [field: NonSerialized] public event EventHandler<IEnumerable<SelraTorConnector>> PublishedConnectorsAdded;
        [field: NonSerialized] public event EventHandler<IEnumerable<SelraTorConnector>> PublishedConnectorsRemoved;
        [field: NonSerialized] public event EventHandler<SelraTorConnector[]> ConnectorsDeleted;
        [field: NonSerialized] public event EventHandler<SelraTorConnector[]> DesignConnectorsChanged;
        [field: NonSerialized] public event EventHandler<SelraTorConnector[]> DesignConnectorsValuesChanged;

        // Text labels
        [field: NonSerialized] public event EventHandler<SelraTorTextLabel> TextLabelAdded;
        [field: NonSerialized] public event EventHandler<SelraTorTextLabel[]> TextLabelsAdded;
        [field: NonSerialized] public event EventHandler<SelraTorTextLabel> TextLabelChanged;
        [field: NonSerialized] public event EventHandler<SelraTorTextLabel[]> TextLabelsDeleted;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorTextLabel, string>> TextLabelPropertyChanged;
        [field: NonSerialized] public event Action<SelraTorTextLabel, string> TextLabelPropertyUpdated;

        // Variables (links)
        [field: NonSerialized] public event EventHandler<SelraTorVariable[]> VariablesAdded;
        [field: NonSerialized] public event EventHandler<SelraTorVariable[]> VariableAdded;
        [field: NonSerialized] public event EventHandler<SelraTorVariable[]> VariablesDeleted;
        [field: NonSerialized] public event EventHandler<SelraTorVariable> VariableChanged;
        [field: NonSerialized] public event Action<SelraTorVariable, string> VariablePropertyUpdated;

        // Layers
        [field: NonSerialized] public event EventHandler<SelraTorLayer> LayerAdded;
        [field: NonSerialized] public event EventHandler<SelraTorLayer> LayerDeleted;
        [field: NonSerialized] public event Action<SelraTorLayer, string> LayerPropertyChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorLayer, string>> LayerNameChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorLayer, string>> LayerDescriptionChanged;
        [field: NonSerialized] public event EventHandler<DesignBlock[]> LayerDesignBlocksAdded;
        [field: NonSerialized] public event EventHandler<DesignBlock[]> LayerDesignBlocksRemoved;

        // Containers and design blocks
        [field: NonSerialized] public event EventHandler<SelraTorContainer> ContainerAdded;
        [field: NonSerialized] public event EventHandler<SelraTorContainer[]> ContainersDeleted;
        [field: NonSerialized] public event EventHandler<SelraTorContainer> ContainerDissolved;
        [field: NonSerialized] public event Action<SelraTorContainer, string> ContainerPropertyChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorContainer, string>> ContainerNameChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorContainer, string>> ContainerDescriptionChanged;
        [field: NonSerialized] public event EventHandler<SelraTorConnector[]> ContainerConnectorsAdded;
        [field: NonSerialized] public event EventHandler<SelraTorConnector[]> ContainerConnectorsRemoved;
        [field: NonSerialized] public event EventHandler<DesignBlock> DesignBlockAdded;
        [field: NonSerialized] public event EventHandler<DesignBlock[]> DesignBlocksDeleted;
        [field: NonSerialized] public event EventHandler<DesignItem[]> DesignItemsDeleted;
        [field: NonSerialized] public event Action<DesignBlock, string> DesignBlockChanged;
        [field: NonSerialized] public event Action<DesignItem, string> DesignItemChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<DesignBlock, string>> ValueChangedEvent;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<DesignBlock, string>> _valueChangedEventDesignBlock;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<DesignItem, string>> DesignItemValueChanged;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<SelraTorConnector, string>> _valueChangedEventSelraTorConnector;
        [field: NonSerialized] public event EventHandler<DesignItem> ItemsRelationChanged;
        [field: NonSerialized] public event EventHandler<DesignItem[]> ItemsRelationsChanged;
        [field: NonSerialized] public event EventHandler<EventArgs> ItemsOrderChanged;
        [field: NonSerialized] public event EventHandler<CancelEventArgs> SelectionChanged;

        // Values
        [field: NonSerialized] public event EventHandler<ValueChangingEventArgs<string>> ValueChangingEvent;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<string>> ValueChangedStringEvent;
        [field: NonSerialized] public event EventHandler<ValueChangingEventArgs<string>> _valueChangingEventString;
        [field: NonSerialized] public event EventHandler<ValueChangedEventArgs<string>> _valueChangedEventString;

        // Paste
        [field: NonSerialized] public event EventHandler<PasteStartedEventArgs> PasteStarted;
        [field: NonSerialized] public event EventHandler<PasteResult> PasteCompleted;

        /// <summary>
        /// The editor's name for <see cref="PasteCompleted"/>.
        /// </summary>
        public event EventHandler<PasteResult> PasteFinished
        {
            // Add and remove go straight to PasteCompleted. A handler attached under either name
            // runs once per PasteCompleted raise and can be detached under either name.
            add => PasteCompleted += value;
            remove => PasteCompleted -= value;
        }

        #endregion

        #region Raisers: project

        /// <summary>
        /// Raises <see cref="DesignChanged"/>.
        /// </summary>
        internal void OnDesignChanged()
        {
            // Most raising chains in this class end here. It raises DesignChanged with
            // EventArgs.Empty and the project as sender.
            if (SuppressEvents)
                return;

            DesignChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Reports a changed property of any element (client, block, label, variable or a list of
        /// them) and raises <see cref="DesignChanged"/>.
        /// </summary>
        internal void NotifyPropertyChanged(object element, string propertyName = null)
        {
            // The element is passed on exactly as given. When a batch raiser hands in an array of
            // blocks or labels, ElementPropertyChanged subscribers receive the array itself, and
            // propertyName may be null.
            if (SuppressEvents)
                return;

            try
            {
                // In finally, DesignChanged still fires if an ElementPropertyChanged subscriber
                // throws.
                ElementPropertyChanged?.Invoke(element, propertyName);
            }
            finally
            {
                OnDesignChanged();
            }
        }

        /// <summary>
        /// This method has no SuppressEvents check of its own, so the client setting notification
        /// is always attempted. The DesignChanged part is still skipped by OnDesignChanged while
        /// events are suppressed.
        /// </summary>
        internal void MarkAsChanged(SelraTorClient client, string propertyName)
        {
            try
            {
                RaiseClientConfigurationSettingChanged(client, propertyName);
            }
            finally
            {
                OnDesignChanged();
            }
        }

        /// <summary>
        /// Reports a change of a client setting that takes effect on an active client only after
        /// the next activation.
        /// </summary>
        internal static void NotifyModification(SelraTorClient client, string message, string detail)
        {
            // Only an active client produces output, written to the trace listeners as the client
            // name, a colon and the message and detail. A null or inactive client produces
            // nothing.
            if (client != null && client.Active)
                Trace.TraceInformation("{0}: {1} {2}", client.Name, message, detail);
        }

        /// <summary>
        /// A function block may not be changed while its client is active.
        /// </summary>
        internal static void CheckModify(SelraTorClient client, string identifier)
        {
            // Throws InvalidOperationException only when the client exists and is active. A null
            // client, meaning a block with no client, passes the check.
            if (client != null && client.Active)
                throw new InvalidOperationException(identifier + " cannot be modified while its client " + client.Name + " is active.");
        }

        /// <summary>
        /// Subscribers get the CancelEventArgs instance the caller passed, so a handler can set
        /// Cancel and the caller can read it afterwards. Neither this nor OnFileSaved consults
        /// SuppressEvents.
        /// </summary>
        internal void OnFileSaving(CancelEventArgs e) => FileSaving?.Invoke(this, e);

        internal void OnFileSaved(EventArgs e)
        {
            FileSaved?.Invoke(this, e);
        }

        /// <summary>
        /// After loading: rebuilds what the file does not hold and raises <see cref="Loaded"/>.
        /// </summary>
        internal void OnLoaded()
        {
            // Initialize runs before Loaded is raised, so Loaded handlers see the project after
            // the upgrades and checks.
            Initialize();
            Loaded?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Brings a deserialized project up to the current state: upgrades older container flags,
        /// checks the variables of every connector and numbers the catalogue rows.
        /// </summary>
        internal void Initialize()
        {
            // The previous flag is remembered and restored in finally, rather than reset to false.
            // A load that is already running with events suppressed therefore stays suppressed
            // after Initialize returns.
            var suppress = SuppressEvents;

            try
            {
                SuppressEvents = true;

                // ToArray copies each list before looping, so the loop does not fail if an upgrade
                // or validation step adds to or removes from the project's lists.
                foreach (var container in mElementContainers.ToArray())
                    container.UpgradeContainerFlags();

                foreach (var connector in mElementConnectors.ToArray())
                    connector.ValidateVariables();

                ReindexCatalogueRows(mElementConnectorCatalogues, true);
                ReindexCatalogueRows(mElementConnectorCatalogues, false);

                foreach (var layer in mElementLayers)
                    layer.ResolveFunctionBlocks(this);
            }
            finally
            {
                // The previous value is restored even when a step throws, so a failed load does
                // not leave events permanently suppressed.
                SuppressEvents = suppress;
            }
        }

        /// <summary>
        /// Before saving: drops connectors that no function block owns any more.
        /// </summary>
        internal void PrepareForSerialization()
        {
            // A connector is dropped when it is null, has no function block, or belongs to a block
            // that is no longer in mElementFunctionBlocks. For example, a connector whose block
            // was removed from the project is not saved.
            mElementConnectors.RemoveAll(c => c == null || c.FunctionBlock == null || !mElementFunctionBlocks.Contains(c.FunctionBlock));
            // This runs after the connector pass, so a published connector that was just dropped
            // from mElementConnectors is removed here as well. Both passes use linear Contains
            // lookups.
            mElementPublishedConnectors.RemoveAll(c => !mElementConnectors.Contains(c));
        }

        /// <summary>
        /// Implemented explicitly, so it is reachable only through the IDeserializationCallback
        /// interface, which the formatter calls after the object graph is restored.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // Fields added after older files were written arrive as null.
            if (mInformation == null)
                mInformation = new ProjectInformation();
        }

        #endregion

        #region Raisers: catalogues, clients, blocks

        /// <summary>
        /// Resets the client references of the given variables: a variable that is not enabled
        /// connects no clients, so it is neither remote nor changed.
        /// </summary>
        internal void ResetVariableClientReferences(bool isRemote, params SelraTorVariable[] variables)
        {
            // Each non-null variable gets the given IsRemote value and has IsChanged cleared. Null
            // entries are skipped, an empty array does nothing, and no event is raised.
            foreach (var variable in variables)
            {
                if (variable == null)
                    continue;

                variable.IsRemote = isRemote;
                variable.IsChanged = false;
            }
        }

        /// <summary>
        /// After links changed, the clients put their blocks back in the order of the links.
        /// </summary>
        internal void RefreshVariables()
        {
            // Null client entries are skipped. The sort runs even while events are suppressed, and
            // only the DesignChanged at the end is gated by SuppressEvents.
            foreach (var client in mElementClients)
                client?.SortFunctionBlocks();

            OnDesignChanged();
        }

        /// <summary>
        /// A property change on a block raises FunctionBlockChanged, then goes through the block
        /// overload of OnPropertyChanged. That overload raises FunctionBlockPropertyUpdated, then
        /// NotifyPropertyChanged raises ElementPropertyChanged, and finally DesignChanged fires.
        /// Each step sits in finally, so a throwing subscriber does not stop the later ones.
        /// </summary>
        internal void OnFunctionBlockChanged(SelraTorFunctionBlock functionBlock, string propertyName)
        {
            if (SuppressEvents)
                return;

            try
            {
                FunctionBlockChanged?.Invoke(this, functionBlock);
            }
            finally
            {
                OnPropertyChanged(functionBlock, propertyName);
            }
        }

        internal void NotifyFunctionBlockChanged(SelraTorFunctionBlock functionBlock, string propertyName) =>
            OnFunctionBlockChanged(functionBlock, propertyName);

        /// <summary>
        /// Subscribers get the whole batch in one FunctionBlocksDeleted call, and the same array is
        /// then passed on as removed design blocks.
        /// </summary>
        internal void OnFunctionBlocksDeleted(params SelraTorFunctionBlock[] functionBlocks)
        {
            if (SuppressEvents)
                return;

            try
            {
                FunctionBlocksDeleted?.Invoke(this, functionBlocks);
            }
            finally
            {
                NotifyDesignBlocksRemoved(functionBlocks);
            }
        }

        /// <summary>
        /// These one-line forwarders map alternative names onto the raisers. The argument type
        /// picks the overload, so OnValueChanged for a label ends in TextLabelPropertyChanged and
        /// OnClientNameChanged ends in ClientNameChanged.
        /// </summary>
        internal void OnNameChanged(ValueChangedEventArgs<SelraTorLayer, string> e) => NotifyLayerNameChanged(e);

        internal void OnValueChanged(ValueChangedEventArgs<SelraTorTextLabel, string> e) => OnPropertyChanged(e);

        internal void NotifyNameChanged(ValueChangedEventArgs<DesignBlock, string> e) => OnValueChanged(e);

        internal void OnClientNameChanged(ValueChangedEventArgs<SelraTorClient, string> e) => OnNameChanged(e);

        /// <summary>
        /// A client description change uses the client overload of OnPropertyChanged, so it is
        /// reported as ClientPropertyChanged and not as a separate description event.
        /// </summary>
        internal void OnClientDescriptionChanged(ValueChangedEventArgs<SelraTorClient, string> e) => OnPropertyChanged(e);

        #endregion

        #region Raisers: connectors

        /// <summary>
        /// Raises ConnectorChanged, then the connector overload of OnPropertyChanged. That overload
        /// raises ConnectorPropertyUpdated and reports the owning block's InputConnectors or
        /// OutputConnectors, which raises FunctionBlockPropertyUpdated, ElementPropertyChanged and
        /// DesignChanged in turn.
        /// </summary>
        internal void OnConnectorChanged(SelraTorConnector connector, string propertyName)
        {
            if (SuppressEvents)
                return;

            try
            {
                ConnectorChanged?.Invoke(this, connector);
            }
            finally
            {
                OnPropertyChanged(connector, propertyName);
            }
        }

        /// <summary>
        /// The flag only picks the direction. True takes the add path for the whole array, and
        /// false takes the remove path.
        /// </summary>
        internal void RaisePublishedChanged(bool published, params SelraTorConnector[] connectors)
        {
            if (published)
                AddPublishedConnectors(connectors);
            else
                RemovePublishedConnectors(connectors);
        }

        internal void OnPublishedConnectorsAdded(params SelraTorConnector[] connectors)
        {
            // The list is updated before the suppression check, so the published list stays
            // correct while events are off. Contains prevents duplicates, but the event still
            // receives the array as passed. Passing c1 twice adds it once and reports two entries.
            foreach (var connector in connectors)
                if (!mElementPublishedConnectors.Contains(connector))
                    mElementPublishedConnectors.Add(connector);

            if (SuppressEvents)
                return;

            try
            {
                PublishedConnectorsAdded?.Invoke(this, connectors);
            }
            finally
            {
                OnDesignConnectorsChanged(connectors);
            }
        }

        internal void OnPublishedConnectorsRemoved(params SelraTorConnector[] connectors)
        {
            // This raiser only reports removals. Unlike the add raiser, it leaves
            // mElementPublishedConnectors as it is.
            if (SuppressEvents)
                return;

            try
            {
                PublishedConnectorsRemoved?.Invoke(this, connectors);
            }
            finally
            {
                OnDesignConnectorsChanged(connectors);
            }
        }

        internal void OnConnectorsDeleted(params SelraTorConnector[] connectors)
        {
            // Deleted connectors leave the published list even while events are suppressed.
            // List.Remove ignores connectors that are not in it, and mElementConnectors is not
            // touched here.
            foreach (var connector in connectors)
                mElementPublishedConnectors.Remove(connector);

            if (SuppressEvents)
                return;

            try
            {
                ConnectorsDeleted?.Invoke(this, connectors);
            }
            finally
            {
                OnDesignChanged();
            }
        }

        internal void OnAddConnectors(SelraTorContainer container, params SelraTorConnector[] connectors) =>
            NotifyConnectorsAdded(container, connectors);

        internal void OnRemoveConnectors(SelraTorContainer container, params SelraTorConnector[] connectors) =>
            NotifyConnectorsRemoved(container, connectors);

        #endregion

        #region Raisers: design items, containers, labels, variables, layers

        /// <summary>
        /// Both names forward to the same container property notification with the same arguments.
        /// </summary>
        internal void OnContainerChanged(SelraTorContainer container, string propertyName) =>
            NotifyContainerPropertyChanged(container, propertyName);

        internal void NotifyContainerChanged(SelraTorContainer container, string propertyName) =>
            NotifyContainerPropertyChanged(container, propertyName);

        internal void OnContainersDeleted(params SelraTorContainer[] containers) => NotifyContainersRemoved(containers);

        /// <summary>
        /// Raises ContainerDissolved, then DesignChanged in finally, so the design is marked as
        /// changed even if a subscriber throws.
        /// </summary>
        internal void OnContainerDissolved(SelraTorContainer container)
        {
            if (SuppressEvents)
                return;

            try
            {
                ContainerDissolved?.Invoke(this, container);
            }
            finally
            {
                OnDesignChanged();
            }
        }

        /// <summary>
        /// Removes containers that were emptied (see <see cref="SelraTorContainer.Dissolve"/>).
        /// </summary>
        internal void RemoveContainers(params SelraTorContainer[] containers) => RemoveDesignItems(true, containers);

        /// <summary>
        /// Raises TextLabelChanged, then the label overload of OnPropertyChanged. That overload
        /// raises TextLabelPropertyUpdated, then ElementPropertyChanged with the label, and then
        /// DesignChanged.
        /// </summary>
        internal void NotifyTextLabelChanged(SelraTorTextLabel label, string propertyName)
        {
            if (SuppressEvents)
                return;

            try
            {
                TextLabelChanged?.Invoke(this, label);
            }
            finally
            {
                OnPropertyChanged(label, propertyName);
            }
        }

        internal void OnChanged(SelraTorTextLabel label, string propertyName) => NotifyTextLabelChanged(label, propertyName);

        /// <summary>
        /// The label array is passed on as DesignItem[] through array covariance, so
        /// DesignItemsDeleted subscribers receive the same array instance that TextLabelsDeleted
        /// subscribers received.
        /// </summary>
        internal void OnTextLabelsDeleted(params SelraTorTextLabel[] labels)
        {
            if (SuppressEvents)
                return;

            try
            {
                TextLabelsDeleted?.Invoke(this, labels);
            }
            finally
            {
                OnDesignItemsDeleted(labels);
            }
        }

        internal void OnDesignItemsDeleted(params DesignItem[] designItems)
        {
            if (SuppressEvents)
                return;

            try
            {
                DesignItemsDeleted?.Invoke(this, designItems);
            }
            finally
            {
                OnDesignChanged();
            }
        }

        /// <summary>
        /// Deleting variables does not report single items. It reorders every client's function
        /// blocks through RefreshVariables.
        /// </summary>
        internal void OnVariablesDeleted(params SelraTorVariable[] variables)
        {
            if (SuppressEvents)
                return;

            try
            {
                VariablesDeleted?.Invoke(this, variables);
            }
            finally
            {
                RefreshVariables();
            }
        }

        /// <summary>
        /// Raises VariableChanged, then VariablePropertyUpdated through the variable overload of
        /// OnPropertyChanged. That overload ends in RefreshVariables, so one changed variable
        /// re-sorts every client's blocks.
        /// </summary>
        internal void UpdateVariable(SelraTorVariable variable, string propertyName)
        {
            if (SuppressEvents)
                return;

            try
            {
                VariableChanged?.Invoke(this, variable);
            }
            finally
            {
                OnPropertyChanged(variable, propertyName);
            }
        }

        internal void RaiseNameChanged(ValueChangedEventArgs<SelraTorFunctionBlock, string> e) => OnNameChanged(e);

        internal void RaiseNameChanged(ValueChangedEventArgs<SelraTorContainer, string> e) => NotifyContainerNameChanged(e);

        internal void RaiseNameChanged(ValueChangedEventArgs<DesignBlock, string> e) => OnValueChanged(e);

        /// <summary>
        /// A block description change goes through the same overload as other block value changes,
        /// so it raises FunctionBlockPropertyChanged and then FunctionBlockPropertyUpdated.
        /// </summary>
        internal void RaiseDescriptionChanged(ValueChangedEventArgs<SelraTorFunctionBlock, string> e) => OnPropertyChanged(e);

        internal void RaiseDescriptionChanged(ValueChangedEventArgs<SelraTorContainer, string> e) => NotifyContainerDescriptionChanged(e);

        internal void OnDescriptionChanged(ValueChangedEventArgs<SelraTorLayer, string> e) => NotifyLayerDescriptionChanged(e);

        internal void OnLayerChanged(SelraTorLayer layer, string propertyName) => NotifyLayerPropertyChanged(layer, propertyName);

        internal void OnBlocksAdded(SelraTorLayer layer, params DesignBlock[] designBlocks) => NotifyLayerElementsAdded(layer, designBlocks);

        /// <summary>
        /// Removal of blocks from a layer is reachable under two names, both forwarding the same
        /// arguments.
        /// </summary>
        internal void OnBlocksRemoved(SelraTorLayer layer, params DesignBlock[] designBlocks) => NotifyLayerElementsRemoved(layer, designBlocks);

        internal void OnLayerDesignBlocksRemoved(SelraTorLayer layer, params DesignBlock[] designBlocks) => NotifyLayerElementsRemoved(layer, designBlocks);

        internal void OnLayerDeleted(SelraTorLayer layer) => NotifyLayerRemoved(layer);

        internal void OnClientDeleted(SelraTorClient client) => RaiseClientDeleted(client);

        /// <summary>
        /// Category and layer changes of a design block are both reported through
        /// OnDesignBlockChanged, with the caller's property name passed on unchanged.
        /// </summary>
        internal void RaiseCategoriesChanged(DesignBlock designBlock, string propertyName) => OnDesignBlockChanged(designBlock, propertyName);

        internal void RaiseElementLayerChanged(DesignBlock designBlock, string propertyName) => OnDesignBlockChanged(designBlock, propertyName);

        #endregion

        #region Layers and catalogues in the editor

        /// <summary>
        /// Registers the layers of a design block that the project does not list yet.
        /// </summary>
        internal void OpenLayers(DesignBlock designBlock)
        {
            // Null entries, the not-assigned layer and layers already listed are skipped. If a
            // block lists layers A and B and only A is known, only B is appended. No event is
            // raised.
            foreach (var layer in designBlock.Layers)
                if (layer != null && layer != mNotAssignedLayer && !mElementLayers.Contains(layer))
                    mElementLayers.Add(layer);
        }

        /// <summary>
        /// Draws the design blocks on a layer: adds them to it and reports them.
        /// </summary>
        internal void Design(SelraTorLayer layer, params DesignBlock[] designBlocks) =>
            layer.InternalAddDesignBlocks(true, designBlocks);

        /// <summary>
        /// Reports variables that were created while events were suppressed.
        /// </summary>
        internal void DesignVariables(params SelraTorVariable[] variables) => OnVariablesAdded(variables);

        /// <summary>
        /// The catalogue's category is added to the project's category list through AddCategory.
        /// </summary>
        private void AddCatalogueCategory(SelraTorFunctionBlockCatalogue catalogue) => AddCategory(catalogue.Category);

        /// <summary>
        /// Removes the catalogue's category when no other catalogue uses it.
        /// </summary>
        private void DeleteCatalogueCategory(SelraTorFunctionBlockCatalogue catalogue)
        {
            // A null, empty or whitespace-only category is never removed.
            if (string.IsNullOrWhiteSpace(catalogue.Category))
                return;

            // The category stays while any other catalogue uses it, ignoring case. If this
            // catalogue has "Motors" and another has "motors", nothing is deleted. The catalogue
            // being removed is excluded from the check.
            if (mElementFunctionBlockCatalogues.Any(c => c != catalogue && string.Compare(c.Category, catalogue.Category, StringComparison.OrdinalIgnoreCase) == 0))
                return;

            DeleteCategory(catalogue.Category);
        }

        #endregion

        #region Raisers used by the other partial files

        /// <summary>Raises ClientAdded (the client has registered itself in its constructor).</summary>
        private void RaiseClientAdded(SelraTorClient client)
        {
            // ClientAdded is raised first, then RaiseConfigurationChanged in finally, so a
            // throwing subscriber does not stop the configuration notification.
            if (SuppressEvents)
                return;

            try
            {
                ClientAdded?.Invoke(this, client);
            }
            finally
            {
                RaiseConfigurationChanged();
            }
        }

        /// <summary>
        /// A change of a block's client is reported as a block change with "Client" as the property
        /// name, through the same chain as other block property changes.
        /// </summary>
        private void OnFunctionBlockClientChanged(SelraTorFunctionBlock functionBlock) => OnFunctionBlockChanged(functionBlock, nameof(SelraTorFunctionBlock.Client));

        #endregion
    }
}
