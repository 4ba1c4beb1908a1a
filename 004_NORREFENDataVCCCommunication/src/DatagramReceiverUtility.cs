/*
 * Shares one DatagramReceiver per communication port through a static list, so every caller asking
 * for the same port gets the same receiver. GetDatagramReceiver returns the registered receiver
 * for a port or creates and registers a new one. Close disposes and unregisters only those
 * receivers with no received-datagram handlers attached, so receivers still in use stay
 * registered.
 */
using System.Collections.Generic;
using System.Linq;

namespace NORREFEN.Data.VCCCommunication
{
    internal static class DatagramReceiverUtility
    {
        #region Properties

        private static List<DatagramReceiver> datagramReceivers = new List<DatagramReceiver>();

        #endregion

        #region Methods

        internal static DatagramReceiver GetDatagramReceiver(int communicationPort, bool useMulticast)
        {
            DatagramReceiver receiver = null;

            var needNewReceiver = true;

            // An existing receiver for the port is returned whatever useMulticast is; the flag
            // only takes effect when a new receiver is created.
            foreach (var currentEntry in datagramReceivers.Where(x => x.CommunicationPort == communicationPort))
            {
                receiver = currentEntry;

                needNewReceiver = false;

                break;
            }

            if (needNewReceiver)
            {
                receiver = new DatagramReceiver(communicationPort, useMulticast);

                datagramReceivers.Add(receiver);
            }

            return receiver;
        }

        internal static void Close()
        {
            // ToList copies the matches first, because removing from the list while enumerating it
            // directly would throw; using disposes each one after removal.
            foreach (var datagramReceiver in datagramReceivers.Where(x => !x.DatagramReceivedHandlersAttached).ToList())
            {
                using (datagramReceiver)
                {
                    datagramReceivers.Remove(datagramReceiver);
                }
            }
        }

        #endregion
    }
}
