namespace NORREFEN.ModeOne.Data
{
    /// <summary>
    /// A plug-in module of the MODEone host: the host creates its <c>NORREFEN.ModeOne.Data.Main</c> and calls
    /// <see cref="Initialize"/>.
    /// </summary>
    public interface IModeOneModule
    {
        /// <summary>
        /// The module's name, as the host shows it.
        /// </summary>
        string Name { get; }

        /// <summary>
        /// Checks the licence parameters of the host and adds the module's items to the host.
        /// </summary>
        /// <param name="frmMain">the host</param>
        /// <returns><c>true</c> when the module is ready; <c>false</c> when it declines</returns>
        bool Initialize(IModeOneMain frmMain);

        /// <summary>
        /// Detaches the module from the host.
        /// </summary>
        void Unregister();
    }
}
