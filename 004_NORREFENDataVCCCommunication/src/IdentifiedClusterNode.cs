/*
 * Tracks one cluster node by its ClusterNodeId, along with its device identification, its MIL
 * state, a liveness timeout and a buffer of get-configs reply telegrams. A System.Timers.Timer
 * starts in the constructor and marks the node timed out after 6000 ms unless ResetTimeout
 * restarts it. Each property raises its change event only when the stored value actually differs.
 * Telegrams are appended to ReceivedGetConfigsTelegrams elsewhere, and
 * ProcessReceivedSynchronizationTelegrams joins them into one config-entry list once the last one
 * is a termination telegram. Equality and hashing rest on the ClusterNodeId alone.
 */
using System;
using System.Collections.Generic;
using System.Timers;

namespace NORREFEN.Data.VCCCommunication
{
    public class IdentifiedClusterNode : IEquatable<IdentifiedClusterNode>, IDisposable
    {
        private const int TimeoutInterval = 1000; // 1 second
        internal const int DefaultBufferSize = 200;

        private Timer _timer; // Timer - Events are processed from a thread pool

        private ClusterNodeId _clusterNodeId;

        /// <summary>
        /// Gets the unique id of the cluster node.
        /// </summary>
        public ClusterNodeId ClusterNodeId
        {
            get
            {
                return _clusterNodeId;
            }
            set
            {
                _clusterNodeId = value;
            }
        }

        private IDeviceIdentification _identification;

        /// <summary>
        /// Gets the <see cref="IDeviceIdentification"/> of the cluster node.
        /// </summary>
        public IDeviceIdentification Identification
        {
            get
            {
                return _identification;
            }
            set
            {
                // Only operating system, device type and configuration name (compared ordinally,
                // so case-sensitive), engine state and start time count as a change, so a new
                // instance that matches in those five is stored without notification. Replacing a
                // non-null identification with null is a change, but null to null is not.
                bool identificationHasChanged = false;

                // Check compatibilty

                if (_identification != null)
                {
                    if (value == null
                        || string.Compare(_identification.OperatingSystem, value.OperatingSystem, StringComparison.Ordinal) != 0
                        || string.Compare(_identification.DeviceType, value.DeviceType, StringComparison.Ordinal) != 0
                        || string.Compare(_identification.ConfigurationName, value.ConfigurationName, StringComparison.Ordinal) != 0
                        || _identification.EngineState != value.EngineState
                        || _identification.StartTime != value.StartTime)
                    {
                        identificationHasChanged = true;
                    }
                }
                else if (value != null)
                {
                    identificationHasChanged = true;
                }
                
                // The value is stored before the event fires, so handlers read the new
                // identification.
                _identification = value;

                // Notify

                if (identificationHasChanged)
                    OnIdentificationChanged();
            }
        }

        private List<Telegram> _receivedGetConfigsTelegrams;

        /// <summary>
        /// Holds telegrams in arrival order, and ProcessReceivedSynchronizationTelegrams expects
        /// that order to match their synchronization sequence numbers.
        /// </summary>
        internal List<Telegram> ReceivedGetConfigsTelegrams
        {
            get
            {
                return _receivedGetConfigsTelegrams;
            }
            set
            {
                _receivedGetConfigsTelegrams = value;
            }
        }

        private bool _timeout; 

        /// <summary>
        /// Gets whether the <see cref="IdentifiedClusterNode"/> timed out (not responding). If no notification telegrams are received from the cluster node
        /// for more than 6000 milliseconds, the <see cref="IdentifiedClusterNode"/> is considered to be timed out.
        /// </summary>
        public bool Timeout
        {
            get
            {
                return _timeout;
            }

            private set
            {
                // Fires TimeoutChanged only on a real transition, so repeated timer ticks while
                // the node is already timed out stay silent. When set from OnTimeout, the event
                // runs on a thread-pool thread.
                if (_timeout != value)
                {
                    _timeout = value;
                    OnTimeoutChanged();
                }
            }
        }

        private MILStates _milState;

        public MILStates MILState
        {
            get
            {
                return _milState;
            }
            set
            {
                // The comparison is taken before assignment so that only an actual change
                // notifies.
                bool notify = (_milState != value);
                _milState = value;

                if (notify)
                    OnMILStateChanged();
            }
        }

        public event EventHandler TimeoutChanged;

        private void OnTimeoutChanged()
        {
            if (TimeoutChanged != null)
                TimeoutChanged(this, EventArgs.Empty);
        }

        public event EventHandler MILStateChanged;

        private void OnMILStateChanged()
        {
            // Copying the delegate to a local means an unsubscribe between the null check and the
            // call cannot leave a null delegate to invoke.
            var listener = MILStateChanged;

            if (listener == null)
                return;

            listener(this, EventArgs.Empty);
        }

