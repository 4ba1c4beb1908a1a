/*
 * Event arguments that report an engine state, a configuration name and a start time. Every
 * constructor chains into the three-argument one, which assigns StartTime through the clamping
 * setter.
 */
using System;

namespace NORREFEN.Data.VCCCommunication
{
    public class EngineStateEventArgs : EventArgs, IEngineState
    {
        private DateTime startTime;

        public EngineStates EngineState { get; set; }
        public string ConfigurationName { get; set; }

        /// <summary>
        /// Start time. Values earlier than the minimal supported date are replaced by the minimal date.
        /// </summary>
        public DateTime StartTime
        {
            get { return startTime; }
            set
            {
                startTime = value < Conversions.MinDateTime ? Conversions.MinDateTime : value;
            }
        }

        public EngineStateEventArgs()
            : this(EngineStates.None)
        {
        }

        /// <summary>
        /// ConfigurationName is left null and StartTime starts at the minimal supported date.
        /// </summary>
        public EngineStateEventArgs(EngineStates state)
            : this(state, null, Conversions.MinDateTime)
        {
        }

        public EngineStateEventArgs(EngineStates state, string configuration, DateTime startTime)
        {
            EngineState = state;
            ConfigurationName = configuration;
            // Assigning the property rather than the field makes the clamp to
            // Conversions.MinDateTime apply here too.
            StartTime = startTime;
        }
    }
}
