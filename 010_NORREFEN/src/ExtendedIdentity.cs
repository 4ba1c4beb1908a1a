/*
 * Extends the base device record with two UTF-8 strings, Version and EPK, each written after the
 * base bytes as a one-byte length followed by its encoded bytes. Serialize appends to whatever the
 * base class produces, and ParseExtended reads the base record first and then the two
 * length-prefixed strings in the same order. Truncated input makes parsing return null rather than
 * throw.
 */
using System;
using System.Linq.Expressions;
using System.Text;

internal class ExtendedIdentity : DeviceIdentity {
	/// <summary>
	/// Smallest valid encoding: the base record plus the two length bytes, which is what two empty
	/// strings produce.
	/// </summary>
	private static int SERIALIZED_SIZE = RecordSize + 2;

	public string Version {
		get { return this.version; }
		set {
			if( value == null ) {
				throw new ArgumentNullException( "Version" );
			}
			if( value.Length > Byte.MaxValue ) {
				throw new ArgumentOutOfRangeException( "Version" );
			}

			this.version = value;
		}
	}
	public string EPK {
		get { return this.epk; }
		set {
			if( value == null ) {
				throw new ArgumentNullException( "EPK" );
			}
			if( value.Length > Byte.MaxValue ) {
				throw new ArgumentOutOfRangeException( "EPK" );
			}

			this.epk = value;
		}
	}

	internal override byte[] Serialize() {
		byte[] baseResult = base.Serialize();
		byte[] result = new byte[baseResult.Length + 1 + Encoding.UTF8.GetByteCount( this.version ) + 1 + Encoding.UTF8.GetByteCount( this.epk )];
		System.Buffer.BlockCopy( baseResult, 0, result, 0, baseResult.Length );

		int pos = baseResult.Length;

		byte[] versionBytes = Encoding.UTF8.GetBytes( this.version );
		result[pos++] = (byte) versionBytes.Length;
		System.Buffer.BlockCopy( versionBytes, 0, result, pos, versionBytes.Length );
		pos += versionBytes.Length;

		byte[] epkBytes = Encoding.UTF8.GetBytes( this.epk );
		result[pos++] = (byte) epkBytes.Length;
		System.Buffer.BlockCopy( epkBytes, 0, result, pos, epkBytes.Length );

		return result;
	}

	internal static ExtendedIdentity ParseExtended( byte[] buffer, int position ) {
		if( buffer == null ) {
			return null;
		}
		if( ( buffer.Length - position ) < SERIALIZED_SIZE ) {
			return null;
		}

		DeviceIdentity baseMessage = DeviceIdentity.Parse( buffer, position );
		if( baseMessage == null ) {
			return null;
		}
		// Assumes the base record occupies exactly RecordSize bytes from the start position.
		position += RecordSize;

		ExtendedIdentity result = new ExtendedIdentity() {
			FNumber = baseMessage.FNumber,
			SerialNumber = baseMessage.SerialNumber
		};

		byte versionLen = buffer[position++];
		// Needs the version bytes plus the EPK length byte; for versionLen 3 at least 4 bytes must
		// remain.
		if( ( buffer.Length - position ) < versionLen + 1 ) {
			return null;
		}
		// Fields are set directly, so the property length checks are not applied to parsed text.
		result.version = Encoding.UTF8.GetString( buffer, position, versionLen );
		position += versionLen;

		byte epkLen = buffer[position++];
		if( ( buffer.Length - position ) < epkLen ) {
			return null;
		}
		result.epk = Encoding.UTF8.GetString( buffer, position, epkLen );

		return result;
	}

	private string version = string.Empty;
	private string epk = string.Empty;
}
