/*
 * Wraps a management command in cancelable event data, so handlers can read the command and set
 * Cancel.
 */
using System.ComponentModel;

namespace NORREFEN.SelraTor.Data.Management
{
    public class ManagementCommandArgs : CancelEventArgs
    {
        public ManagementCommands Command { get; }

        public ManagementCommandArgs(ManagementCommands command)
        {
            Command = command;
        }
    }
}
