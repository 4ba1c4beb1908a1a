/*
 * Combines a PacketHeader with an optional DeviceIdentity payload. ToBytes writes the header
 * followed by the serialized payload, or the header alone when none is set. Parse reads the header
 * at offset 0 and, unless its command is None, reads the payload right after it, using the
 * extended form when the command is Extended.
 */
using System.Linq;
using System.Text;

internal class Packet {
	internal static readonly Encoding Utf8 = Encoding.UTF8;

	public PacketHeader Header {
		get { return this.header; }
	}
	public DeviceIdentity Payload {
		get { return this.payload; }
		set { this.payload = value; }
	}

	internal byte[] ToBytes() {
		byte[] headerBytes = this.Header.ToBytes();
		byte[] payloadBytes;
		if( this.payload != null ) {
			payloadBytes = this.payload.Serialize();
		} else {
			payloadBytes = new byte[0];
		}

		return headerBytes.Concat( payloadBytes ).ToArray();
	}

	internal static Packet Parse( byte[] buffer ) {
		if( buffer == null ) {
			return null;
		}
		if( buffer.Length < PacketHeader.HeaderSize ) {
			return null;
		}

		Packet result = new Packet();
		if( !result.header.TryParse( buffer, 0 ) ) {
			return null;
		}

		if( result.header.Command == DisplayTier.None ) {
			return result;
		}

		if( result.header.Command == DisplayTier.Extended ) {
			result.payload = ExtendedIdentity.ParseExtended( buffer, PacketHeader.HeaderSize );
		} else {
			result.payload = DeviceIdentity.Parse( buffer, PacketHeader.HeaderSize );
		}

		// A header that promises a payload but lacks valid payload bytes rejects the whole packet.
		if( result.payload == null ) {
			return null;
		}

		return result;
	}

	private PacketHeader header = new PacketHeader();
	private DeviceIdentity payload;
}
