using NORREFEN.SelraTor.Data;
using NORREFEN.SelraTor.Data.Elements;

using System.Collections.Generic;
using System.Data;

namespace NORREFEN.SelraTor.ScreenDesigner.Interfaces
{
    /// <summary>
    /// Interface interface for any usercontrol, which returns a <see cref="SelraTorConnector"/> on completing the wizard successfully.
    /// The Connectors data are coming from a specified xml-file and are shown in a grid/table/datagridview
    /// and a <see cref="SelraTorConnector"/> is returned back.
    /// </summary>
    public interface IConnectorWizard
    {
        /// <summary>
        /// Gets the name of the wizard.
        /// It is used by the replication action, e.g. <see cref="MainMenu"/>
        /// and is shown as menu entry.
        /// </summary>
        string WizardName { get; }

        /// <summary>
        /// Gets the name of the config file which is in the path e.g. ".../app/config/" .
        /// </summary>
        /// <value>The name of the config file.</value>
        string ConfigFile { get; }

        /// <summary>
        /// Gets the selected connector.
        /// </summary>
        /// <value>
        /// The selected connector.
        /// </value>
        SelraTorConnector SelectedConnector { get; }

        /// <summary>
        /// Gets a value indicating whether this instance is canceld.
        /// </summary>
        /// <value>
        /// 	<c>true</c> if this instance is canceled; otherwise, <c>false</c>.
        /// </value>
        bool Cancel { get; }

        /// <summary>
        /// Gets the hidden columns.
        /// All columns which are not supposed to be displayed.
        /// </summary>
        /// <value>
        /// The hidden columns.
        /// </value>
        IEnumerable<string> HiddenColumns { get; }

        /// <summary>
        /// Gets the supported data types.
        /// E.g. only strings are supposed to be displayed by this wizard.
        /// </summary>
        /// <value>
        /// The supported data types.
        /// </value>
        IEnumerable<SelraTorDataType> SupportedDataTypes { get; }

        /// <summary>
        /// Gets all found connectors inside the xml-file as datatable.
        /// </summary>
        /// <value>
        /// The connectors.
        /// </value>
        DataTable Connectors { get; }

        /// <summary>
        /// Gets the connector.
        /// </summary>
        /// <param name="rowIndex">Index of the row.</param>
        SelraTorConnector GetConnector(int rowIndex);

        /// <summary>
        /// Loads the file which contains the connectors.
        /// </summary>
        void LoadFile();

        /// <summary>
        /// Loads the specified file name.
        /// </summary>
        /// <param name="fileName">Name of the file.</param>
        void LoadFile(string fileName);

        /// <summary>
        /// Reloads the actual configfile
        /// and fills the grid/table/datagridview again.
        /// </summary>
        void Reload();

    }
}
