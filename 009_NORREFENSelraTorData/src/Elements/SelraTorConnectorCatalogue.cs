/*
 * Holds the definition of one connector of a function block catalogue: its name, short name, data
 * type and the defaults a connector starts from, plus the rules used to check and compare such
 * definitions. Each instance gets its parent SelraTorFunctionBlockCatalogue in the constructor,
 * and reads its list position, qualified name and FbConfig pairing through that parent. Setters
 * trim strings and skip unchanged values, and setting DataType resets the default value and
 * pooling mode, so DataType should be set before DefaultValue and DefaultPoolingMode. Static
 * helpers check pooling modes, number formats and connector pairings, and report a failure by
 * throwing ArgumentException or FormatException.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization;
using System.Text.RegularExpressions;
using NORREFEN.SelraTor.Controls;

namespace NORREFEN.SelraTor.Data.Elements
{
   /// <summary>
   /// Representation of a Connector entity.
   /// </summary>
   [Serializable]
   public sealed class SelraTorConnectorCatalogue : IDeserializationCallback
   {
      /// <summary>
      /// Maximum length of a short name typed by the user; the ShortName setter cuts longer input
      /// down to this many characters.
      /// </summary>
      public const int ShortNameLengthUserDefined = 8;


      /// <summary>
      /// Target length of a short name that GetShortName generates when none has been set.
      /// </summary>
      public const int ShortNameLengthAutoDefined = 4;


      /// <summary>
      /// Matches formats of six digits, an optional dot and more digits; only formats that match
      /// get the digit-count checks in ValidateFormat.
      /// </summary>
      [NonSerialized]
      private static readonly Regex FormatRegex;


      private string mName;


      private string mShortName;


      private string mDescription;


      private CodeAccessLevel mCodeAccessLevel;

      /// <summary>
      /// Read only in OnDeserialization, which moves a deserialized value from here into
      /// mFunctionBlockCatalogue and then clears this field.
      /// </summary>
      [Obsolete]
      private SelraTorFunctionBlockCatalogue mFunctionBlockCatalogueEntry;

      /// <summary>
      /// The parent catalogue; the constructor rejects null, and CatalogueIndex,
      /// ToStringWithNamespace and CompatibilityOfFbConfig dereference it.
      /// </summary>
      private SelraTorFunctionBlockCatalogue mFunctionBlockCatalogue;


      private SelraTorDataType mDataType;


      private SelraTorDataSubType mDataSubType;


      /// <summary>
      /// Starts at -1 and changes only through CatalogueRowIndex; Clone copies it and
      /// IsSameCatalogue ignores it.
      /// </summary>
      private int mCatalogueRowIndex = -1;


      private string mDefaultDescription;


      private bool mDefaultShowAlways;


      private bool mDefaultShowConstantLabel;


      private SelraTorPoolingMode mDefaultPoolingMode;


      private bool mDefaultPoolingPassThrough;


      private string mDefaultValue;


      private bool mDefaultEventEnabled;


      private uint mDefaultDataLogCycle;


      private uint mDefaultDataLogChange;


      private string mDefaultFormat;


      private bool mIsInput;


      static SelraTorConnectorCatalogue()
      {
         FormatRegex = new Regex(@"^[0-9]{6}\.?[0-9]*$");
      }


      [Description("Get or sets the name of Catalogue.")]
      [Category("3. Settings")]
      public string Name
      {
         get => mName;
         set
         {
            // The value is trimmed before the comparison, so "  Speed " and "Speed" count as the
            // same name, and null stays null.
            value = value?.Trim();

            // Check for changed name
            var hasNameChanged = string.Compare(mName, value, StringComparison.Ordinal) != 0;
            if (!hasNameChanged)
            {
               return;
            }

            mName = value;
         }
      }


      [Category("3. Settings")]
      [Description("Get or sets the short name of Catalogue.")]
      public string ShortName
      {
         // Returns the stored short name when it has text, otherwise one generated from Name, so
         // reading this never gives null.
         get => GetShortName(this);
         set
         {
            value = value?.Trim();

            // Check for changed name
            var hasNameChanged = string.Compare(mShortName, value, StringComparison.Ordinal) != 0;
            if (!hasNameChanged)
            {
               return;
            }

            mShortName = value;
            // An empty or whitespace value is stored as it is, which makes the getter fall back to
            // the generated name.
            if (string.IsNullOrWhiteSpace(mShortName))
            {
               return;
            }

            // Check length of new short name (it should not be longer than defined)
            if (mShortName.Length <= ShortNameLengthUserDefined)
            {
               return;
            }

            // For example "Temperature1" (12 characters) becomes "Temperat".
            mShortName = mShortName.Substring(0, ShortNameLengthUserDefined);
         }
      }


      [Description("Get or sets the description of Catalogue.")]
      [Category("3. Settings")]
      public string Description
      {
         get => mDescription;
         set
         {
            value = value?.Trim();
            if (string.Compare(mDescription, value, StringComparison.Ordinal) == 0)
            {
               return;
            }

            mDescription = value;
         }
      }


      [Description("Get or sets the Connector code access level.")]
      [Category("3. Settings")]
      public CodeAccessLevel CodeAccessLevel
      {
         get => mCodeAccessLevel;
         set => mCodeAccessLevel = value;
      }


      [Description("Parent entry in FunctionBlockCatalogue.")]
      public SelraTorFunctionBlockCatalogue FunctionBlockCatalogue
      {
         get => mFunctionBlockCatalogue;
         internal set => mFunctionBlockCatalogue = value;
      }


      [Description("Get or sets the Datatype of Catalogue.")]
      [Category("1. DataType")]
      public SelraTorDataType DataType
      {
         get => mDataType;
         // Every assignment, even one of the current type, runs the resets below, so any
         // DefaultValue or DefaultPoolingMode set earlier is replaced.
         set
         {
            // Check for changed DataType
            var wasNumeric = IsNumeric;
            // wasNumeric is read before this assignment because IsNumeric depends on mDataType.
            mDataType = value;

            // Initialize default value depended on new DataType
            mDefaultValue = StringTool.GetDefaultValueAsString(mDataType);

            // Set default PoolingMode depended on new DataType
            mDefaultPoolingMode = (SelraTorPoolingMode) (mDataType == SelraTorDataType.Boolean ? 2 : 9);

            // Purge default format, if the DataType is no longer numeric
            var changed = wasNumeric && !IsNumeric;
            if (!changed)
            {
               return;
            }

            // Only a change from Double or Long to a non-numeric type clears the format; a change
            // between the two numeric types keeps it.
            mDefaultFormat = string.Empty;
         }
      }


      [Description("Get or sets the Subtype of DataType for the Catalogue.")]
      [Category("2. DataSubType")]
      public SelraTorDataSubType DataSubType
      {
         get => mDataSubType;
         set => mDataSubType = value;
      }


      /// <summary>
      /// Searches the parent's input or output list, chosen by mIsInput, and returns -1 when this
      /// instance is not in it; each read copies the list with ToList.
      /// </summary>
      public int CatalogueIndex => mIsInput
         ? mFunctionBlockCatalogue.ConnectorInputs.ToList().IndexOf(this)
         : mFunctionBlockCatalogue.ConnectorOutputs.ToList().IndexOf(this);


      public int CatalogueRowIndex
      {
         get => mCatalogueRowIndex;
         set => mCatalogueRowIndex = value;
      }


      [Category("4. Defaults")]
      [Description("Get or sets the default description of Connector.")]
      public string DefaultDescription
      {
         get => mDefaultDescription;
         set
         {
            value = value?.Trim();

            // Check for changed name
            var hasDescriptionChanged = string.Compare(mDefaultDescription, value, StringComparison.Ordinal) != 0;
            if (!hasDescriptionChanged)
            {
               return;
            }

            mDefaultDescription = value;
         }
      }


      [Description("Get or sets the Connector visibility for simplified view.")]
      [Category("4. Defaults")]
      public bool DefaultShowAlways
      {
         get => mDefaultShowAlways;
         set => mDefaultShowAlways = value;
      }


      [Category("4. Defaults")]
      [Description("Get or sets the Connector visibility of constant label.")]
      public bool DefaultShowConstantLabel
      {
         get => mDefaultShowConstantLabel;
         set => mDefaultShowConstantLabel = value;
      }


      [Category("4. Defaults")]
      [TypeConverter(typeof(PoolingModeEnumConverter))]
      [Description("Get or sets the default PoolingMode of Catalogue.")]
      public SelraTorPoolingMode DefaultPoolingMode
      {
         get => mDefaultPoolingMode;
         set
         {
            // Check for changed DefaultPooling
            var hasChanged = mDefaultPoolingMode != value;
            if (!hasChanged)
            {
               return;
            }

            // A change from or to Internal is not validated
            if (mDefaultPoolingMode != SelraTorPoolingMode.Internal && value != SelraTorPoolingMode.Internal)
            {
               ValidatePoolingMode(this, value);
            }
            mDefaultPoolingMode = value;
         }
      }


      [Description("Get or sets the default PoolingModePassThrough of Catalogue.")]
      [Category("4. Defaults")]
      public bool DefaultPoolingPassThrough
      {
         get => mDefaultPoolingPassThrough;
         set => mDefaultPoolingPassThrough = value;
      }


      [TypeConverter(typeof(DefaultValueStringConverter))]
      [Description("Get or sets the default value of Catalogue.")]
      [Category("4. Defaults")]
      public string DefaultValue
      {
         get => mDefaultValue;
         // The text is formatted for the current mDataType, so DataType must be set first; a later
         // DataType assignment replaces this value with that type's default.
         set => mDefaultValue = StringTool.GetFormattedValue(mDataType, value);
      }


      [Category("4. Defaults")]
      [Description("Get or sets the default state for EventEnabled.")]
      public bool DefaultEventEnabled
      {
         get => mDefaultEventEnabled;
         set => mDefaultEventEnabled = value;
      }


      [Description("Get or sets the default state for DataLogCycle.")]
      [Category("4. Defaults")]
      public uint DefaultDataLogCycle
      {
         get => mDefaultDataLogCycle;
         set => mDefaultDataLogCycle = value;
      }


      [Category("4. Defaults")]
      [Description("Get or sets the default state for DataLogChange.")]
      public uint DefaultDataLogChange
      {
         get => mDefaultDataLogChange;
         set => mDefaultDataLogChange = value;
      }


      [Category("4. Defaults")]
      [Description("Get or sets the default format of numeric values.")]
      public string DefaultFormat
      {
         get => mDefaultFormat;
         set
         {
            value = value?.Trim();
            var hasChanged = string.Compare(mDefaultFormat, value, StringComparison.Ordinal) != 0;
            if (!hasChanged)
            {
               return;
            }

            // The value was trimmed above, so whitespace-only input arrives here empty, skips
            // validation and is stored as an empty string.
            var hasValue = !string.IsNullOrEmpty(value);
            if (hasValue)
            {
               // If ValidateFormat throws, the assignment stops and mDefaultFormat keeps its old
               // value.
               ValidateFormat(value);
            }

            mDefaultFormat = value;
         }
      }


      [Description("Flag, whether Catalogue is an input.")]
      public bool IsInput
      {
         get => mIsInput;
         set => mIsInput = value;
      }


      [Category("5. General")]
      [Description("Flag, whether Catalogue is system connector.")]
      public bool IsSystem
      {
         get
         {
            // True when Name equals FbConfig, FbEnabled or DriverEnabled, ignoring case.
            if (IsFbConfig)
            {
               return true;
            }

            if (IsFbEnabled)
            {
               return true;
            }

            return IsDriverEnabled;
         }
      }


      [Category("5. General")]
      [Description("Flag, whether Catalogue is FbConfig.")]
      public bool IsFbConfig => string.Compare(mName, "FbConfig", StringComparison.OrdinalIgnoreCase) == 0;


      [Category("5. General")]
      [Description("Flag, whether Catalogue is FbEnabled.")]
      public bool IsFbEnabled => string.Compare(mName, "FbEnabled", StringComparison.OrdinalIgnoreCase) == 0;


      [Category("5. General")]
      [Description("Flag, whether Catalogue is DriverEnabled.")]
      public bool IsDriverEnabled => string.Compare(mName, "DriverEnabled", StringComparison.OrdinalIgnoreCase) == 0;


      /// <summary>
      /// Only Double and Long count as numeric; the DataType setter uses this to decide whether to
      /// clear DefaultFormat.
      /// </summary>
      [Category("5. General")]
      [Description("Flag, whether Catalogue is numeric.")]
      public bool IsNumeric => mDataType == SelraTorDataType.Double || mDataType == SelraTorDataType.Long;

      /// <summary>
      /// Null is rejected with ArgumentException, so every instance has a parent.
      /// </summary>
      public SelraTorConnectorCatalogue(SelraTorFunctionBlockCatalogue catalogue)
      {
         mFunctionBlockCatalogue = catalogue ?? throw new ArgumentException("Catalogue is invalid.");
      }


      /// <summary>
      /// Creates a new instance with the same parent reference and copies the fields directly,
      /// which skips the trimming, validation and DataType resets in the setters;
      /// mFunctionBlockCatalogueEntry is not copied.
      /// </summary>
      public SelraTorConnectorCatalogue Clone()
      {
         return new SelraTorConnectorCatalogue(mFunctionBlockCatalogue)
         {
            mDefaultShowAlways = mDefaultShowAlways,
            mDefaultShowConstantLabel = mDefaultShowConstantLabel,
            mCatalogueRowIndex = mCatalogueRowIndex,
            mCodeAccessLevel = mCodeAccessLevel,
            mDataSubType = mDataSubType,
            mDataType = mDataType,
            mDefaultDataLogChange = mDefaultDataLogChange,
            mDefaultDataLogCycle = mDefaultDataLogCycle,
            mDefaultDescription = mDefaultDescription,
            mDefaultEventEnabled = mDefaultEventEnabled,
            mDefaultFormat = mDefaultFormat,
            mDefaultPoolingMode = mDefaultPoolingMode,
            mDefaultPoolingPassThrough = mDefaultPoolingPassThrough,
            mDefaultValue = mDefaultValue,
            mDescription = mDescription,
            mIsInput = mIsInput,
            mName = mName,
            mShortName = mShortName
         };
      }


      public override string ToString()
      {
         // Uses the parent's own ToString, so the text before the colon depends on that type.
         return $@"{mFunctionBlockCatalogue}:{mName}";
      }


      public string ToStringWithNamespace()
      {
         // For example namespace "Ns", block "Pump" and name "Speed" give "Ns.Pump:Speed";
         // IsSameCatalogue compares this string.
         return mFunctionBlockCatalogue.Namespace + "." + mFunctionBlockCatalogue.Name + ":" + mName;
      }


      internal static string GetShortName(SelraTorConnectorCatalogue connector)
      {
         // Reads the fields directly, because going through the ShortName getter would call back
         // into this method.
         return GetShortName(connector.mShortName, connector.mName);
      }


      internal static string GetShortName(string shortName, string fullName)
      {
         // A short name that has been set is returned as it is, with no length check here.
         if (!string.IsNullOrWhiteSpace(shortName))
         {
            return shortName;
         }

         if (string.IsNullOrWhiteSpace(fullName))
         {
            return string.Empty;
         }

         // Start the name with a capital letter
         var text = fullName.Length > 1
            ? char.ToUpper(fullName[0]) + fullName.Substring(1)
            : fullName.ToUpperInvariant();

         // Use the capital letters and numbers of the name, if there are at least two of them
         var list = new List<char>();
         // Example "temperatureValue": text becomes "TemperatureValue", whose capitals are T and
         // V, so text becomes "TV".
         foreach (var c in text)
         {
            if (char.IsUpper(c) || char.IsNumber(c))
            {
               list.Add(c);
            }
         }

         // With fewer than two capitals or digits the whole capitalized name is kept; "speed"
         // gives "Speed", which yields only S.
         if (list.Count >= 2)
         {
            text = string.Join(string.Empty, list);
         }

         // Take the beginning of the name up to the automatic short name length
         var length = 1;
         // The loop rebuilds shortText from length 1 upward and stops at four characters or when
         // length passes the text length, so "TV" gives "TV" and "Speed" gives "Spee".
         var shortText = text.Substring(0, 1).ToUpperInvariant();
         while (shortText.Length < ShortNameLengthAutoDefined && text.Length >= length)
         {
            shortText = text.Substring(0, length++);
         }

         // A short name only one character shorter than the full name is replaced by the full name
         if (fullName.Length - 1 == shortText.Length)
         {
            // "speed" (5 characters) gives "Spee" (4), so the full name "speed" is returned in its
            // original case; "TV" from the 16-character "temperatureValue" is kept.
            shortText = fullName;
         }

         return shortText;
      }


      public bool IsSameCatalogue(SelraTorConnectorCatalogue catalogue)
      {
         // Identical references match at once; otherwise catalogue must not be null, because its
         // ToStringWithNamespace is called next.
         if (catalogue == this)
         {
            return true;
         }

         // The qualified names are compared first, ignoring case, so a different parent or name
         // ends the check.
         var isOtherCatalogue = string.Compare(ToStringWithNamespace(), catalogue.ToStringWithNamespace(),
                                   StringComparison.OrdinalIgnoreCase) != 0;
         if (isOtherCatalogue)
         {
            return false;
         }

         // Names and descriptions are compared ignoring case, while mDefaultFormat uses ordinal
         // ==; CodeAccessLevel and CatalogueRowIndex are not part of the comparison.
         var hasDifferences =
            mDataSubType != catalogue.mDataSubType ||
            mDataType != catalogue.mDataType ||
            mDefaultDataLogChange != catalogue.mDefaultDataLogChange ||
            mDefaultDataLogCycle != catalogue.mDefaultDataLogCycle ||
            string.Compare(mDefaultDescription, catalogue.mDefaultDescription,
               StringComparison.OrdinalIgnoreCase) != 0 ||
            mDefaultEventEnabled != catalogue.mDefaultEventEnabled ||
            mDefaultFormat != catalogue.mDefaultFormat ||
            mDefaultPoolingMode != catalogue.mDefaultPoolingMode ||
            mDefaultPoolingPassThrough != catalogue.mDefaultPoolingPassThrough ||
            mDefaultShowAlways != catalogue.mDefaultShowAlways ||
            mDefaultShowConstantLabel != catalogue.mDefaultShowConstantLabel ||
            string.Compare(mDescription, catalogue.mDescription, StringComparison.OrdinalIgnoreCase) != 0 ||
            mIsInput != catalogue.mIsInput ||
            string.Compare(mName, catalogue.mName, StringComparison.OrdinalIgnoreCase) != 0 ||
            string.Compare(mShortName, catalogue.mShortName, StringComparison.OrdinalIgnoreCase) != 0;
         if (hasDifferences)
         {
            return false;
         }

         // Default values of system connectors are not compared
         if (catalogue.IsSystem)
         {
            return true;
         }

         return mDefaultValue == catalogue.mDefaultValue;
      }


      public static bool CompatibilityOfDataType(SelraTorConnectorCatalogue catalogue1,
         SelraTorConnectorCatalogue catalogue2)
      {
         // Both the type and the subtype must match; direction and name are not checked.
         return catalogue1.DataType == catalogue2.DataType && catalogue1.DataSubType == catalogue2.DataSubType;
      }


      public static bool CompatibilityOfFbConfig(SelraTorConnectorCatalogue catalogue1,
         SelraTorConnectorCatalogue catalogue2)
      {
         // The pair must be one input and one output; two inputs or two outputs throw.
         var isSameDirection = catalogue1.IsInput == catalogue2.IsInput;
         if (isSameDirection)
         {
            throw new ArgumentException("One or both Catalogue are invalid.");
         }

         // Because the directions differ, these two lines give each catalogue exactly one role.
         var outputCatalogue = catalogue1.IsInput ? catalogue2 : catalogue1;
         var inputCatalogue = catalogue2.IsInput ? catalogue2 : catalogue1;
         // An output that is not FbConfig pairs with any input.
         if (!outputCatalogue.IsFbConfig)
         {
            return true;
         }

         // An FbConfig output is refused only for an FbConfig input of another function block, as
         // judged by the parent's IsSameCatalogue; for example FbConfig of block A to FbConfig of
         // block B gives false, and to a non-FbConfig input gives true.
         var isOtherFunctionBlock = inputCatalogue.IsFbConfig &&
                                    !outputCatalogue.FunctionBlockCatalogue
                                       .IsSameCatalogue(inputCatalogue.FunctionBlockCatalogue);
         return !isOtherFunctionBlock;
      }


      public static void ValidatePoolingMode(SelraTorConnectorCatalogue catalogue, SelraTorPoolingMode mode)
      {
         // None is refused for every catalogue before any list is consulted.
         if (mode == SelraTorPoolingMode.None)
         {
            throw new ArgumentException("The FbConfig Catalogue does not support this poolingMode.");
         }

         // The allowed set depends on the catalogue: FbConfig uses the fixed PoolingModesFbSetting
         // list, a catalogue whose current default is Internal allows only Internal, and any other
         // uses the modes valid for its DataType.
         IEnumerable<SelraTorPoolingMode> pooling = Pooling.GetValidPoolingModes(catalogue.DataType);
         var str = string.Format("The DataType '{0}' does not support the PoolingMode.", catalogue.DataType);
         if (catalogue.IsFbConfig)
         {
            str = "The substitution Catalogue '" + catalogue.Name + "' does not support the PoolingMode.";
            pooling = new List<SelraTorPoolingMode>(PoolingString.PoolingModesFbSetting);
         }
         else if (catalogue.DefaultPoolingMode == SelraTorPoolingMode.Internal)
         {
            str = "The Catalogue '" + catalogue.Name + "' does not support the PoolingMode.";
            pooling = new List<SelraTorPoolingMode> {SelraTorPoolingMode.Internal};
         }

         if (pooling.Contains(mode))
         {
            return;
         }

         // The message names the rejected case and lists each allowed mode on its own line.
         throw new ArgumentException(str + Environment.NewLine + string.Join(Environment.NewLine, pooling));
      }


      public static bool IsSameCatalogue(SelraTorConnector connector, SelraTorConnectorCatalogue catalogue)
      {
         // Calls the instance method on catalogue with the connector's catalogue as argument, so
         // its system check looks at the connector's catalogue.
         return catalogue.IsSameCatalogue(connector.Catalogue);
      }


      internal static void ValidateFormat(string format)
      {
         // Whitespace-only formats throw here; the DefaultFormat setter trims first, so it passes
         // only non-empty text.
         if (string.IsNullOrWhiteSpace(format))
         {
            throw new FormatException("Format is empty.");
         }

         // Formats outside the six-digit pattern are only run through string.Format, which throws
         // FormatException for malformed braces; otherwise they are accepted.
         if (!FormatRegex.IsMatch(format))
         {
            var formatted = string.Format(CultureInfo.InvariantCulture,
               "1.234567890123457E+32" + format + "1.0", 1);
            return;
         }

         // Zeros are removed before counting, so "123000.12" becomes "123.12" and splits into
         // "123" and "12".
         var array = format.Replace("0", string.Empty).Split('.');
         // Without a dot, as in "123456", the split gives one part and the call throws.
         if (array.Length != 2)
         {
            throw new FormatException("Format is invalid.");
         }

         var beforeDot = 0;
         var afterDot = 0;
         // Empty parts fail to parse: "000000.5" leaves "" before the dot, and "123456." leaves ""
         // after it.
         if (!int.TryParse(array[0], out beforeDot) || !int.TryParse(array[1], out afterDot))
         {
            throw new FormatException("Cannot parse the Format to integer.");
         }

         // The number after the dot may not be larger than the one before it: "123000.12" passes
         // with 12 ≤ 123, while "100000.5" gives 1 and 5 and throws.
         if (beforeDot < 0 || afterDot < 0 || afterDot > beforeDot)
         {
            throw new FormatException("Format is invalid.");
         }
      }


      void IDeserializationCallback.OnDeserialization(object sender)
      {
         // There is nothing to move when the field was not set.
         if (mFunctionBlockCatalogueEntry == null)
         {
            return;
         }

         // The field is written through reflection by its name, so renaming
         // mFunctionBlockCatalogue makes GetField return null and this line throw
         // NullReferenceException at run time.
         typeof(SelraTorConnectorCatalogue)
            .GetField("mFunctionBlockCatalogue", BindingFlags.Instance | BindingFlags.NonPublic)
            .SetValue(this, mFunctionBlockCatalogueEntry);
         // Clearing the field keeps the parent in a single field and means the value is moved only
         // once.
         mFunctionBlockCatalogueEntry = null;
      }
   }
}
