using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.IO;
using NORREFEN.SelraTor.Data.Elements.Events;

namespace NORREFEN.SelraTor.Data.Elements
{
    [Serializable]
    public abstract class DesignBlock : DesignItem
    {
        private const string EmptyName = "unknown";

        // Stores the incoming jump labels.
        protected readonly Dictionary<SelraTorConnector, List<JumpLabelInput>> jumpLabelInputs = new Dictionary<SelraTorConnector, List<JumpLabelInput>>();

        // Stores the published connector.
        protected readonly Dictionary<SelraTorConnector, JumpLabelPublished> jumpLabelPublished = new Dictionary<SelraTorConnector, JumpLabelPublished>();

        protected readonly Dictionary<SelraTorConnector, List<JumpLabelOutput>> jumpLabelOutputs = new Dictionary<SelraTorConnector, List<JumpLabelOutput>>();
        protected readonly Collection<SelraTorConnector> mConnectorInputs = new Collection<SelraTorConnector>();
        protected readonly Collection<SelraTorConnector> mConnectorOutputs = new Collection<SelraTorConnector>();

        protected readonly Collection<string> mCategories = new Collection<string>();
        protected readonly Collection<SelraTorLayer> mLayers = new Collection<SelraTorLayer>();

        /// <summary>
        ///     The name backing field.
        /// </summary>
        internal string mName;

        /// <param name="name">The name.</param>
        /// <param name="elements">The elements.</param>
        ///<inheritdoc />
        internal DesignBlock(string name, SelraTorElements elements) : base(elements) => Rename(name, false);

        /// <param name="name">The name.</param>
        /// <param name="parent">The parent.</param>
        protected DesignBlock(string name, SelraTorContainer parent) : base(parent) => Rename(name, false);

        /// <summary>
        ///     The name property.
        /// </summary>
        [Description("Get or sets the name.")]
        [Category("Data")]
        public string Name
        {
            get => mName;
            set
            {
                // Function blocks must pass the modify check against their client before a rename.
                // The identifier passed is the catalogue name plus the current name, e.g. "Valve
                // V1". Containers skip this check.
                if (this is SelraTorFunctionBlock fb)
                    SelraTorElements.CheckModify(fb.Client, fb.Catalogue.Name + " " + mName);

                // Rename(value) raises events, unlike the constructors, which call Rename(name,
                // false).
                Rename(value);
            }
        }

        /// <summary>
        ///     The description property.
        /// </summary>
        [Description("Get or sets the description.")]
        [Category("Data")]
        public override string Description
        {
            get => mDescription;
            set
            {
                // The value is trimmed before comparing, so "abc " and "abc" count as equal and
                // raise no event. Null stays null.
                value = value?.Trim();

                // The comparison is ordinal, so a change of case alone does raise the description
                // event.
                if (string.Compare(mDescription, value, StringComparison.Ordinal) == 0)
                    return;

                string oldTitle = mDescription;
                mDescription = value;

                var functionBlock = this as SelraTorFunctionBlock;
                var containerBlock = this as SelraTorContainer;

                // Only containers and function blocks raise an event. Any other subclass updates
                // the field silently.
                if (containerBlock != null)
                    Elements.RaiseDescriptionChanged(new ValueChangedEventArgs<SelraTorContainer, string>(containerBlock, oldTitle, mDescription));

                if (functionBlock != null)
                    Elements.RaiseDescriptionChanged(new ValueChangedEventArgs<SelraTorFunctionBlock, string>(functionBlock, oldTitle, mDescription));
            }
        }

        /// <summary>
        ///     The connector inputs property.
        /// </summary>
        [Description("Get list of input Connectors.")]
        [Category("Data")]
        public IReadOnlyList<SelraTorConnector> ConnectorInputs => mConnectorInputs;

        /// <summary>
        ///     The connector outputs property.
        /// </summary>
        [Category("Data")]
        [Description("Get list of output Connectors.")]
        public IReadOnlyList<SelraTorConnector> ConnectorOutputs => mConnectorOutputs;

        /// <summary>
        ///     A convenience property for GetConnectorByName.
        /// </summary>
        /// <param name="name">Name of the connector.</param>
        /// <param name="isInput">If true input otherwise output will be got.</param>
        /// <returns>A SelraTorConnector.</returns>
        public SelraTorConnector this[string name, bool isInput = true] => GetConnectorByName(isInput ? mConnectorInputs : mConnectorOutputs, name);

