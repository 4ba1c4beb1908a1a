namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Both Directions and CommandGroups are single-bit values, 0 or 1.
    /// </summary>
    public enum Directions
    {
        RequestOrUnidirectional = 0x00,
        Reply = 0x01
    }

    public enum CommandGroups
    {
        Data = 0x00,
        Management = 0x01
    }

    public enum DeviceClasses
    {
        Embedded = 0x00,
        reserved = 0x01,
        PC = 0x02,
        Server = 0x03,
        // Name used by the Powerbox Manager's later forms for the PC application class.
        PowerBoxApplication = PC
    }

    public enum DeviceTypes
    {
        Management = 0x00,
        Visualization = 0x01,
        Engine = 0x02,
        EngineAndVizualization = 0x03,
        // Names used by the Powerbox Manager (010). The node id carries the type in two bits, so
        // these name the four values above: the local management and visualization nodes, and the
        // Powerbox engine that identifies itself and sends and takes the connector data.
        ManagementClient = Management,
        Server = Management,
        VisualizationClient = Visualization,
        Client = Visualization,
        VisualizationSource = Engine,
        EnginePowerbox = Engine,
        AMP = Engine,
        VciCore = Engine
    }

    /// <summary>
    /// Each value carries two meanings. Which one applies presumably depends on CommandGroups, Data
    /// or Management; only Logging has a single meaning.
    /// </summary>
    public enum Commands
    {
        HeartbeatOrIdentify = 0x00,
        SynchronizationOrSetEngineState = 0x01,
        DataTransferOrGetConfigs = 0x02,
        LostMessageOrReadErrorLog = 0x03,
        DataRequestOrClearErrorLog = 0x04,
        CommandMessageOrReadMILState = 0x05,
        Logging = 0x06
    }
}
