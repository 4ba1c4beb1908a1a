using System;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Carries the node that answered an identify request.
    /// </summary>
    public class ClusterNodeIdentifiedEventArgs : EventArgs
    {
        public IdentifiedClusterNode ClusterNode { get; private set; }

        public ClusterNodeIdentifiedEventArgs(IdentifiedClusterNode clusterNode)
        {
            ClusterNode = clusterNode;
        }
    }
}