        /// <summary>
        ///     The categories property.
        /// </summary>
        [Category("Data")]
        [Description("Get list of categories which belongs to the DesignBlock instance.")]
        public IEnumerable<string> Categories => mCategories;
        /// <summary>
        /// The Layers property.
        /// </summary>
        [Category("Data")]
        [Description("Get list of Layers to which the DesignBlock instance belongs.")]
        public IEnumerable<SelraTorLayer> Layers => mLayers;

        /// <summary>
        /// Flag, if any connector takes part on communication.
        /// </summary>
        [Category("Data")]
        [Description("Flag, whether DesignBlock takes part on communication.")]
        public bool TakesPartOnCommunication
        {
            get
            {
                // The block communicates if any of the function blocks returned for it has an
                // input or output connector that communicates.
                var fbs = SelraTorElements.GetFunctionBlocks(this,false);
                foreach (var fb in fbs)
                    if (fb.ConnectorInputs
                          .Concat(fb.ConnectorOutputs)
                          .Any(connector => connector.TakesPartOnCommunication))
                        return true;

                return false;
            }
        }
        /// <summary>
        /// The AddCategory method.
        /// </summary>
        /// <param name="category">The category.</param>
        public void AddCategory(string category)
        {
            if (string.IsNullOrWhiteSpace(category))
                return;
            // Duplicates are ignored, and the comparison is case sensitive, so "IO" and "io" are
            // two different categories.
            if (mCategories.Contains(category))
                return;

            mCategories.Add(category);

            // The event is raised only when the collection really changed; repeated or blank adds
            // stay silent.
            Elements.RaiseCategoriesChanged(this, "Add");

        }/// <summary>
        /// The RemoveCategory method.
        /// </summary>
        /// <param name="category">The category.</param>
        public void RemoveCategory(string category)
        {
            if (string.IsNullOrWhiteSpace(category))
                return;
            if (!mCategories.Contains(category))
                return;

            mCategories.Remove(category);

            Elements.RaiseCategoriesChanged(this, "Remove");

        }
        /// <summary>
        ///     Adds layers.
        ///     <para> If sendEvent is true and at least one SelraTorLayer was added, then the LayerChanged Event is raised.</para>
        /// </summary>
        /// <param name="layers">Layers to add.</param>
        public void AddLayers(params SelraTorLayer[] layers) => AddLayers(true, layers);

        /// <summary>
        ///     Adds layers.
        ///     <para> If sendEvent is true and at least one SelraTorLayer was added, then the LayerChanged Event is raised.</para>
        /// </summary>
        /// <param name="sendEvent">Set to true if the LayerChanged event should be raised.</param>
        /// <param name="layers">Layers to add.</param>
        internal void AddLayers(bool sendEvent, params SelraTorLayer[] layers)
        {
            if (layers == null || layers.Length == 0) return;
            bool raiseEvent = false;
            for (int i = 0; i < layers.Length; i++)
            {
                var layer = layers[i];
                // Layers that are not registered in Elements.ElementLayers are skipped entirely,
                // so the block never joins a layer that is unknown to its elements.
                if (!Elements.ElementLayers.Contains(layer))
                    continue;

                if (!mLayers.Contains(layer))
                {
                    mLayers.Add(layer);

                    raiseEvent = true;
                }

                // The layer side is updated even when this block already listed the layer, so the
                // back-reference is kept in step. Passing a null entry throws here.
                layer.InternalAddDesignBlocks(sendEvent, this);
            }
            // One event is raised per call, not one per layer, and only when at least one layer
            // was newly added and sendEvent is set.
            if (!(sendEvent && raiseEvent))
                return;

            var fb = this as SelraTorFunctionBlock;

            if (fb != null)
                Elements.RaiseElementLayerChanged(fb, "AddLayer");

            var container = this as SelraTorContainer;

            if (container != null)
                Elements.RaiseElementLayerChanged(container, "AddLayer");
        }

