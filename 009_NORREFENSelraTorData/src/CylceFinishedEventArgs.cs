/*
 * Carries the result of one finished cycle to event handlers: whether data changed, whether events
 * are enabled, whether inter-client communication should follow, and the cycle number.
 */
using System;

namespace NORREFEN.SelraTor.Data
{
    public class CylceFinishedEventArgs : EventArgs
    {
        public bool DataChanged { get; }
        public bool EventEnabled { get; }

        /// <summary>
        /// Should InterClient communication take place after the cycle finished execution?
        /// </summary>
        public bool InterClientCommunication { get; }
        public long Cycle { get; }

        /// <summary>
        /// All four values are fixed here, since the properties have no setters.
        /// </summary>
        public CylceFinishedEventArgs(bool dataChanged, bool eventEnabled, bool interClientCommunication, long cycle)
        {
            DataChanged = dataChanged;
            EventEnabled = eventEnabled;
            InterClientCommunication = interClientCommunication;
            Cycle = cycle;
        }
    }
}
