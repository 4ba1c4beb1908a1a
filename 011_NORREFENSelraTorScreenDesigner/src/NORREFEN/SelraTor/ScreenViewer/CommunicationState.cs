/*
 * Tracks which configured communication partners, each a group name plus a numeric node id, have
 * reported in, and turns that into events. Initialize parses a configuration string into the
 * partner list and sets Active, which starts or stops a background observer thread. Submit takes
 * incoming string values and resets the matching partners. The observer ticks once a second, aging
 * reported partners; it raises Initialized once all have reported, and StateChanged when a
 * reported partner's counter passes the keep-alive limit or comes back. The partner list is shared
 * between callers and the observer and guarded by one lock object.
 */
#region using namespaces
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading;

using NORREFEN.SelraTor.Data;
#endregion

namespace NORREFEN.SelraTor.ScreenViewer
{
    public sealed class CommunicationState : IDisposable
    {
        /// <summary>
        /// Initialize splits its input into entries by ';', splits each entry by ':' into group and
        /// ids, and splits the ids by '|', so "Plc:1|2;Hmi:7" yields (Plc,1), (Plc,2) and (Hmi,7).
        /// </summary>
        private const string MESSAGE_BINARY_SEPARATOR = @"|";
        private const string CONNECTION_STRING_SEPARATOR = @":";
        private const string CONNECTION_STRING_ENTRY_SEPARATOR = @";";
        /// <summary>
        /// The check is strictly greater-than, so a counter of 8 still counts as alive and 9 counts
        /// as timed out.
        /// </summary>
        private const int CONNECTION_KEEPALIVE_THRESHOLD = 8;

        /// <summary>
        /// Submit only accepts a connection string whose second part equals this name, ignoring
        /// case.
        /// </summary>
        private static readonly string type = SelraTorEventArgsTypes.STRING_TYPE.ToString();

        /// <summary>
        /// Partners built by Initialize; Submit, Initialize and the observer loop touch them under
        /// _communicationSynchroRoot.
        /// </summary>
        private readonly List<CommunicationPartner> _communication = new List<CommunicationPartner>();
        private readonly object _communicationSynchroRoot = new object();

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler _Initialized;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<bool> _StateChanged;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<CommunicationPartner> _InitializedPartner;

        [DebuggerBrowsable(DebuggerBrowsableState.Never)]
        private EventHandler<CommunicationPartner[]> _WaitingFor;

        /// <summary>
        /// Loop condition of ObserverLoop; the loop sets it true when it starts and StopObserver
        /// sets it false.
        /// </summary>
        private bool _observerRunActive;
        /// <summary>
        /// The running observer thread, or null when none runs.
        /// </summary>
        private Thread _observerThread;

        private bool _Active;
        /// <summary>
        /// Lets Dispose do its cleanup at most once.
        /// </summary>
        private bool _disposeInitiated;

        public CommunicationState()
        {
        }

        public event EventHandler Initialized
        {
            // Lock-free subscribe: combine with the current list, then CompareExchange publishes
            // it only if no other thread swapped the field meanwhile; otherwise retry with the
            // value found.
            add
            {
                EventHandler _original;
                EventHandler _current = _Initialized;
                do
                {
                    _original = _current;
                    EventHandler _newEventHandler = (EventHandler)Delegate.Combine(_original, value);
                    _current = Interlocked.CompareExchange(ref _Initialized, _newEventHandler, _original);
                }
                while (_current != _original);
            }
            // Same retry loop with Delegate.Remove; removing a handler that isn't subscribed
            // leaves the list as it was.
            remove
            {
                EventHandler _original;
                EventHandler _current = _Initialized;
                do
                {
                    _original = _current;
                    EventHandler _newEventHandler = (EventHandler)Delegate.Remove(_original, value);
                    _current = Interlocked.CompareExchange(ref _Initialized, _newEventHandler, _original);
                }
                while (_current != _original);
            }
        }

        private void RaiseInitialized()
        {
            // The local copy keeps a concurrent unsubscribe from nulling the field between the
            // check and the call.
            EventHandler _handler = _Initialized;

            if (_handler != null)
            {
                _handler(this, EventArgs.Empty);
            }
        }

