namespace NORREFEN.SelraTor.Data.Elements
{
    // Imports
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.ComponentModel;
    using System.Diagnostics;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Threading.Tasks;
    using NORREFEN.SelraTor.Data.Elements.Events;

    /// <summary>
    /// Class which encapsulates all properties relevant 
    /// to SelraTor-Client entries.
    /// </summary>
    [Serializable]
    public sealed class SelraTorClient : IDisposable, IDeserializationCallback
    {
        /// <summary>
        /// Gets the communication group property where client is relevant to.
        /// </summary>
        public string CommunicationGroup => mElements.CommunicationGroup;

        /// <summary>
        /// Readonly field which holds the elements the client belongs to.
        /// </summary>
        private readonly SelraTorElements mElements;

        /// <summary>
        /// Variable which holds the communication type of client
        /// representation.
        /// </summary>
        private CommunicationType mCommunicationType = CommunicationType.PNRP;

        /// <summary>
        /// Variable which holds the client type of client
        /// representation.
        /// </summary>
        private ClientTypes mClientType = ClientTypes.Server;

        /// <summary>
        /// Readonly field which holds the database connection
        /// informations for a client.
        /// </summary>
        private readonly DatabaseInformation mDatabaseInformation = new DatabaseInformation();

        /// <summary>
        /// Variable which holds the cycle time min of a client.
        /// </summary>
        private int mCycleTimeMin = 100;

        /// <summary>
        /// Variable which holds the cycle time max of a client.
        /// </summary>
        private int mCycleTimeMax = 1000;

        /// <summary>
        /// Variable which holds a dictionary of wizard properties.
        /// </summary>
        private readonly Dictionary<string, object> mWizardProperties = new Dictionary<string, object>(StringComparer.Ordinal);

        /// <summary>
        /// Variable which holds a collection of all function blocks which are
        /// contained by the client.
        /// </summary>
        private readonly Collection<SelraTorFunctionBlock> mFunctionBlocks = new Collection<SelraTorFunctionBlock>();

        #region Constructors
        /// <summary>
        /// Initiates a new instance of <see cref="SelraTorClient"/> class.
        /// </summary>
        internal SelraTorClient(string name, ClientTypes type, int cycleTimeMin, int cycleTimeMax, SelraTorElements elements)
        {
            if (string.IsNullOrWhiteSpace(name)) 
                throw new ArgumentException("The client name must not be null or empty.");
            // mElements must be set before the property assignments below, because the Name,
            // ClientType and cycle time setters call into it.
            mElements = elements ?? throw new ArgumentException("The elements must not be null.");
            // The Name setter trims the value, checks it for uniqueness against the other clients
            // and raises the name-changed event, since the old name is still null.
            Name = name;
            // A type equal to the default Server returns early in the setter; otherwise the
            // compatibility check there is skipped, as no function blocks exist yet.
            ClientType = type;
            // Each cycle time setter checks against the other field's value at that moment. When
            // the minimum exceeds the default maximum of 1000, the maximum is set first; then the
            // minimum is checked against the maximum, and the maximum against the new minimum.
            if (cycleTimeMin > mCycleTimeMax)
                CycleTimeMax = cycleTimeMax;
            CycleTimeMin = cycleTimeMin;
            CycleTimeMax = cycleTimeMax;

            // Calculate the id
            Id = this.CalculateNewClientId();

            // Lists are created before the client adds itself, so it is never in the collection
            // with null runtime lists. The Id above is computed before the self-add, so the search
            // does not see this client.
            InitializeLists();

            // Add itself to collection
            mElements.mElementClients.Add(this);
        }

        /// <summary>
        /// Method which calculate the viewer id of the client.
        /// </summary>
        private int CalculateNewClientId()
        {
            // Position zero equals the viewer and will be skipped
            int lElementClientPos = 1;
            // This value is kept as the result when every position in the range is taken or the
            // range is empty.
            int nextInstanceNumber = 1;

            // Look for the lowest free position within the configured values
            while (lElementClientPos <= Globals.GetClusterAlphas().Count())
            {
                // Picks the lowest Id from 1 up to the number of cluster alphas that no other
                // client uses; Id 0 is the viewer, see IsViewer. Example: with five alphas and Ids
                // 1, 2 and 4 taken, the result is 3.
                if (!mElements.ElementClients.Any(i => i.Id == lElementClientPos))
                {
                    nextInstanceNumber = lElementClientPos;
                    break;
                }

                lElementClientPos++;
            }

            // Return value
            return nextInstanceNumber;
        }
        #endregion

        #region Index-Touch

        /// <summary>
        /// Gets the function block catalogue variables.
        /// </summary>
        /// <returns></returns>
        internal Dictionary<string, IEnumerable<SelraTorVariable>> GetFunctionBlockCatalogueVariables()
        {
            // Returns the live dictionary, keyed by source connection string. InitializeLists
            // replaces it, so a reference taken before Activate does not see later entries.
            return mVariableCatalog;
        }

        /// <summary>
        /// Method which gets the index variables of client.
        /// </summary>
        internal IEnumerable<SelraTorVariable> GetIndexVariables()
        {
            // Create a list of variables
            var lReturn = new List<SelraTorVariable>();

            // Add the variables
            lReturn.AddRange(mVariables);

            // Add temporary variables of index connectors in setup mode
            if (isDisabled && mConnectorIndexVariables != null)
                foreach (var i in mConnectorIndexVariables)
                    lReturn.AddRange(i.Value.Variables.Where(x => x != null && x.IsTemporary));

            // Return
            return lReturn;
        }
        #endregion

        #region Methods
        /// <summary>
        /// Method which gets all triggerable event args for output events which 
        /// are associated with the client
        /// </summary>
        internal IEnumerable<SelraTorEventArgs> GetTriggerableEventArgs()
        {
            // Create a result
            var lReturn = new List<SelraTorEventArgs>();

            // Look for all connectors which are enabled as an output
            foreach (var connector in this.mEnabledOutput)
                if (connector != null) lReturn.Add(new SelraTorEventArgs(SelraTorEventArgsTypes.Output,
                        ConnectionString.GetConnectionString(connector), connector.Value));

            // Add events from 'artificial-index' loop
            if (isDisabled && this.mConnectorIndexVariableRequestEvents != null)
            {
                // Keys are already connection strings; entries with a null connector are skipped.
                foreach (var i in this.mConnectorIndexVariableRequestEvents)
                    if (i.Value == null) continue;
                    else lReturn.Add(new SelraTorEventArgs(SelraTorEventArgsTypes.Output, i.Key, i.Value.Value));
            }

            // Return
            return lReturn;
        }

