using System;

namespace NORREFEN.ModeOne.Data
{
    /// <summary>
    /// Data that the host hands to its modules through <see cref="IModeOneMain.DataExchange"/> (for example an
    /// <see cref="OpenFileObject"/> naming a file to open).
    /// </summary>
    public class ModeOneDataEventArgs : EventArgs
    {
        public ModeOneDataEventArgs(object eventData)
        {
            EventData = eventData;
        }

        public object EventData { get; }
    }
}
