namespace NORREFEN.Data.VCCCommunication
{
    /// <summary>
    /// Stored as a byte. Blinking is 2, so each state is a single distinct bit.
    /// </summary>
    public enum MILStates : byte
    {
        Off = 0,
        On = 1,
        Blinking = 1 << 1,
        // Names used by the Powerbox Manager (010).
        MILoff = Off,
        MILon = On,
        MILblinking = Blinking
    }
}