        /// <summary>
        /// Associates an object instance with the given wizard name.
        /// </summary>
        /// <param name="wizardName">Name of the wizard.</param>
        /// <param name="value">The object to store.</param>
        /// <exception cref="System.ArgumentException">exceptionEmptyOrNull</exception>
        public void SetWizardProperty(string wizardName, object value)
        {
            // Takes place if wizard name is null or empty
            if (string.IsNullOrWhiteSpace(wizardName))
                throw new ArgumentException("The wizard name must not be null or empty.");

            // Store the value
            mWizardProperties[wizardName] = value;

            // Mark as changed
            this.mElements.MarkAsChanged(this, "WizardProperties");
        }

        /// <summary>
        /// Gets the object instance related to the given wizard name.
        /// </summary>
        /// <param name="wizardName">Name of the wizard.</param>
        /// <returns></returns>
        public object GetWizardProperty(string wizardName)
        {
            // -- Take place if wizard name is null or empty
            if (string.IsNullOrWhiteSpace(wizardName))
                return null;

            // -- Check the validity
            return !mWizardProperties.ContainsKey(wizardName)
                ? null
                : mWizardProperties[wizardName];
        }

        /// <summary>
        /// Deletes the stored object for wizard name key value.
        /// </summary>
        /// <param name="wizardName">Name of the wizard.</param>
        public void DeleteWizardProperty(string wizardName)
        {
            // Takes place if wizard name is null or empty
            if (string.IsNullOrWhiteSpace(wizardName))
                return;

            // Take place if not exist
            if (!mWizardProperties.ContainsKey(wizardName))
                return;

            // Remove value
            mWizardProperties.Remove(wizardName);

            // Mark as changed
            this.mElements.MarkAsChanged(this, "WizardProperties");
        }

        /// <summary>
        /// Gets a dictionary of the defined output values
        /// for the given connection strings.
        /// </summary>
        /// <param name="connectionStrings">Connection string which should be considered.</param>
        /// <returns></returns>
        public IDictionary<string, object> GetReceivedEvents(params string[] connectionStrings)
        {
            // Create a result
            var lReturn = new Dictionary<string, object>(StringComparer.Ordinal);
            // Null or no connection strings give an empty dictionary, never null.
            if (connectionStrings == null || connectionStrings.Length == 0)
                return lReturn;

            for (int i = 0; i < connectionStrings.Length; i++)
            {
                // Variable to hold the element
                string lConnectionString = connectionStrings[i];
                // Only outputs registered during Activate are found. Unknown strings are skipped,
                // and a repeated string yields one entry.
                if (this.mInputEventsDefinition.TryGetValue(lConnectionString, out object lElementReturn))
                    lReturn[lConnectionString] = lElementReturn;
            }

            // Return the element
            return lReturn;
        }
        #endregion

        #region Client Type Manipulation
        /// <summary>
        /// Method which validates if the incoming client type
        /// is compatible to the function blocks embedded in.
        /// </summary>
        /// <param name="client">Client to validate.</param>
        /// <param name="functionBlocks">Array of function blocks which are
        /// contained by the client type.</param>
        public static bool CompatibilityOfClientTargetType(SelraTorClient client, params SelraTorFunctionBlock[] functionBlocks) => 
            CompatibilityOfClientTargetType(client.ClientType, functionBlocks);

        /// <summary>
        /// Method which validates if the incoming client type
        /// is compatible to the function blocks embedded in.
        /// </summary>
        /// <param name="client">Client to validate.</param>
        /// <param name="catalogues">Array of descriptor-based function block catalogues which
        /// are contained by type.</param>
        public static bool CompatibilityOfClientTargetType(SelraTorClient client, params SelraTorFunctionBlockCatalogue[] catalogues) =>
            CompatibilityOfClientTargetType(client.ClientType, catalogues);

        /// <summary>
        /// Method which validates if the incoming client type
        /// is compatible to the function blocks embedded in.
        /// </summary>
        /// <param name="clientType">Client type to validate.</param>
        /// <param name="functionBlock">Function block to validate.</param>
        public static bool CompatibilityOfClientTargetType(ClientTypes clientType, SelraTorFunctionBlock functionBlock) =>
            CompatibilityOfClientTargetType(clientType, new SelraTorFunctionBlock[] { functionBlock });

        /// <summary>
        /// Method which validates if the incoming client type
        /// is compatible to the function blocks embedded in.
        /// </summary>
        /// <param name="clientType">Client type to validate.</param>
        /// <param name="functionBlocks">Array of function block to validate.</param>
        public static bool CompatibilityOfClientTargetType(ClientTypes clientType, params SelraTorFunctionBlock[] functionBlocks)
        {
            // Take place if incoming elements are null or empty
            if (functionBlocks == null || !functionBlocks.Any())
                return true;

            // Create a list of catalogues
            List<SelraTorFunctionBlockCatalogue> lCatalogues = new List<SelraTorFunctionBlockCatalogue>();

            // -- Get the data
            for (int i = 0; i < functionBlocks.Length; i++)
            {
                SelraTorFunctionBlock lCandidateFunctionBlock = functionBlocks[i];
                // Null blocks are skipped and each catalogue is collected once. If every block is
                // null, an empty array goes on, which still passes through the switch and throws
                // for an unsupported client type.
                if (lCandidateFunctionBlock == null || lCatalogues.Contains(lCandidateFunctionBlock.Catalogue))
                    continue;

                // -- Add
                lCatalogues.Add(lCandidateFunctionBlock.Catalogue);
            }

            // Return value
            return SelraTorClient.CompatibilityOfClientTargetType(
                clientType, lCatalogues.ToArray());
        }

        /// <summary>
        /// Method which validates if the incoming client type
        /// is compatible to the descriptor based function block catalogues.
        /// </summary>
        /// <param name="clientType">Client type to validate.</param>
        /// <param name="catalogues">List of function block catalogues to validate.</param>
        public static bool CompatibilityOfClientTargetType(ClientTypes clientType, params SelraTorFunctionBlockCatalogue[] catalogues)
        {
            // Determine the type
            switch (clientType)
            {
                // Each entry must be non-null, as it is read without a check. An empty array
                // returns true for MiniServer and Server.
                case ClientTypes.MiniServer:

                    // Every catalogue has to support the MiniServer target
                    for (int i = 0; i < catalogues.Length; i++)
                    {
                        // Get the catalogue to validate
                        SelraTorFunctionBlockCatalogue lCatalogue = catalogues[i];

                        // Validate the type
                        if ((lCatalogue.TargetClientType & TargetClientTypes.MiniServer) == TargetClientTypes.MiniServer)
                            continue;

                        // Not supported
                        return false;
                    }
                    break;

                case ClientTypes.Server:

                    // Every catalogue has to support the Server target
                    for (int i = 0; i < catalogues.Length; i++)
                    {
                        // Get the catalogue to validate
                        SelraTorFunctionBlockCatalogue lCatalogue = catalogues[i];

                        // Validate the type
                        if ((lCatalogue.TargetClientType & TargetClientTypes.Server) == TargetClientTypes.Server)
                            continue;

                        // Not supported
                        return false;
                    }
                    break;

                // Any other client type throws, even with no catalogues to check. The function
                // block overload returns true for a null or empty array before getting here.
                default:

                    // Throw exception
                    throw new NotSupportedException(
                        $@"The client target type '{clientType}' is not supported.");
            }

            // Generic case, everything seems to be ok
            return true;
        }
        #endregion

