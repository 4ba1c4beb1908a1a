using System;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// A device reports its configuration name and start time along with the state, and EngineState
    /// may hold a combination of bits.
    /// </summary>
    public interface IEngineState
    {
        /// <summary>
        /// Defines the configuration name
        /// </summary>
        String ConfigurationName { get; set; }

        /// <summary>
        /// Defines the state of the engine
        /// </summary>
        EngineStates EngineState { get; set; }

        /// <summary>
        /// Defines the cluster-wide start time of the engine after the engine start
        /// </summary>
        DateTime StartTime { get; set; }
    }
}
