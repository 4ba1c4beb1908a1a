using System;
using System.Collections.Generic;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums;

namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
	/// <summary>
	/// Common constants used in the Embedded Mapping Data Layer.
	/// </summary>
	public static class Globals
	{
		#region Constant and Readonly Declarations

		public static readonly System.Text.Encoding DefaultEncoding = System.Text.Encoding.UTF8;

		/// <summary>
		/// The byte width of every fixed string in the embedded format. Changing it changes the
		/// layout of the data that is produced.
		/// </summary>
		public const Int32 StringLength = 512;
        public const Int32 FileContainerVersion = 2;

		// constants for CSV parsing and database-column names
		internal const string separator = ";";
		internal const bool IgnoreDataLength = false;
		internal const System.Reflection.Emit.PackingSize packinSize = System.Reflection.Emit.PackingSize.Size4;

		#endregion

		#region Private Preprocessor Declarations

		// dictionaries for precomputed values
		private static Dictionary<SelraTorFunctionBlockCatalogue, ushort> catalogueToId = new Dictionary<SelraTorFunctionBlockCatalogue, ushort>();
		/// <summary>
		/// Both caches are static and never cleared, so they live for the whole process and are
		/// keyed by catalogue equality.
		/// </summary>
		private static Dictionary<SelraTorFunctionBlockCatalogue, UInt32> catalogueToMemorySize = new Dictionary<SelraTorFunctionBlockCatalogue, uint>();

		#endregion

		#region Data Access Methods

		/// <summary>
		/// Returns length of smallest .NET data type representing spcific SelraTor Data type.<br/>
		/// </summary>
		/// <param name="typeInformation">The embedded data type information.</param>
		/// <returns>The length of the .NET data type in bytes.</returns>
		public static UInt16 GetDataTypeLength(DataTypeInformation typeInformation)
		{
			// The result is the number of bytes the value takes in the embedded image. Config and
			// Invalid take none, and any other type gives 0 instead of throwing.
			switch (typeInformation.EmbeddedDataType)
			{
				// handle special cases first
				case ConnectorDataTypes.Invalid:
				case ConnectorDataTypes.Config:
					return 0;

				case ConnectorDataTypes.String:
                    // Strings have a fixed width given by MaxLength; types built by
                    // GetEmbeddedDataType use StringLength (512).
                    return typeInformation.MaxLength;

				case ConnectorDataTypes.Boolean:
					return 1;

				case ConnectorDataTypes.Int32:
				case ConnectorDataTypes.Single:
					return 4;

				default:
					return 0;
			}
		}

		/// <summary>
		/// Returns the ID of a function block catalog.
		/// </summary>
		/// <param name="catalog">The function block catalog.</param>
		/// <returns>The ID of the specified function block catalog.</returns>
		public static UInt16 GetFunctionBlockCatalogId(SelraTorFunctionBlockCatalogue catalog)
		{
			if (catalog == null)
				throw new ArgumentNullException("catalog");

			UInt16 catalogId;
			UInt32 memorySize;
			if (GetFunctionBlockCatalogIdAndMemorySize(catalog, out catalogId, out memorySize))
				return catalogId;
			throw new ArgumentException("Could not get Id for functionblock catalog '" + catalog.ToStringWithNamespace() + "'.");
		}

		/// <summary>
		/// Returns the memory size of a function block catalog.
		/// </summary>
		/// <param name="catalog">The function block catalog.</param>
		/// <returns>The memory size in bytes of the internal memory needed to store the configuration of the function block.</returns>
		public static UInt32 GetFunctionBlockCatalogMemorySize(SelraTorFunctionBlockCatalogue catalog)
		{
			if (catalog == null)
				throw new ArgumentNullException("catalog");

			UInt16 catalogId;
			UInt32 memorySize;
			if (GetFunctionBlockCatalogIdAndMemorySize(catalog, out catalogId, out memorySize))
				return memorySize;
			throw new ArgumentException("Could not get Id for functionblock catalog '" + catalog.ToStringWithNamespace() + "'.");
		}

		/// <summary>
		/// Returns the ID and memory size of a function block catalog.
		/// </summary>
		/// <param name="catalog">The function block catalog.</param>
		/// <param name="catalogId">The ID of the specified function block catalog.</param>
		/// <param name="memorySize">The memory size of the specified function block catalog.</param>
		/// <returns>True, if the requested ID and memory size of the specified function block catalog could be found.</returns>
		public static bool GetFunctionBlockCatalogIdAndMemorySize(SelraTorFunctionBlockCatalogue catalog, out UInt16 catalogId, out UInt32 memorySize)
		{
			if (catalog == null)
				throw new ArgumentNullException("catalog");

			// Both caches are probed every call, so a catalogue missing from one of them goes back
			// to the settings table even when the other already has its value.
			bool foundIDParameter = catalogueToId.TryGetValue(catalog, out catalogId);
			bool foundMemorySizeParameter = catalogueToMemorySize.TryGetValue(catalog, out memorySize);
			// When a search fails, nothing is cached for the missing value, so each later call for
			// that catalogue reads the settings table again and gets false again.
			if (!(foundIDParameter && foundMemorySizeParameter))
			{
				// values are not cached yet, read them from the settings
				using (System.Data.DataTable fbSettings = SelraTorFunctionBlockConfiguration.GetSettingDataTable(catalog))
				{
					// search for correct parameters to use
					foreach (System.Data.DataRow row in fbSettings.Rows)
					{
						if (String.Compare((string)row[SelraTorFunctionBlockConfiguration.ColumnName], SelraTorFunctionBlockConfiguration.CatalogIdParameterName, StringComparison.OrdinalIgnoreCase) == 0)
						{
							// found relevant parameter
							catalogId = (ushort)(long)row[SelraTorFunctionBlockConfiguration.ColumnValue];
							catalogueToId[catalog] = catalogId;
							foundIDParameter = true;
							// The loop leaves only after both parameters have been seen, whichever
							// row comes first. A row matching neither name is skipped.
							if (foundIDParameter && foundMemorySizeParameter)
								break;
						}
						if (String.Compare((string)row[SelraTorFunctionBlockConfiguration.ColumnName], SelraTorFunctionBlockConfiguration.FBConfigLengthParameterName, StringComparison.OrdinalIgnoreCase) == 0)
						{
							// found relevant parameter
							memorySize = (uint)(long)row[SelraTorFunctionBlockConfiguration.ColumnValue];
							catalogueToMemorySize[catalog] = memorySize;
							foundMemorySizeParameter = true;
							if (foundIDParameter && foundMemorySizeParameter)
								break;
						}
					}
				}
			}
			// When only one parameter is found, the out value for the other is 0, and the value
			// that was found is still cached.
			return foundIDParameter && foundMemorySizeParameter;
		}
		#endregion

		#region Conversion

		/// <summary>
		/// Function to return the lengths of .Net DataTypes used by embedded representation of SelraTorDataTypes.<br/>
		/// </summary>
		/// <param name="catalogue">The connector catalogue.</param>
		/// <returns>The byte length of the embedded representation of a SelraTorDataType in a plausible .Net datatype.</returns>
		public static DataTypeInformation GetEmbeddedDataType(SelraTorConnectorCatalogue catalogue)
		{
			DataTypeInformation type = Globals.GetEmbeddedDataType(catalogue.DataType, catalogue.DataSubType, catalogue.IsFbConfig);
			return type;
		}

		/// <summary>
		/// Function to return the lengths of .Net DataTypes used by embedded representation of SelraTorDataTypes.<br/>
		/// </summary>
		/// <param name="dataType">The SelraTorDataType.</param>
		/// <returns>The byte length of the embedded representation of a SelraTorDataType in a plausible .Net datatype.</returns>
		public static DataTypeInformation GetEmbeddedDataType(SelraTorDataType dataType)
		{
			DataTypeInformation type = Globals.GetEmbeddedDataType(dataType, 0, false);
			return type;
		}

		/// <summary>
		/// Function to return the lengths of .Net DataTypes used by embedded representation of SelraTorDataTypes.<br/>
		/// </summary>
		/// <param name="dataType">The SelraTorDataType.</param>
		/// <param name="isFbConfig">Whether the element is a function block configuration in its data representation.</param>
		/// <returns>The byte length of the embedded representation of a SelraTorDataType in a plausible .Net datatype.</returns>
		public static DataTypeInformation GetEmbeddedDataType(SelraTorDataType dataType, bool isFbConfig)
		{
			DataTypeInformation type = Globals.GetEmbeddedDataType(dataType, 0, isFbConfig);
			return type;
		}

		/// <summary>
		/// Function to return the lengths of .Net DataTypes used by embedded representation of SelraTorDataTypes.<br/>
		/// </summary>
		/// <param name="dataType">The SelraTorDataType.</param>
		/// <param name="subDataType">The SelraTorDataSubType.</param>
		/// <param name="isFbConfig">Whether the element is a function block configuration in its data representation.</param>
		/// <returns>The byte length of the embedded representation of a SelraTorDataType in a plausible .Net datatype.</returns>
		public static DataTypeInformation GetEmbeddedDataType(SelraTorDataType dataType, SelraTorDataSubType subDataType, bool isFbConfig)
		{
			DataTypeInformation embeddedTypeInfo = default(DataTypeInformation);
			// The config flag is tested before the data type, so a config element maps to Config
			// whatever its data type is, even one that would otherwise throw.
			if (isFbConfig)
				return new DataTypeInformation(ConnectorDataTypes.Config);

			switch (dataType)
			{
				case SelraTorDataType.Invalid:
					embeddedTypeInfo = new DataTypeInformation(ConnectorDataTypes.Invalid);
					break;

				case SelraTorDataType.Boolean:
					embeddedTypeInfo = new DataTypeInformation(ConnectorDataTypes.Boolean);
					break;

				case SelraTorDataType.Integer:
					embeddedTypeInfo = new DataTypeInformation(ConnectorDataTypes.Int32);
					break;

				case SelraTorDataType.FloatingPoint:
					embeddedTypeInfo = new DataTypeInformation(ConnectorDataTypes.Single);
					break;

				case SelraTorDataType.FixedString:
					// Fixed strings always get the same width, StringLength, and not a length from
					// the catalogue.
					embeddedTypeInfo = new DataTypeInformation(ConnectorDataTypes.String, ConnectorSubDataTypes.Invalid, Globals.StringLength);
					break;

				default:
					throw new NotImplementedException("Not implemented: " + dataType.ToString());
			}//switch dataType

			// Every case sets the value or throws, so the default(DataTypeInformation) above is
			// never returned.
			return embeddedTypeInfo;
		}

		/// <summary>
		/// Function to return the for embedded .Net a matching .Net data type.<br/>
		/// </summary>
		/// <param name="dataType">The SelraTor data type.</param>
		/// <returns>The corresponding CLR type.</returns>
		public static Type GetClrType(ConnectorDataTypes dataType)
		{
			// Config and Invalid have no CLR type and throw here.
			switch (dataType)
			{
				case ConnectorDataTypes.Boolean:
					return typeof(Boolean);

				case ConnectorDataTypes.Int32:
					return typeof(Int32);

				case ConnectorDataTypes.Single:
					return typeof(Single);

				case ConnectorDataTypes.String:
					return typeof(String);

				default:
					throw new NotImplementedException("Not implemented: " + dataType.ToString());
			}
		}

		/// <summary>
		/// Function to return the for a SelraTor pooling mode enum type the corresponding embedded enum.<br/>
		/// </summary>
		/// <param name="poolingMode">The SelraTor pooling mode.</param>
		/// <returns>The corresponding embedded pooling mode.</returns>
		public static ConnectorPoolingModes GetEmbeddedPoolingMode(SelraTorPoolingMode poolingMode)
		{
			// Each mode maps one to one. A mode added to SelraTorPoolingMode throws until a case is
			// added here.
			switch (poolingMode)
			{
				case SelraTorPoolingMode.And:
					return ConnectorPoolingModes.And;

				case SelraTorPoolingMode.Any:
					return ConnectorPoolingModes.Any;

				case SelraTorPoolingMode.ConCat:
					return ConnectorPoolingModes.ConCat;

				case SelraTorPoolingMode.Invalid:
					return ConnectorPoolingModes.Invalid;

				case SelraTorPoolingMode.Max:
					return ConnectorPoolingModes.Max;

				case SelraTorPoolingMode.Min:
					return ConnectorPoolingModes.Min;

				case SelraTorPoolingMode.Not:
					return ConnectorPoolingModes.Not;

				case SelraTorPoolingMode.NAnd:
					return ConnectorPoolingModes.NAnd;

				case SelraTorPoolingMode.NOr:
					return ConnectorPoolingModes.NOr;

				case SelraTorPoolingMode.Or:
					return ConnectorPoolingModes.Or;

				case SelraTorPoolingMode.Sequence:
					return ConnectorPoolingModes.Sequence;

				case SelraTorPoolingMode.Sum:
					return ConnectorPoolingModes.Sum;
                case SelraTorPoolingMode.Avg:
                    return ConnectorPoolingModes.Avg;

				default:
					throw new NotImplementedException("Not implemented: " + poolingMode.ToString());
			}
		}

		#endregion

		#region Static Formatting

		/// <summary>
		/// The default value is parsed by the catalogue's SelraTor data type, but converted by
		/// typeInfo, so the two must agree or the type checks below throw.
		/// </summary>
		public static object GetValue(SelraTorConnector connector, DataTypeInformation typeInfo)
		{
			return GetValue(StringTool.GetValueAsObject(connector.Catalogue.DataType, connector.DefaultValue), typeInfo);
		}

		public static object GetValue(object value, DataTypeInformation typeInfo)
		{
			if (typeInfo == null)
				throw new ArgumentNullException("typeInfo");

			// String alone may be null here, but the String case below tests "value is String",
			// which is false for null, so a null string also ends in an exception.
			if (value == null && typeInfo.EmbeddedDataType != ConnectorDataTypes.String)
				throw new ArgumentNullException("value");

			switch (typeInfo.EmbeddedDataType)
			{
				case ConnectorDataTypes.Boolean:
					if (!(value is Boolean))
						throw new Exception("Value is not of type boolean.");
                    return (bool)value;

				case ConnectorDataTypes.Int32:
					if (!(value is Int64))
						throw new Exception("Value is not of type Int32.");
                    // Integer defaults arrive as Int64. The checked cast throws OverflowException
                    // outside the Int32 range, e.g. 3000000000, and does not wrap.
                    return checked((Int32)(Int64)value);

				case ConnectorDataTypes.Single:
					if (!(value is Double))
						throw new Exception("Value is not of type Single.");
                    // Floating-point defaults arrive as Double. Narrowing to Single rounds, so 0.1
                    // is stored as the nearest float, about 0.100000001.
                    return (Single)(double)value;

				case ConnectorDataTypes.String:
					if (!(value is String))
						throw new Exception("Value is not of type String.");
                    return ((String)value);

				default:
					throw new NotImplementedException("ConnectorDataType not supported: " + typeInfo.EmbeddedDataType.ToString());
			}
		}

		/// <summary>
		/// As in GetValue, the parse uses the catalogue type and the encoding uses typeInfo.
		/// </summary>
		public static byte[] GetValueData(SelraTorConnector connector, DataTypeInformation typeInfo)
		{
			return GetValueData(StringTool.GetValueAsObject(connector.Catalogue.DataType, connector.DefaultValue), typeInfo);
		}

		public static byte[] GetValueData(object value, DataTypeInformation typeInfo)
		{
			if (typeInfo == null)
				throw new ArgumentNullException("typeInfo");

			if (value == null)
				throw new ArgumentNullException("value");

			switch (typeInfo.EmbeddedDataType)
			{
				case ConnectorDataTypes.Boolean:
					if (!(value is Boolean))
						throw new ArgumentException("Value is not of type bool.", "defaultValue");
					// Booleans are always written as exactly one byte, 0 or 1, which matches the
					// length GetDataTypeLength gives for Boolean.
					return (Boolean)value == false
						? new[] { (byte)0 }
						: new[] { (byte)1 };

				case ConnectorDataTypes.Int32:
					if (!(value is Int64))
						throw new ArgumentException("Value is not of type Int32.", "defaultValue");
                    // BitConverter uses the byte order of the machine, so on little-endian hosts 1
                    // becomes 01 00 00 00.
                    return BitConverter.GetBytes(checked((Int32)(Int64)value));

				case ConnectorDataTypes.Single:
					if (!(value is Double))
						throw new ArgumentException("Value is not of type Double.", "defaultValue");
                    return BitConverter.GetBytes((Single)(double)value);

				case ConnectorDataTypes.String:
                    // The String case has no type check, so a value that is not a string throws
                    // InvalidCastException instead of ArgumentException.
                    byte[] valueBytes = ((String)value).GetBytes(DefaultEncoding, typeInfo.MaxLength, true, true);
                    return valueBytes;

				default:
					throw new NotImplementedException("ConnectorDataType not supported: " + typeInfo.EmbeddedDataType.ToString());
			}
		}

		/// <summary>
		/// Function to calculate the checksum of data. The checksum is set to 0,
		/// if the data has the length zero.
		/// </summary>
		/// <param name="bytes">The data array to analyze.</param>
		/// <returns>The checksum (=sum of all bytes in the array).</returns>
		public static uint CalculateChecksum(byte[] bytes)
		{
			// Each byte is added into an unsigned 32-bit sum, which wraps silently. An empty array
			// gives 0, and a null array throws NullReferenceException.
			uint sum = 0;
			for (int i = 0; i < bytes.Length; i++)
				sum += bytes[i];
			return sum;
		}

		/// <summary>
		/// Calculates the checksum for the file at the given path.
		/// </summary>
		/// <param name="filePath">The location of the file.</param>
		/// <returns>The calculated checksum.</returns>
		public static uint CalculateChecksum(string filePath)
		{
			uint sum = 0;
			using (var data = new System.IO.FileStream(filePath, System.IO.FileMode.Open, System.IO.FileAccess.Read))
			{
				int read = 0;
				// ReadByte returns -1 at the end of the stream. Reading one byte at a time gives
				// the same sum as the array overload over the same bytes.
				while ((read = data.ReadByte()) >= 0)
				{
					sum += (Byte)read;
				}
			}
			return sum;
		}


		#endregion

		#region Misc

		/// <summary>
		/// Gets a temporary path on a save space.
		/// </summary>
		/// <returns>A temporary path on the system disk.</returns>
		public static string GetUniquePath()
		{
			string temp;
			do
			{
				var guid = Guid.NewGuid();
				// A GUID name makes a clash unlikely. The loop still checks, so the folder is
				// always new at the time of the check.
				temp = System.IO.Path.GetTempPath() + guid.ToString();
			}
			while (System.IO.Directory.Exists(temp));
			// The folder is created before it is returned, so callers receive a path that exists.
			System.IO.Directory.CreateDirectory(temp);
			return temp;
		}

		#endregion

		#region Bit-Tweaking Methods

		/// <summary>
		/// Gets the bit at the index specified from value.
		/// </summary>
		/// <param name="value">The original value.</param>
		/// <param name="bitIndex">The index of the bit.</param>
		/// <returns>The value of the bit at the index.</returns>
		public static bool GetBitValue(byte value, byte bitIndex)
		{
			// An index beyond the 8 bits reads as false and does not throw.
			if (bitIndex > 7)
				return false;
			// Math.Pow returns a double, which is exact for powers of two up to 2^7, so the cast
			// gives the one-bit mask, e.g. index 3 gives 8.
			byte mask = (byte)(Math.Pow(2, bitIndex));
			return (value & mask) == mask;
		}

		/// <summary>
		/// Gets the bit at the index specified from value.
		/// </summary>
		/// <param name="value">The original value.</param>
		/// <param name="bitIndex">The index of the bit.</param>
		/// <returns>The value of the bit at the index.</returns>
		public static bool GetBitValue(UInt16 value, byte bitIndex)
		{
			// An index beyond the 16 bits reads as false and does not throw.
			if (bitIndex > 15)
				return false;
			UInt16 mask = (UInt16)(Math.Pow(2, bitIndex));
			return (value & mask) == mask;
		}

		/// <summary>
		/// Sets the bit at the given index in the given value.
		/// </summary>
		/// <param name="bitValue">The target value of the bit.</param>
		/// <param name="bitIndex">The index of the target bit.</param>
		/// <param name="originalValue">The original value.</param>
		/// <returns>The original value including the changed bit.</returns>
		public static byte SetBitValue(bool bitValue, byte bitIndex, byte originalValue)
		{
			// An index out of range leaves the value unchanged.
			if (bitIndex > 7)
				return originalValue;
			byte mask = (byte)(1 << bitIndex);
			if (bitValue)
				return (byte)(originalValue | mask);
			// 255 ^ mask clears only the target bit; for index 2 the mask is 4 and 251 keeps all
			// other bits.
			return (byte)(originalValue & (255 ^ mask));
		}

		/// <summary>
		/// Sets the bit at the given index in the given value.
		/// </summary>
		/// <param name="bitValue">The target value of the bit.</param>
		/// <param name="bitIndex">The index of the target bit.</param>
		/// <param name="originalValue">The original value.</param>
		/// <returns>The original value including the changed bit.</returns>
		public static UInt16 SetBitValue(bool bitValue, byte bitIndex, UInt16 originalValue)
		{
			// An index out of range leaves the value unchanged.
			if (bitIndex > 15)
				return originalValue;
			UInt16 mask = (UInt16)(1 << bitIndex);
			if (bitValue)
				return (UInt16)(originalValue | mask);
			// 65535 ^ mask clears only the target bit; for index 15 the mask is 32768 and the
			// result keeps the low 15 bits.
			return (UInt16)(originalValue & (65535 ^ mask));
		}

		#endregion
	}
}