        /// <summary>
        ///     Removes layers.
        ///     <para> If at least one SelraTorLayer was removed, then the LayerChanged Event is raised.</para>
        /// </summary>
        /// <param name="layers">Layers to remove.</param>
        public void RemoveLayers(params SelraTorLayer[] layers)
        {
            if (layers == null || layers.Length == 0) return;
            bool raiseEvent = false;
            for (int i = 0; i < layers.Length; i++)
            {
                var layer = layers[i];
                // Unlike AddLayers, there is no registration check here. Any layer passed in is
                // told to drop this block, whether or not this block held it.
                var exists = mLayers.Contains(layer);

                if (exists)
                {
                    mLayers.Remove(layer);

                    raiseEvent = true;
                }

                layer.RemoveDesignBlocks(this);
            }
            if (!raiseEvent)
                return;

            var fb = this as SelraTorFunctionBlock;

            if (fb != null)
                Elements.RaiseElementLayerChanged(fb, "RemoveLayer");

            var container = this as SelraTorContainer;

            if (container != null)
                Elements.RaiseElementLayerChanged(container, "RemoveLayer");
        }

        /// <summary>
        /// The GetConnectorInputByName method.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>A SelraTorConnector.</returns>
        public SelraTorConnector GetConnectorInputByName(string name) => GetConnectorByName(mConnectorInputs, name);

        /// <summary>
        /// The GetConnectorOutputByName method.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <returns>A SelraTorConnector.</returns>
        public SelraTorConnector GetConnectorOutputByName(string name) => GetConnectorByName(mConnectorOutputs, name);

        /// <summary>
        /// The GetPublishedConnectors method.
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorConnector&gt; .</returns>
        public IEnumerable<SelraTorConnector> GetPublishedConnectors() => GetPublishedConnectors(this);

