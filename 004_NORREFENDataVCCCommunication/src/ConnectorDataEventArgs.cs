/*
 * Event arguments that carry a list of connector entries: the parameterless constructor starts
 * with an empty list, and the other keeps the caller's list as given.
 */
using System;
using System.Collections.Generic;

namespace NORREFEN.Data.VCCCommunication
{
    public class ConnectorDataEventArgs : EventArgs
    {
        public List<ConnectorEntry> ConnectorEntries { get; private set; }

        public ConnectorDataEventArgs()
        {
            ConnectorEntries = new List<ConnectorEntry>();
        }

        public ConnectorDataEventArgs(List<ConnectorEntry> connectorEntries)
        {
            ConnectorEntries = connectorEntries;
        }
    }
}