        #region Dynamic functionality methods
        /// <summary>
        /// Method which switches the client into or out of setup mode. Entering setup mode
        /// invalidates the index connectors, leaving it removes their temporary variables.
        /// </summary>
        /// <param name="state">True if switch to setup mode is needed.</param>
        internal void SetClientToSetupMode(bool state)
        {
            // Validate against previous state
            if (isDisabled == state)
                return;
            // The flag is set before any work so GetIndexVariables and GetTriggerableEventArgs
            // include the index connectors from here on. A repeated call with the same state
            // returns above and does nothing.
            isDisabled = state;
            Trace.TraceInformation(
                $@"Locking client in setup mode.");

            // Take place if state is true, since invalidation of connections
            // takes place in "switchover" to setup mode.
            if (isDisabled)
            {
                // -- Invalidate 'ARTIFICIAL INDEX VARIABLES'
                foreach (KeyValuePair<string, SelraTorConnector> connector in this.mConnectorIndexVariables)
                    if (connector.Value == null) continue;
                    else new SelraTorVariable(connector.Value, true);
                // Entering setup mode ends here. The variables created above are not stored in
                // this class; leaving setup mode finds them again only through each connector's
                // Variables where IsTemporary is set. The leave path takes a ToArray snapshot
                // before removing, since removing from the list being enumerated would throw. Both
                // paths need the lists from InitializeLists, as mConnectorIndexVariables is not
                // checked for null.
                return;
            }

            //// --- Go back to normal- remove all artifical variables:
            // -- Remove artifical variables from connectors
            foreach (KeyValuePair<string, SelraTorConnector> con in this.mConnectorIndexVariables)
                foreach (SelraTorVariable lTemporaryVariable in con.Value
                    .Variables.Where(x => x != null && x.IsTemporary).ToArray())
                    con.Value.mVariables.Remove(lTemporaryVariable);

            Trace.TraceInformation($@"Finished process.");
        }

        /// <summary>
        /// Method which initializes the lists of client.
        /// </summary>
        internal void InitializeLists()
        {
            // Each call replaces every runtime collection with a new instance, so references
            // handed out earlier, such as ConfigEventsReceived or Connectors, keep pointing at the
            // old ones. These fields are not serialized, which is why SetElements calls this after
            // deserialization.
            mDrivers = new List<SelraTorDriver>();
            mConnectors = new List<SelraTorConnector>();
            mFunctionCatalogues = new List<SelraTorFunctionBlockCatalogue>();

            // Create a list of inputs which are able to receive events
            mConnectorEventInputActive = new List<string>();

            // Create the output definitions and variables
            mInputEventsDefinition = new Dictionary<string, object>(StringComparer.Ordinal);
            mVariables = new List<SelraTorVariable>();

            // Create the outputs and the variable catalogue (for incoming references)
            mEnabledOutput = new List<SelraTorConnector>();
            // Ordinal comparers make connection string lookups case-sensitive.
            mVariableCatalog = new Dictionary<string, IEnumerable<SelraTorVariable>>(StringComparer.Ordinal);

            // Create the synchronization object
            mInputEventSynchronizationObject = new object();

            // Create a collection of events which shall be sent and received
            mSendEvents = new Dictionary<string, object>(StringComparer.Ordinal);
            mReceivedEvents = new Dictionary<string, object>(StringComparer.Ordinal);
            mInputEventCacheBuffer = new Dictionary<string, object>(StringComparer.Ordinal);

            // Create index connectors
            mConnectorIndexVariables = new Dictionary<string, SelraTorConnector>(StringComparer.Ordinal);
            mConnectorIndexVariableRequestEvents = new Dictionary<string, SelraTorConnector>(StringComparer.Ordinal);
        }

        /// <summary>
        /// Method which activates the client and prepares all function blocks
        /// and their connectors for execution.
        /// </summary>
        /// <param name="useSettingFiles">True if setting files are used during activation.</param>
        internal void Activate(bool useSettingFiles)
        {
            // Get all registered clients
            var lClients = this.mElements.ElementClients.Where(x => x != null);
            // lClients is a deferred query and is evaluated again on each use, with nulls filtered
            // out. Activation throws when no client is registered or when this client is not among
            // them.
            if (!lClients.Any())
                throw new ArgumentException("No clients are registered.");

            // Validate that the client exist
            if (!lClients.Contains(this))
                throw new ArgumentException("The client is not registered.");

            // -- Reset all disabled environment variables
            this.mElements.ResetVariableClientReferences(false,
                this.mElements.ElementVariables.Where(x => !x.Enabled).ToArray());

            // Clean up
            this.InitializeLists();

            // Set use-setting-files
            this.mUseSettingFiles = useSettingFiles;

            // Clean up
            foreach (SelraTorVariable var in this.mElements.ElementVariables)
            {
                // This loop runs before the connectors are added, because mAddConnector reads
                // IsRemote to decide which variables enter the variable catalogue. Variables
                // missing an end or a function block keep their previous IsRemote value.
                if (var == null || var.Source == null || var.Source.FunctionBlock == null ||
                    var.Destination == null || var.Destination.FunctionBlock == null) continue;

                // A variable is remote when either end sits on a different client than this one.
                var.IsRemote = var.Source.FunctionBlock.Client != this || var.Destination.FunctionBlock.Client != this;
                // Fonts are disposed and cleared on every variable with both ends set, not only on
                // those of this client.
                if (var.Font != null)
                    var.Font.Dispose();
                var.Font = null;
            }

            // Traverse all elements
            foreach (var client in lClients)
            {
                // All registered clients are walked, but the client != this test skips every block
                // outside this client's own list, so only this client's blocks are prepared.
                foreach (SelraTorFunctionBlock fb in client.FunctionBlocks)
                {
                    // Only function blocks which are installed on this client
                    if (fb == null || fb.Client == null || client != this)
                        continue;

                    // Add catalogue
                    this.mAddCatalogue(fb.Catalogue);

                    // Download driver
                    fb.ApplyDriver(Globals.DefaultSettingsFolder);

                    // Add connectors
                    foreach (var con in fb.ConnectorInputs.Concat(fb.ConnectorOutputs))
                    {
                        // Add connector
                        this.mAddConnector(con);
                    }
                }
            }
           
            // Mark client as active
            mActive = true;

            // Go per default into first-initialization
            mIsFirstRun = true;
        }