        /// <summary>
        /// The observer raises this only on transitions: true when no reported partner is timed
        /// out, false when one is; the first tick reports true unless a partner is already timed
        /// out.
        /// </summary>
        public event EventHandler<bool> StateChanged
        {
            add
            {
                EventHandler<bool> _original;
                EventHandler<bool> _current = _StateChanged;
                do
                {
                    _original = _current;
                    EventHandler<bool> _newEventHandler = (EventHandler<bool>)Delegate.Combine(_original, value);
                    _current = Interlocked.CompareExchange(ref _StateChanged, _newEventHandler, _original);
                }
                while (_current != _original);
            }
            remove
            {
                EventHandler<bool> _original;
                EventHandler<bool> _current = _StateChanged;
                do
                {
                    _original = _current;
                    EventHandler<bool> _newEventHandler = (EventHandler<bool>)Delegate.Remove(_original, value);
                    _current = Interlocked.CompareExchange(ref _StateChanged, _newEventHandler, _original);
                }
                while (_current != _original);
            }
        }

        private void RaiseStatusChanged(bool active)
        {
            var handler = _StateChanged;
            if (handler != null)
            {
                handler(this, active);
            }
        }

        /// <summary>
        /// Submit raises this while holding the partner lock, for a matching partner that was not
        /// Initialized before the value arrived.
        /// </summary>
        public event EventHandler<CommunicationPartner> InitializedPartner
        {
            add
            {
                EventHandler<CommunicationPartner> _original;
                EventHandler<CommunicationPartner> _current = _InitializedPartner;
                do
                {
                    _original = _current;
                    EventHandler<CommunicationPartner> _newEventHandler = (EventHandler<CommunicationPartner>)Delegate.Combine(_original, value);
                    _current = Interlocked.CompareExchange(ref _InitializedPartner, _newEventHandler, _original);
                }
                while (_current != _original);
            }
            remove
            {
                EventHandler<CommunicationPartner> _original;
                EventHandler<CommunicationPartner> _current = _InitializedPartner;
                do
                {
                    _original = _current;
                    EventHandler<CommunicationPartner> _newEventHandler = (EventHandler<CommunicationPartner>)Delegate.Remove(_original, value);
                    _current = Interlocked.CompareExchange(ref _InitializedPartner, _newEventHandler, _original);
                }
                while (_current != _original);
            }
        }

        private void RaiseInitializedPartner(CommunicationPartner partner)
        {
            EventHandler<CommunicationPartner> _handler = _InitializedPartner;

            if (_handler != null)
            {
                _handler(this, partner);
            }
        }

        /// <summary>
        /// Submit raises this after each accepted value, still under the lock, with every partner
        /// not yet Initialized; it is skipped when none remain.
        /// </summary>
        public event EventHandler<CommunicationPartner[]> WaitingFor
        {
            add
            {
                EventHandler<CommunicationPartner[]> _original;
                EventHandler<CommunicationPartner[]> _current = _WaitingFor;
                do
                {
                    _original = _current;
                    EventHandler<CommunicationPartner[]> _newEventHandler = (EventHandler<CommunicationPartner[]>)Delegate.Combine(_original, value);
                    _current = Interlocked.CompareExchange(ref _WaitingFor, _newEventHandler, _original);
                }
                while (_current != _original);
            }
            remove
            {
                EventHandler<CommunicationPartner[]> _original;
                EventHandler<CommunicationPartner[]> _current = _WaitingFor;
                do
                {
                    _original = _current;
                    EventHandler<CommunicationPartner[]> _newEventHandler = (EventHandler<CommunicationPartner[]>)Delegate.Remove(_original, value);
                    _current = Interlocked.CompareExchange(ref _WaitingFor, _newEventHandler, _original);
                }
                while (_current != _original);
            }
        }

        private void RaiseWaitingFor(params CommunicationPartner[] partner)
        {
            EventHandler<CommunicationPartner[]> _handler = _WaitingFor;

            if (_handler != null)
            {
                _handler(this, partner);
            }
        }

        public bool Active
        {
            get { return _Active; }
            set
            {
                // Assigning the current value does nothing, so with Active already true a new
                // Initialize that has entries keeps the running thread and its raised-once flags.
                if (_Active == value)
                {
                    return;
                }

                _Active = value;

                // The old observer is stopped before any new one starts, so this setter never
                // leaves two running.
                StopObserver();

                // Turning on with an empty list leaves Active true but starts no thread.
                if (!_Active || _communication.Count == 0)
                {
                    return;
                }

                // A background thread does not keep the process alive.
                _observerThread = new Thread(ObserverLoop) {Name = @"Other communication observer", IsBackground = true};
                _observerThread.Start();
            }
        }

