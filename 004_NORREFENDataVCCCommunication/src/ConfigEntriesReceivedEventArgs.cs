using System.Collections.Generic;

namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Carries the configuration entries of a (reassembled) get-configs reply and the node that
    /// sent it.
    /// </summary>
    public class ConfigEntriesReceivedEventArgs : ConfigEntriesEventArgs
    {
        public IdentifiedClusterNode SourceNode { get; private set; }

        public ConfigEntriesReceivedEventArgs(List<ConfigEntry> configEntries, IdentifiedClusterNode sourceNode)
            : base(configEntries)
        {
            SourceNode = sourceNode;
        }
    }
}
