using System;
using System.Linq;
using System.Text;

namespace NORREFEN.Data.VCCCommunication
{
	/// <summary>
	/// Represents a connector data entry.
	/// </summary>
	public class ConnectorEntry
	{
		/// <summary>
		/// This is both the size of the entry header (three identifier bytes plus one length byte)
		/// and the size of an int or float value.
		/// </summary>
		internal const int ExpectedDataSizeBytes = 4;
		const int MaxAddressableConnectorId = 0xFFFFFF;
		#region Properties
		private int connectorId;
		/// <summary>
		/// Gets or sets the connector identifier.
		/// </summary>
		public int ConnectorId {
			get { return this.connectorId; }
			set {
				if (value < 0 || value > MaxAddressableConnectorId)
					throw new ArgumentOutOfRangeException( $"Maximum addressable connector Id is {MaxAddressableConnectorId}" );
				this.connectorId = value;
			}
		}

		/// <summary>
		/// Returns the <see cref="Data"/> <see cref="Array.Length" /> as a <see cref="byte" />
		/// </summary>
		public byte DataLength {
			// The Data setter and the constructor limit the length to 255, so this cast never
			// truncates.
			get { return (byte)(this.data?.Length ?? 0); }
		}

		private byte[] data;
		/// <summary>
		/// Gets the value of the connector as an array of <see cref="byte"/>.
		/// </summary>
		public byte[] Data {
			get { return this.data; }
			set {
				// A null value is allowed and gives a DataLength of zero.
				if (value?.Length > 0xff)
					throw new ArgumentOutOfRangeException( "Data cannot be longer than one byte!" );
				this.data = value;
			}
		}
		#endregion

		/// <summary>
		/// Gets the number of bytes that are required to transmit this item.
		/// </summary>
		internal int EntryDataLength => ExpectedDataSizeBytes + this.DataLength;

		/// <summary>
		/// Initializes a new instance of <see cref = "ConnectorEntry"/> with the connector identifier <paramref name="connectorId"/> and the data <paramref name="data"/>.
		/// </summary>
		public ConnectorEntry(int connectorId, byte[] data) {
			if (connectorId < 0 || connectorId > MaxAddressableConnectorId)
				throw new ArgumentOutOfRangeException( $"Maximum addressable connector Id is {MaxAddressableConnectorId}" );
			if (data?.Length > 0xff)
				throw new ArgumentOutOfRangeException( $"Cannot hold {data.Length} bytes of data. Maximum length if {0xff}" );
			this.connectorId = connectorId;
			this.data = data;
		}

		/// <summary>
		/// Gets the connector value as <typeparamref name="T"/>.
		/// </summary>
		/// <typeparam name="T"></typeparam>
		/// <param name="protocolVersion"></param>
		/// <returns></returns>
		public T GetData<T>(byte protocolVersion) {
			T ret = default( T );
			bool isNullData = this.data == null;
			if (isNullData)
				throw new InvalidOperationException( "Data value is null." );

			bool isBool = typeof( T ) == typeof( bool );
			if (isBool) {
				// Only the byte value 1 reads as true; every other single byte reads as false.
				if (this.data.Length == 1)
					ret = (T)(object)(this.data[ 0 ] == 1);
				else
					throw new InvalidOperationException( "This value cannot return a valid boolean." );
			}
			else if (typeof( T ) == typeof( int )) {
				bool isInvalidInt = this.data.Length != ExpectedDataSizeBytes;
				if (isInvalidInt)
					throw new InvalidOperationException( "The data length does not match the length of an integer value." );

				int intConversion = 0;
				// Protocol 0 integers are big-endian, so bytes 00 00 01 02 give 258.
				if (protocolVersion == 0) {
					//protocol versions smaller than 1 used big endian byte order for integer values
					intConversion |= this.data[ 0 ] << 24;
					intConversion |= this.data[ 1 ] << 16;
					intConversion |= this.data[ 2 ] << 8;
					intConversion |= this.data[ 3 ];
				}
				else
					intConversion = BitConverter.ToInt32( this.data, 0 );
				ret = (T)(object)intConversion;
			}
			else if (typeof( T ) == typeof( float )) {
				bool isInvalidFloat = this.data.Length != ExpectedDataSizeBytes;
				if (isInvalidFloat)
					throw new InvalidOperationException( "The data length does not match the length of a float value." );
				// The length is checked first, so a wrong-sized value reports the length problem
				// even under protocol 0.
				if (protocolVersion < 1)
					throw new ArgumentException( "This value has been provided using protocol version 0 so this connector can only return ints." );
				ret = (T)(object)BitConverter.ToSingle( this.data, 0 );
			}
			else if (typeof( T ) == typeof( string ))
				ret = (T)(object)Encoding.UTF8.GetString( protocolVersion == 0 ? this.data.Reverse().ToArray() : this.data );
			else
				throw new NotImplementedException( $"Conversion to type {typeof( T ).Name} not implemented or not possible for this data." );

			return ret;
		}