        public event EventHandler IdentificationChanged;

        private void OnIdentificationChanged()
        {
            if (IdentificationChanged != null)
                IdentificationChanged(this, EventArgs.Empty);
        }

        public IdentifiedClusterNode(ClusterNodeId clusterNodeId)
            : this(clusterNodeId, null)
        {
        }

        public IdentifiedClusterNode(ClusterNodeId clusterNodeId, IDeviceIdentification identification)
        {
            _clusterNodeId = clusterNodeId;
            _identification = identification;
            _receivedGetConfigsTelegrams = new List<Telegram>();
            // The timer auto-resets, so Elapsed fires every 6000 ms until ResetTimeout restarts
            // the countdown or Dispose stops it.
            _timer = new Timer(6000);
            _timer.Elapsed += OnTimeout;
            _timer.Start();
        }


        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        // Implementation of Dispose pattern.
        private void Dispose(bool disposing)
        {
            // The null check makes a second Dispose a no-op. The handler is detached before
            // disposal so the timer stops calling OnTimeout.
            if (disposing) {
                // dispose managed state (managed objects).
                if (_timer != null)
                {
                    _timer.Elapsed -= OnTimeout;
                    _timer.Dispose();
                    _timer = null;
                }
            }
        }

        public static bool operator ==(IdentifiedClusterNode a, IdentifiedClusterNode b)
        {
            // If both are null, or both are same instance, return true.
            if (ReferenceEquals(a, b))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if ((object)a == null || (object)b == null)
            {
                return false;
            }

            return a.Equals(b);
        }

        public static bool operator !=(IdentifiedClusterNode a, IdentifiedClusterNode b)
        {
            return !(a == b);
        }

        public override int GetHashCode()
        {
            // Hashing on the id alone matches Equals, so identification, MIL state and timeout
            // status never affect dictionary or set lookups.
            return EqualityComparer<ClusterNodeId>.Default.GetHashCode(_clusterNodeId);
        }

        public override bool Equals(object obj)
        {
            var entry = obj as IdentifiedClusterNode;

            if (entry == null)
                return false;

            return Equals(entry);
        }

        public bool Equals(IdentifiedClusterNode entry)
        {
            // This uses the overloaded operator, which returns true through ReferenceEquals for
            // null before it reaches Equals again.
            if (entry == null)
                return false;

            return _clusterNodeId == entry._clusterNodeId;
        }

        private void OnTimeout(object sender, ElapsedEventArgs e)
        {
            Timeout = true;
        }

        public bool ProcessReceivedSynchronizationTelegrams(out List<ConfigEntry> receivedConfigEntries)
        {
            int count = _receivedGetConfigsTelegrams.Count;

            if (count == 0)
            {
                receivedConfigEntries = null;
                return false;
            }

            // Only the last buffered telegram decides whether the reply is complete.
            bool terminationTelegramReceived = GetConfigsReplyFrame.GetIsTerminationTelegram(_receivedGetConfigsTelegrams[count - 1]);

            // A lone termination telegram is taken as the whole reply without checking its
            // sequence number, and its own entries list is returned.
            if (count == 1 && terminationTelegramReceived)
            {
                var frame = (GetConfigsReplyFrame)_receivedGetConfigsTelegrams[0].Frame;
                _receivedGetConfigsTelegrams.Clear();
                receivedConfigEntries = frame.ConfigEntries;
                return true;
            }

            // With several telegrams, the sequence numbers must run 0, 1, 2, … in buffer order.
            // For example, 0, 1, 2 with the third a termination yields their entries concatenated,
            // while 0, 2, 1 fails at index 1, the buffer is cleared, the whole reply is discarded,
            // and the out list holds only the entries from telegram 0.
            if (terminationTelegramReceived)
            {
                receivedConfigEntries = new List<ConfigEntry>();

                for (int n = 0; n < count; n++)
                {
                    var frame = (GetConfigsReplyFrame)_receivedGetConfigsTelegrams[n].Frame;

                    if (frame.SynchronizationSequenceNumber != n)
                    {
                        _receivedGetConfigsTelegrams.Clear();
                        return false;
                    }

                    receivedConfigEntries.AddRange(frame.ConfigEntries);
                }

                _receivedGetConfigsTelegrams.Clear();
                return true;
            }

            // Without a termination telegram the buffer is kept, so later telegrams can complete
            // the reply.
            receivedConfigEntries = null;
            return false;
        }

        /// <summary>
        /// Clears the timeout flag, raising TimeoutChanged if it was set, then restarts the timer
        /// so the next 6000 ms countdown begins now. It must not be called after Dispose, which
        /// sets _timer to null.
        /// </summary>
        public void ResetTimeout()
        {
            Timeout = false;
            _timer.Stop();
            _timer.Start();
        }


    }
}
