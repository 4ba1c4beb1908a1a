namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// The first three states are single bits. Error is 5, equal to Initialization | Simulation, so
    /// testing bits cannot tell Error apart from that combination.
    /// </summary>
    public enum EngineStates
    {
        None = 0,
        Initialization = 1 << 0,
        Operation = 1 << 1,
        Simulation = 1 << 2,
        Error = 5,
        // Names used by the Powerbox Manager (010): the three that mean the states above name
        // them, the others get values of their own.
        Stopped = None,
        Running = Operation,
        Failed = Error,
        Paused = 6,
        Production = 7,
        Flashed = 8,
        SystemNotOperational = 9,
        Unknown = 10,
        Mixed = 11
    }
}
