using System;
using System.Collections.ObjectModel;
using System.Security;
using Infragistics.Win.UltraWinStatusBar;
using NORREFEN.ModeOne.Data.Interfaces;

namespace NORREFEN.ModeOne.Data
{
    /// <summary>
    /// The MODEone host as its modules see it. The host is the main form: the modules' windows become its MDI
    /// children.
    /// </summary>
    public interface IModeOneMain
    {
        /// <summary>
        /// The licence parameters for the modules: "key:value" pairs separated by '|'.
        /// </summary>
        SecureString GetLicenseParameters();

        /// <summary>
        /// The explorer bar to which the modules add their groups and items.
        /// </summary>
        ModeOneExplorerBar ExplorerBar { get; }

        /// <summary>
        /// The status bar whose panels the modules use.
        /// </summary>
        UltraStatusBar StatusBar { get; }

        /// <summary>
        /// The kinds of file that the modules open.
        /// </summary>
        Collection<OpenFileObject> OpenFileObjects { get; }

        /// <summary>
        /// Associates a file extension with the application.
        /// </summary>
        /// <param name="extension">the file extension</param>
        /// <param name="description">the description of the kind of file</param>
        /// <param name="applicationPath">the application that opens the files</param>
        /// <param name="iconIndex">the index of the icon in the application</param>
        /// <param name="arguments">the arguments the application is started with</param>
        void AssociateFileExtension(string extension, string description, string applicationPath, int iconIndex, string[] arguments);

        /// <summary>
        /// Data the host hands to the modules (for example an <see cref="OpenFileObject"/> naming a file to open).
        /// </summary>
        event EventHandler<ModeOneDataEventArgs> DataExchange;
    }
}
