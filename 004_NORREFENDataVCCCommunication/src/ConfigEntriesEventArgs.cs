/*
 * Carries a list of configuration entries to event handlers; the parameterized constructor stores
 * the given list itself, not a copy.
 */
using System;
using System.Collections.Generic;

namespace NORREFEN.Data.VCCCommunication
{
    public class ConfigEntriesEventArgs : EventArgs
    {
        public ConfigEntriesEventArgs()
        {
            ConfigEntries = new List<ConfigEntry>();
        }

        public ConfigEntriesEventArgs(List<ConfigEntry> configEntries)
        {
            ConfigEntries = configEntries;
        }

        public List<ConfigEntry> ConfigEntries { get; private set; }
    }
}
