using System;

namespace NORREFEN.Data.VCCCommunication {
	/// <summary>
	/// Describes additional information for EngineStateMessageReceived event.
	/// </summary>
	/// <seealso cref="System.EventArgs" />
	public class EngineStateReceivedEventArgs : EngineStateEventArgs, IEngineState {

		/// <summary>
		/// Gets the (first) source node.
		/// </summary>
		/// <value>
		/// The source node.
		/// </value>
		public IdentifiedClusterNode SourceNode { get; private set; }

		/// <summary>
		/// Prevents a default instance of the <see cref="EngineStateReceivedEventArgs" /> class.
		/// Avoids create a dummy instance.
		/// </summary>
		protected EngineStateReceivedEventArgs() {
		}

		/// <summary>
		/// Prevents a default instance of the <see cref="EngineStateReceivedEventArgs" /> class.
		/// Avoids create a dummy instance.
		/// </summary>
		/// <param name="state">The state.</param>
		protected EngineStateReceivedEventArgs(EngineStates state)
			: base(state) {
		}

		/// <summary>
		/// Prevents a default instance of the <see cref="EngineStateReceivedEventArgs" /> class.
		/// Avoids create a dummy instance.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="configuration">The configuration.</param>
		/// <param name="startTime">The start time.</param>
		protected EngineStateReceivedEventArgs(EngineStates state, string configuration, DateTime startTime)
			: base(state, configuration, startTime) {
		}

		/// <summary>
		/// Initializes a new instance of the <see cref="EngineStateReceivedEventArgs" /> class.
		/// </summary>
		/// <param name="state">The state.</param>
		/// <param name="configuration">The configuration.</param>
		/// <param name="startTime">The start time.</param>
		/// <param name="sourceNode">The source node.</param>
		public EngineStateReceivedEventArgs(EngineStates state, string configuration, DateTime startTime, IdentifiedClusterNode sourceNode)
			: base(state, configuration, startTime) {
			// SourceNode is set only by this constructor; the protected constructors leave it
			// null.
			this.SourceNode = sourceNode;
		}
	}
}
