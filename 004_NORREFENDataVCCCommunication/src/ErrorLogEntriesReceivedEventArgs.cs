using System;
using System.Collections.Generic;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Carries the error log entries of a read-error-log reply and the node that sent it.
    /// </summary>
    public class ErrorLogEntriesReceivedEventArgs : EventArgs
    {
        public List<ErrorLogEntry> ErrorLogEntries { get; private set; }

        public IdentifiedClusterNode SourceNode { get; private set; }

        public ErrorLogEntriesReceivedEventArgs(List<ErrorLogEntry> errorLogEntries, IdentifiedClusterNode sourceNode)
        {
            ErrorLogEntries = errorLogEntries;
            SourceNode = sourceNode;
        }
    }
}
