using System.Text;
using System;

namespace NORREFEN.Data.VCCCommunication
{
	/// <summary>
	/// Frame that sets the state of an engine.
	/// </summary>
	public class SetEngineStateFrame : Frame, IEngineState
	{
		/// <summary>
		/// Gets or sets the configuration name.
		/// </summary>
		public string ConfigurationName { get; set; }

		/// <summary>
		/// 64 bytes of name, 1 byte of engine state, then the timestamp bytes starting at offset
		/// 65, fitting within 69 bytes.
		/// </summary>
		protected const int Length = 69;
		private const int ConfigurationNameLength = 64;
		/// <summary>
		/// Converts the event to a byte array.
		/// </summary>
		internal override byte[] ToBytes(byte protocolVersion)
		{
			byte[] ret;
			int offset;

			if (protocolVersion != 0)
			{
				// Unwritten bytes stay zero, so the name field is zero-padded and FromBytes trims
				// those zeros off.
				ret = new byte[Length];
				offset = 0;

				byte[] tmp = Encoding.UTF8.GetBytes(ConfigurationName);
				// At most 63 bytes are copied so the field always ends with a zero byte; a longer
				// name is cut on a byte boundary, which can split a multi-byte UTF-8 character.
				Buffer.BlockCopy(tmp, 0, ret, 0, Math.Min(tmp.Length, ConfigurationNameLength - 1));
				offset += ConfigurationNameLength;

				ret[offset] = (byte)EngineState;

				tmp = Conversions.DateTimeToTimeStampData(StartTime);
				// Written at offset 65, right after the state byte.
				Buffer.BlockCopy(tmp, 0, ret, offset + 1, tmp.Length);
			}
			else
			{
				throw new NotImplementedException("Unexpected protocol version");
			}

			return ret;
		}

		/// <summary>
		/// Creates a frame from the start of a byte array.
		/// </summary>
		internal static SetEngineStateFrame FromBytes(byte[] data, byte protocolVersion)
		{
			return FromBytes(data, 0, protocolVersion);
		}

		/// <summary>
		/// Creates a frame from a byte array, starting at the given offset.
		/// </summary>
		internal static SetEngineStateFrame FromBytes(byte[] data, int offset, byte protocolVersion)
		{
			// Too short or null input returns null instead of throwing, so callers must check the
			// result.
			if (data != null && (data.Length - offset) >= Length)
			{
				if (protocolVersion != 0)
				{
					SetEngineStateFrame ret = new SetEngineStateFrame();

					// The whole 64-byte field is decoded and trailing zeros removed; a name that
					// itself ends in a zero character loses it.
					ret.ConfigurationName = Encoding.UTF8.GetString(data, offset, ConfigurationNameLength).TrimEnd('\0');
					offset += ConfigurationNameLength;

					ret.EngineState = (EngineStates)data[offset];
					ret.StartTime = Conversions.TimeStampToDateTime(data, offset + 1);

					return ret;
				}
				else
				    throw new NotImplementedException("Unexpected protocol version");
			}

			return null;
		}
		/// <summary>
		/// Gets or sets the state of the engine.
		/// </summary>
		public EngineStates EngineState
		{
			get;
			set;
		}

		/// <summary>
		/// Gets or sets the start time.
		/// </summary>
		public DateTime StartTime
		{
			get;
			set;
		}
	}
}