        /// <summary>
        /// Method which adds catalogue to client.
        /// </summary>
        /// <param name="catalogue"></param>
        private void mAddCatalogue(SelraTorFunctionBlockCatalogue catalogue)
        {
            // Validate input
            if (catalogue == null) throw new ArgumentException(
                "The catalogue must not be null.");

            // Add driver 
            if (catalogue.IsDriver && !this.mDrivers.Contains(catalogue.Driver))
                this.mDrivers.Add(catalogue.Driver);

            // Add the given catalogue
            if (!mFunctionCatalogues.Contains(catalogue))
                mFunctionCatalogues.Add(catalogue);

            // Dispose image(s)
            if (catalogue.CataloguePicture != null)
                catalogue.CataloguePicture.Dispose();
            // The catalogue object is changed in place: its pictures are disposed and set to null
            // and its documentation lists are emptied. Anything else holding the same catalogue
            // sees them gone after activation. A catalogue shared by several blocks is added once,
            // and a driver catalogue adds its driver once.
            if (catalogue.FunctionBlockPicture != null)
                catalogue.FunctionBlockPicture.Dispose();

            // Reset
            catalogue.FunctionBlockPicture = null;
            catalogue.CataloguePicture = null;

            // Clean up
            catalogue.Documentation.Descriptions.Clear();
            catalogue.Documentation.Supports.Clear();
        }

        /// <summary>
        /// Method which adds connector to table.
        /// </summary>
        /// <param name="connector">Connector to add.</param>
        private void mAddConnector(SelraTorConnector connector)
        {
            // The flag is read before the try so the finally block can use it. The finally block
            // also runs after the early return for a connector of another client, so such a
            // connector is still registered for events when it takes part in communication.
            var lTakesPartOnCommunication = connector.TakesPartOnCommunication;
            try
            {
                // Take place if connector belongs to another client
                if (connector.FunctionBlock.Client != this)
                    return;

                // -- Reset value
                connector.InitializeValues();

                // -- Add it to list
                mConnectors.Add(connector);

                // A communicating input becomes a symbolic variable. Otherwise an FB_CONFIG input
                // becomes an index connector keyed by its connection string, where a later
                // connector with the same key replaces the earlier one. The variable catalogue
                // below is filled for every input either way.
                if (connector.IsInput)
                {
                    // -- Add artifical index variables
                    if (lTakesPartOnCommunication)
                        this.mVariables.Add(new SelraTorVariable(connector, false));
                    else if (connector.IsFbConfig)
                        this.mConnectorIndexVariables[ConnectionString
                            .GetConnectionString(connector)] = connector;

                    /// --- Variable-Catalog (per receiver)
                    // -- iterate all variables
                    foreach (var pVariable in connector.Variables)
                    {
                        // -- Validate
                        if (pVariable == null || pVariable.Source == null || !pVariable.IsRemote)
                            continue;

                        // Entries are grouped by the source's connection string, so all remote
                        // variables fed by the same output share one list. Only remote variables
                        // count, which is why Activate sets IsRemote before connectors are added.
                        var cString = ConnectionString.GetConnectionString(pVariable.Source);

                        // -- Create catalogue entry when not exist yet
                        if (!this.mVariableCatalog.ContainsKey(cString))
                            this.mVariableCatalog.Add(cString, new List<SelraTorVariable>());

                        // -- Attempt downcast
                        var lCatalogEntry = this.mVariableCatalog[cString] as List<SelraTorVariable>;
                        // Entries created above are always List instances; an entry of another
                        // IEnumerable type would be skipped without error.
                        if (lCatalogEntry != null) lCatalogEntry.Add(pVariable);
                    }
                }
                // --- Output (Normal)
                else if (lTakesPartOnCommunication)
                    this.mEnabledOutput.Add(connector);
                // -- Take place if connector is an 'FB_CONFIG'
                else if (connector.IsFbConfig)
                    this.mConnectorIndexVariableRequestEvents[ConnectionString
                        .GetConnectionString(connector)] = connector;
            }
            finally
            {
                // Register connector for events
                if (lTakesPartOnCommunication)
                {
                    // Inputs register their connection string as receivable. Outputs are added
                    // with Dictionary.Add, which throws ArgumentException when two outputs give
                    // the same connection string, and that exception leaves from the finally
                    // block.
                    if (connector.IsInput)
                        this.mConnectorEventInputActive.Add(ConnectionString.GetConnectionString(connector));
                    else
                        this.mInputEventsDefinition.Add(ConnectionString.GetConnectionString(connector), connector.Value);
                }
            }
        }

        /// <summary>
        /// Method which adds function blocks to the client.
        /// </summary>
        /// <param name="sendEvents">True if the elements shall be notified.</param>
        /// <param name="functionBlocks">Function blocks to add.</param>
        internal void AddFunctionBlocks(bool sendEvents, params SelraTorFunctionBlock[] functionBlocks)
        {
            // The array must not be null. Null entries and blocks already present are skipped, and
            // a block repeated in the arguments is added once with one notification.
            foreach (var fb in functionBlocks)
            {
                // Skip invalid or already contained function blocks
                if (fb == null || mFunctionBlocks.Contains(fb))
                    continue;

                mFunctionBlocks.Add(fb);

                // Notify the elements
                if (sendEvents)
                    mElements.OnFunctionBlockAdded(this, fb);
            }
        }

        /// <summary>
        /// Method which removes function blocks from the client.
        /// </summary>
        /// <param name="sendEvents">True if the elements shall be notified.</param>
        /// <param name="functionBlocks">Function blocks to remove.</param>
        internal void RemoveFunctionBlocks(bool sendEvents, params SelraTorFunctionBlock[] functionBlocks)
        {
            // Same rules as for adding: only blocks actually removed raise a notification.
            foreach (var fb in functionBlocks)
            {
                // Skip invalid or not contained function blocks
                if (fb == null || !mFunctionBlocks.Contains(fb))
                    continue;

                mFunctionBlocks.Remove(fb);

                // Notify the elements
                if (sendEvents)
                    mElements.OnFunctionBlockRemoved(this, fb);
            }
        }

        /// <summary>
        /// Method which sorts the function blocks of the client, so that
        /// sources are placed in front of the function blocks they feed.
        /// </summary>
        internal void SortFunctionBlocks()
        {
            // Blocks are appended in their current order and each pulls its unsorted sources in
            // front of itself. A block already in the list is never moved, which also ends the
            // recursion when blocks feed each other in a loop. Sources on other clients, compared
            // by Id, are left out.
            var lSorted = new List<SelraTorFunctionBlock>();
            foreach (var fb in mFunctionBlocks)
                InsertFunctionBlockSorted(fb, lSorted, lSorted.Count);

            // The list is refilled rather than replaced because mFunctionBlocks is readonly and
            // FunctionBlocks hands out this same instance.
            mFunctionBlocks.Clear();
            lSorted.ForEach(fb => mFunctionBlocks.Add(fb));
        }