		/// <summary>
		/// Gets the data to send to the device when making a request for this connector.
		/// </summary>
		/// <returns></returns>
		internal byte[] GetRequestData(byte protocolVersion) {
			// The first four bytes are the header and the data follows, so a 4-byte int gives an
			// 8-byte array.
			byte[] ret = new byte[ 4 + this.DataLength ];
			//calculate connector Id bytes, remember that this value is the 3 MSB.
			if (protocolVersion == 0) {
				// Protocol 0 writes the identifier big-endian, so 0x012345 becomes 01 23 45.
				ret[ 0 ] = (byte)(this.connectorId >> 16);
				ret[ 1 ] = (byte)(this.connectorId >> 8);
				ret[ 2 ] = (byte)(this.connectorId);
			}
			else {
				// BitConverter uses the machine's byte order; on a little-endian host 0x012345
				// gives 45 23 01 00, and only the first three bytes are sent.
				byte[] idToBytes = BitConverter.GetBytes( this.connectorId );
				Buffer.BlockCopy( idToBytes, 0, ret, 0, 3 );
			}

			//insert the length
			ret[ 3 ] = (byte)(this.data?.Length ?? 0);

			//insert the data
			if (this.data != null)
				Buffer.BlockCopy( this.data, 0, ret, 4, this.data.Length );
			return ret;
		}

		/// <summary>
		/// Initiates a new <see cref="ConnectorEntry" /> from a byte <paramref name="data"/> 
		/// </summary>
		/// <param name="data"></param>
		/// <returns></returns>
		internal static ConnectorEntry FromData(byte[] data, byte protocolVersion) {
			ConnectorEntry ret = null;
			ret = FromData( data, 0, protocolVersion );
			return ret;
		}

		/// <summary>
		/// Initializes a new <see cref="ConnectorEntry" /> from a <paramref name="data"/> array at a specific <paramref name="offset" /> of data (which may be the complete data or just a part of it).
		/// </summary>
		/// <param name="data"></param>
		/// <param name="offset"></param>
		internal static ConnectorEntry FromData(byte[] data, int offset, byte protocolVersion) {
			ConnectorEntry ret = null;
			int connectorId = 0;
			byte length = 0;
			// A buffer too short for the header gives null instead of an exception, so callers
			// must check for null.
			if (data == null || data.Length - offset < ExpectedDataSizeBytes)
				return ret;
			if (protocolVersion == 0) {
				// Protocol 0 sends the identifier as three big-endian bytes, so bytes 01 23 45
				// give 0x012345.
				connectorId = (data[ offset ] << 16) + (data[ offset + 1 ] << 8) + (data[ offset + 2 ]);
			}
			else {
				// The fourth byte stays zero, so the decoded identifier always lies between 0 and
				// 0xFFFFFF and passes the constructor check.
				byte[] idData = new byte[ 4 ];
				// These three bytes are the low three bytes of an Int32 in BitConverter order,
				// mirroring GetRequestData.
				Buffer.BlockCopy( data, offset, idData, 0, 3 );
				connectorId = BitConverter.ToInt32( idData, 0 );
			}
			length = data[ offset + 3 ];
			offset += 4;
			// A declared length that runs past the end of the buffer also gives null.
			if(data.Length - offset < length)
				return ret;

			// The data is copied, so later changes to the source buffer do not affect the entry.
			byte[] dataData = new byte[ length ];
			Buffer.BlockCopy( data, offset, dataData, 0, length );

			ret = new ConnectorEntry( connectorId, dataData );

			return ret;
		}

		/// <summary>
		/// Creates a new <see cref="ConnectorEntry" /> from a boolean value.
		/// </summary>
		/// <param name="connectorId">The identifier of the tag to create</param>
		/// <param name="value">The boolean value of the tag to create</param>
		/// <returns></returns>
		public static ConnectorEntry FromData(int connectorId, bool value) {
			ConnectorEntry ret;
			// A boolean is always one byte, 1 or 0, whatever the protocol version.
			byte[] data = new byte[] { value ? (byte)0x01 : (byte)0x00 };
			ret = new ConnectorEntry( connectorId, data );
			return ret;
		}