        /// <summary>
        /// Accepts a value only when its connection string splits around ConnectionString.Separator
        /// into exactly two parts, the second naming the string type and the first giving the
        /// group, and the value parses as an int node id. For example, group part "Plc" with value
        /// "2" resets partner (Plc, 2). Anything else returns silently.
        /// </summary>
        public void Submit(SelraTorEventArgs e)
        {
            if (e == null
                || string.IsNullOrWhiteSpace(e.ConnectionString)
                || e.Type != SelraTorEventArgsTypes.STRING_TYPE
                || e.Value == null)
            {
                return;
            }

            string connectionString = e.ConnectionString;

            if (string.IsNullOrWhiteSpace(connectionString))
            {
                return;
            }

            var key = connectionString.Split(new[] {ConnectionString.Separator}, StringSplitOptions.RemoveEmptyEntries);

            if (key.Length != 2
                || String.Compare(key[1], type, StringComparison.OrdinalIgnoreCase) != 0)
            {
                return;
            }

            // Lower-casing does not change matching, because the comparison below ignores case.
            string group = key[0].Trim().ToLowerInvariant();

            int node;

            // The value goes through ToString, so an int or a numeric string both work, and
            // int.TryParse also accepts surrounding spaces.
            bool ok = int.TryParse(e.Value.ToString(), out node);

            if (!ok)
            {
                return;
            }

            // Handlers raised in this block run on the caller's thread while the lock is held, so
            // the observer's next tick waits for them.
            lock (_communicationSynchroRoot)
            {
                foreach (var partner in _communication)
                {
                    if (partner.NodeId != node)
                    {
                        continue;
                    }

                    if (String.Compare(partner.CommunicationGroup, group, StringComparison.OrdinalIgnoreCase) != 0)
                    {
                        continue;
                    }

                    // Read before Reset, which may change it, so the event depends on the state
                    // before this value.
                    bool initialized = partner.Initialized;

                    partner.Reset();

                    if (initialized)
                    {
                        continue;
                    }

                    RaiseInitializedPartner(partner);
                }

                // Every partner is scanned, not just the matches, so the array lists all partners
                // still waiting.
                var waiting = new List<CommunicationPartner>();

                foreach (var partner in _communication)
                {
                    if (!partner.Initialized)
                    {
                        waiting.Add(partner);
                    }
                }

                if (waiting.Count > 0)
                {
                    RaiseWaitingFor(waiting.ToArray());
                }
            }
        }

        /// <summary>
        /// Replaces the whole partner list; a null, blank or unparsable value leaves it empty,
        /// which turns Active off.
        /// </summary>
        public void Initialize(string value)
        {
            lock (_communicationSynchroRoot)
            {
                _communication.Clear();

                bool isEmpty = string.IsNullOrWhiteSpace(value);

                if (isEmpty)
                {
                    // Jumping out of the lock block releases the lock, so Active is always set
                    // outside it.
                    goto applyActive;
                }

                string[] entries = value.Split(new[] {CONNECTION_STRING_ENTRY_SEPARATOR}, StringSplitOptions.RemoveEmptyEntries);

                if (entries.Length == 0)
                {
                    goto applyActive;
                }

                foreach (string entry in entries)
                {
                    string[] keyValue = entry.Split(new[] {CONNECTION_STRING_SEPARATOR}, StringSplitOptions.RemoveEmptyEntries);

                    // Entries such as "A:" (the empty part is removed) or "A:1:2" do not split
                    // into two parts and are skipped.
                    if (keyValue.Length != 2)
                    {
                        continue;
                    }

                    // The group is trimmed but keeps its case; Submit matches it
                    // case-insensitively.
                    string key = keyValue[0].Trim();

                    if (string.IsNullOrWhiteSpace(key))
                    {
                        continue;
                    }

                    string[] nodes = keyValue[1].Split(new[] {MESSAGE_BINARY_SEPARATOR}, StringSplitOptions.RemoveEmptyEntries);

                    foreach (string node in nodes)
                    {
                        int id;
                        // Non-numeric ids are dropped; duplicates are kept, so one pair can appear
                        // twice, and Submit resets both copies.
                        bool isValidId = int.TryParse(node, out id);

                        if (!isValidId)
                        {
                            continue;
                        }

                        _communication.Add(new CommunicationPartner(key, id));
                    }
                }
            }

            applyActive:
            Active = _communication.Count > 0;
        }

