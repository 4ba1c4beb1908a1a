using System;
using System.Net;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

/// <summary>
/// Header codec: signature, command byte, device-type byte, big-endian process number, then the
/// IPv4 address bytes.
/// </summary>
internal class PacketHeader {
	public const int HeaderSize = 16;
	public static readonly byte[] Signature = Encoding.UTF8.GetBytes( "Ldf.LDFReader" );

	/// <summary>
	/// Only named DisplayTier values are accepted, so any value written to the wire is one that
	/// TryParse will also accept.
	/// </summary>
	public DisplayTier Command {
		get { return this.m_Command; }
		set {
			if( !Enum.IsDefined( typeof( DisplayTier ), value ) ) {
				throw new ArgumentOutOfRangeException( "Command" );
			}
			this.m_Command = value;
		}
	}
	public ChannelSlot DeviceType {
		get { return this.m_DeviceType; }
		set {
			if( !Enum.IsDefined( typeof( ChannelSlot ), value ) ) {
				throw new ArgumentOutOfRangeException( "DeviceType" );
			}
			this.m_DeviceType = value;
		}
	}
	public UInt16 PID {
		get { return this.m_PID; }
		set { this.m_PID = value; }
	}
	/// <summary>
	/// IPv4 only, because the parser always reads exactly four address bytes.
	/// </summary>
	public IPAddress IP {
		get { return this.m_IP; }
		set {
			if( value == null ) {
				throw new ArgumentNullException( "value" );
			}
			if( value.AddressFamily != System.Net.Sockets.AddressFamily.InterNetwork ) {
				throw new ArgumentException( "Only IPv4 is supported", "value" );
			}

			this.m_IP = value;
		}
	}

	internal byte[] ToBytes() {
		byte[] buffer = new byte[HeaderSize];

		int position = 0;
		System.Buffer.BlockCopy( Signature, 0, buffer, position, Signature.Length );
		position += Signature.Length;

		buffer[position++] = (byte) this.Command;
		buffer[position++] = (byte) this.DeviceType;

		// Process number is written high byte first, e.g. 0x1234 becomes 0x12 then 0x34.
		buffer[position++] = (byte) ( this.PID >> 8 );
		buffer[position++] = (byte) ( this.PID );

		byte[] ipBytes = this.IP.GetAddressBytes();
		System.Buffer.BlockCopy( ipBytes, 0, buffer, position, ipBytes.Length );
		position += ipBytes.Length;

		return buffer;
	}

	/// <summary>
	/// Fills this instance in place and returns false on a null buffer, a short buffer, a signature
	/// mismatch or an undefined enum byte. Fields set before the failing check keep their new
	/// values.
	/// </summary>
	internal Boolean TryParse( byte[] buffer, int position ) {
		if( buffer == null ) {
			return false;
		}
		if( ( buffer.Length - position ) < HeaderSize ) {
			return false;
		}

		byte[] bufferMagic = ByteArraySlicing.Slice( buffer, position, Signature.Length );
		if( !Signature.SequenceEqual( bufferMagic ) ) {
			return false;
		}
		position += Signature.Length;

		this.m_Command = (DisplayTier) buffer[position++];
		if( !Enum.IsDefined( typeof( DisplayTier ), this.m_Command ) ) {
			return false;
		}

		this.m_DeviceType = (ChannelSlot) buffer[position++];
		if( !Enum.IsDefined( typeof( ChannelSlot ), this.m_DeviceType ) ) {
			return false;
		}

		// The two bytes are combined big-endian to mirror ToBytes.
		this.m_PID = (ushort) ( ( buffer[position++] << 8 ) + buffer[position++] );

		this.m_IP = new IPAddress( ByteArraySlicing.Slice( buffer, position, 4 ) );

		return true;
	}

	private DisplayTier m_Command;
	private ChannelSlot m_DeviceType;
	private UInt16 m_PID;
	private IPAddress m_IP = IPAddress.Parse( "0.0.0.0" );
}
