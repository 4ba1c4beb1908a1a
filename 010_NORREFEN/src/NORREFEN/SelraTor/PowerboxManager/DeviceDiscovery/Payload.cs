/*
 * Holds two text fields and encodes them as a fixed 32-byte record: FNumber in the first 16 bytes
 * and SerialNumber in the next 16, each in UTF-8 and padded with zero bytes. Parse reverses this
 * from a given offset and strips the padding.
 */
using System;
using System.Linq.Expressions;
using System.Text;

namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery;

internal class Payload {
	protected const int RecordSize = FNumberLength + SerialNumberLength;
	private const int FNumberLength = 16;
	private const int SerialNumberLength = 16;

	public string FNumber {
		get { return this.f_number; }
		set {
			if( value == null ) {
				throw new ArgumentNullException( "value" );
			}
			// Length is counted in characters, not encoded bytes.
			if( value.Length > FNumberLength ) {
				throw new ArgumentOutOfRangeException( "SerialNumber" );
			}

			this.f_number = value;
		}
	}
	public string SerialNumber {
		get { return this.serial_number; }
		set {
			if( value == null ) {
				throw new ArgumentNullException( "value" );
			}
			if( value.Length > SerialNumberLength ) {
				throw new ArgumentOutOfRangeException( "SerialNumber" );
			}

			this.serial_number = value;
		}
	}

	internal virtual byte[] GetBytes() {
		// A new array is zero-filled, which supplies the padding after shorter strings.
		byte[] buffer = new byte[RecordSize];

		byte[] fnumberBytes = Encoding.UTF8.GetBytes( this.f_number );
		System.Buffer.BlockCopy( fnumberBytes, 0, buffer, 0, fnumberBytes.Length );

		byte[] serialBytes = Encoding.UTF8.GetBytes( this.serial_number );
		System.Buffer.BlockCopy( serialBytes, 0, buffer, FNumberLength, serialBytes.Length );

		return buffer;
	}

	internal static Payload Parse( byte[] buffer, int position ) {
		if( buffer == null ) {
			return null;
		}
		if( ( buffer.Length - position ) < RecordSize ) {
			return null;
		}

		// Values are assigned to the fields directly, bypassing the setters.
		Payload result = new Payload();

		// Trailing NULs are the padding; "AB" stored as A, B and 14 zeros reads back as "AB".
		result.f_number = Encoding.UTF8.GetString( buffer, position, FNumberLength ).TrimEnd( '\x00' );
		position += FNumberLength;

		result.serial_number = Encoding.UTF8.GetString( buffer, position, SerialNumberLength ).TrimEnd( '\x00' );
		position += SerialNumberLength;

		return result;
	}

	private string f_number = string.Empty;
	private string serial_number = string.Empty;
}
