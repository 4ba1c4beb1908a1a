/*
 * Keeps a named, namespaced group of design blocks and reports each change to its owning
 * SelraTorElements object, which also checks name uniqueness and supplies the not-assigned layer.
 * Adding blocks to a registered layer takes them out of the not-assigned layer. Removing a block
 * that the elements still contain and that has no other layer hands it back to the not-assigned
 * layer. Setters normalize their input and do nothing when the value is unchanged. After
 * deserialization, ResolveFunctionBlocks re-attaches the elements object and moves the obsolete
 * function-block list into the design blocks.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;

using NORREFEN.SelraTor.Data.Elements.Events;

namespace NORREFEN.SelraTor.Data.Elements
{
    [Serializable]
    public sealed class SelraTorLayer : IDeserializationCallback
    {
        /// <summary>
        /// Read only by ResolveFunctionBlocks, which adds its non-null entries as design blocks and
        /// then sets it to null.
        /// </summary>
        [Obsolete]
        internal Collection<SelraTorFunctionBlock> mFunctionBlocks;

        internal static readonly string NotAssignedLayerName = "Not Assigned";

        /// <summary>
        /// Readonly, so OnDeserialization assigns it through reflection when serialized data leaves
        /// it null.
        /// </summary>
        private readonly Collection<DesignBlock> mDesignBlocks = new Collection<DesignBlock>();
        /// <summary>
        /// Every setter and block operation calls into this object. ResolveFunctionBlocks
        /// overwrites it through reflection because the field is readonly.
        /// </summary>
        private readonly SelraTorElements mElements;

        /// <summary>
        /// Reference comparison with the layer the elements object currently reports as
        /// not-assigned.
        /// </summary>
        public bool IsNotAssignedLayer => this == mElements.NotAssignedLayer;

        [Description("Get or sets the name of Layer.")]
        public string Name
        {
            get => mName;
            set
            {
                // Blank input is rejected before formatting, so FormatName here only trims, for
                // example "  Pump " becomes "Pump".
                if (string.IsNullOrWhiteSpace(value))
                    throw new ArgumentException("Argument value 'name' cannot be null or white space.");

                value = FormatName(value);

                if (string.Compare(mName, value, StringComparison.Ordinal) == 0)
                    return;

                // Uniqueness is checked against the current namespace, which is why the
                // constructor sets Namespace before Name.
                var exist = mElements.ValidateLayerExist(mNamespace, value);

                if (exist)
                    throw new ArgumentException($"Layer ({mNamespace}) ({value}) already exist.");

                var oldValue = mName;

                mName = value;

                mElements.OnNameChanged(new ValueChangedEventArgs<SelraTorLayer, string>(this, oldValue, mName));
            }
        }

        [Description("Get or sets the namespace of Layer.")]
        public string Namespace
        {
            get => mNamespace;
            set
            {
                // Null or blank becomes an empty string rather than null, and separators are
                // normalized by FormatNamespace.
                value = FormatNamespace(value);

                if (string.Compare(mNamespace, value, StringComparison.Ordinal) == 0)
                    return;

                mNamespace = value;

                mElements.OnLayerChanged(this, "Namespace");
            }
        }

        [Description("Get or sets the description of Layer.")]
        public string Description
        {
            get => mDescription;
            set
            {
                // Null stays null, so null and an empty string count as different values and
                // switching between them raises the event.
                if (value != null)
                    value = value.Trim();

                if (string.Compare(mDescription, value, StringComparison.Ordinal) == 0)
                    return;

                var oldValue = mDescription;

                mDescription = value;

                mElements.OnDescriptionChanged(new ValueChangedEventArgs<SelraTorLayer, string>(this, oldValue, mDescription));
            }
        }

        [Description("Get or sets the describing image.")]
        public Image Image
        {
            get => mImage;
            set
            {
                // Reference comparison: assigning the same Image instance again raises no change.
                if (mImage == value)
                    return;

                mImage = value;

                mElements.OnLayerChanged(this, "Image");
            }
        }

        [Description("Get or sets the specified color of Layer.")]
        public Color NamespaceColor
        {
            get => mNamespaceColor;
            set
            {
                if (mNamespaceColor == value)
                    return;

                mNamespaceColor = value;

                mElements.OnLayerChanged(this, "NamespaceColor");
            }
        }

        /// <summary>
        /// Not serialized, so it is null after deserialization. Its setter raises no event.
        /// </summary>
        [NonSerialized]
        private object mTag;

        [Description("Any type derived from the Object class can be assigned to this property. It includes data for the Layer. The default is null.")]
        public object Tag
        {
            get => mTag;
            set
            {
                if (mTag == value)
                    return;

                mTag = value;
            }
        }

        public IEnumerable<DesignBlock> DesignBlocks => mDesignBlocks;

        private string mName;
        private string mNamespace;
        private string mDescription;
        private Image mImage;
        private Color mNamespaceColor;

        /// <summary>
        /// mElements is set first because every setter calls it, and Namespace is set before Name
        /// because the name check reads mNamespace. A blank name throws here, and each setter may
        /// raise its change event during construction.
        /// </summary>
        internal SelraTorLayer(string nameSpace, string name, string description, Color color, Image image, SelraTorElements elements)
        {
            mElements = elements;

            Namespace = nameSpace;

            NamespaceColor = color;

            Image = image;

            Name = name;

            Description = description;
        }

        public override string ToString()
        {
            // For example, namespace "Plant:Area" and name "Pump" give "Plant:Area:Pump", while a
            // blank namespace gives just "Pump".
            bool namespaceValid = !string.IsNullOrWhiteSpace(mNamespace);

            return namespaceValid ? ToStringWithNamespace() : mName;
        }

        public string ToStringWithNamespace()
        {
            return mNamespace + ":" + mName;
        }

        public void AddDesignBlocks(params DesignBlock[] designBlocks)
        {
            InternalAddDesignBlocks(true, designBlocks);
        }

        /// <summary>
        /// sendEvent only reaches designBlock.AddLayers; OnBlocksAdded is raised either way. Blocks
        /// already in this layer, including repeats within the array, are skipped.
        /// </summary>
        internal void InternalAddDesignBlocks(bool sendEvent, params DesignBlock[] designBlocks)
        {
            var mList = new List<DesignBlock>();

            var entryList = new List<DesignBlock>();

            if (designBlocks.Length == 0)
                return;

            foreach (var designBlock in designBlocks)
            {
                if (mDesignBlocks.Contains(designBlock))
                    continue;

                mDesignBlocks.Add(designBlock);

                entryList.Add(designBlock);

                // A block is queued for removal from the not-assigned layer only when this layer
                // is registered in ElementLayers and the not-assigned layer holds the block.
                if (mElements.ElementLayers.Contains(this)
                    && mElements.NotAssignedLayer != null
                    && mElements.NotAssignedLayer.mDesignBlocks.Contains(designBlock)
                    && !mList.Contains(designBlock))
                    mList.Add(designBlock);

                designBlock.AddLayers(sendEvent, new[] { this });
            }

            // One batched event after the loop, listing only the blocks that were actually added.
            if (entryList.Count > 0)
                mElements.OnBlocksAdded(this, entryList.ToArray());

            bool any = mList.Count > 0 && mElements.NotAssignedLayer != null;

            // Runs after the added event, so listeners see the block arrive here before it leaves
            // the not-assigned layer, which raises its own removed event.
            if (any)
                mElements.NotAssignedLayer.RemoveDesignBlocks(mList.ToArray());
        }

        public void RemoveDesignBlocks(params DesignBlock[] designBlocks)
        {
            // Returns before any event when there is nothing to remove.
            bool nothingToRemove = designBlocks.Length == 0 || mDesignBlocks.Count == 0;

            if (nothingToRemove)
                return;

            var mList = new List<DesignBlock>();

            var entryList = new List<DesignBlock>();

            foreach (var designBlock in designBlocks)
            {
                if (!mDesignBlocks.Contains(designBlock))
                    continue;

                mDesignBlocks.Remove(designBlock);

                designBlock.RemoveLayers(new[] { this });

                entryList.Add(designBlock);

                // A block the elements no longer contain is dropped without being handed back to
                // the not-assigned layer.
                bool exists = mElements.ValidateDesignItemsExist(designBlock);

                if (!exists)
                    continue;

                // On an ordinary layer, a block that still belongs to another layer is not queued.
                // On the not-assigned layer, the layer check is skipped.
                if (!IsNotAssignedLayer && designBlock.Layers.Any())
                    continue;

                if (!mList.Contains(designBlock))
                    mList.Add(designBlock);
            }

            if (entryList.Count > 0)
                mElements.OnBlocksRemoved(this, entryList.ToArray());

            // For example, removing block B from layer A, its only layer, moves B into the
            // not-assigned layer with full events. Removing from the not-assigned layer itself
            // queues blocks but never re-adds them.
            if (mList.Count > 0 && mElements.NotAssignedLayer != this)
                mElements.NotAssignedLayer.AddDesignBlocks(mList.ToArray());
        }

        internal void ResolveFunctionBlocks(SelraTorElements elements)
        {
            // Reflection is needed because mElements is readonly and must point at the elements
            // object that now owns this layer.
            typeof(SelraTorLayer)
                .GetField("mElements", BindingFlags.NonPublic | BindingFlags.Instance)
                ?.SetValue(this, elements);

            bool noFunctionBlocks = mFunctionBlocks == null || !mFunctionBlocks.Any();

            if (noFunctionBlocks)
                return;

            try
            {
                using (var enumerator = mFunctionBlocks.GetEnumerator())
                {
                    while (enumerator.MoveNext())
                    {
                        var current = enumerator.Current;

                        if (current == null)
                            continue;

                        // Passes false so design blocks are not asked to raise layer events, but
                        // OnBlocksAdded still fires for each added entry.
                        InternalAddDesignBlocks(false, current);

                    }
                }
            }
            finally
            {
                // Cleared in finally, so the list is dropped even if an add throws.
                this.mFunctionBlocks = null;
            }
        }

        /// <summary>
        /// Trims the input and removes empty segments, for example " a::b: " becomes "a:b"; blank
        /// input gives an empty string.
        /// </summary>
        public static string FormatNamespace(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return string.Empty;

            name = name.Trim();

            return string.Join(":", name.Split(new[] { ":" },
                StringSplitOptions.RemoveEmptyEntries));
        }

        public static string FormatName(string name)
        {
            if (string.IsNullOrWhiteSpace(name))
                return string.Empty;

            return name.Trim();
        }

        void IDeserializationCallback.OnDeserialization(object sender)
        {
            // The collection is created only when the serialized data left it null; an existing
            // collection is kept.
            if (mDesignBlocks != null)
                return;

            typeof(SelraTorLayer)
                .GetField("mDesignBlocks", BindingFlags.NonPublic | BindingFlags.Instance)
                ?.SetValue(this, new Collection<DesignBlock>());
        }
    }
}