        /// <summary>
        /// Method which inserts a function block and, in front of it, the function blocks
        /// which feed its inputs.
        /// </summary>
        /// <param name="functionBlock">Function block to insert.</param>
        /// <param name="sorted">List of sorted function blocks.</param>
        /// <param name="index">Position to insert at.</param>
        private void InsertFunctionBlockSorted(SelraTorFunctionBlock functionBlock, IList<SelraTorFunctionBlock> sorted, int index)
        {
            // Only function blocks of this client which are not sorted yet
            if (functionBlock == null || sorted == null || functionBlock.Client == null ||
                functionBlock.Client.Id != mId || sorted.Contains(functionBlock))
                return;

            // Index is moved past the inserted block so that the sources below can be placed at
            // index - 1, the block's own slot.
            sorted.Insert(index++, functionBlock);

            // Insert the sources in front of the function block
            foreach (var con in functionBlock.ConnectorInputs)
                foreach (var variable in con.Variables)
                {
                    // A variable without a source adds no ordering.
                    if (variable == null || variable.Source == null)
                        continue;

                    // Inserting at index - 1 puts each source at the consumer's current slot and
                    // pushes the consumer one place right, so every source reached here lands
                    // directly in front of it. Example: blocks [C, B, A] where A feeds B and B
                    // feeds C: C gives [C]; its source B goes to 0, giving [B, C]; B's source A
                    // goes to 0, giving [A, B, C]; B and A are then skipped as already sorted.
                    InsertFunctionBlockSorted(variable.Source.FunctionBlock, sorted, index - 1);
                }
        }

        /// <summary>
        /// Method which resets the received and sent events as well as the 
        /// changed state of the connectors.
        /// </summary>
        internal void ProcessReceivedEvents()
        {
            // Clear references
            this.mReceivedEvents.Clear();
            // Both are cleared at the start of each cycle. The reset then runs on up to 25 threads
            // at a time, and each connector is reset by exactly one iteration.
            this.mSendEvents.Clear();

            // Reset the changed state of all connectors
            Parallel.ForEach(this.mConnectors, DefaultParallelOptionsReset, (pConnector) => pConnector.IsChanged = false);

            // Leave the first run
            if (!this.mIsFirstRun)
                return;
            // The first-run flag set by Activate is cleared on the first call and stays false
            // afterwards.
            this.mIsFirstRun = false;
        }

        /// <summary>
        /// Method which takes over the buffered input events as received events.
        /// </summary>
        internal void ProcessInputEvents()
        {
            // Locked so we can safely reset the buffer-values
            lock (this.mInputEventSynchronizationObject)
            {
                // -- Take over
                this.mReceivedEvents = new Dictionary<string, object>(this.mInputEventCacheBuffer, StringComparer.Ordinal);

                // -- Clear
                this.mInputEventCacheBuffer.Clear();
            }
        }

        /// <summary>
        /// Method which sets output events received from foreign function block
        /// to input trigger for a given connection string assigned from environment
        /// and processed by the element.
        /// </summary>
        internal void SetInputEvent(SelraTorEventArgs e)
        {
            // Validate
            if (e == null || string.IsNullOrWhiteSpace(e.ConnectionString))
                return;

            // Lock events
            lock (this.mInputEventSynchronizationObject)

                // Pick the defined inputs only
                if (this.mConnectorEventInputActive.Contains(e.ConnectionString))
                    this.mInputEventCacheBuffer[e.ConnectionString] = e.Value;
        }

