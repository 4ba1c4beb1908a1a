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
        Error = 5
    }
}
