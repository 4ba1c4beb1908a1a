/*
 * Models one input or output connector of a function block. It pairs the block with the catalogue
 * entry that describes the connector and keeps per-connector settings (pooling, logging, format,
 * label, event flag, default value, description) that start from the catalogue's defaults. It also
 * carries runtime state (value, validity, queue, tag), which is not serialized. Most notifying
 * setters store a new value only when it differs and then tell the owning element set through
 * OnConnectorChanged or OnConnectorValueChanged. After loading, OnDeserialization moves data out
 * of obsolete fields, ValidateVariables rebinds the catalogue and, for older files, relinks
 * variables, and InitializeValues prepares runtime values and the sequence queue. Description text
 * may hold {n} placeholders that are filled from the block's configuration string when read.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using NORREFEN.SelraTor.Data.Elements.Events;
using NORREFEN.SelraTor.Data.Elements.Tools;
using NORREFEN.SelraTor.Data.Interface.v1._0.Proxy;
using NORREFEN.SelraTor.Data.Tools;

namespace NORREFEN.SelraTor.Data.Elements
{
    [Serializable]
    // ReSharper disable once InconsistentNaming
    public sealed class SelraTorConnector : IDeserializationCallback
    {
        #region Private Constants

        /// <summary>
        /// Category names used by the Category attributes on the public properties, grouping them
        /// in a property grid.
        /// </summary>
        private const string CategoryData = "Data";
        private const string CategoryLogging = "Logging";
        private const string CategoryPooling = "Pooling";

        #endregion

        #region Private Statics

        /// <summary>
        /// Matches a placeholder of digits in braces, such as {2}. It is built once in the static
        /// constructor and shared by IsMatch and Args.
        /// </summary>
        [NonSerialized] private static readonly Regex names;

        #endregion

        #region Private Fields

        // ReSharper disable once InconsistentNaming
        private readonly SelraTorFunctionBlock mFunctionBlock;

        // ReSharper disable once InconsistentNaming
        private readonly SelraTorConnectorCatalogue mCatalogue;

        // ReSharper disable once InconsistentNaming
        private bool mShowConstantLabel;

        // ReSharper disable once InconsistentNaming
        private SelraTorPoolingMode mPoolingMode;

        // ReSharper disable once InconsistentNaming
        private bool mPoolingPassThrough;

        // ReSharper disable once InconsistentNaming
        private string mDefaultValue;

        // ReSharper disable once InconsistentNaming
        private uint mDataLogCycle;

        // ReSharper disable once InconsistentNaming
        private uint mDataLogChange;

        // ReSharper disable once InconsistentNaming
        private bool mEventEnabled;

        // ReSharper disable once InconsistentNaming
        private string mFormat;

        // ReSharper disable once InconsistentNaming
        [NonSerialized] private bool mIsChanged;

        // ReSharper disable once InconsistentNaming
        [NonSerialized] private bool mIsValid;

        // ReSharper disable once InconsistentNaming
        [NonSerialized] private object mValue;

        // ReSharper disable once InconsistentNaming
        private int mIDSimple;

        // ReSharper disable once InconsistentNaming
        [NonSerialized] private LimitedQueue<object> mQueue;

        // ReSharper disable once InconsistentNaming
        [NonSerialized] private object mTag;

        #endregion

        #region Internal Statics

        // ReSharper disable once InconsistentNaming
        [Obsolete] private SelraTorConnectorCatalogue mConnectorCatalogueEntry;

        // ReSharper disable once InconsistentNaming
        [Obsolete] private Collection<SelraTorVariable> mVariableEntries;

        // ReSharper disable once InconsistentNaming
        [Obsolete] private SelraTorFunctionBlock mFunctionBlockEntry;
        /// <summary>
        /// This field and the three obsolete fields above it only carry data from older serialized
        /// forms. OnDeserialization reads the entry fields, and ValidateVariables copies this flag
        /// into mPoolingPassThrough for files older than 2.4.
        /// </summary>
        [Obsolete] private bool mPoolingModePassThrough;

        static SelraTorConnector()
        {
            names = new Regex(@"\{\d+\}");
        }

        /// <summary>
        /// Shared instance built by the parameterless constructor, so it has no function block, no
        /// catalogue and an ID of 0. The catalogue-based flags below all read false for it, and
        /// Elements is null.
        /// </summary>
        internal static SelraTorConnector Empty = new SelraTorConnector();

        #endregion

        #region Internal Fields

        // ReSharper disable once FieldCanBeMadeReadOnly.Global
        // ReSharper disable once InconsistentNaming
        internal string mDescription = string.Empty;

        // ReSharper disable once InconsistentNaming
        // ReSharper disable once MemberCanBePrivate.Global
        internal readonly Collection<SelraTorVariable> mVariables = new Collection<SelraTorVariable>();

        #endregion

        #region Internal Properties

        // ReSharper disable once InconsistentNaming
        // ReSharper disable once UnusedMember.Global
        internal bool NeedRecheck
        {
            // True only when the pooling mode is Any, Not or Sequence and more than one variable
            // is attached. For example, Any with 2 variables gives true and Any with 1 gives
            // false, while every other mode gives false whatever the count.
            get
            {
                bool result;

                // ReSharper disable once SwitchStatementMissingSomeCases
                switch (mPoolingMode)
                {
                    case SelraTorPoolingMode.Any:
                    case SelraTorPoolingMode.Not:
                    case SelraTorPoolingMode.Sequence:
                        result = mVariables.Count() > 1;
                        break;

                    default:
                        result = false;
                        break;
                }

                return result;
            }
        }
        /// <summary>
        /// Null when no function block is attached, as for Empty.
        /// </summary>
        internal SelraTorElements Elements => mFunctionBlock?.Elements;

        #endregion

        #region Constructors

        /// <summary>
        /// Leaves catalogue, function block and ID unset, so IDSimple stays 0 until
        /// ValidateVariables assigns one.
        /// </summary>
        internal SelraTorConnector()
        {
        }

        /// <summary>
        /// Requires a block and a catalogue entry that the block's own catalogue lists on the
        /// matching side: inputs for an input entry, outputs otherwise. Any mismatch throws
        /// ArgumentException before the connector is numbered or registered.
        /// </summary>
        internal SelraTorConnector(SelraTorFunctionBlock functionBlock, SelraTorConnectorCatalogue catalogue)
        {
            mFunctionBlock = functionBlock ?? throw new ArgumentException("The function block can not be null!");
            mCatalogue = catalogue ?? throw new ArgumentException("The Connector catalogue can not be null!");

            if (mCatalogue.IsInput)
            {
                if (!mFunctionBlock.Catalogue.ConnectorInputs.Contains(mCatalogue))
                {
                    throw new ArgumentException("The catalogue entry is no input of the function block catalogue entry!");
                }
            }
            else
            {
                if (!mFunctionBlock.Catalogue.ConnectorOutputs.Contains(mCatalogue))
                {
                    throw new ArgumentException("The catalogue entry is no output of the function block catalogue entry!");
                }
            }

            // The prefix increment writes the new counter value back before using it, so a counter
            // at 5 gives this connector ID 6 and leaves the counter at 6.
            mIDSimple = ++Elements.OngoingConnectorID;
            // Copies all catalogue defaults, including description and default value, with event
            // sending off. No OnConnectorChanged is raised for a connector that is not yet in the
            // element set's list.
            ApplyDefaults(true, true, false, this);

            // Registration comes last, so a connector that failed the catalogue checks above never
            // enters the element set's list.
            mFunctionBlock.Elements.mElementConnectors.Add(this);
        }

        #endregion

        #region Public Properties

        #region Misc

        [Category(CategoryData)]
        public SelraTorFunctionBlock FunctionBlock => mFunctionBlock;

        #endregion

        #region Data

        [Category(CategoryData)]
        public SelraTorConnectorCatalogue Catalogue => mCatalogue;
        /// <summary>
        /// Reading returns the stored text with any {n} placeholders filled from the block
        /// configuration. Writing stores the trimmed raw text, placeholders intact.
        /// </summary>
        [Category(CategoryData)]
        [TypeConverter(typeof(PlaceholderConverter))]
        [Description(@"Get or sets the description.")]
        public string Description
        {
            get { return GetDescription(this); }

            set
            {
                // Null stays null and other text is trimmed, so writing " A " over a stored "A"
                // counts as no change.
                var tmpValue = value is null ? null : value.Trim();
                // Ordinal comparison, so a change of letter case counts as a change. Null compared
                // with null is equal.
                var tmpChanged = string.Compare(mDescription, tmpValue, StringComparison.Ordinal) != 0;

                if (!tmpChanged)
                {
                    return;
                }

                mDescription = tmpValue;

                Elements.OnConnectorChanged(this, nameof(Description));
            }
        }
        [Category(CategoryData)]
        public IEnumerable<SelraTorVariable> Variables => mVariables;

        [Category(CategoryData)]
        // ReSharper disable once UnusedMember.Global
        public int NumberOfHiddenVariables => mVariables.Count(x => x.Hidden);
        [Category(CategoryData)]
        // ReSharper disable once UnusedMember.Global
        public int NumberOfVisibleVariables => mVariables.Count(x => !x.Hidden);
        [DefaultValue(typeof(bool), "False")]
        [Category(CategoryData)]
        [Description(@"Get or sets the Connector visibility of constant label.")]
        public bool ShowConstantLabel
        {
            get { return mShowConstantLabel; }

            set
            {
                if (mShowConstantLabel == value)
                {
                    return;
                }

                mShowConstantLabel = value;

                Elements.OnConnectorChanged(this, nameof(ShowConstantLabel));
            }
        }

        #endregion

        #region Pooling

        [Category(CategoryPooling)]
        [Description(@"PoolingMode of Connector.")]
        [TypeConverter(typeof(PoolingModeEnumConverter))]
        public SelraTorPoolingMode PoolingMode
        {
            get { return mPoolingMode; }

            set
            {
                // Connectors without a catalogue, or whose data type is None, ignore the new mode
                // and raise no event.
                var tmpNoDataType = mCatalogue == null || mCatalogue.DataType == SelraTorDataType.None;

                if (tmpNoDataType)
                {
                    return;
                }

                // Validation against the catalogue runs before the field is written, so if it
                // throws, the old mode is kept.
                SelraTorConnectorCatalogue.ValidatePoolingMode(mCatalogue, value);

                // No equality check precedes this assignment, so writing the current mode again
                // still raises a change event.
                mPoolingMode = value;

                Elements.OnConnectorChanged(this, nameof(PoolingMode));
            }
        }
        [Category(CategoryPooling)]
        [Description(@"Gets the state for changed PoolingMode.")]
        // ReSharper disable once UnusedMember.Global
        public bool PoolingModeChanged
        {
            // Outputs always report false. For an input, any mode other than the catalogue default
            // is a change; with the default mode, only a differing pass-through flag counts. For
            // example, the default mode with pass-through true against a catalogue default of
            // false gives true.
            get
            {
                bool result;

                if (!IsInput)
                {
                    // Nothing to do for outputs
                    result = false;
                }
                else
                {
                    if (mPoolingMode == mCatalogue.DefaultPoolingMode)
                    {
                        result = mPoolingPassThrough != mCatalogue.DefaultPoolingPassThrough;
                    }
                    else
                    {
                        result = true;
                    }
                }

                return result;
            }
        }
        [Description(@"Pass through the PoolingMode result of Connector.")]
        [Category(CategoryPooling)]
        [DefaultValue(typeof(bool), "False")]
        public bool PoolingPassThrough
        {
            get { return mPoolingPassThrough; }

            set
            {
                if (mPoolingPassThrough == value)
                {
                    return;
                }

                mPoolingPassThrough = value;

                Elements.OnConnectorChanged(this, nameof(PoolingPassThrough));
            }
        }

        #endregion

        #region Initial Value

        [Category(CategoryData)]
        [Description(@"Flag, whether Connector is published.")]
        [DefaultValue(typeof(bool), "False")]
        public bool Published
        {
            // Membership in the element set's published list is the only storage for this flag.
            // Without an element set the value reads false.
            get
            {
                bool result = Elements?.ElementPublishedConnectors.Contains(this) == true;

                return result;
            }

            set
            {
                // Comparing with current membership first means the setter never adds a connector
                // that is already published, nor removes one that is not.
                var tmpChanged = Published != value;

                if (!tmpChanged)
                {
                    return;
                }

                if (value)
                {
                    Elements.AddPublishedConnectors(this);
                }
                else
                {
                    Elements.RemovePublishedConnectors(this);
                }

                Elements.OnConnectorChanged(this, nameof(Published));
            }
        }
        [Category(CategoryData)]
        [Description(@"Default value of Connector.")]
        [TypeConverter(typeof(DefaultValueStringConverter))]
        public string DefaultValue
        {
            get { return mDefaultValue; }

            set
            {
                // Null stays null, and anything else is trimmed before it is mirrored, parsed or
                // stored.
                value = value is null ? null : value.Trim();
                var tmpOldValue = mDefaultValue;
                // An FbConfig connector holds the block's configuration string. Setting it mirrors
                // the trimmed text into the config output and config input connectors, then lets
                // the configuration parser apply it to the block.
                var tmpIsFbConfig = mFunctionBlock != null && IsFbConfig;

                if (tmpIsFbConfig)
                {
                    // False is passed with the output name and true with the input name, the same
                    // pairing used when variables are relinked. A connector that is not found is
                    // skipped.
                    var tmpConnector = mFunctionBlock[SelraTorFunctionBlockConfiguration.NameFbConfigOut, false];
                    if (tmpConnector != null)
                    {
                        // SetValueFbConfig writes the field directly, so the mirrors get no
                        // formatting and no event. If this connector is one of them, its field is
                        // overwritten again below.
                        tmpConnector.SetValueFbConfig(value);
                    }

                    tmpConnector = mFunctionBlock[SelraTorFunctionBlockConfiguration.NameFbConfigIn, true];
                    if (tmpConnector != null)
                    {
                        tmpConnector.SetValueFbConfig(value);
                    }

                    SelraTorFunctionBlockConfiguration.ParseAndSetValues(mFunctionBlock, value);
                }

                // The stored value is normalized for the catalogue's data type. Without a
                // catalogue the trimmed text is kept as is.
                mDefaultValue = mCatalogue == null ? value : StringTool.GetFormattedValue(mCatalogue.DataType, value);

                // The event carries the old and new stored strings. It is raised even when both
                // are equal, because no comparison precedes it.
                Elements.OnConnectorValueChanged(new ValueChangedEventArgs<SelraTorConnector, string>(this, tmpOldValue, mDefaultValue));
            }
        }
        /// <summary>
        /// Null, empty and whitespace-only values all count as empty, so a null connector value
        /// against a catalogue default of "  " reports no change. Other values are compared
        /// ordinally.
        /// </summary>
        [Category(CategoryData)]
        [Description(@"Gets the state for changed default value.")]
        // ReSharper disable once UnusedMember.Global
        public bool DefaultValueChanged =>
            string.Compare(string.IsNullOrWhiteSpace(mDefaultValue) ? string.Empty : mDefaultValue, string.IsNullOrWhiteSpace(mCatalogue.DefaultValue) ? string.Empty : mCatalogue.DefaultValue, StringComparison.Ordinal) != 0;

        #endregion

        #region Logging

        [Description(@"Level of cyclic logging.")]
        [DefaultValue(typeof(uint), "0")]
        [Category(CategoryLogging)]
        public uint DataLogCycle
        {
            // Both logging levels are plain unsigned numbers. Writing the current level again
            // raises no event.
            get { return mDataLogCycle; }
            set
            {
                if (mDataLogCycle == value)
                {
                    return;
                }

                mDataLogCycle = value;

                Elements.OnConnectorChanged(this, nameof(DataLogCycle));
            }
        }

        [DefaultValue(typeof(uint), "0")]
        [Category(CategoryLogging)]
        [Description(@"Level of change logging.")]
        public uint DataLogChange
        {
            get { return mDataLogChange; }
            set
            {
                if (mDataLogChange == value)
                {
                    return;
                }

                mDataLogChange = value;

                Elements.OnConnectorChanged(this, nameof(DataLogChange));
            }
        }
        #endregion

        #region Event

        [Category(CategoryData)]
        [Description(@"Flag, whether Connector is EventEnabled.")]
        [DefaultValue(typeof(bool), "False")]
        public bool EventEnabled
        {
            // This flag only matters for communication when the block's event mode is neither None
            // nor All; see TakesPartOnCommunication.
            get { return mEventEnabled; }
            set
            {
                if (mEventEnabled == value)
                {
                    return;
                }

                mEventEnabled = value;

                Elements.OnConnectorChanged(this, nameof(EventEnabled));
            }
        }

        #endregion

        #region Visual

        [Category(CategoryData)]
        [Description(@"Format of numeric values.")]
        public string Format
        {
            get { return mFormat; }
            set
            {
                value = value is null ? null : value.Trim();
                var tmpChanged = string.Compare(mFormat, value, StringComparison.Ordinal) != 0;

                if (!tmpChanged)
                {
                    return;
                }

                // Empty or whitespace-only formats skip validation and are stored as given. Others
                // must pass the catalogue's check first; if it throws, the old format is kept.
                if (!string.IsNullOrWhiteSpace(value))
                {
                    SelraTorConnectorCatalogue.ValidateFormat(value);
                }

                mFormat = value;

                Elements.OnConnectorChanged(this, nameof(Format));
            }
        }

        #endregion

        #region State

        /// <summary>
        /// IsChanged, IsValid and Value are runtime state: they are not serialized, and their
        /// setters raise no change events.
        /// </summary>
        [Category(CategoryData)]
        public bool IsChanged
        {
            get { return mIsChanged; }
            set { mIsChanged = value; }
        }

        [Category(CategoryData)]
        public bool IsValid
        {
            get { return mIsValid; }
            set { mIsValid = value; }
        }

        [Category(CategoryData)]
        public object Value
        {
            get { return mValue; }
            set { mValue = value; }
        }

        /// <summary>
        /// Assigned from the element set's counter on construction or, when still 0, in
        /// ValidateVariables.
        /// </summary>
        [Category(CategoryData)]
        [DisplayName(@"Id")]
        [Description(@"Unique Id of Connector.")]
        public int IDSimple
        {
            get { return mIDSimple; }
            internal set { mIDSimple = value; }
        }

        /// <summary>
        /// The queue exists only after InitializeValues has run with pooling mode Sequence. Reading
        /// it while null logs a trace error unless the mode is Sequence, and the null queue is
        /// returned either way.
        /// </summary>
        [Category(CategoryData)]
        public LimitedQueue<object> Queue
        {
            get
            {
                bool tmpTraceError = mQueue == null && mPoolingMode != SelraTorPoolingMode.Sequence;

                if (tmpTraceError)
                {
                    // ReSharper disable once LocalizableElement
                    System.Diagnostics.Trace.TraceError(@"The Connector " + ToString() + @" hasn't a sequence mode as Pooling Mode. The Queue is only for Pooling Mode Sequence defined.");
                }

                return mQueue;
            }
        }

        /// <summary>
        /// This flag and the catalogue-based flags below all read false when the connector has no
        /// catalogue.
        /// </summary>
        [Category(CategoryData)]
        [Description(@"Gets the Connector visibility for simplified view.")]
        public bool ShowAlways => mCatalogue != null && mCatalogue.DefaultShowAlways;

        [Category(CategoryData)]
        [Description(@"Flag, whether Connector is an input.")]
        public bool IsInput => mCatalogue != null && mCatalogue.IsInput;

        /// <summary>
        /// The FbConfig connector, whose links chain blocks of one catalogue (see
        /// SelraTorConnectorCatalogue.CompatibilityOfFbConfig); it stays with its block.
        /// </summary>
        public bool IsChainConnector => mCatalogue != null && mCatalogue.IsFbConfig;

        [Description(@"Flag, whether Connector is system Connector.")]
        [Category(CategoryData)]
        public bool IsSystem => mCatalogue != null && mCatalogue.IsSystem;

        [Description(@"Flag, whether Connector is FbConfig.")]
        [Category(CategoryData)]
        public bool IsFbConfig => mCatalogue != null && mCatalogue.IsFbConfig;

        [Description(@"Flag, whether Connector is FbEnabled.")]
        [Category(CategoryData)]
        // ReSharper disable once UnusedMember.Global
        public bool IsFbEnabled => mCatalogue != null && mCatalogue.IsFbEnabled;

        [Description(@"Flag, whether Connector is DriverEnabled.")]
        [Category(CategoryData)]
        // ReSharper disable once UnusedMember.Global
        public bool IsDriverEnabled => mCatalogue != null && mCatalogue.IsDriverEnabled;

        [Description(@"Flag, whether Connector is numeric.")]
        [Category(CategoryData)]
        // ReSharper disable once UnusedMember.Global
        public bool IsNumeric => mCatalogue != null && mCatalogue.IsNumeric;

        [Category(CategoryData)]
        [Description(@"Flag, whether Connector takes part on communication.")]
        public bool TakesPartOnCommunication
        {
            // Without a block or a client nothing communicates. Event mode None excludes every
            // connector and All includes every connector; any other mode defers to this
            // connector's EventEnabled flag.
            get {

                bool result;

                if (mFunctionBlock is null || mFunctionBlock.Client is null)
                {
                    result = false;
                }
                else if (mFunctionBlock.EventMode == SelraTorEventMode.None)
                {
                    result = false;
                }
                else if (mFunctionBlock.EventMode == SelraTorEventMode.All)
                {
                    result = true;
                }
                else
                {
                    result = mEventEnabled;
                }

                return result;
            }
        }

        [Category(CategoryData)]
        [Description(@"Any type derived from the Object class can be assigned to this property. It includes data for the Connector. The default is null.")]
        public object Tag
        {
            get { return mTag; }
            set { mTag = value; }
        }

        #endregion

        #endregion

        #region Public Methods

        /// <summary>
        /// Combines the block's and the catalogue's string forms around a colon. A missing block or
        /// catalogue becomes an empty part.
        /// </summary>
        public override string ToString() => $@"{mFunctionBlock}:{mCatalogue}";

        /// <summary>
        /// Clones a Connector
        /// </summary>
        /// <param name="original"></param>
        public void Clone(SelraTorConnector original)
        {
            // Settings that do not depend on the data type are copied first, whatever the
            // catalogues are.
            if (original is null)
            {
                throw new ArgumentException("Connector entry 'original' can not be null");
            }

            mDataLogChange = original.mDataLogChange;
            mDataLogCycle = original.mDataLogCycle;
            mDescription = original.mDescription;
            mEventEnabled = original.mEventEnabled;
            mIsChanged = original.mIsChanged;
            mShowConstantLabel = original.mShowConstantLabel;

            // Only adds to the published list, through the Core variant called with false. A
            // target that is already published stays published even when the original is not.
            if (original.Published)
            {
                Elements.AddPublishedConnectorsCore(false, this);
            }

            // Default value, format, pooling settings and the current value are copied only when
            // both catalogues have compatible data types. Otherwise the target keeps its own.
            var tmpCompatible = SelraTorConnectorCatalogue.CompatibilityOfDataType(mCatalogue, original.Catalogue);

            if (!tmpCompatible)
            {
                return;
            }

            mDefaultValue = original.mDefaultValue;
            mFormat = original.mFormat;
            mPoolingMode = original.mPoolingMode;
            mPoolingPassThrough = original.mPoolingPassThrough;
            // The value reference is assigned as is, not converted to this connector's data type.
            mValue = original.mValue;
        }

        public bool IsSameCatalogue(SelraTorConnectorCatalogue catalogue) => catalogue.IsSameCatalogue(mCatalogue);

        public IEnumerable<SelraTorVariable> GetVariables(bool visible, bool hidden) => GetVariables(this, visible, hidden);
        public string GetFormattedValue() => GetFormattedValue(this);
        public string GetFormattedDefaultValue() => GetFormattedDefaultValue(this);
        /// <summary>
        /// The public defaults path always has event sending on, so each connector whose fields
        /// actually changed raises OnConnectorChanged.
        /// </summary>
        public bool SetDefaults(bool setValue = false, bool setDescription = false) => ApplyDefaults(setValue, setDescription, true, this);

        public IEnumerable<SelraTorFunctionBlock> GetConnectedFunctionBlocks() => GetConnectedFunctionBlocks(this);

        #region -- Static --

        /// <summary>
        /// Same reset for several connectors at once. Null entries are skipped, and the result is
        /// true if any connector changed.
        /// </summary>
        public static bool SetDefaults(bool setValue = false, bool setDescription = false, params SelraTorConnector[] connectors) => ApplyDefaults(setValue, setDescription, true, connectors);

        public static bool CompatibilityOfDataType(SelraTorConnector connector1, SelraTorConnector connector2) => SelraTorConnectorCatalogue.CompatibilityOfDataType(connector1.Catalogue, connector2.Catalogue);
        public static bool CompatibilityOfFbConfig(SelraTorConnector connector1, SelraTorConnector connector2) => SelraTorConnectorCatalogue.CompatibilityOfFbConfig(connector1.Catalogue, connector2.Catalogue);
        public static string GetFormattedDefaultValue(SelraTorConnector connector) => GetFormattedValue(connector, true);
        public static string GetFormattedValue(SelraTorConnector connector) => GetFormattedValue(connector, false);

        public static bool IsSameCatalogue(SelraTorConnector connector, SelraTorConnectorCatalogue catalogue) => connector.IsSameCatalogue(catalogue);

        /// <summary>
        /// For an input the partner is each variable's source block; for an output it is the
        /// destination block. Null connectors and variables missing an end are skipped, and each
        /// block appears once in first-seen order, so an output feeding B, C and B again yields [B,
        /// C].
        /// </summary>
        public static IEnumerable<SelraTorFunctionBlock> GetConnectedFunctionBlocks(params SelraTorConnector[] connectors)
        {
            var tmpResult = new List<SelraTorFunctionBlock>();

            for (var j = 0; j < connectors.Length; j++)
            {
                var tmpConnector = connectors[j];
                if (tmpConnector == null)
                {
                    continue;
                }

                foreach (var tmpVariable in tmpConnector.Variables)
                {
                    if (tmpVariable == null || tmpVariable.Source == null || tmpVariable.Destination == null)
                    {
                        continue;
                    }

                    var tmpFunctionBlock = tmpConnector.IsInput ? tmpVariable.Source.FunctionBlock : tmpVariable.Destination.FunctionBlock;

                    if (tmpFunctionBlock != null && !tmpResult.Contains(tmpFunctionBlock))
                    {
                        tmpResult.Add(tmpFunctionBlock);
                    }
                }
            }

            return tmpResult;
        }

        /// <summary>
        /// Visible variables come first, then hidden ones. Both flags false gives an empty list;
        /// both true gives every variable, reordered visible-first.
        /// </summary>
        public static IEnumerable<SelraTorVariable> GetVariables(SelraTorConnector connector, bool visible, bool hidden)
        {
            var tmpResult = new List<SelraTorVariable>();

            if (visible)
            {
                tmpResult.AddRange(connector.Variables.Where(x => !x.Hidden));
            }

            if (hidden)
            {
                tmpResult.AddRange(connector.Variables.Where(x => x.Hidden));
            }

            return tmpResult;
        }

        #endregion

        #endregion

        #region Internal Methods

        /// <summary>
        /// Writes the default value field with no trimming, formatting or event. Null becomes an
        /// empty string.
        /// </summary>
        internal void SetValueFbConfig(string value)
        {
            mDefaultValue = value ?? string.Empty;
        }

        internal static bool ApplyDefaults(bool setValue = false, bool setDescription = false, bool sendEvent = false, params SelraTorConnector[] connectors)
        {
            // Null or empty input changes nothing and returns false.
            if (connectors == null || connectors.Length == 0)
            {
                return false;
            }

            var tmpIsChanged = false;

            for (var j = 0; j < connectors.Length; j++)
            {
                var tmpConnector = connectors[j];
                if (tmpConnector == null)
                {
                    continue;
                }

                var tmpChanged = false;
                var tmpCatalogue = tmpConnector.Catalogue;

                // Each field's difference is recorded before it is overwritten, so the result
                // reflects the state before the reset.
                tmpChanged |= tmpConnector.mPoolingMode != tmpCatalogue.DefaultPoolingMode;
                tmpConnector.mPoolingMode = tmpCatalogue.DefaultPoolingMode;
                tmpChanged |= tmpConnector.mPoolingPassThrough != tmpCatalogue.DefaultPoolingPassThrough;
                tmpConnector.mPoolingPassThrough = tmpCatalogue.DefaultPoolingPassThrough;
                tmpChanged |= tmpConnector.mShowConstantLabel != tmpCatalogue.DefaultShowConstantLabel;
                tmpConnector.mShowConstantLabel = tmpCatalogue.DefaultShowConstantLabel;
                tmpChanged |= tmpConnector.mEventEnabled != tmpCatalogue.DefaultEventEnabled;
                tmpConnector.mEventEnabled = tmpCatalogue.DefaultEventEnabled;
                // String inequality here is ordinal, so a format differing only in case counts as
                // changed.
                tmpChanged |= tmpConnector.mFormat != tmpCatalogue.DefaultFormat;
                tmpConnector.mFormat = tmpCatalogue.DefaultFormat;
                tmpChanged |= tmpConnector.mDataLogCycle != tmpCatalogue.DefaultDataLogCycle;
                tmpConnector.mDataLogCycle = tmpCatalogue.DefaultDataLogCycle;
                tmpChanged |= tmpConnector.mDataLogChange != tmpCatalogue.DefaultDataLogChange;
                tmpConnector.mDataLogChange = tmpCatalogue.DefaultDataLogChange;

                // Description and default value are reset only on request. Construction asks for
                // both; the public SetDefaults leaves them off unless told otherwise.
                if (setDescription)
                {
                    tmpChanged |= tmpConnector.mDescription != tmpCatalogue.DefaultDescription;
                    tmpConnector.mDescription = tmpCatalogue.DefaultDescription;
                }

                if (setValue)
                {
                    tmpChanged |= tmpConnector.mDefaultValue != tmpCatalogue.DefaultValue;
                    tmpConnector.mDefaultValue = tmpCatalogue.DefaultValue;
                }

                // The single & on two bools gives the same result as &&. The event passes an empty
                // property name rather than one per field.
                if (sendEvent & tmpChanged)
                {
                    tmpConnector.Elements.OnConnectorChanged(tmpConnector, string.Empty);
                }

                // The combined result is true if any connector in the list had any difference.
                tmpIsChanged |= tmpChanged;
            }

            return tmpIsChanged;
        }

        internal void InitializeValues()
        {
            // An existing value is kept, so calling this again does not reset Value to the
            // default.
            if (mValue == null)
            {
                // The default value text is converted into an object of the catalogue's data type.
                mValue = StringTool.GetValueAsObject(mCatalogue.DataType, mDefaultValue);
            }

            if (mPoolingMode == SelraTorPoolingMode.Sequence)
            {
                // A new queue replaces any earlier one on each call. Its name reads like "Speed of
                // Block1 (Input)".
                mQueue = new LimitedQueue<object>(mCatalogue.Name + @" of " + mFunctionBlock.Name + @" (" + (mCatalogue.IsInput ? @"Input" : @"Output") + @")");
            }

            // Only inputs go on to reset the values of their linked variables.
            if (!mCatalogue.IsInput)
            {
                return;
            }

            // Each linked variable gets its source catalogue's default converted to that source's
            // data type. The lambda assigns only to its own variable's Value, and variables
            // without a source are skipped.
            Parallel.ForEach(mVariables.Where(x => x.Source != null), variable =>
            {
                variable.Value = StringTool.GetValueAsObject(variable.Source.Catalogue.DataType, variable.Source.Catalogue.DefaultValue);
            });
        }

        /// <summary>
        /// Runs after loading. It assigns a missing ID, rebinds the catalogue entry by name when
        /// the stored entry is no longer listed in the block's catalogue, and migrates older files.
        /// </summary>
        internal void ValidateVariables()
        {
            if (mIDSimple == 0)
            {
                mIDSimple = ++Elements.OngoingConnectorID;
            }

            if (mCatalogue.IsInput)
            {
                if (!mFunctionBlock.Catalogue.ConnectorInputs.Contains(mCatalogue))
                {
                    // mCatalogue is readonly, so reflection replaces it with the entry of the same
                    // name from the block's current catalogue.
                    typeof(SelraTorConnector)
                        .GetField(@"mCatalogue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        // ReSharper disable once PossibleNullReferenceException
                        .SetValue(this, mFunctionBlock.Catalogue.GetConnectorInputByName(mCatalogue.Name));
                }
            }
            else
            {
                if (!mFunctionBlock.Catalogue.ConnectorOutputs.Contains(mCatalogue))
                {
                    typeof(SelraTorConnector)
                        .GetField(@"mCatalogue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                        // ReSharper disable once PossibleNullReferenceException
                        .SetValue(this, mFunctionBlock.Catalogue.GetConnectorOutputByName(mCatalogue.Name));
                }
            }

            // A missing file version counts as old. Version 2.3 runs the migration below; 2.4 and
            // later return here.
            var tmpIsOldFile = Elements.FileVersion == null || Elements.FileVersion < new Version(2, 4);

            if (!tmpIsOldFile)
            {
                return;
            }

            // Old files kept the pass-through flag in the obsolete field, so it is carried over
            // here.
            mPoolingPassThrough = mPoolingModePassThrough;

            // Iterating backwards means removing the current variable does not shift the ones
            // still to be visited.
            for (var i = mVariables.Count - 1; i >= 0; i--)
            {
                var tmpVariable = mVariables[i];
                if (tmpVariable is null)
                {
                    continue;
                }

                // A variable missing either end, or either end's block, cannot be relinked and is
                // dropped.
                var tmpBindingIncomplete = tmpVariable.Source == null
                                           || tmpVariable.Source.FunctionBlock == null
                                           || tmpVariable.Destination == null
                                           || tmpVariable.Destination.FunctionBlock == null;

                if (tmpBindingIncomplete)
                {
                    mVariables.Remove(tmpVariable);

                    continue;
                }

                // Both ends are looked up again by block name in this element set and relinked to
                // the connectors with the same catalogue names. If either block is no longer
                // found, the variable is removed.
                var tmpSource = Elements.GetFunctionBlockByName(tmpVariable.Source.FunctionBlock.Name);
                var tmpDestination = Elements.GetFunctionBlockByName(tmpVariable.Destination.FunctionBlock.Name);
                if (tmpSource != null && tmpDestination != null)
                {
                    tmpVariable.Link(tmpSource[tmpVariable.Source.Catalogue.Name, false], tmpDestination[tmpVariable.Destination.Catalogue.Name, true]);
                }
                else
                {
                    mVariables.Remove(tmpVariable);
                }
            }
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The default value is returned as stored. For the current value, a byte-array subtype
        /// holding a byte[] is shown as hyphen-separated hex pairs, so {1, 171} becomes "01-AB".
        /// Anything else goes through invariant-culture conversion, so 1.5 becomes "1.5" and null
        /// becomes an empty string.
        /// </summary>
        private static string GetFormattedValue(SelraTorConnector a, bool defaultValue)
        {
            string tmpResult;

            if (defaultValue)
            {
                tmpResult = a.DefaultValue;
            }
            else
            {
                var tmpByteArray = a.Catalogue.DataSubType == SelraTorDataSubType.ByteArray ? a.Value as byte[] : null;
                if (tmpByteArray != null)
                {
                    tmpResult = BitConverter.ToString(tmpByteArray);
                }
                else
                {
                    tmpResult = System.Convert.ToString(a.Value, CultureInfo.InvariantCulture);
                }
            }

            return tmpResult;
        }

        /// <summary>
        /// Placeholders {1}, {2} and so on take the matching pipe-separated fields of the block's
        /// configuration string. Any other index, including {0} or one beyond the field count,
        /// shows "▯", so "Gain {1}, {3}" with configuration "a|b" yields "Gain a, ▯".
        /// </summary>
        private static string GetDescription(SelraTorConnector a)
        {
            string tmpResult;

            var tmpString = a.mDescription;
            var tmpIsMatch = IsMatch(tmpString);

            if (tmpIsMatch)
            {
                var tmpArgs = SelraTorFunctionBlockConfiguration.GetSettingPipeString(a.FunctionBlock).Split('|');
                var tmpMatches = Args(tmpString);

                // The array is sized by the highest index so every placeholder has a slot. Slots
                // no placeholder refers to stay null.
                var tmpValues = new object[tmpMatches.Max() + 1];
                foreach (var tmpMatch in tmpMatches)
                {
                    if (tmpMatch >= 1 && tmpMatch <= tmpArgs.Length)
                    {
                        tmpValues[tmpMatch] = tmpArgs[tmpMatch - 1];
                    }
                    else
                    {
                        tmpValues[tmpMatch] = @"▯";
                    }
                }

                tmpResult = string.Format(tmpString, tmpValues);
            }
            else
            {
                tmpResult = tmpString;
            }

            return tmpResult;
        }

        /// <summary>
        /// Null input is treated as empty and so never matches.
        /// </summary>
        private static bool IsMatch(string input) => names.IsMatch(input ?? string.Empty);

        /// <summary>
        /// Yields the number inside each placeholder in order of appearance, duplicates included.
        /// The sequence is lazy, so each of the two enumerations in GetDescription runs the regex
        /// again.
        /// </summary>
        private static IEnumerable<int> Args(string input)
        {
            int number;

            var items = names.Matches(input);

            // ReSharper disable once UseDeconstruction
            foreach (Match item in items)
            {
                var s = item.Value;

                s = s.Replace("{", string.Empty);
                s = s.Replace("}", string.Empty);

                if (int.TryParse(s, out number))
                {
                    yield return number;
                }
            }
        }

        #endregion

        #region IDeserializationCallback Members

        /// <summary>
        /// Completes the object after deserialization: a null description becomes empty, and values
        /// from the obsolete entry fields are moved into the readonly catalogue, function block and
        /// variables fields by reflection. Each obsolete field is cleared once moved.
        /// </summary>
        void IDeserializationCallback.OnDeserialization(object sender)
        {
            var tmpDescriptionMissing = mDescription == null;
            var tmpHasCatalogueEntry = mConnectorCatalogueEntry != null;
            var tmpHasVariableEntries = mVariableEntries != null;
            var tmpHasFunctionBlockEntry = mFunctionBlockEntry != null;

            if (tmpDescriptionMissing)
            {
                mDescription = string.Empty;
            }

            if (tmpHasCatalogueEntry)
            {
                typeof(SelraTorConnector)
                    .GetField(@"mCatalogue", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    // ReSharper disable once PossibleNullReferenceException
                    .SetValue(this, mConnectorCatalogueEntry);
                mConnectorCatalogueEntry = null;
            }

            if (tmpHasFunctionBlockEntry)
            {
                typeof(SelraTorConnector)
                    .GetField(@"mFunctionBlock", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    // ReSharper disable once PossibleNullReferenceException
                    .SetValue(this, mFunctionBlockEntry);
                mFunctionBlockEntry = null;
            }

            // A variable collection from the obsolete field takes precedence. Otherwise a null
            // collection is replaced by an empty one, so later code can enumerate it.
            if (tmpHasVariableEntries)
            {
                typeof(SelraTorConnector)
                    .GetField(@"mVariables", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    // ReSharper disable once PossibleNullReferenceException
                    .SetValue(this, mVariableEntries);
                mVariableEntries = null;
            }
            else if (mVariables == null)
            {
                typeof(SelraTorConnector)
                    .GetField(@"mVariables", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    // ReSharper disable once PossibleNullReferenceException
                    .SetValue(this, new Collection<SelraTorVariable>());
            }
        }

        #endregion
    }
}
