/// <summary>
/// Base for per-platform free-memory readers; MemoryInfo picks one subclass and polls
/// ReadFreePhysicalMemory from its refresh thread.
/// </summary>
internal abstract class MemoryProbe
{
    #region Fields

    protected static readonly string MemoryScript = "/bin/sh";

    #endregion Fields

    #region Constructors

    protected MemoryProbe()
    {
    }

    #endregion Constructors

    #region Methods

    internal abstract long ReadFreePhysicalMemory();

    #endregion Methods
}
