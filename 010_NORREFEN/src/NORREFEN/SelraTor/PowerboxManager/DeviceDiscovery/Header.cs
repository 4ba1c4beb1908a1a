/*
 * Builds and reads the fixed-size discovery header: a UTF-8 signature, one byte each for command
 * and device type, a two-byte PID and a four-byte IPv4 address. GetBytes writes the fields in that
 * order, and Parse reads them back from an offset, checking length, signature and enum values
 * before accepting. The property setters reject undefined enum values and non-IPv4 addresses, so a
 * header built through them encodes to exactly HeaderSize bytes.
 */
using System;
using System.Net;
using System.Linq;
using System.Linq.Expressions;
using System.Text;

namespace NORREFEN.SelraTor.PowerboxManager.DeviceDiscovery;

internal class Header {
	public static readonly byte[] Signature = Encoding.UTF8.GetBytes( "Ldf.LDFReader" );
	// The signature, then command, device type, PID (2) and IPv4 address (4).
	public static readonly int HeaderSize = Signature.Length + 8;

	/// <summary>
	/// Only named Commands values are accepted, so any value written to the wire is one that
	/// TryParse will also accept.
	/// </summary>
	public Commands Command {
		get { return this.m_Command; }
		set {
			if( !Enum.IsDefined( typeof( Commands ), value ) ) {
				throw new ArgumentOutOfRangeException( "Command" );
			}
			this.m_Command = value;
		}
	}
	public DeviceTypes DeviceType {
		get { return this.m_DeviceType; }
		set {
			if( !Enum.IsDefined( typeof( DeviceTypes ), value ) ) {
				throw new ArgumentOutOfRangeException( "DeviceType" );
			}
			this.m_DeviceType = value;
		}
	}
	public UInt16 PID {
		get { return this.m_PID; }
		set { this.m_PID = value; }
	}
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

	internal byte[] GetBytes() {
		byte[] buffer = new byte[HeaderSize];

		int position = 0;
		System.Buffer.BlockCopy( Signature, 0, buffer, position, Signature.Length );
		position += Signature.Length;

		buffer[position++] = (byte) this.Command;
		buffer[position++] = (byte) this.DeviceType;

		// PID is written big-endian: 0x1234 becomes 0x12 then 0x34.
		buffer[position++] = (byte) ( this.PID >> 8 );
		buffer[position++] = (byte) ( this.PID );

		// Four bytes, since both the setter and the default allow only IPv4.
		byte[] ipBytes = this.IP.GetAddressBytes();
		System.Buffer.BlockCopy( ipBytes, 0, buffer, position, ipBytes.Length );
		position += ipBytes.Length;

		return buffer;
	}

	internal Boolean Parse( byte[] buffer, int position ) {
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

		// A failed check returns false but leaves any fields already read overwritten.
		this.m_Command = (Commands) buffer[position++];
		if( !Enum.IsDefined( typeof( Commands ), this.m_Command ) ) {
			return false;
		}

		this.m_DeviceType = (DeviceTypes) buffer[position++];
		if( !Enum.IsDefined( typeof( DeviceTypes ), this.m_DeviceType ) ) {
			return false;
		}

		// Big-endian read; bytes 0x01 then 0x02 give 258.
		this.m_PID = (ushort) ( ( buffer[position++] << 8 ) + buffer[position++] );

		// The earlier HeaderSize check guarantees these four bytes exist.
		this.m_IP = new IPAddress( ByteArraySlicing.Slice( buffer, position, 4 ) );

		return true;
	}

	private Commands m_Command;
	private DeviceTypes m_DeviceType;
	private UInt16 m_PID;
	/// <summary>
	/// This default keeps GetBytes usable before IP is assigned.
	/// </summary>
	private IPAddress m_IP = IPAddress.Parse( "0.0.0.0" );
}