        /// <summary>
        /// Raises the <see cref="CycleStarted"/> event.
        /// </summary>
        internal void OnCycleStarted()
        {
            // The ?. reads the field once, so a handler removed by another thread between the null
            // check and the call cannot cause a null reference here.
            this.mCycleStarted?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Raises the <see cref="CycleFinished"/> event.
        /// </summary>
        internal void OnCycleFinished(CylceFinishedEventArgs e)
        {
            this.mFinishedCycle?.Invoke(this, e);
        }
        #endregion

        #region IDisposable Member
        /// <summary>
        /// Disposes all managed and unmanaged ressources.
        /// </summary>
        public void Dispose()
        {
            // Dispose the client
            Dispose(true);

            // Take the object of the finalization queue of the
            // garbage collector as we dont need it anymore.
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Disposes the managed ressources of the client if disposing is true.
        /// </summary>
        /// <param name="disposing"></param>
        private void Dispose(bool disposing)
        {
            // Case that no ressources are disposed
            if (!disposing) return;

            // Clean up function blocks
            Parallel.ForEach(mFunctionBlocks, DefaultParallelOptionsDispose, (pFunctionBlock) => pFunctionBlock.Dispose());

            // Clean up driver "Dispose"
            Parallel.ForEach(this.mDrivers, DefaultParallelOptionsDispose, (pDriver) =>
            {
                // -- Dispose
                pDriver.Dispose();
            });

            // -- Clear up
            mFunctionBlocks.Clear();

            // Clear up events
            mCycleStarted = null;
            // Clearing the handlers releases the subscribers held by the delegates.
            mFinishedCycle = null;

            // Clean up internal lists and members
            mConnectors = null;
            // After Dispose these fields are null, so any method that uses them throws until
            // InitializeLists runs again.
            mFunctionCatalogues = null;
            mDrivers = null;

            // Clean up internal events
            mReceivedEvents = null;
            mSendEvents = null;
            mInputEventsDefinition = null;

            // Clean up variables
            mVariables = null;
            mEnabledOutput = null;
            mVariableCatalog = null;
            mConnectorEventInputActive = null;
            mConnectorIndexVariables = null;
            mConnectorIndexVariableRequestEvents = null;

            // Clean up input buffer
            mInputEventCacheBuffer = null;
            mInputEventSynchronizationObject = null;
        }
        #endregion

        #region System.Object Members
        /// <summary>
        /// Gets the string representation of a client.
        /// </summary>
        public override string ToString() => mName;
        #endregion

        #region Calculated properties
        /// <summary>
        /// Gets the client type- target.
        /// </summary>
        public ClientTypes ClientType
        {
            get => this.mClientType;
            set
            {
                // Early return in case the value is unchanged
                var unchanged = mClientType == value;
                // An unchanged type returns before the modification notice and the change mark.
                if (unchanged) return;

                // Notify about the modification
                SelraTorElements.NotifyModification(this, "Client target type was modified.", "ClientType");

                // Validate FBs against client type
                if (this.mFunctionBlocks.Count > 0)
                    SelraTorElements.CompatibilityOfClientTargetType(value, this.mFunctionBlocks.ToArray());

                // Set the desired value
                this.mClientType = value;

                // Mark as changed
                this.mElements.MarkAsChanged(this, "ClientType");
            }
        }

        /// <summary>
        /// Gets or sets the minimum cycle time of the client in [msecs].
        /// </summary>
        public int CycleTimeMin
        {
            get => this.mCycleTimeMin;
            set
            {
                // Validate the range
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value", "The minimum cycle time must be at least one millisecond.");
                // Validation runs before the equality check. With the default maximum of 1000,
                // values from 1 to 1000 are accepted, and the minimum may equal the maximum.
                if (value > mCycleTimeMax)
                    throw new ArgumentOutOfRangeException("value", "The minimum cycle time must not exceed the maximum cycle time.");

                // Alter the value
                if (mCycleTimeMin == value)
                    return;

                // Notify about the modification
                SelraTorElements.NotifyModification(this, "Client target type was modified.",
                    "The cycle time change is applied after the next activation.");

                // Set the desired value
                this.mCycleTimeMin = value;

                // Mark as changed
                this.mElements.MarkAsChanged(this, "CycleTimeMin");
            }
        }

        /// <summary>
        /// Gets or sets the maximum cycle time of the client in [msecs].
        /// </summary>
        public int CycleTimeMax
        {
            get => this.mCycleTimeMax;
            set
            {
                // Validate the range
                if (value < 1)
                    throw new ArgumentOutOfRangeException("value", "The maximum cycle time must be at least one millisecond.");
                // Values from the current minimum up to int.MaxValue are accepted.
                if (value < mCycleTimeMin)
                    throw new ArgumentOutOfRangeException("value", "The maximum cycle time must not fall below the minimum cycle time.");

                // Alter the value
                if (mCycleTimeMax == value)
                    return;

                // Notify about the modification
                SelraTorElements.NotifyModification(this, "Communication mode was modified.",
                    "The cycle time change is applied after the next activation.");

                // Set the desired value
                this.mCycleTimeMax = value;

                // Mark as changed
                this.mElements.MarkAsChanged(this, "CycleTimeMax");
            }
        }

        /// <summary>
        /// Gets or sets the name of the client.
        /// </summary>
        public string Name
        {
            get => this.mName;
            set
            {
                // Save old value for event
                var lOldName = this.mName;
                // The try/finally raises the name-changed event only if the stored name really
                // differs afterwards; when the uniqueness check throws, mName is unchanged and no
                // event is raised. The change test is ordinal, so a change of case alone counts.
                // The uniqueness check is skipped when the new name matches the current one
                // ignoring case, so renaming "pump" to "Pump" does not collide with itself. The
                // setter itself does not reject null or blank names; only the constructor does.
                try
                {
                    // Verify against null
                    value = value?.Trim();

                    // Alter the value
                    if (string.Compare(this.mName, value, StringComparison.Ordinal) == 0)
                        return;

                    // Notify about the modification
                    SelraTorElements.NotifyModification(this, "Datalog of cycles was modified.",
                        "The name change is applied after the next activation.");

                    // Validate that the name is unique
                    if (string.Compare(this.mName, value, StringComparison.OrdinalIgnoreCase) != 0 &&
                        this.mElements.ValidateClientNameExist(value))
                        throw new ArgumentException("A client with the given name already exists.");

                    // Set value
                    this.mName = value;
                }
                finally
                {
                    // Raise the event
                    if (string.Compare(lOldName, this.mName, StringComparison.Ordinal) != 0)
                        this.mElements.OnClientNameChanged(new ValueChangedEventArgs<SelraTorClient, string>(this, lOldName, this.mName));
                }
            }
        }

        /// <summary>
        /// Gets the id of client.
        /// </summary>
        public int Id
        {
            get => mId;
            // The internal setter does no uniqueness check; a free Id is only searched for in the
            // constructor.
            internal set => mId = value;
        }

        /// <summary>
        /// Gets the description of the client.
        /// </summary>
        public string Description
        {
            get => this.mDescription;
            // The value is compared before trimming, then stored trimmed; null stays null. Unlike
            // Name, there is no uniqueness check and no change mark.
            set
            {
                // Alter the value
                if (string.Compare(this.mDescription, value, StringComparison.Ordinal) == 0)
                    return;

                // Notify about the modification
                SelraTorElements.NotifyModification(this, "Communication mode was modified.",
                    "The description change is applied after the next activation.");

                // Verify against null
                value = value?.Trim();

                // Save old value in event
                var e = this.mDescription;

                // Set value
                this.mDescription = value;

                // Raise the event
                this.mElements.OnClientDescriptionChanged(new ValueChangedEventArgs<SelraTorClient, string>(this, e, this.mDescription));
            }
        }

        /// <summary>
        /// Gets the database information of the client.
        /// </summary>
        public DatabaseInformation DatabaseInformation => mDatabaseInformation;

        /// <summary>
        /// Gets the settings storage delay of the client 
        /// in [seconds].
        /// </summary>
        public int SettingsStorageDelay
        {
            get => mSettingsStorageDelay;
            // There is no range check and no modification notice; only an actual change marks the
            // client as changed.
            set
            {
                // Alter the value
                if (mSettingsStorageDelay == value)
                    return;

                // Set the desired value
                mSettingsStorageDelay = value;

                // Mark as changed
                this.mElements.MarkAsChanged(this, "SettingsStorageDelay");
            }
        }

        /// <summary>
        /// Parallel options used to reset the connectors.
        /// </summary>
        private static readonly ParallelOptions DefaultParallelOptionsReset = new ParallelOptions()
        {
            MaxDegreeOfParallelism = 25
        };

        /// <summary>
        /// Parallel options used to dispose function blocks and drivers.
        /// </summary>
        private static readonly ParallelOptions DefaultParallelOptionsDispose = new ParallelOptions()
        {
            MaxDegreeOfParallelism = 25
        };

        /// <summary>
        /// Gets the client communication type.
        /// </summary>
        public CommunicationType CommunicationType
        {
            get => mCommunicationType;
            set
            {
                // Early return in case the value is unchanged
                var unchanged = mCommunicationType == value;
                // An unchanged value returns without a notice or change mark.
                if (unchanged) return;

                // Notify about the modification
                SelraTorElements.NotifyModification(this, "Communication mode was modified.",
                    "The communication setting is still valid for subsequent clients of a communication group.");

                // Set the desired value
                mCommunicationType = value;

                // Mark as changed
                mElements.MarkAsChanged(this, "CommunicationType");
            }
        }

        /// <summary>
        /// Gets the datalog per change of client.
        /// </summary>
        public bool DataLogChangeEnabled
        {
            get => mDataLogChangeEnabled;
            set
            {
                // Alter the value
                if (mDataLogChangeEnabled == value) return;

                // Notify about the modification
                SelraTorElements.NotifyModification(this, "Datalog of changes was modified.",
                    "The datalog setting per change is still valid for subsequent clients of a communication group.");

                // Set the desired value
                mDataLogChangeEnabled = value;

                // Mark as changed
                this.mElements.MarkAsChanged(this, "DataLogChangeEnabled");
            }
        }

        /// <summary>
        /// Gets the datalog per cycle of client.
        /// </summary>
        public bool DataLogCycleEnabled
        {
            get => mDataLogCycleEnabled;
            set
            {
                // Alter the value
                if (mDataLogCycleEnabled == value)
                    return;

                // Notify about the modification
                SelraTorElements.NotifyModification(this, "Datalog of cycles was modified.",
                    "The datalog setting per cycle is still valid for subsequent clients of a communication group.");

                // Set the desired value
                mDataLogCycleEnabled = value;

                // Mark as changed
                this.mElements.MarkAsChanged(this, "DataLogCycleEnabled");
            }
        }

        /// <summary>
        /// Gets the wizards properties of Client.
        /// </summary>
        [Description("Gets the wizards properties of Client.")]
        public IReadOnlyDictionary<string, object> WizardProperties =>
            this.mWizardProperties;

        /// <summary>
        /// Gets the use-setting-files value of client.
        /// </summary>
        public bool UseSettingFiles => this.mUseSettingFiles;

        /// <summary>
        /// Gets the config-file-name value of client.
        /// </summary>
        public string ConfigFileName => this.mElements.ConfigFileName;

        /// <summary>
        /// Gets the active value of client.
        /// </summary>
        public bool Active
        {
            get => this.mActive;
            internal set => this.mActive = value;
        }

        /// <summary>
        /// Gets true if function block is in first run.
        /// </summary>
        public bool IsFirstRun
        {
            get => this.mIsFirstRun;
            internal set => this.mIsFirstRun = value;
        }

        /// <summary>
        /// Flag which indicates if Client is a visual instance.
        /// </summary>
        [Description("Flag which indicates if Client is a visual instance.")]
        internal bool IsViewer => mId == 0;

        /// <summary>
        /// Gets the identifier for client instance.
        /// </summary>
        public string Identifier => $@"{Environment.MachineName}::{mId}";

        /// <summary>
        /// Method which returns an enumeration of function blocks which are
        /// installed on the client.
        /// </summary>
        public IEnumerable<SelraTorFunctionBlock> FunctionBlocks => this.mFunctionBlocks;

        /// <summary>
        /// Method which returns an enumeration of connectors which are installed on the client.
        /// </summary>
        internal IEnumerable<SelraTorConnector> Connectors => this.mConnectors;

        /// <summary>
        /// Method which returns an enumeration of function block passports
        /// which are installed on the client.
        /// </summary>
        internal IEnumerable<SelraTorFunctionBlockCatalogue> FunctionBlockCatalogues => this.mFunctionCatalogues;

        /// <summary>
        /// Method which returns an enumeration of driver functions blocks which might be executed
        /// during the execution of the client.
        /// </summary>
        public IEnumerable<SelraTorDriver> Drivers => this.mDrivers;

        /// <summary>
        /// Method which returns a reference to the set of received events.
        /// </summary>
        public IDictionary<string, object> ConfigEventsReceived => this.mReceivedEvents;

        /// <summary>
        /// Method which returns a reference to the set of events to send.
        /// </summary>
        public IDictionary<string, object> ConfigEventsToSend => this.mSendEvents;

        /// <summary>
        /// Method which returns a reference to the set of enabled inputs
        /// which can be received.
        /// </summary>
        internal IEnumerable<string> ConfigEventEnabledInputs => this.mConnectorEventInputActive;

        /// <summary>
        /// Method which returns a reference to the set of enabled outputs and their
        /// default values.
        /// </summary>
        internal IDictionary<string, object> ConfigEventEnabledOutputs => this.mInputEventsDefinition;

        /// <summary>
        /// Gets the value which indicates true if the client is in setup mode.
        /// </summary>
        public bool SetupModeEnabled
        {
            // The internal setter changes the flag directly and skips SetClientToSetupMode, so no
            // temporary variables are created or removed.
            get => this.isDisabled;
            internal set => this.isDisabled = value;
        }
        #endregion

        #region Values

        /// <summary>
        /// Function blocks stored by previous versions.
        /// </summary>
        [Obsolete]
        private Collection<SelraTorFunctionBlock> mFunctionBlockEntries = null;

        /// <summary>
        /// Defintition of constant "DefaultCycleTimeMin".
        /// </summary>
        public const int DefaultCycleTimeMin = 100;

        /// <summary>
        /// Defintition of constant "DefaultCycleTimeMax".
        /// </summary>
        public const int DefaultCycleTimeMax = 1000;

        /// <summary>
        /// The start event for each pipeline execution cycle.
        /// </summary>
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler mCycleStarted;

        /// <summary>
        /// The completion(invoked)- event for each pipeline execution cycle.
        /// </summary>
        [NonSerialized, DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<CylceFinishedEventArgs> mFinishedCycle;

        /// <summary>
        /// The start event for each pipeline execution cycle.
        /// </summary>
        public event EventHandler CycleStarted
        {
            add
            {
                EventHandler lCompareSet;
                EventHandler lRetValue = mCycleStarted;

                do
                {
                    // Use that method to ensure thread safety
                    lCompareSet = lRetValue;
                    // CompareExchange only stores the combined delegate if the field still holds
                    // the value read before, and it returns what it found. A mismatch means
                    // another thread subscribed or unsubscribed in between, and the loop retries
                    // with that newer value. Delegates are immutable, so lCompareSet + value
                    // builds a new delegate and never alters one that is being invoked.
                    lRetValue = System.Threading.Interlocked.CompareExchange(ref mCycleStarted,
                        lCompareSet + value, lCompareSet);
                } 

                // COR-01 : Ensures that all writes did success into the value.
                while (lCompareSet != lRetValue);
            }
            remove
            {
                EventHandler lCompareSet;
                EventHandler lRetValue = mCycleStarted;

                do
                {
                    // Use that method to ensure thread safety
                    lCompareSet = lRetValue;
                    // Removing a handler that was never added yields the same delegate, so the
                    // exchange succeeds without change. Removing the last handler stores null.
                    lRetValue = System.Threading.Interlocked.CompareExchange(ref mCycleStarted,
                        lCompareSet - value, lCompareSet);
                }

                // COR-01 : Ensures that all writes did success into the value.
                while (lCompareSet != lRetValue);
            }
        }

        /// <summary>
        /// The completion(invoked)- event for each pipeline execution cycle.
        /// </summary>
        public event EventHandler<CylceFinishedEventArgs> CycleFinished
        {
            add
            {
                EventHandler<CylceFinishedEventArgs> lCompareSet;
                EventHandler<CylceFinishedEventArgs> lRetValue = mFinishedCycle;

                do
                {
                    // Use that method to ensure thread safety
                    lCompareSet = lRetValue;
                    // Same retry loop as for CycleStarted, on the finished-cycle field.
                    lRetValue = System.Threading.Interlocked.CompareExchange(ref mFinishedCycle,
                        lCompareSet + value, lCompareSet);

                    // COR-01 : Ensures that all writes did success into the value.
                } while (lCompareSet != lRetValue);
            }
            remove
            {
                EventHandler<CylceFinishedEventArgs> lCompareSet;
                EventHandler<CylceFinishedEventArgs> lRetValue = mFinishedCycle;

                do
                {
                    // Use that method to ensure thread safety
                    lCompareSet = lRetValue;
                    // Same retry loop as for CycleStarted, on the finished-cycle field.
                    lRetValue = System.Threading.Interlocked.CompareExchange(ref mFinishedCycle,
                        lCompareSet - value, lCompareSet);
                }

                // COR-01 : Ensures that all writes did success into the value.
                while (lCompareSet != lRetValue);
            }
        }

        /// <summary>
        /// Flag which indicates if user setting files are used
        /// during activation of client.
        /// </summary>
        [NonSerialized]
        private bool mUseSettingFiles = false;

        /// <summary>
        /// Flag which indicates if current element is first run
        /// during activation of client.
        /// </summary>
        [NonSerialized]
        private bool mIsFirstRun = false;

        /// <summary>
        /// Member which represents the client id.
        /// </summary>
        private int mId = 0;

        /// <summary>
        /// Member which represents the client name.
        /// </summary>
        private string mName = null;

        /// <summary>
        /// Member which represents the client description.
        /// </summary>
        private string mDescription = null;

        /// <summary>
        /// Member which represents the settings-storage-delay.
        /// </summary>
        private int mSettingsStorageDelay = 0;

        /// <summary>
        /// Member which represents a flag which indicates if 
        /// data elements shall be logged on value change.
        /// </summary>
        private bool mDataLogChangeEnabled = false;

        /// <summary>
        /// Member which represents a flag which indicates if datalog 
        /// entries shall be logged per cycle.
        /// </summary>
        private bool mDataLogCycleEnabled = false;
        #endregion

        #region Internal
        /// <summary>
        /// Flag which indicates if client is active in execution.
        /// </summary>
        [NonSerialized]
        private bool mActive = false;

        /// <summary>
        /// Member which represents a list of connectors which are
        /// associated with the client.
        /// </summary>
        [NonSerialized]
        private List<SelraTorConnector> mConnectors;

        /// <summary>
        /// Member which represents a list of function block passports.
        /// </summary>
        [NonSerialized]
        private List<SelraTorFunctionBlockCatalogue> mFunctionCatalogues;
       
        /// <summary>
        /// Member which represents a list of underlined drivers
        /// which are loaded into memory.
        /// </summary>
        [NonSerialized]
        private List<SelraTorDriver> mDrivers;

        #region Artificial events- Inputs
        /// <summary>
        /// Member which represents a dictionary of received events
        /// per connection string.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, object> mReceivedEvents;
        #endregion

        #region Artificial events - Outputs
        /// <summary>
        /// Member which represents a dictionary of outputs.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, object> mSendEvents;

        /// <summary>
        /// Member which represents a list of active inputs,
        /// which are able to receive events.
        /// </summary>
        [NonSerialized]
        private List<string> mConnectorEventInputActive;

        /// <summary>
        /// Member which represents the enabled outputs and their default values.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, object> mInputEventsDefinition;

        /// <summary>
        /// Member which represents the synchronization object for 'mInputEventCacheBuffer'.
        /// </summary>
        [NonSerialized]
        private object mInputEventSynchronizationObject;

        /// <summary>
        /// Member which represents a buffer to cache incoming events.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, object> mInputEventCacheBuffer;

        /// <summary>
        /// Flag which indicates if the client is in setup mode.
        /// </summary>
        [NonSerialized]
        private bool isDisabled;
        #endregion

        #region Variables
        /// <summary>
        /// Member which represents a list of symbolic variables.
        /// </summary>
        [NonSerialized]
        private List<SelraTorVariable> mVariables;

        /// <summary>
        /// Member which represents a dictionary of index input connectors.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, SelraTorConnector> mConnectorIndexVariables;

        /// <summary>
        /// Member which represents a dictionary of index output connectors
        /// whose values are sent in setup mode.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, SelraTorConnector> mConnectorIndexVariableRequestEvents;
       
        /// <summary>
        /// Member which represents a list of enabled output connectors.
        /// </summary>
        [NonSerialized]
        private List<SelraTorConnector> mEnabledOutput;

        /// <summary>
        /// Member which represents a container to store variables per connector.
        /// </summary>
        [NonSerialized]
        private Dictionary<string, IEnumerable<SelraTorVariable>> mVariableCatalog;
        #endregion

        #region Overridden functions
        /// <summary>
        /// Method which deserializes the object.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // -- Take over the function blocks of previous versions
            var lInvalidateFBList = mFunctionBlockEntries != null;
            // mFunctionBlocks is readonly, so it can only be assigned through reflection after
            // deserialization. mFunctionBlockEntries is taken over first and then cleared, so the
            // null check below only creates an empty collection when neither field was stored.
            if (lInvalidateFBList)
            {
                // Set the stored entries
                typeof(SelraTorClient).GetField("mFunctionBlocks",
                    BindingFlags.NonPublic | BindingFlags.Instance).
                    SetValue(this, mFunctionBlockEntries);

                // We do not need the element anymore
                mFunctionBlockEntries = null;
            }

            #region Backward compatible routines
            // -- Take place if function blocks are not set
            if (this.mFunctionBlocks == null)
            {
                // Require a new instance
                typeof(SelraTorClient).GetField("mFunctionBlocks",
                    BindingFlags.NonPublic | BindingFlags.Instance).
                    SetValue(this, new Collection<SelraTorFunctionBlock>());
            }

            // Validate "mDatabaseInformation" type
            var lInvalidateInformationProperty = this.mDatabaseInformation == null;
            // A stream without this field leaves it null; a fresh instance is set through
            // reflection because the field is readonly.
            if (lInvalidateInformationProperty)
            {
                // Require a new instance
                typeof(SelraTorClient).GetField("mDatabaseInformation",
                    BindingFlags.NonPublic | BindingFlags.Instance).
                    SetValue(this, new DatabaseInformation());
            }

            // -- Take place if wizard properties are not set
            //    when deserializing an object
            if (this.mWizardProperties == null)
            {
                // Require a new instance
                typeof(SelraTorClient).GetField("mWizardProperties",
                    BindingFlags.NonPublic | BindingFlags.Instance).
                    SetValue(this, new Dictionary<string, object>(StringComparer.Ordinal));
            }
            #endregion
        }

        /// <summary>
        /// Method which sets the elements for each client.
        /// </summary>
        internal void SetElements(SelraTorElements elements)
        {
            // Set the field
            typeof(SelraTorClient).GetField("mElements",
                BindingFlags.NonPublic | BindingFlags.Instance).
                SetValue(this, elements);

            // Initialize everything necessary
            this.InitializeLists();
        }
        #endregion
        #endregion
    }
}
