/*
 * Event data that carries one progress percentage, set once in the constructor and read-only
 * afterwards.
 */
using System;

namespace NORREFEN.Data.PowerboxManagement.Ftp
{
    public class ProgressChangedEventArgs: EventArgs
    {
        public ProgressChangedEventArgs(int progressPercent)
        {
            ProgressPercent = progressPercent;
        }

        public int ProgressPercent { get; }
    }
}