		/// <summary>
		/// Creates a new <see cref="ConnectorEntry" /> from an integer value. In version 0 of the protocol integers are big endian.
		/// </summary>
		/// <param name="connectorId">The identifier of the connector value to create</param>
		/// <param name="value">The integer value to initialize this connector value with</param>
		/// <param name="protocolVersion"></param>
		/// <returns></returns>
		public static ConnectorEntry FromData(int connectorId, int value, byte protocolVersion) {
			ConnectorEntry ret;
			byte[] data;
			if (protocolVersion == 0)
				data = new byte[] { (byte)(value >> 24), (byte)(value >> 16), (byte)(value >> 8), (byte)(value) };
			else
				data = BitConverter.GetBytes( value );

			ret = new ConnectorEntry( connectorId, data );

			return ret;
		}

		/// <summary>
		/// Creates a new <see cref="ConnectorEntry" /> from a value. Data will be returned as float and may cause systems to fail if communicating with older VCCE_Host versions and firmwwares.
		/// This feature is enabled since protocol version 1.
		/// </summary>
		/// <param name="connectorId">The identifier of the connector value to create</param>
		/// <param name="value">The float value to initialize this connector value with</param>
		/// <param name="protocolVersion"></param>
		/// <returns></returns>
		public static ConnectorEntry FromData(int connectorId, float value, byte protocolVersion) {
			ConnectorEntry ret = null;
			// Floats are only encoded from protocol 1 on; a lower version throws instead of
			// sending a value the device cannot read.
			if (protocolVersion >= 1) {
				ret = new ConnectorEntry( connectorId, BitConverter.GetBytes( value ) );
			}
			else throw new ArgumentException( "Floating pont values are used in protocol version 1." );
			return ret;
		}

		/// <summary>
		/// Creates a new <see cref="ConnectorEntry" /> from a string value. In version 0 of the protocol the bytes are reversed.
		/// </summary>
		/// <param name="connectorId">The identifier of the connector value to create</param>
		/// <param name="value">The string value to initialize this connector value with</param>
		/// <param name="protocolVersion"></param>
		/// <returns></returns>
		public static ConnectorEntry FromData(int connectorId, string value, byte protocolVersion) {
			ConnectorEntry ret;
			// A null string makes GetBytes throw before the protocol check.
			byte[] data = Encoding.UTF8.GetBytes( value );
			if (protocolVersion == 0)
				data = Enumerable.Reverse( data ).ToArray();
			ret = new ConnectorEntry( connectorId, data );
			return ret;
		}

		/// <summary>
		/// Creates a new <see cref="ConnectorEntry" /> from a value. In version 0 of the protocol only integers where used but 
		/// from version 1 on (1.17.34 of the protocol and firmware) values are returned as float by the device.
		/// </summary>
		/// <param name="connectorId"></param>
		/// <param name="value"></param>
		/// <returns></returns>
		public static ConnectorEntry FromData(int connectorId, object value, byte protocolVersion) {
			ConnectorEntry ret = null;

			var valueDataNull = value == null;
			var valueDataBool = value is bool;
			var valueDataInt = value is int;
			var valueDataLong = value is long;
			var valueDataString = value is string;
			var valueDataDouble = value is double;
			var valueDataFloat = value is float;
			// Null must be tested first, because the type tests below are all false for null and
			// the final branch would call GetType on it.
			if (valueDataNull)
				throw new ArgumentNullException( nameof( value ) );
			else if (valueDataBool)
				ret = FromData( connectorId, (bool)value );
			else if (valueDataInt)
				ret = FromData( connectorId, (int)value, protocolVersion );
			else if (valueDataLong)
				ret = FromData( connectorId, (int)(long)value, protocolVersion );
			else if (valueDataString)
				ret = FromData( connectorId, (string)value, protocolVersion );
			else if (valueDataDouble)
				ret = FromData( connectorId, (float)(double)value, protocolVersion );
			else if (valueDataFloat)
				ret = FromData( connectorId, (float)value, protocolVersion );
			else throw new NotImplementedException( $"Value type {value.GetType().Name} is not implemented." );

			return ret;
		}
	}
}