        /// <summary>
        /// Runs on the observer thread until StopObserver clears _observerRunActive or aborts the
        /// thread.
        /// </summary>
        private void ObserverLoop()
        {
            try
            {
                // A snapshot taken under the lock feeds a single trace line, each partner
                // formatted by CommunicationPartner.GetFormattedValue.
                var report = new List<string>();
                lock (_communicationSynchroRoot)
                {
                    CommunicationPartner[] partners = _communication.ToArray();

                    foreach (var partner in partners)
                    {
                        report.Add(@" = " + CommunicationPartner.GetFormattedValue(partner));
                    }
                }

                Trace.TraceInformation(@"Current communication state:" + Environment.NewLine + string.Join(Environment.NewLine, report));

                // These flags persist across ticks: isOffline and isOnline make StateChanged fire
                // only on a change, and isInitializedRaised makes Initialized fire once per
                // observer thread.
                bool isTimedOut = false;
                bool isOffline = false;
                bool isOnline = false;
                bool isInitializedRaised = false;

                _observerRunActive = true;
                while (_observerRunActive)
                {
                    try
                    {
                        bool allInitialized;
                        lock (_communicationSynchroRoot)
                        {
                            // Only partners that have reported are aged, so a partner that never
                            // reports never times out.
                            foreach (var partner in _communication)
                            {
                                if (partner.Initialized)
                                {
                                    partner.Increment();
                                }
                            }

                            // The scan stops at the first timed-out partner; if there is none,
                            // isTimedOut ends false from the last partner checked.
                            foreach (var partner in _communication)
                            {
                                isTimedOut = partner.Initialized && partner.KeepAliveThreshold > CONNECTION_KEEPALIVE_THRESHOLD;

                                if (isTimedOut)
                                {
                                    break;
                                }
                            }

                            allInitialized = _communication.All(c => c.Initialized);
                        }

                        // Unlike in Submit, these events are raised after the lock is released.
                        if (!isInitializedRaised && allInitialized)
                        {
                            isInitializedRaised = true;
                            RaiseInitialized();
                        }

                        // Example: once a reported partner's counter reaches 9,
                        // StateChanged(false) fires once; when no partner exceeds the limit any
                        // more, the next tick fires StateChanged(true).
                        if (isTimedOut && !isOffline)
                        {
                            isOffline = true;
                            isOnline = false;
                            RaiseStatusChanged(false);
                        }
                        else if (!isTimedOut && !isOnline)
                        {
                            isOffline = false;
                            isOnline = true;
                            RaiseStatusChanged(true);
                        }
                    }
                    finally
                    {
                        // Because it sits in finally, the one-second pause follows every tick,
                        // even one that throws.
                        Thread.Sleep(1000);
                    }
                }
            }
            catch (ThreadAbortException)
            {
                // ResetAbort cancels the abort, so the thread leaves this method normally instead
                // of the exception being rethrown.
                Thread.ResetAbort();
            }
        }

        private void StopObserver()
        {
            // The while with break acts as a single if: abort the thread if there is one, then
            // forget it.
            while (_observerThread != null)
            {
                _observerThread.Abort();
                _observerThread = null;
                _observerRunActive = false;
                break;
            }
        }

        public void Dispose()
        {
            disposeSafe(true);
        }

        /// <summary>
        /// Second and later calls return at once; with calledInDispose false only the flag is set.
        /// </summary>
        private void disposeSafe(bool calledInDispose)
        {
            if (_disposeInitiated)
            {
                return;
            }
            _disposeInitiated = true;

            if (!calledInDispose)
            {
                return;
            }

            // The observer is stopped first, then the list is emptied and all subscribers are
            // dropped, so no more events reach them.
            StopObserver();

            _communication.Clear();

            _Initialized = null;
            _InitializedPartner = null;
            _StateChanged = null;
            _WaitingFor = null;
        }
    }
}