        /// <summary>
        /// The GetClients method.
        /// <para> Returns all clients to which the dataBlock belongs.</para>
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorClient&gt; .</returns>
        public IEnumerable<SelraTorClient> GetClients()
        {
            var list = new List<SelraTorClient>();

            foreach (var fb in SelraTorElements.GetFunctionBlocks(this,false))
            {
                if (!list.Contains(fb.Client))
                    list.Add(fb.Client);
            }

            // Clients are returned in ascending Id order. A null client sorts last because it is
            // given int.MaxValue as its Id.
            return new List<SelraTorClient>(list.OrderBy(x => x != null ? x.Id : int.MaxValue));
        }
        /// <summary>
        /// The IsConnected method.
        /// </summary>
        /// <returns>A bool.</returns>
        public bool IsConnected() => mConnectorInputs
                                       .Concat(mConnectorOutputs)
                                       .Any(connector => connector.Variables.Any());
        /// <summary>
        /// The IsConnectedTo method.
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <returns>A bool.</returns>
        public bool IsConnectedTo(DesignBlock designBlock)
        {
            bool res = IsConnectedToInput(designBlock);
            res = res || IsConnectedToOutput(designBlock);
            return res;
        }
        /// <summary>
        /// The IsConnectedToOutput method.
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <returns>A bool.</returns>
        public bool IsConnectedToOutput(DesignBlock designBlock)
        {
            // A block without inputs cannot receive anything from our outputs, so the scan is
            // skipped.
            if(!designBlock.ConnectorInputs.Any())
                return false;

            // The loop goes over this block's outputs and looks for a variable whose Destination
            // is one of the inputs of designBlock.
            foreach(var output in mConnectorOutputs)
            {
                // Null connectors and connectors with no variables are skipped.
                if(output == null || !output.Variables.Any())
                    continue;

                foreach(var variable in output.Variables)
                {
                    if(variable == null)
                        continue;
                    if(variable.Destination == null)
                        continue;
                    if(!designBlock.ConnectorInputs.Contains(variable.Destination))
                        continue;
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// The IsConnectedToInput method.
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <returns>A bool.</returns>
        public bool IsConnectedToInput(DesignBlock designBlock)
        {
            if(!designBlock.ConnectorOutputs.Any())
                return false;

            // This mirrors IsConnectedToOutput: it goes over this block's inputs and looks for a
            // variable whose Source is one of the outputs of designBlock.
            foreach(var input in mConnectorInputs)
            {
                if(input == null || !input.Variables.Any())
                    continue;

                foreach(var variable in input.Variables)
                {
                    if(variable == null)
                        continue;
                    if(variable.Source == null)
                        continue;
                    if(!designBlock.ConnectorOutputs.Contains(variable.Source))
                        continue;
                    return true;
                }
            }

            return false;
        }
        /// <summary>
        /// The GetIndex method.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>An int.</returns>
        public virtual int GetIndex(SelraTorConnector connector) => GetIndex(this, connector);
        /// <summary>
        /// The GetIndex method.
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <param name="connector">The connector.</param>
        /// <returns>An int.</returns>
        public static int GetIndex(DesignBlock designBlock, SelraTorConnector connector)
        {
            if (designBlock == null)
                throw new ArgumentException("designBlock cann't be null!!!");
            if (connector == null)
                throw new ArgumentException("Connector cann't be null!!!");

            int idx;

            // For a container, the index comes from the container's own GetIndex. For any other
            // block, the connector's catalogue row index is used.
            if (!(designBlock is SelraTorContainer vc))
                idx = connector.Catalogue.CatalogueRowIndex;
            else
                idx = vc.GetIndex(connector);

            return idx;
        }
        /// <summary>
        /// The GetConnectorByName method.
        /// <para> Gets the connector from the given designBlock by name.</para>
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <param name="name">The name.</param>
        /// <param name="isInput">The isInput.</param>
        /// <returns>A SelraTorConnector.</returns>
        public static SelraTorConnector GetConnectorByName(DesignBlock designBlock, string name, bool isInput = true) => GetConnectorByName(isInput ? designBlock.ConnectorInputs : designBlock.ConnectorOutputs, name);

        /// <summary>
        /// Names are matched case-insensitively, and the first match in collection order is
        /// returned. When nothing matches, the result is null.
        /// </summary>
        private static SelraTorConnector GetConnectorByName(IEnumerable<SelraTorConnector> list, string name) => list.FirstOrDefault(connector => string.Compare(connector.Catalogue.Name, name, StringComparison.OrdinalIgnoreCase) == 0);

        /// <summary>
        /// The GetEventEnabledConnectors method.
        /// <para> Returns the number of all event enabled connectors.(Inputs and Outputs)</para>
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <returns>An int.</returns>
        public static int GetEventEnabledConnectors(DesignBlock designBlock) => GetEventEnabledInputs(designBlock) + GetEventEnabledOutputs(designBlock);

        /// <summary>
        /// The GetEventEnabledInputs method.
        /// <para> Returns the number of the event enabled connectors.(Inputs)</para>
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <returns>An int.</returns>
        public static int GetEventEnabledInputs(DesignBlock designBlock) => GetEventEnabledConnectors(designBlock.ConnectorInputs.ToArray());
        /// <summary>
        /// The GetEventEnabledOutputs method.
        /// <para> Returns the number of the event enabled connectors.(Outputs)</para>
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        /// <returns>An int.</returns>
        public static int GetEventEnabledOutputs(DesignBlock designBlock) => GetEventEnabledConnectors(designBlock.ConnectorOutputs.ToArray());
        /// <summary>
        /// The GetEventEnabledConnectors method.
        /// <para> Returns the number of the event enabled connectors.</para>
        /// </summary>
        /// <param name="connectors">The connectors.</param>
        /// <returns>An int.</returns>
        public static int GetEventEnabledConnectors(params SelraTorConnector[] connectors)
        {
            // A null array throws here. Callers pass the result of ToArray, which is never null.
            return connectors.Count(x => x.EventEnabled);
        }
        /// <summary>
        /// The GetPublishedConnectors method.
        /// </summary>
        /// <param name="dataBlock">The dataBlock.</param>
        /// <returns>An IEnumerable&lt;SelraTorConnector&gt; .</returns>
        static IEnumerable<SelraTorConnector> GetPublishedConnectors(DesignBlock dataBlock)
        {
            var list = new List<SelraTorConnector>();

            list.AddRange(dataBlock.ConnectorInputs.Where(connector => connector.Published));
            list.AddRange(dataBlock.ConnectorOutputs.Where(connector => connector.Published));
            return list;
        }
        /// <summary>
        /// The GetConnectedDesignBlocks method.
        /// <para> Returns the designBlocks which are connected on the specified connectors.</para>
        /// </summary>
        /// <param name="connectors">The connectors.</param>
        /// <returns>An IEnumerable&lt;DesignBlock&gt; .</returns>
        public static IEnumerable<DesignBlock> GetConnectedDesignBlocks(params SelraTorConnector[] connectors)
        {
            return SelraTorConnector.GetConnectedFunctionBlocks(connectors);
        }
        /// <summary>
        /// The GetConnectedDesignBlocksInput method.
        /// <para> Returns the design blocks which are connected on the connectors inputs of the given DesignBlock instance.</para>
        /// </summary>
        /// <returns>An IEnumerable&lt;DesignBlock&gt; .</returns>
        public IEnumerable<DesignBlock> GetConnectedDesignBlocksInput() => GetConnectedDesignBlocks(mConnectorInputs.ToArray());
        /// <summary>
        /// The GetConnectedDesignBlocksOutput method.
        /// <para> Returns the design blocks which are connected on the connectors outputs of the given DesignBlock instance.</para>
        /// </summary>
        /// <returns>An IEnumerable&lt;DesignBlock&gt; .</returns>
        public IEnumerable<DesignBlock> GetConnectedDesignBlocksOutput() => GetConnectedDesignBlocks(mConnectorOutputs.ToArray());

        /// <summary>
        /// The GetConnectedConnectors method.
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorConnector&gt; .</returns>
        public IEnumerable<SelraTorConnector> GetConnectedConnectors() => GetConnectedInputs().Concat(GetConnectedOutputs());

        /// <summary>
        /// The GetConnectedInputs method.
        /// <para> Returns the connected connectors from the inputs.</para>
        /// <para> Connected connector has at least one variable.</para>
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorConnector&gt; .</returns>
        public IEnumerable<SelraTorConnector> GetConnectedInputs() => mConnectorInputs.Where(x => x.Variables.Any());

        /// <summary>
        /// The GetConnectedOutputs method.
        /// <para> Returns the connected connectors from the outputs.</para>
        /// <para> Connected connector has at least one variable.</para>
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorConnector&gt; .</returns>
        public IEnumerable<SelraTorConnector> GetConnectedOutputs() => mConnectorOutputs.Where(x => x.Variables.Any());
        /// <summary>
        /// The ValidateEqualClient method.
        /// </summary>
        /// <param name="designBlocks">The designBlocks.</param>
        /// <returns>A bool.</returns>
        public static bool ValidateEqualClient(params DesignBlock[] designBlocks)
        {
            // The first function block found decides the reference client, and all the others must
            // share it. With no function blocks the result is vacuously true.
            var list = SelraTorElements.GetFunctionBlocks(designBlocks,false);

            if (!list.Any())
                return true;

            var res = ValidateEqualClient(list.ElementAt(0).Client, designBlocks);

            return res;
        }
        /// <summary>
        /// The ValidateEqualClient method.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="designBlock">The designBlock.</param>
        /// <returns>A bool.</returns>
        public static bool ValidateEqualClient(SelraTorClient client, DesignBlock designBlock)
        {
            return ValidateEqualClient(client, new [] { designBlock });
        }
        /// <summary>
        /// The ValidateEqualClient method.
        /// </summary>
        /// <param name="client">The client.</param>
        /// <param name="designBlocks">The designBlocks.</param>
        /// <returns>A bool.</returns>
        public static bool ValidateEqualClient(SelraTorClient client, params DesignBlock[] designBlocks)
        {
            var list = SelraTorElements.GetFunctionBlocks(designBlocks,false);

            return list.All(x => x.Client == client);
        }
        /// <summary>
        /// The ValidateEqualParent method.
        /// </summary>
        /// <param name="designBlocks">The designBlocks.</param>
        /// <returns>A bool.</returns>
        public static bool ValidateEqualParent(params DesignBlock[] designBlocks) => DesignItem.ValidateEqualParent(designBlocks);
        /// <summary>
        /// The Contains method.
        /// <para> Checks, whether the connector belongs to connectors collection of the given DesignBlock instance.</para>
        /// </summary>
        /// <param name="designBlock">The DesignBlock.</param>
        /// <param name="connector">The Connector.</param>
        /// <returns>A bool true if designBlock contains connector.</returns>
        public static bool Contains(DesignBlock designBlock, SelraTorConnector connector) => connector.IsInput ? designBlock.ConnectorInputs.Contains(connector) : designBlock.ConnectorOutputs.Contains(connector);
        /// <summary>
        ///     Returns a formated name.
        ///     <para>- There aren't white spaces</para>
        ///     <para>- If the name is blank it returns the string "Undefined"</para>
        /// </summary>
        /// <param name="name">The name which should be formated</param>
        /// <returns></returns>
        public static string FormattedName(string name)
        {
            // A null name throws here. A name that is blank after cleaning becomes "Undefined".
            // Inner spaces are then removed, so " my block " becomes "myblock".
            name = name.Trim();

            name = name.CleanFileName();

            if (string.IsNullOrWhiteSpace(name))
                name = "Undefined";

            if (name.Contains(" "))
                name = name.Replace(" ", "");

            return name;
        }
        /// <summary>
        /// The Rename method.
        /// </summary>
        /// <param name="name">The name.</param>
        public void Rename(string name) => Rename(name, true);
        /// <summary>
        /// The Rename method.
        /// </summary>
        /// <param name="name">The name.</param>
        /// <param name="sendEvents">The sendEvents.</param>
        internal void Rename(string name, bool sendEvents = true)
        {
            // Blank or null names become the EmptyName placeholder, so a block never ends up with
            // an empty name.
            if (string.IsNullOrWhiteSpace(name))
                name = EmptyName;

            // Reads the current name before any change, so the old value is captured for the
            // change events; during construction it is still null.
            string oldTitle = Name;

            try
            {
                name = name.Trim();

                // A new unique name is requested only when the name differs ignoring case. A
                // change of case alone keeps the typed name as it is and skips the uniqueness
                // lookup.
                if (string.Compare(oldTitle, name, StringComparison.OrdinalIgnoreCase) != 0)
                    name = mElements.CreateDesignBlockName(name);

                mName = name;
            }
            finally
            {
                // The events are raised in the finally block, so they still fire if trimming or
                // CreateDesignBlockName throws. In that case name holds whatever value it had
                // reached, while mName is left unchanged.
                if (sendEvents)
                {
                    // An ordinal comparison is used here, so a change of case alone still raises
                    // the name events even though the uniqueness lookup was skipped.
                    if (string.Compare(oldTitle, name, StringComparison.Ordinal) != 0)
                    {
                        var functionBlock = this as SelraTorFunctionBlock;
                        var containerBlock = this as SelraTorContainer;

                        if (functionBlock != null)
                            mElements.RaiseNameChanged(new ValueChangedEventArgs<SelraTorFunctionBlock, string>(functionBlock, oldTitle, name));

                        if (containerBlock != null)
                            mElements.RaiseNameChanged(new ValueChangedEventArgs<SelraTorContainer, string>(containerBlock, oldTitle, name));

                        // Subscribers receive up to three notifications for one rename: one typed
                        // to the function block, one typed to the container (whichever applies),
                        // and always one typed to DesignBlock.
                        mElements.RaiseNameChanged(new ValueChangedEventArgs<DesignBlock, string>(this, oldTitle, name));
                    }
                }
            }
        }
        /// <summary>
        ///     Checking DataBlock contains this connector.
        /// </summary>
        /// <param name="connector">Given connector</param>
        /// <returns></returns>
        public bool Contains(SelraTorConnector connector) => Contains(this, connector);
        /// <summary>
        /// The GetParents method.
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorContainer&gt; .</returns>
        public IEnumerable<SelraTorContainer> GetParents() => SelraTorContainer.GetParents(this);
        /// <summary>
        /// The GetVariables method.
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorVariable&gt; .</returns>
        public IEnumerable<SelraTorVariable> GetVariables() => GetVariableInputs().Concat(GetVariableOutputs());
        /// <summary>
        /// The GetVariableInputs method.
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorVariable&gt; .</returns>
        public IEnumerable<SelraTorVariable> GetVariableInputs() => mConnectorInputs.SelectMany(x => x.Variables);
        /// <summary>
        /// The GetVariableOutputs method.
        /// </summary>
        /// <returns>An IEnumerable&lt;SelraTorVariable&gt; .</returns>
        public IEnumerable<SelraTorVariable> GetVariableOutputs() => mConnectorOutputs.SelectMany(x => x.Variables);
        /// <summary>
        ///     Returns all JumpLabelTargets within the DesignBlock instance.
        /// </summary>
        /// <returns></returns>
        public IEnumerable<JumpLabelTarget> GetJumpLabels()
        {
            var list = new List<JumpLabelTarget>();
            list.AddRange(jumpLabelInputs.SelectMany(x => x.Value));
            list.AddRange(jumpLabelOutputs.SelectMany(x => x.Value));

            return list;
        }
        /// <summary>
        /// The GetJumpLabel method.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="target">The target.</param>
        /// <returns>A JumpLabelTarget.</returns>
        public JumpLabelTarget GetJumpLabel(SelraTorConnector connector, SelraTorConnector target) => GetJumpLabels(connector).FirstOrDefault(x => x.Target == target);
        /// <summary>
        /// The GetJumpLabels method.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <returns>An IEnumerable&lt;JumpLabelTarget&gt; .</returns>
        public IEnumerable<JumpLabelTarget> GetJumpLabels(SelraTorConnector connector)
        {
            // The lookup goes to the input or output dictionary depending on the connector's
            // direction. A connector with no labels yields an empty sequence, not null.
            var isInput = connector.IsInput;

            IEnumerable<JumpLabelTarget> result;

            if (isInput)
                result = jumpLabelInputs.ContainsKey(connector) ? jumpLabelInputs[connector] : Enumerable.Empty<JumpLabelTarget>();
            else
                result = jumpLabelOutputs.ContainsKey(connector) ? jumpLabelOutputs[connector] : Enumerable.Empty<JumpLabelTarget>();

            return result;
        }
        /// <summary>
        ///     Gets the JumpLabelPublished.
        /// </summary>
        /// <param name="connector"></param>
        /// <returns></returns>
        public JumpLabelPublished GetJumpLabelPublished(SelraTorConnector connector)
        {
            if (connector == null)
                throw new ArgumentException("Connector cann't be null!!!");

            if (jumpLabelPublished.TryGetValue(connector, out var result))
                return result;
            return null;
        }
        /// <summary>
        ///     Adds the given connector to the list of published connectors.
        ///     <para>The given connector has to be present at the dataBlock.</para>
        /// </summary>
        internal bool AddPublishedConnector(SelraTorConnector connector)
        {
            // Null is rejected before the containment check, because Contains would otherwise
            // dereference it.
            if (connector == null)
                throw new ArgumentException("Connector cann't be null!!!");

            try
            {
                if (!Contains(connector))
                    return false;

                if (jumpLabelPublished.ContainsKey(connector))
                    return false;

                jumpLabelPublished.Add(connector, new JumpLabelPublished(connector, this));
                return true;
            }
            finally
            {
                // The parent is told in finally, so the publication propagates up the container
                // chain even when this block rejected it as foreign or as a duplicate.
                mParent?.AddPublishedConnector(connector);
            }
        }
        /// <summary>
        ///     Adds a link between two connectors.
        ///     <para>This feature generates JumpLabelInput and JumpLabelOutput objects on appropriate connectors.</para>
        /// </summary>
        /// <param name="variable"></param>
        /// <param name="settings"></param>
        internal void AddJumpLabels(SelraTorVariable variable, SettingsJumpLabel settings = null)
        {
            // Labels are created on both ends: the destination gets one pointing at the source,
            // and the source gets one pointing at the destination. Both connectors must belong to
            // a function block.
            variable.Destination.FunctionBlock.AddJumpLabel(variable.Destination, variable.Source, settings);
            variable.Source.FunctionBlock.AddJumpLabel(variable.Source, variable.Destination, settings);
        }
        /// <summary>
        /// Adds a JumpLabel object of either JumpLabelInput or JumpLabelOutput type for designated connector.
        /// <para>The type depends on the Target connector type. The direction is based upon on the source connector type.
        /// e.g.</para><para> If the source connector is type of ConnectorInput and the target connector is type of ConnectorOutput</para><para>
        /// a JumpLabelInput will be added on the source connector side. If the source connector is type of OuputConnector
        /// and target connector is type of InputConnector, a JumpLabelOutput will be added.</para>
        /// <para>This feature generates JumpLabelInput and/or JumpLabelOutput objects on appropriate connectors.</para>
        /// </summary>
        /// <param name="connector">Given connector to whom a JumpLabel object will be added.</param>
        /// <param name="target">Given target connector of the JumpLabel object.</param>
        /// <param name="settings"></param>
        internal void AddJumpLabel(SelraTorConnector connector, SelraTorConnector target, SettingsJumpLabel settings = null)
        {
            // Connectors that do not belong to this block are ignored. Propagation to the parent
            // is skipped as well.
            if (!Contains(connector))
                return;

            bool isInput = connector.IsInput;

            JumpLabelBase label = null;

            if (isInput)
            {
                // Before an input is linked to its target, the target is marked as published.
                if (!target.Published)
                    mElements.RaisePublishedChanged(true, target);

                if (!jumpLabelInputs.ContainsKey(connector))
                    jumpLabelInputs.Add(connector, new List<JumpLabelInput>());

                // When a label already exists for this connector and target, it is reused, so
                // repeated calls never create duplicates and the new settings are ignored.
                label = GetJumpLabel(connector, target);

                if (label == null)
                {
                    label = new JumpLabelInput(connector, target, this);

                    if (settings != null)
                        label.Settings.CopyFrom(settings, true);

                    jumpLabelInputs[connector].Add(label as JumpLabelInput);
                }
            }
            else
            {
                if (!jumpLabelOutputs.ContainsKey(connector))
                    jumpLabelOutputs.Add(connector, new List<JumpLabelOutput>());

                label = GetJumpLabel(connector, target);

                if (label == null)
                {
                    label = new JumpLabelOutput(connector, target, this);

                    if (settings != null)
                        label.Settings.CopyFrom(settings, true);

                    jumpLabelOutputs[connector].Add(label as JumpLabelOutput);
                }
            }

            // Every ancestor container records the same label as well, so each level can list the
            // jump labels inside it.
            mParent?.AddJumpLabel(connector, target, settings);
        }

        /// <summary>
        /// Removes the jump labels of the given connector, or only those pointing to the given target.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="target">The target.</param>
        internal void RemoveJumpLabels(SelraTorConnector connector, SelraTorConnector target = null)
        {
            // When target is null, all labels of the connector are dropped. Otherwise only the
            // labels pointing at target are removed, and an emptied list removes the key, so
            // ContainsKey implies at least one label.
            if (connector.IsInput && jumpLabelInputs.ContainsKey(connector))
            {
                if (target == null)
                    jumpLabelInputs.Remove(connector);
                else
                {
                    jumpLabelInputs[connector].RemoveAll(link => link.Target == target);

                    if (jumpLabelInputs[connector].Count == 0)
                        jumpLabelInputs.Remove(connector);
                }
            }
            
            if (!connector.IsInput && jumpLabelOutputs.ContainsKey(connector))
            {
                if (target == null)
                    jumpLabelOutputs.Remove(connector);
                else
                {
                    jumpLabelOutputs[connector].RemoveAll(link => link.Target == target);

                    if (jumpLabelOutputs[connector].Count == 0)
                        jumpLabelOutputs.Remove(connector);
                }
            }

            // The published entry is dropped only once the connector itself is no longer
            // published.
            if (!connector.Published)
                jumpLabelPublished.Remove(connector);

            // The parent is told in every case, so ancestor containers mirror the removal.
            mParent?.RemoveJumpLabels(connector, target);
        }
        /// <summary>
        /// Copies the settings of the jump labels to the equally named connectors of the given designBlock.
        /// </summary>
        /// <param name="designBlock">The designBlock.</param>
        internal void CloneJumpLabels(DesignBlock designBlock)
        {
            foreach (var connector in mConnectorInputs.Concat(mConnectorOutputs))
            {
                // Connectors are matched across blocks by catalogue name and direction.
                var cloneTo = designBlock[connector.Catalogue.Name, connector.IsInput];

                if (cloneTo == null)
                    continue;

                var labels = GetJumpLabels(connector);

                if (!labels.Any())
                    continue;

                var cloneLabels = designBlock.GetJumpLabels(cloneTo);
                var cntToLabels = cloneLabels.Count();
                var cntFromLabels = labels.Count();

                // Settings are copied only when both sides hold the same number of labels. Labels
                // are paired by position, so the first label maps to the first, the second to the
                // second, and so on.
                if (cntToLabels != cntFromLabels)
                    continue;

                int lnkidx = 0;

                foreach (var link in labels)
                {
                    try
                    {
                        // The last argument tells Clone whether both blocks share the same parent.
                        labels.ElementAt(lnkidx).Clone(cloneLabels.ElementAt(lnkidx), mParent == designBlock.Parent);
                    }
                    finally
                    {
                        // The index is advanced in finally so that it stays in step with the
                        // foreach even if Clone throws.
                        lnkidx++;
                    }
                }
            }
        }
    }
}
