/*
 * Models a nested container block in a design document: it owns child design items and exposes
 * selected connectors of those children as its own inputs and outputs. mFlags holds one flag per
 * exposed connector, carrying its index and settings. SortContainerFlags rebuilds the input and
 * output connector lists from these flags in index order, so the lists and the flags are kept in
 * step. Adding items moves them out of their old parent and asks every affected container, up the
 * parent chain, to expose the connectors whose links cross its boundary. Removing items goes the
 * other way, and it reports changes through the Elements event methods. After deserialization,
 * missing collections and settings are filled in and the obsolete flag dictionaries are moved into
 * mFlags.
 */
namespace NORREFEN.SelraTor.Data.Elements
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Reflection;
    using System.Runtime.Serialization;
    using System.Collections.ObjectModel;

    /// <summary>
    /// Represents a <see cref="SelraTorContainer"/> within a <see cref="SelraTor"/> design documment.
    /// </summary>
    [Serializable]
    public sealed class SelraTorContainer : DesignBlock, IDeserializationCallback
    {
        /// <summary>
        /// Direct children only; nested items live in child containers. It is internal so other
        /// containers can take items out of it directly when items move or a container dissolves.
        /// Although readonly, OnDeserialization replaces it by reflection when it comes back null.
        /// </summary>
        internal readonly Collection<DesignItem> mDesignItems = new Collection<DesignItem>();

        /// <summary>
        /// One flag per exposed connector, keyed by the connector. A connector counts as exposed
        /// only while it has an entry here, because SortContainerFlags rebuilds the input and
        /// output lists from these values. OnDeserialization may replace it by reflection.
        /// </summary>
        private readonly Dictionary<SelraTorConnector, SelraTorContainerFlag> mFlags = new Dictionary<SelraTorConnector, SelraTorContainerFlag>();


        /// <summary>
        /// Read only in OnDeserialization: when serialized data fills it, its dictionary becomes
        /// mFlags and this field is set back to null.
        /// </summary>
        [Obsolete]
        internal Dictionary<SelraTorConnector, SelraTorContainerFlag> mConnectorMetaDatas;

        /// <summary>
        /// Checked in OnDeserialization only when mConnectorMetaDatas is null; if filled, it
        /// becomes mFlags and is then cleared.
        /// </summary>
        [Obsolete]
        internal Dictionary<SelraTorConnector, SelraTorContainerFlag> mConnectorFlags;

        private Image mImage;

        /// <summary>
        /// Created in every constructor; a child container copies its parent's RectangularLinks
        /// setting at creation time.
        /// </summary>
        private readonly SettingsContainer mSettings;

        /// <summary>
        /// Returns the default <see cref="SelraTorContainer"/> skin color which is <see cref="Color.White"/>.
        /// </summary>
        public static Color DefaultBackColor => Color.White;

        /// <summary>
        /// Returns the default <see cref="SelraTorContainer"/> skin color which is <see cref="Color.Black"/>.
        /// </summary>
        public static Color DefaultForeColor => Color.Black;

        /// <summary>
        /// Returns the default <see cref="SelraTorContainer"/> name which is <see cref="Resources.DefaultRootSpecifier"/>.
        /// </summary>
        public static string DefaultRootSpecifier => Resources.DefaultRootSpecifier;

        /// <summary>
        /// Returns a indicator if the <see cref="SelraTorContainer"/> is the root container.
        /// </summary>
        // ReSharper disable once UnusedMember.Global
        [Category("Data"), Description("Indicator if Container is root.")]
        public bool IsRoot => mParent == null;

        /// <summary>
        /// Returns or sets the parent instance of the <see cref="SelraTorContainer"/> instance.
        /// </summary>
        [Category("Data"), Description("Get parent instance.")]
        public override SelraTorContainer Parent
        {
            // The setter is internal so only this library can re-parent a container, as
            // AddDesignItems does. It raises a Data change only when the reference actually
            // changes.
            get => mParent;
            internal set
            {
                if (mParent == value)
                    return;

                mParent = value;

                Elements.OnContainerChanged(this, Resources.Data);
            }
        }

        /// <summary>
        /// Returns all design items which are children of the <see cref="SelraTorContainer"/>.
        /// </summary>
        [Category("Data"), Description("Get list of additional DesignItems.")]
        public IEnumerable<DesignItem> DesignItems => mDesignItems;

        /// <summary>
        /// Returns or sets the location of the design area.
        /// </summary>
        [Category("Data"), Description("Get or sets the location.")]
        public override PointF Location
        {
            get => mLocation;
            set
            {
                // Equality is taken before assigning, so the change event fires only for a
                // different point, while the assignment itself always happens.
                var e = mLocation == value;

                mLocation = value;

                if (e)
                    return;

                Elements.OnContainerChanged(this, Resources.Data);
            }
        }

        /// <summary>
        /// Returns or sets the design block describing image.
        /// </summary>
        [Description("Get or sets the describing image."), Category("Appearance")]
        public Image Image
        {
            get => mImage;
            set
            {
                // Reference comparison: assigning the same Image instance raises no Appearance
                // change, but an equal copy does.
                if (mImage == value)
                    return;

                mImage = value;

                Elements.OnContainerChanged(this, Resources.Appearance);
            }
        }
        /// <summary>
        /// ResetImage and ShouldSerializeImage follow the Reset/ShouldSerialize naming pattern that
        /// System.ComponentModel property grids and designer serialization discover. Resetting goes
        /// through the setter, so it still raises the Appearance change.
        /// </summary>
        public void ResetImage()
        {
            Image = null;
        }
        public bool ShouldSerializeImage() => Image != null;
        /// <summary>
        /// Returns the settings container.
        /// </summary>
        [Description("Settings of Container.")]
        public SettingsContainer Settings => mSettings;

        /// <summary>
        /// Child container constructor. It reads mParent.Settings, so it depends on the base
        /// constructor having stored a non-null parent; otherwise building the settings throws.
        /// </summary>
        internal SelraTorContainer(string name, SelraTorContainer parent) : base(name, parent)
        {
            mForeColor = DefaultForeColor;
            mBackColor = DefaultBackColor;

            mSettings = new SettingsContainer(this, mParent.Settings.RectangularLinks);
        }
        /// <summary>
        /// Fields are set directly instead of through the Location setter, so building a container
        /// raises no change event.
        /// </summary>
        internal SelraTorContainer(string name, string description, PointF location, SelraTorContainer parent) : this(name, parent)
        {
            mDescription = description;
            mLocation = location;
        }

        /// <summary>
        /// Root container constructor: bound straight to the elements collection, with no parent,
        /// and given default settings without an inherited link style.
        /// </summary>
        internal SelraTorContainer(string name, SelraTorElements elements) : base(name, elements)
        {
            mForeColor = DefaultForeColor;
            mBackColor = DefaultBackColor;

            mSettings = new SettingsContainer(this);
        }

        /// <summary>
        /// Root containers are always built with the shared default root name.
        /// </summary>
        internal static SelraTorContainer Create(SelraTorElements elements)
        {
            return new SelraTorContainer(DefaultRootSpecifier, elements);
        }

        /// <summary>
        /// Returns the name of the <see cref="SelraTorContainer"/>.
        /// </summary>
        /// <returns/>
        public override string ToString() => Name;

        /// <summary>
        /// Clones the specified original and copies all its values to the current instance. Also major parts like 
        /// design items will be cloned and added to the current instance.
        /// </summary>
        /// <param name="original">The original to clone.</param>
        /// <param name="cloneLayers">Determines if layers should be cloned.</param>
        /// <returns/>
        public PasteResult Clone(SelraTorContainer original, bool cloneLayers = false)
        {
            // Copies appearance, categories, settings and optionally layers from original by
            // writing fields directly, so no change events fire. It then pastes copies of the
            // original's children into this container and re-exposes the copied connectors in the
            // same places. The Image reference is shared with original, not duplicated. When
            // original has no children, the result is an empty PasteResult(null, null) and no
            // connectors are exposed.
            PasteResult pasteResult;

            /* Clone elements ***************************************/

            mBackColor = original.BackColor;

            // Cleared first so that cloning twice into the same instance does not duplicate
            // categories.
            mCategories.Clear();

            foreach (var category in original.Categories)
                mCategories.Add(category);

            mDescription = original.Description;

            mForeColor = original.ForeColor;
            mLocation = original.Location;
            mImage = original.Image;

            /* Clone settings ***************************************/

            mSettings.Clone(original.Settings);

            // Layers are copied only when asked for and when original has at least one.
            if (cloneLayers && original.Layers.Any())
            {
                AddLayers(false, original.Layers.ToArray());
            }

            pasteResult = new PasteResult(null, null);

            if (!original.DesignItems.Any())
                return pasteResult;

            // PasteInternal copies the items together with the links among them; its result maps
            // each original item to its copy.
            pasteResult = Elements.PasteInternal(original.DesignItems, this, PasteMode.DesignItemsInternalLinks, cloneLayers);

            // GetContainerFlags sorts the original's flags first, so they are walked inputs first
            // and then outputs, each in ascending index order.
            foreach (SelraTorContainerFlag containerFlag in original.GetContainerFlags())
            {
                // Flags whose block was not copied, or whose copy is not a function block, are
                // skipped and so are not exposed on the clone.
                var functionBlock = pasteResult.GetRelationItem(containerFlag.Connector.FunctionBlock) as SelraTorFunctionBlock;

                if (functionBlock == null)
                    continue;

                // The copied connector is found by catalogue name and direction on the copied
                // block; when nothing matches, the flag is dropped.
                var connector = functionBlock[containerFlag.Connector.Catalogue.Name, containerFlag.Connector.IsInput];

                if (connector == null)
                    continue;

                // Reuses the original's index. AddExternalConnector always leaves a flag for the
                // connector, so the indexer on the next line cannot miss.
                AddExternalConnector(connector, containerFlag.Index);

                mFlags[connector].Clone(containerFlag);
            }

            return pasteResult;
        }
        /// <summary>
        /// Pastes the specified design items to the bound design document. 
        /// 
        /// The pasted items contains all conntections between those.
        /// </summary>
        /// <param name="designItems">The list of design items to past.</param>
        public void PasteDesignItems(params DesignItem[] designItems)
        {
            // Paste mode also strips the moved blocks' connectors from the exposed sets of their
            // old ancestors; plain add does not.
            AddDesignItems(true, true, designItems);
        }
        /// <summary>
        /// Adds the specified design items to the bound design document. 
        /// 
        /// The added items contains all conntections between those.
        /// </summary>
        /// <param name="designItems">The list of design items to add.</param>
        public void AddDesignItems(params DesignItem[] designItems)
        {
            AddDesignItems(false, true, designItems);
        }
        /// <summary>
        /// Moves items into this container and then re-derives which connectors each affected
        /// container must expose. paste controls whether old ancestors lose the moved blocks'
        /// connectors, and sendEvents controls whether listeners are told. An empty array does
        /// nothing, and any failed validation throws before anything changes.
        /// </summary>
        internal void AddDesignItems(bool paste, bool sendEvents, params DesignItem[] designItems)
        {
            List<SelraTorConnector> metaConnector;

            if (designItems.Length == 0)
                return;

            if (!Elements.ValidateDesignItemsExist(designItems))
                throw new ArgumentException(SelraTor.Resources.FoundPlottingAreaInMetaComponents);

            // Snapshot of the connectors exposed before the move, so that only newly exposed ones
            // are reported at the end.
            metaConnector = new List<SelraTorConnector>();

            metaConnector.AddRange(mConnectorInputs);

            metaConnector.AddRange(mConnectorOutputs);

            // Every container whose children changed; each receives a Layout change when no new
            // connectors are reported.
            List<SelraTorContainer> containers = new List<SelraTorContainer>();

            try
            {
                Dictionary<SelraTorContainer, List<SelraTorConnector>> relationsConnectors;

                relationsConnectors = new Dictionary<SelraTorContainer, List<SelraTorConnector>>();

                for (var i = 0; i < designItems.Length; i++)
                {
                    DesignItem designItem;

                    designItem = designItems[i];

                    bool cantAdd;

                    // Null entries and items that are already children are skipped silently, so
                    // duplicates in the array are moved once.
                    cantAdd = designItem == null || mDesignItems.Contains(designItem);

                    if (cantAdd)
                        continue;

                    var current = designItem.Parent;

                    if (current != null)
                    {
                        if (!containers.Contains(current))
                            containers.Add(current);

                        current.mDesignItems?.Remove(designItem);

                        // Walks from the old parent up through its ancestors until it reaches this
                        // container or passes the root, removing each of the block's connectors
                        // from every container on the way. Here keepVariables equals paste (true),
                        // so links survive, and no events are sent.
                        if (paste && designItem is DesignBlock designBlock)
                        {
                            do
                            {
                                foreach (var connector in designBlock.ConnectorInputs.Concat(designBlock.ConnectorOutputs))
                                {
                                    current.RemoveExternalConnector(connector, paste, false);
                                }

                                current = current.Parent;
                            } while (current != null && current != this);
                        }
                    }

                    mDesignItems.Add(designItem);

                    if (!containers.Contains(this))
                        containers.Add(this);

                    // For a container item, this goes through the Parent setter, which raises its
                    // Data change when the parent differs.
                    designItem.Parent = this;
                }

                // For every design block among the moved items, groups by owning container both
                // the block's own connectors and both ends of each of their links. The dictionary
                // and the Contains checks keep each connector listed once per container.
                foreach (var item in SelraTorElements.GetDesignBlocks(designItems))
                {
                    foreach (var connector in item.ConnectorInputs.Concat(item.ConnectorOutputs))
                    {
                        if (connector.FunctionBlock.Parent != null)
                        {
                            if (!relationsConnectors.ContainsKey(connector.FunctionBlock.Parent))
                                relationsConnectors.Add(connector.FunctionBlock.Parent, new List<SelraTorConnector>());

                            if (!relationsConnectors[connector.FunctionBlock.Parent].Contains(connector))
                                relationsConnectors[connector.FunctionBlock.Parent].Add(connector);
                        }

                        foreach (var variable in connector.GetVariables(true, false))
                        {
                            if (variable.Source.FunctionBlock.Parent != null)
                            {
                                if (!relationsConnectors.ContainsKey(variable.Source.FunctionBlock.Parent))
                                    relationsConnectors.Add(variable.Source.FunctionBlock.Parent, new List<SelraTorConnector>());

                                if (!relationsConnectors[variable.Source.FunctionBlock.Parent].Contains(variable.Source))
                                    relationsConnectors[variable.Source.FunctionBlock.Parent].Add(variable.Source);
                            }

                            if (variable.Destination.FunctionBlock.Parent != null)
                            {
                                if (!relationsConnectors.ContainsKey(variable.Destination.FunctionBlock.Parent))
                                    relationsConnectors.Add(variable.Destination.FunctionBlock.Parent, new List<SelraTorConnector>());

                                if (!relationsConnectors[variable.Destination.FunctionBlock.Parent].Contains(variable.Destination))
                                    relationsConnectors[variable.Destination.FunctionBlock.Parent].Add(variable.Destination);
                            }

                            // A link whose two ends now sit in different containers loses its
                            // stored control points, because its old route no longer fits.
                            var isDifferentFromCommon = variable.Source.FunctionBlock.Parent != variable.Destination.FunctionBlock.Parent;

                            if (isDifferentFromCommon)
                                variable.ControlPoints = null;
                        }
                    }
                }

                // Each affected container decides for itself which of these connectors it must
                // expose; the check then climbs through its parents.
                foreach (var relationItem in relationsConnectors)
                {
                    relationItem.Key.PasteExternalConnectors(relationItem.Value.ToArray());
                }
            }
            finally
            {
                // Runs even when a step above throws, so listeners still hear about the changes
                // made so far. Example: inputs were [A] before and [A, B] after, so only B is
                // reported through OnAddConnectors. When nothing new is exposed, every touched
                // container instead gets a Layout change.
                if (sendEvents)
                {
                    List<SelraTorConnector> changes;

                    changes = new List<SelraTorConnector>();

                    foreach (SelraTorConnector connector in mConnectorInputs.Concat(mConnectorOutputs))
                    {
                        if (metaConnector.Contains(connector) || changes.Contains(connector))
                            continue;

                        changes.Add(connector);
                    }

                    if (changes.Count > 0)
                    {
                        Elements.OnAddConnectors(this, changes.ToArray());
                    }
                    else
                    {
                        foreach (SelraTorContainer container in containers)
                        {
                            Elements.OnContainerChanged(container, Resources.Layout);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Exposes those connectors that link this container's function blocks with something
        /// outside it, then repeats the check on the parent using the full original list. The root
        /// never exposes connectors, so the recursion stops there. A container with no function
        /// blocks at any depth exposes nothing and does not pass the call on to its parent.
        /// </summary>
        internal void PasteExternalConnectors(params SelraTorConnector[] connectors)
        {
            IEnumerable<SelraTorFunctionBlock> functionBlocks;

            if (IsRoot || connectors.Length == 0)
                return;

            functionBlocks = GetFunctionBlocks(false);

            if (!functionBlocks.Any())
                return;

            List<SelraTorConnector> toAdds;

            toAdds = new List<SelraTorConnector>();

            foreach (var connector in connectors)
            {
                if (connector == null)
                    continue;

                foreach (var variable in connector.GetVariables(true, false))
                {
                    if (variable == null || variable.Source == null || variable.Destination == null)
                        continue;

                    // The far end of a link is its source for an input connector and its
                    // destination for an output. If that end lies inside this container, the link
                    // does not cross the boundary.
                    if (
                        functionBlocks.Contains(connector.IsInput
                            ? variable.Source.FunctionBlock
                            : variable.Destination.FunctionBlock))
                        continue;

                    if (!toAdds.Contains(connector))
                        toAdds.Add(connector);
                }

                // A connector also stays exposed if it already has a flag here or if the parent
                // exposes it, even when none of its links crosses this boundary.
                if (GetContainerFlag(connector) != null && !toAdds.Contains(connector))
                {
                    toAdds.Add(connector);
                }
                else if ((mParent.ConnectorInputs.Contains(connector) || mParent.ConnectorOutputs.Contains(connector))
                         && !toAdds.Contains(connector))
                {
                    toAdds.Add(connector);
                }
            }

            if (toAdds.Count == 0)
                return;

            // Sorting by block name and then catalogue index gives new connectors a stable order.
            // Passing -1 appends each one after the existing indices of its direction, while
            // already flagged connectors keep their index.
            foreach (var connector in toAdds.OrderBy(c => c.FunctionBlock.Name).ThenBy(c => c.Catalogue.CatalogueIndex))
            {
                AddExternalConnector(connector, -1);
            }

            mParent.PasteExternalConnectors(connectors);
        }

        /// <summary>
        /// Adds the specified connector at the specified index to the bound design document.
        /// </summary>
        /// <param name="connector">The connector to add.</param>
        /// <param name="index">The index of the connector.</param>
        public void AddConnector(SelraTorConnector connector, int index)
        {
            // The add event is raised only when the connector was not already exposed; in both
            // cases its index is set to index.
            if (AddExternalConnector(connector, index))
                Elements.OnAddConnectors(this, new[] { connector });
        }

        /// <summary>
        /// Adds the specified connectors to the bound design document.
        /// </summary>
        /// <param name="connectors">The connectors to add.</param>
        public void AddConnectors(params SelraTorConnector[] connectors)
        {
            List<SelraTorConnector> changes;

            if (connectors.Length == 0)
                return;

            changes = new List<SelraTorConnector>();

            // Example: connectors of blocks named B and A are appended A's first, so A's get the
            // lower indices.
            foreach (var connector in connectors.OrderBy(c => c.FunctionBlock.Name).ThenBy(c => c.Catalogue.CatalogueIndex))
            {
                if (AddExternalConnector(connector, -1))
                    changes.Add(connector);
            }

            if (changes.Count > 0)
                Elements.OnAddConnectors(this, changes.ToArray());
        }

        /// <summary>
        /// Exposes connector as an input or an output and returns false if it was already exposed
        /// in that direction. The finally block runs in every case, including the false return. It
        /// makes sure a flag exists, copies flag settings from any child container that exposes the
        /// same connector (the last such child wins), and sets the index, so an already exposed
        /// connector can still be moved. A null connector throws before any of this happens.
        /// </summary>
        internal bool AddExternalConnector(SelraTorConnector connector, int index)
        {
            if (connector == null)
                throw new ArgumentException(Resources.ArgumentCannotBeNull);

            try
            {
                if (connector.IsInput)
                {
                    if (mConnectorInputs.Contains(connector))
                        return false;

                    mConnectorInputs.Add(connector);

                    if (connector.Published)
                        AddPublishedConnector(connector);

                    // Jump labels are built for each link, using the settings of the matching jump
                    // label on the block inside this container that holds the link's destination.
                    // When no such block or label exists, null is passed.
                    foreach (var variable in connector.GetVariables(false, true))
                    {
                        AddJumpLabels(variable, GetDesignBlock(variable.Destination)?.GetJumpLabel(variable.Destination, variable.Source)?.Settings);
                    }
                }
                else
                {
                    if (mConnectorOutputs.Contains(connector))
                        return false;

                    mConnectorOutputs.Add(connector);

                    if (connector.Published)
                        AddPublishedConnector(connector);

                    // Mirrors the input case, but looks up the block that holds the link's source.
                    foreach (var variable in connector.GetVariables(false, true))
                    {
                        AddJumpLabels(variable, GetDesignBlock(variable.Source)?.GetJumpLabel(variable.Source, variable.Destination)?.Settings);
                    }
                }

                return true;
            }
            finally
            {
                if (!mFlags.ContainsKey(connector))
                {
                    mFlags.Add(connector, new SelraTorContainerFlag(connector, this));
                }

                foreach (SelraTorContainer container in mDesignItems.OfType<SelraTorContainer>())
                {
                    SelraTorContainerFlag containerFlag;

                    containerFlag = container.GetContainerFlag(connector);

                    if (containerFlag == null)
                        continue;

                    mFlags[connector].Settings.Clone(containerFlag.Settings, true);
                }

                // An index of -1 means "choose one"; SetIndex also re-sorts the lists so they
                // follow the indices.
                SetIndex(connector, index == -1 ? GetNextConnectorIndex(connector) : index);
            }
        }

        /// <summary>
        /// Keeps an index of 0 or more that the connector's flag already holds. Otherwise it
        /// returns one above the highest index among flags of the same direction; for example,
        /// inputs at 0, 1 and 2 give 3. The caller adds the flag before calling, so Max always has
        /// at least one value.
        /// </summary>
        private int GetNextConnectorIndex(SelraTorConnector connector)
        {
            if (mFlags.TryGetValue(connector, out var containerFlag) && containerFlag.Index > -1)
                return containerFlag.Index;

            var max = mFlags
                .Values
                .Where(b => b.Connector.IsInput == connector.IsInput)
                .Max(flag => flag.Index) + 1;

            return max;
        }

        /// <summary>
        /// Removes the connectors of the bound design document.
        /// </summary>
        /// <param name="connectors">The connectors to be removed.</param>
        public void RemoveConnectors(params SelraTorConnector[] connectors)
        {
            // The public overload removes the crossing links, raises events and stays on this
            // container; it does not climb to the parents.
            RemoveConnectors(false, true, true, connectors);
        }
        /// <summary>
        /// Removes each connector here, closes the index gap, optionally repeats the same call on
        /// every ancestor, and then reports only the connectors that were actually exposed here.
        /// Null or empty input does nothing.
        /// </summary>
        private void RemoveConnectors(bool keepVariables, bool sendEvents, bool skipParents, params SelraTorConnector[] connectors)
        {
            List<SelraTorConnector> changes;

            if (connectors == null || connectors.Length == 0)
                return;

            changes = new List<SelraTorConnector>();

            for (var i = 0; i < connectors.Length; i++)
            {
                SelraTorConnector value = connectors[i];

                if (RemoveExternalConnector(value, keepVariables, sendEvents))
                {
                    changes.Add(value);
                }
            }

            ShiftConnectorIndices();

            if (!skipParents)
                Parent?.RemoveConnectors(keepVariables, sendEvents, skipParents, connectors);

            if (!sendEvents || changes.Count == 0)
                return;

            Elements.OnRemoveConnectors(this, changes.ToArray());
        }
        /// <summary>
        /// Returns true only when the connector was exposed here, but its flag is removed in any
        /// case. Unless keepVariables is set, it also removes its jump labels and deletes every
        /// visible link whose far end lies outside this container's function blocks. Hidden links
        /// and links that stay inside are kept.
        /// </summary>
        private bool RemoveExternalConnector(SelraTorConnector connector,
            bool keepVariables, bool sendEvents)
        {
            if (connector == null)
                throw new ArgumentException(Resources.ArgumentCannotBeNull);

            bool value;

            value = false;

            if (mConnectorInputs.Contains(connector))
            {
                mConnectorInputs.Remove(connector);

                value = true;
            }
            else if (mConnectorOutputs.Contains(connector))
            {
                mConnectorOutputs.Remove(connector);

                value = true;
            }

            RemoveContainerFlag(connector);

            if (!value || keepVariables)
                return value;

            RemoveJumpLabels(connector, null);

            var functionBlocks = GetFunctionBlocks(false);

            var dependencyVariables = new List<SelraTorVariable>();

            foreach (var variable in connector.Variables)
            {
                if (variable.Hidden)
                    continue;

                if (functionBlocks.Contains(connector.IsInput
                        ? variable.Source.FunctionBlock
                        : variable.Destination.FunctionBlock))
                    continue;

                dependencyVariables.Add(variable);
            }

            Elements.RemoveVariables(sendEvents, dependencyVariables.ToArray());

            return value;
        }
        /// <summary>
        /// Applies only when exactly one direction has connectors. It subtracts the lowest index so
        /// numbering starts at 0; for example, inputs at 2, 3 and 5 become 0, 1 and 3, so gaps
        /// inside the range remain. GetContainerFlags sorts first, so the first flag holds the
        /// lowest index.
        /// </summary>
        private void ShiftConnectorIndices()
        {
            var containerFlags = GetContainerFlags();
            var offset = 0;

            if (mConnectorInputs.Any() && !mConnectorOutputs.Any())
            {
                offset = containerFlags.ElementAt(0).Index;
            }
            else if (mConnectorOutputs.Any() && !mConnectorInputs.Any())
            {
                offset = containerFlags.ElementAt(0).Index;
            }

            if (offset <= 0)
                return;

            foreach (var containerFlag in containerFlags)
            {
                containerFlag.Index -= offset;
            }
        }

        private void RemoveContainerFlag(SelraTorConnector connector)
        {
            if (connector == null)
                throw new ArgumentException(Resources.ArgumentCannotBeNull);

            mFlags.Remove(connector);
        }

        /// <summary>
        /// Removes the specified design items from the <see cref="SelraTorContainer"/>.
        /// </summary>
        /// <param name="designItems">The design items to remove.</param>
        public void RemoveDesignItems(params DesignItem[] designItems)
        {
            RemoveDesignItems(true, designItems);
        }
        /// <summary>
        /// Detaches the given direct children. It then removes all their connectors from this
        /// container and its ancestors, deleting the links that cross those boundaries. Items that
        /// are not direct children are ignored.
        /// </summary>
        internal void RemoveDesignItems(bool sendEvent, params DesignItem[] designItems)
        {
            List<SelraTorConnector> connectors;

            if (designItems == null || designItems.Length == 0 || !mDesignItems.Any())
                return;

            connectors = new List<SelraTorConnector>();

            foreach (var designItem in designItems)
            {
                if (!mDesignItems.Contains(designItem))
                    continue;

                mDesignItems.Remove(designItem);

                if (designItem is DesignBlock designBlock)
                {
                    connectors.AddRange(designBlock.ConnectorInputs);
                    connectors.AddRange(designBlock.ConnectorOutputs);
                }
            }

            RemoveConnectors(false, sendEvent, false, connectors.ToArray());
        }

        /// <summary>
        /// Sets a new index of the specified connector.
        /// </summary>
        /// <param name="connector">The connector.</param>
        /// <param name="index">The index of the connector.</param>
        public void SetIndex(SelraTorConnector connector, int index)
        {
            // Throws if the connector is not exposed here or if the index is negative. Equal
            // indices are allowed; because OrderBy is stable, ties keep their previous order.
            var containerFlag = GetContainerFlag(connector);

            if (containerFlag == null)
                throw new ArgumentException(Elements.ErrorInvalidConnectorName);

            if (index < 0)
                throw new ArgumentOutOfRangeException(Elements.ErrorInvalidConnectorName);

            containerFlag.Index = index;

            SortContainerFlags();
        }

        /// <summary>
        /// Orders inputs and outputs separately by index and then refills the dictionary and both
        /// connector lists, inputs first. Because the lists are rebuilt from the flags, a connector
        /// without a flag disappears from them.
        /// </summary>
        private void SortContainerFlags()
        {
            List<SelraTorContainerFlag> inputs, outputs;

            inputs = mFlags.Values.Where(c => c.Connector.IsInput).OrderBy(c => c.Index).ToList();
            outputs = mFlags.Values.Where(c => !c.Connector.IsInput).OrderBy(c => c.Index).ToList();

            mFlags.Clear();
            mConnectorInputs.Clear();
            mConnectorOutputs.Clear();

            foreach (var containerFlag in inputs)
            {
                mFlags[containerFlag.Connector] = containerFlag;

                mConnectorInputs.Add(containerFlag.Connector);
            }
            foreach (var containerFlag in outputs)
            {
                mFlags[containerFlag.Connector] = containerFlag;

                mConnectorOutputs.Add(containerFlag.Connector);
            }
        }

        /// <summary>
        /// Returns the <see cref="SelraTorContainer"/> of the specified <see cref="DesignBlock"/>.
        /// </summary>
        /// <param name="designBlock">The <see cref="DesignBlock"/> to check on.</param>
        /// <returns/>
        public static IEnumerable<SelraTorContainer> GetParents(DesignBlock designBlock)
        {
            // Returns the ancestors from the nearest parent up to the root, built recursively. A
            // null block or a root block gives an empty sequence.
            var parents = new List<SelraTorContainer>();

            bool hasParent;

            hasParent = designBlock != null && designBlock.Parent != null;

            if (hasParent)
            {
                parents.Add(designBlock.Parent);

                parents.AddRange(GetParents(designBlock.Parent));
            }

            return parents.Distinct();
        }

        /// <summary>
        /// Called after the whole object graph has been deserialized. Readonly fields can only be
        /// replaced through reflection here. mConnectorMetaDatas takes precedence over
        /// mConnectorFlags as the source for mFlags. Every collection that is still null becomes
        /// empty, missing settings are recreated, and a zoom factor of 0 becomes the default.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            Type type = typeof(SelraTorContainer);

            BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;

            bool isVersion1;

            isVersion1 = mConnectorMetaDatas != null;

            if (isVersion1)
            {
                type.GetField(nameof(mFlags), flags).SetValue(this, mConnectorMetaDatas);

                mConnectorMetaDatas = null;
            }
            else if (mConnectorFlags != null)
            {
                type.GetField(nameof(mFlags), flags).SetValue(this, mConnectorFlags);

                mConnectorFlags = null;
            }
            else if (mFlags == null)
            {
                type.GetField(nameof(mFlags), flags)
                    .SetValue(this, new Dictionary<SelraTorConnector, SelraTorContainerFlag>());
            }

            if (mDesignItems == null)
            {
                type.GetField(nameof(mDesignItems), flags)
                    .SetValue(this, new Collection<DesignItem>());
            }

            if (mLayers == null)
            {
                type.GetField(nameof(mLayers), flags)
                    .SetValue(this, new Collection<SelraTorLayer>());
            }

            if (mCategories == null)
            {
                type.GetField(nameof(mCategories), flags)
                    .SetValue(this, new Collection<string>());
            }

            if (jumpLabelPublished == null)
            {
                type.GetField(nameof(jumpLabelPublished), flags)
                    .SetValue(this, new Dictionary<SelraTorConnector, JumpLabelPublished>());
            }

            if (jumpLabelInputs == null)
            {
                type.GetField(nameof(jumpLabelInputs), flags)
                    .SetValue(this, new Dictionary<SelraTorConnector, List<JumpLabelInput>>());
            }

            if (jumpLabelOutputs == null)
            {
                type.GetField(nameof(jumpLabelOutputs), flags)
                    .SetValue(this, new Dictionary<SelraTorConnector, List<JumpLabelOutput>>());
            }

            if (mSettings == null)
            {
                type.GetField(nameof(mSettings), flags).SetValue(this, new SettingsContainer(this));
            }
            else if (mSettings.ZoomFactor == 0)
            {
                mSettings.ZoomFactor = SettingsContainer.DefaultZoomFactor;
            }
        }

        /// <summary>
        /// Does nothing unless the document's file version is unknown or below 2.8. Flags with no
        /// Parent receive this container through their non-public field. If any exposed connector
        /// has a link with more than two control points (for example three), the container switches
        /// to rectangular links.
        /// </summary>
        internal void UpgradeContainerFlags()
        {
            var fileVersion = Elements.FileVersion;

            if (fileVersion != null && !(fileVersion < new Version(2, 8)))
                return;

            foreach (var i in mFlags)
            {
                var item = i.Value;

                if (item == null || item.Parent != null)
                    continue;

                typeof(SelraTorContainerFlag)
                    .GetField(nameof(Parent), BindingFlags.Instance | BindingFlags.NonPublic)
                    .SetValue(item, this);
            }

            var select = mFlags.Keys.Any(c => c.Variables.Any(v => v.ControlPoints?.Length > 2));

            if (select)
                mSettings.RectangularLinks = true;
        }

        /// <summary>
        /// Moves all children into the parent, or into the root container when there is no parent,
        /// and keeps their layout relative to one another. It then detaches this container from its
        /// parent's items and from the elements collection. Children are moved without paste
        /// handling and without events; only the dissolve event is raised.
        /// </summary>
        public void Dissolve()
        {
            SelraTorContainer parent = Parent ?? Elements.RootContainer;

            if (mDesignItems.Any())
            {
                // Finds the smallest X and the smallest Y over all children separately, which
                // gives the top-left corner of their bounding box.
                var first = mDesignItems.First().Location;

                foreach (var item in mDesignItems)
                {
                    if (item == null || item.Location.X >= first.X)
                        continue;

                    first.X = item.Location.X;
                }

                foreach (var item in mDesignItems)
                {
                    if (item == null || item.Location.Y >= first.Y)
                        continue;

                    first.Y = item.Location.Y;
                }

                // Example: the container is at (100, 50) and its children are at (10, 20) and (30,
                // 5). The corner is (10, 5) and the offset (90, 45), so the children move to (100,
                // 65) and (120, 50).
                var offset = new PointF(Location.X - first.X, Location.Y - first.Y);

                foreach (DesignItem item in mDesignItems)
                {
                    if (item == null)
                        continue;

                    item.Location = new PointF(item.Location.X + offset.X, item.Location.Y + offset.Y);
                }
            }

            // ToArray takes a snapshot because AddDesignItems removes each item from this
            // container's list while it moves them.
            parent.AddDesignItems(false, false, mDesignItems.ToArray());

            Elements.mElementContainers.Remove(this);
            Elements.OnContainerDissolved(this);

            parent.mDesignItems.Remove(this);

            Elements.RemoveContainers(new[] { this });
        }
        /// <summary>
        /// Returns the <see cref="SelraTorContainerFlag"/> of the specified <see cref="SelraTorConnector"/>.
        /// </summary>
        /// <param name="connector">The <see cref="SelraTorConnector"/> to check on.</param>
        /// <returns/>
        public SelraTorContainerFlag GetContainerFlag(SelraTorConnector connector)
        {
            // Throws on a null connector and returns null when the connector is not exposed here.
            SelraTorContainerFlag value;

            if (connector == null)
                throw new ArgumentException(Resources.ArgumentCannotBeNull);

            if (mFlags.TryGetValue(connector, out value))
                return value;

            return null;
        }
        /// <summary>
        /// Returns all container flags.
        /// </summary>
        /// <returns/>
        public IEnumerable<SelraTorContainerFlag> GetContainerFlags()
        {
            // Sorting here has a side effect: it also rebuilds both connector lists from the
            // flags.
            SortContainerFlags();

            return mFlags.Values;
        }
        /// <summary>
        /// Returns the index of the specified connector.
        /// </summary>
        /// <param name="connector">The connector to check on.</param>
        /// <returns/>
        public override int GetIndex(SelraTorConnector connector)
        {
            // Unlike GetContainerFlag, this throws when the connector is not exposed here.
            SelraTorContainerFlag containerFlag;
            bool containerFlagNull;
            int index;

            containerFlag = GetContainerFlag(connector);

            containerFlagNull = containerFlag == null;

            if (containerFlagNull)
            {
                throw new ArgumentException(Elements.ErrorInvalidConnectorName);
            }

            index = containerFlag.Index;

            return index;
        }

        /// <summary>
        /// Returns true if the specified <see cref="DesignItem"/> is child of the current <see cref="SelraTorContainer"/> and otherwise false.
        /// </summary>
        /// <param name="designItem">The <see cref="DesignItem"/> to check on.</param>
        /// <returns/>
        public bool Contains(DesignItem designItem)
        {
            // Depth-first search through nested containers; throws on null. The do-while(false)
            // lets continue jump to the next child once a nested container has been checked.
            if (designItem == null)
                throw new ArgumentException(Resources.ContainsCantCheckOnNull);

            foreach (var item in mDesignItems)
            {
                if (item == designItem)
                    return true;

                var container = item as SelraTorContainer;

                do
                {
                    if (container == null)
                        continue;

                    if (!container.Contains(designItem))
                        continue;

                    return true;
                } while (false);
            }

            return false;
        }

        /// <summary>
        /// Like the getters below, this passes this container's direct children to the matching
        /// SelraTorElements helper.
        /// </summary>
        public IEnumerable<SelraTorFunctionBlockCatalogue> GetCatalogues(bool ignoreChildrens = true)
        {
            return SelraTorElements.GetCatalogues(mDesignItems, ignoreChildrens);
        }

        public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByCatalogues(params SelraTorFunctionBlockCatalogue[] catalogues)
        {
            // Only function blocks that are direct children are matched against the catalogues;
            // nested containers are not searched.
            return SelraTorElements.GetFunctionBlocksByCatalogues(mDesignItems.OfType<SelraTorFunctionBlock>(), catalogues);
        }
        /// <summary>
        /// Returns all <see cref="DesignBlock"/>s of the whole <see cref="SelraTorContainer"/> or only their children 
        /// of childs including the debled ones.
        /// </summary>
        /// <param name="ignoreChildrens">Determines if the children of the <see cref="SelraTorContainer"/> should be ignored.</param>
        /// <returns/>
        public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocks(bool ignoreChildrens = true)
        {
            return SelraTorElements.GetFunctionBlocks(mDesignItems, ignoreChildrens);
        }

        public IEnumerable<SelraTorContainer> GetContainers(bool ignoreChildrens = true)
        {
            return SelraTorElements.GetContainers(mDesignItems, ignoreChildrens);
        }
        /// <summary>
        /// Returns all <see cref="DesignBlock"/>s of the whole <see cref="SelraTorContainer"/> or only their children of childs.
        /// </summary>
        /// <param name="ignoreChildrens">Determines if the children of the <see cref="SelraTorContainer"/> should be ignored.</param>
        /// <returns/>
        public IEnumerable<DesignItem> GetDesignItems(bool ignoreChildrens = true)
        {
            IList<DesignItem> designitemslist;

            // The helper's result can include this container itself, and it is removed before
            // returning.
            designitemslist = SelraTorElements.GetDesignItems(this, ignoreChildrens).ToList();

            designitemslist.Remove(this);

            return designitemslist;
        }
        /// <summary>
        /// Returns the <see cref="DesignBlock"/> of the specified <see cref="SelraTorConnector"/> within the bound design document.
        /// </summary>
        /// <param name="connector">The <see cref="SelraTorConnector"/> to search for.</param>
        /// <returns/>
        public DesignBlock GetDesignBlock(SelraTorConnector connector)
        {
            if (connector == null)
                throw new ArgumentException(Resources.ArgumentCannotBeNull);

            // Returns the first design block from GetDesignBlocks(true) that holds the connector,
            // or null when none does.
            DesignBlock item = GetDesignBlocks(true)
                .FirstOrDefault(x => x.Contains(connector));

            return item;
        }
        /// <summary>
        /// Returns a list of all <see cref="DesignBlock"/>s of the whole <see cref="SelraTorContainer"/> or only their children of childs.
        /// </summary>
        /// <param name="ignoreChildrens">Determines if the children of the <see cref="SelraTorContainer"/> should be ignored.</param>
        /// <returns/>
        public IEnumerable<DesignBlock> GetDesignBlocks(bool ignoreChildrens = true)
        {
            // The cast selects the helper overload that takes a single DesignBlock.
            return SelraTorElements.GetDesignBlocks((DesignBlock)this, ignoreChildrens);
        }
        public IEnumerable<SelraTorTextLabel> GetTextLabels()
        {
            return SelraTorElements.GetTextLabels(mDesignItems.ToArray());
        }
    }
}
