using System;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Carries the result of a clear-error-log request and the node that answered it.
    /// </summary>
    public class ClearErrorLogResultReceivedEventArgs : EventArgs
    {
        public bool Success { get; private set; }

        public IdentifiedClusterNode SourceNode { get; private set; }

        public ClearErrorLogResultReceivedEventArgs(bool success, IdentifiedClusterNode sourceNode)
        {
            Success = success;
            SourceNode = sourceNode;
        }
    }
}
