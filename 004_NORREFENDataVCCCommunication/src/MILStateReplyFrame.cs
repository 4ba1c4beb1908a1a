namespace NORREFEN.Data.VCCCommunication {
	/// <summary>
	/// Defines the frame for a MILState reply telegram.
	/// </summary>
	public class MILStateReplyFrame : Frame {
		/// <summary>
		/// Define total byte length
		/// </summary>
		public const int Length = 1; 

		/// <summary>
		/// Gets or sets the states.
		/// </summary>
		/// <value>
		/// The states.
		/// </value>
		public MILStates MILState { get; set; }

		/// <summary>
		/// Always a single byte, matching Length; protocolVersion does not change the layout.
		/// </summary>
		internal override byte[] ToBytes(byte protocolVersion) {

			byte[] retVal = new byte[] {(byte)MILState};

			return retVal;
		}

		internal static MILStateReplyFrame GetMILStatesReplyFrame(byte[] data, byte protocolVersion) {
			return GetMILStatesReplyFrame(data, 0, protocolVersion);
		}

		internal static MILStateReplyFrame GetMILStatesReplyFrame(byte[] data, int offset, byte protocolVersion) {
			MILStateReplyFrame retVal = null;

			if (data != null) {
				// Needs at least one byte after offset; otherwise the result is null.
				if ((data.Length - offset) >= MILStateReplyFrame.Length) {
					retVal = new MILStateReplyFrame();

					// The byte is cast without a range check, so a value outside the defined
					// MILStates members passes through unchanged.
					retVal.MILState = (MILStates) data[offset];
				}
			}

			return retVal;
		}
	}
}
