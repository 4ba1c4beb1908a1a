using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.ScreenDesigner.DragDrop {
	/// <summary>
	///     Represents an item that carries the binding details of a connector when users drag and drop it to the designer
	///     bindings.
	/// </summary>
	public sealed class DragDropItem {
		/// <summary>
		///     Gets SelraTor connection string.
		/// </summary>
		public string ConnectionString { get; }

		/// <summary>
		///     Gets SelraTor connection string ID.
		/// </summary>
		public int ConnectionID { get; }

		/// <summary>
		///     Gets data type of the connector this item was dragged from.
		/// </summary>
		public object ConnectorDataType { get; }

		/// <summary>
		///     Gets the value indicating whether the Connector points to a function block input or output.
		/// </summary>
		public bool IsInput { get; }

		/// <summary>
		///     Inits a new DragDropItem instance using the provided Connector object.
		/// </summary>
		/// <param name="connector"></param>
		public DragDropItem(SelraTorConnector connector) {
			// All four values are read from the connector once at construction; the getters have
			// no setters, so the item does not track later changes to the connector.
			ConnectionString = Data.ConnectionString.GetConnectionString(connector);
			// IDSimple becomes the numeric id that ConnectionProperty.IsEmpty requires to be above
			// zero.
			ConnectionID = connector.IDSimple;
			// The type comes from the connector's catalogue entry, and SetParameters copies it
			// into CurrentDataType.
			ConnectorDataType = connector.Catalogue.DataType;
			IsInput = connector.IsInput;
		}

		/// <summary>
		///     Inits a new DragDropItem instance using the provided parameters.
		/// </summary>
		/// <param name="connectionString"></param>
		/// <param name="connectionID"></param>
		/// <param name="dataType"></param>
		/// <param name="isInput"></param>
		public DragDropItem(string connectionString, int connectionID, object dataType, bool isInput) {
			// Values are stored as given with no checks, so a blank string or a zero id is carried
			// through to the binding.
			ConnectionString = connectionString;
			ConnectionID = connectionID;
			ConnectorDataType = dataType;
			IsInput = isInput;
		}


		/// <summary>
		///     Returns a formatted string showing the connection string, ID, data type and pointer to input or output.
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			// Each field goes on its own line, and the text ends with a trailing newline.
			return "ConnectionString:  " + ConnectionString + System.Environment.NewLine +
				string.Format("ConnectorCatalogueDataType: {0}{1}", ConnectorDataType, System.Environment.NewLine) +
				string.Format("ConnectionID: {0}{1}", ConnectionID, System.Environment.NewLine) +
				string.Format("IsInput: {0}{1}", IsInput, System.Environment.NewLine);
		}
	}
}
