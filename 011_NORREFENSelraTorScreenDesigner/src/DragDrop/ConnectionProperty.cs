using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using NORREFEN.SelraTor.Data;

namespace NORREFEN.SelraTor.ScreenDesigner.DragDrop {
	/// <summary>
	///     IsInput property is used to filter connections to users (modifier controls to connect to inputs of a function
	///     block).
	///     Currently SupportedDataTypes is used only to filter connections to users (mainly modifier controls).
	/// </summary>
	[Serializable]
	[TypeConverter("NORREFEN.ConnectionPropertyTypeConverter")]
	[DesignTimeVisible(true)]
	public sealed class ConnectionProperty {
		/// <summary>
		///     Gets or sets connection id. This is an integer simple id for connection that is sent with the connection string
		///     for bindings processing.
		/// </summary>
		public Int32 ConnectionID {
			get { return mConnectionID; }
			set { mConnectionID = value; }
		}

		private Int32 mConnectionID;

		/// <summary>
		///     Gets or sets connection string to bind to a function block connector.
		/// </summary>
		public string ConnectionString {
			get { return mConnectionString; }
			set { mConnectionString = value; }
		}

		private string mConnectionString;

		/// <summary>
		///     Gets or sets the control element.
		///     May be used in the descendants to customize the designer action lists (for example, to fill up Supported Data Types
		///     combo values)
		///     (for example, DataGridView Selected column, DropDown Items collection, etc.).
		/// </summary>
		public string ControlElement {
			get { return mControlElement; }
			set { mControlElement = value; }
		}

		private string mControlElement;

		/// <summary>
		///     Gets or sets a value indicating whether the connection string points to the function block connector Input or
		///     Output.
		///     In the current specifications, IsInput = <b>true</b>  means that the current control is bind to the input
		///     connector, while false <b>false</b> means that the control is bind to the output.
		/// </summary>
		public Boolean IsInput {
			get { return mIsInput; }
			set { mIsInput = value; }
		}

		/// <summary>
		/// Defaults to true, so a property built with the empty constructor counts as bound to an
		/// input until told otherwise.
		/// </summary>
		private Boolean mIsInput = true;

		/// <summary>
		///     Either ConnectionString or ConnectionId are not set.
		/// </summary>
		public Boolean IsEmpty {
			// Both parts must be set: a whitespace string, or an id of zero or below, makes the
			// binding empty even when the other part is filled in.
			get { return string.IsNullOrWhiteSpace(mConnectionString) || mConnectionID <= 0; }
		}

		/// <summary>
		///     Gets the custom supported data types. Default value is empty.
		/// </summary>
		public IList<object> SupportedDataTypes {
			get { return mSupportedDataTypes; }
		}

		/// <summary>
		/// Readonly and exposed only as IList, so callers fill or clear this one collection in
		/// place; Clone and Clone(original) copy its items, not the collection itself.
		/// </summary>
		private readonly Collection<object> mSupportedDataTypes = new Collection<object>();

		/// <summary>
		///     Gets or sets the currently selected data type.
		/// </summary>
		public Object CurrentDataType {
			get { return mCurrentDataType; }
			set { mCurrentDataType = value; }
		}

		/// <summary>
		/// Starts as SelraTorDataType.Unknown rather than null, so ToString and Clear agree on the
		/// "no type" value.
		/// </summary>
		private Object mCurrentDataType = SelraTorDataType.Unknown;

		/// <summary>
		///     Gets or sets the custom property description.
		///     May be used in the user controls to store the field description that may be shown into the designer.
		///     For example, the DataGridView designer may show columns names along with the connection string, or the DropDown
		///     control may show Items count along with the connection string to bind.
		/// </summary>
		public string Description {
			get { return mDescription; }
			set { mDescription = value; }
		}

		private string mDescription;

		/// <summary>
		///     Clones the current instance to a new object.
		/// </summary>
		/// <returns></returns>
		public ConnectionProperty Clone() {
			var copy = new ConnectionProperty();
			copy.ConnectionID = mConnectionID;
			copy.ConnectionString = mConnectionString;
			copy.ControlElement = mControlElement;
			copy.IsInput = mIsInput;
			copy.CurrentDataType = mCurrentDataType;
			copy.Description = mDescription;
			// The count check only skips the loop; copying an empty list would give the same
			// result.
			if (mSupportedDataTypes.Count > 0) {
				foreach (object dataType in mSupportedDataTypes) copy.mSupportedDataTypes.Add(dataType);
			}

			return copy;
		}

		/// <summary>
		///     Clones the values from the original instance.
		/// </summary>
		/// <param name="original"></param>
		public void Clone(ConnectionProperty original) {
			// Copies every field from original into this instance; passing null throws
			// NullReferenceException on the first read.
			mConnectionID = original.ConnectionID;
			mConnectionString = original.ConnectionString;
			mControlElement = original.ControlElement;
			mIsInput = original.IsInput;
			mCurrentDataType = original.CurrentDataType;
			mDescription = original.Description;
			// Cleared first so the types end up equal to the original's, not appended to what was
			// already here.
			mSupportedDataTypes.Clear();
			foreach (object dataType in original.SupportedDataTypes) mSupportedDataTypes.Add(dataType);
		}

		/// <summary>
		///     Creates an empty instance.
		/// </summary>
		public ConnectionProperty() { }

		/// <summary>
		///     Creates an instance and sets the connection string and Id and other properties.
		/// </summary>
		/// <param name="connectionString">SelraTor connection string to a function block input or output.</param>
		/// <param name="connectionId">Integer ID of the connection used when sending bindings to ScreenHandler.</param>
		/// <param name="isInput">Whether the connection string points to a function block input or output.</param>
		/// <param name="controlElement">Custom control element.</param>
		/// <param name="dataTypes">One or more objects that represent data type(s) supported by the control.</param>
		public ConnectionProperty(string connectionString, Int32 connectionId, Boolean isInput, string controlElement,
			params object[] dataTypes) {
			mConnectionString = connectionString;
			mConnectionID = connectionId;
			mIsInput = isInput;
			mControlElement = controlElement;
			// A params array can still be null when the caller passes null explicitly; no types
			// are added then.
			if (dataTypes != null) {
				foreach (object datatType in dataTypes) mSupportedDataTypes.Add(datatType);
			}
		}


		/// <summary>
		///     DIsplays ConnectorElement name (if possible) along with the connection string and the current data type.
		/// </summary>
		/// <returns></returns>
		public override string ToString() {
			string result;
			// Without a control element the default type name is shown, not the connection string.
			if (!string.IsNullOrWhiteSpace(mControlElement))
				result = string.Format("{0} ({1}): {2}", mControlElement, mCurrentDataType, mConnectionString);
			else
				result = base.ToString();
			return result;
		}

		/// <summary>
		///     Clears all properties.
		/// </summary>
		public void Clear() {
			// Resets only the id, string and data type; IsInput, ControlElement, Description and
			// SupportedDataTypes keep their values. After this IsEmpty is true.
			mConnectionID = 0;
			mConnectionString = string.Empty;
			mCurrentDataType = SelraTorDataType.Unknown;
		}


		/// <summary>
		///     Sets the ConnectionString, ConnectionID and CurrentDataType from the DragDropItem.
		/// </summary>
		/// <param name="dragDropItem"></param>
		public void SetParameters(DragDropItem dragDropItem) {
			// IsInput is not copied from the item, so the direction of this property stays as it
			// was set on the control.
			mConnectionString = dragDropItem.ConnectionString;
			mConnectionID = dragDropItem.ConnectionID;
			mCurrentDataType = dragDropItem.ConnectorDataType;
		}

		/// <summary>
		///     Sets the value of ConnectionString parameter to Communication Group.
		/// </summary>
		/// <param name="communicationGroup">The new value of the property.</param>
		/// <exception cref="ArgumentException">The value set is not valid.</exception>
		public void SetCommunicationGroup(string communicationGroup) {
			// A blank group is ignored silently, while SetFunctionBlock and SetConnector throw on
			// a blank value.
			if (string.IsNullOrWhiteSpace(communicationGroup)) return;

			// The other three parts are read from the current string and then rebuilt with the new
			// group, so only this one part changes.
			string currentFunctionBlockCatalogue = Data.ConnectionString.GetFunctionBlockCatalogueName(mConnectionString);
			string currentFunctionBlock = Data.ConnectionString.GetFunctionBlockName(mConnectionString);
			string currentConnector = Data.ConnectionString.GetConnectorName(mConnectionString);
			string newConnectionString = Data.ConnectionString.GetConnectionString(communicationGroup,
				currentFunctionBlockCatalogue, currentFunctionBlock, currentConnector);
			// The string is replaced only when rebuilding gives a usable result; on failure the
			// old value is kept and the exception is raised.
			if (string.IsNullOrWhiteSpace(newConnectionString))
				throw new ArgumentException("Can't apply the Communication Group to the existing ConnectionString.");

			mConnectionString = newConnectionString;
		}

		/// <summary>
		///     Sets the value of ConnectionString parameter to Function Block Catalogue.
		/// </summary>
		/// <param name="functionBlockCatalogue">The new value of the property.</param>
		/// <exception cref="ArgumentException">The value set is not valid.</exception>
		public void SetFunctionBlockCatalogue(string functionBlockCatalogue) {
			// A blank catalogue is ignored silently, like a blank communication group.
			if (string.IsNullOrWhiteSpace(functionBlockCatalogue)) return;
			string currentCommmGroup = Data.ConnectionString.GetCommunicationGroup(mConnectionString);
			string currentFunctionBlock = Data.ConnectionString.GetFunctionBlockName(mConnectionString);
			string currentConnector = Data.ConnectionString.GetConnectorName(mConnectionString);
			string newConnectionString = Data.ConnectionString.GetConnectionString(currentCommmGroup,
				functionBlockCatalogue, currentFunctionBlock, currentConnector);
			if (string.IsNullOrWhiteSpace(newConnectionString))
				throw new ArgumentException(
					"Can't apply the Function Blockt Name to the existing ConnectionString.");

			mConnectionString = newConnectionString;
		}

		/// <summary>
		///     Sets the value of ConnectionString parameter to Function Block Name.
		/// </summary>
		/// <param name="functionBlock">The new value of the property.</param>
		/// <exception cref="ArgumentException">The value set is not valid.</exception>
		public void SetFunctionBlock(string functionBlock) {
			// Block and connector names are required, so a blank value throws here instead of
			// being skipped.
			if (string.IsNullOrWhiteSpace(functionBlock))
				throw new ArgumentException("The Function Blockt Name cannot be null or empty.");

			// The group, catalogue and connector are kept from the current string; only the block
			// name is swapped.
			string currentCommmGroup = Data.ConnectionString.GetCommunicationGroup(mConnectionString);
			string currentFunctionBlockCatalogue = Data.ConnectionString.GetFunctionBlockCatalogueName(mConnectionString);
			string currentConnector = Data.ConnectionString.GetConnectorName(mConnectionString);
			string newConnectionString = Data.ConnectionString.GetConnectionString(currentCommmGroup,
				currentFunctionBlockCatalogue, functionBlock, currentConnector);
			// On failure mConnectionString is left unchanged.
			if (string.IsNullOrWhiteSpace(newConnectionString))
				throw new ArgumentException(
					"Can't apply the Function Blockt Name to the existing ConnectionString.");
			mConnectionString = newConnectionString;
		}

		/// <summary>
		///     Sets the value of ConnectionString parameter to Connector.
		/// </summary>
		/// <param name="connector">The new value of the property.</param>
		/// <exception cref="ArgumentException">The value set is not valid.</exception>
		public void SetConnector(string connector) {
			if (string.IsNullOrWhiteSpace(connector)) throw new ArgumentException("The Connector name cannot be null or empty.");

			// The group, catalogue and block are kept from the current string; only the connector
			// is swapped.
			string currentCommmGroup = Data.ConnectionString.GetCommunicationGroup(mConnectionString);
			string currentFunctionBlockCatalogue = Data.ConnectionString.GetFunctionBlockCatalogueName(mConnectionString);
			string currentFunctionBlock = Data.ConnectionString.GetFunctionBlockName(mConnectionString);
			string newConnectionString = Data.ConnectionString.GetConnectionString(currentCommmGroup,
				currentFunctionBlockCatalogue, currentFunctionBlock, connector);
			if (string.IsNullOrWhiteSpace(newConnectionString))
				throw new ArgumentException(
					"Can't apply the Function Blockt Name to the existing ConnectionString.");

			mConnectionString = newConnectionString;
		}


		/// <summary>
		///     Gets current value of ConnectionString Communication Group condition.
		/// </summary>
		/// <returns></returns>
		public string GetCommunicationGroup() {
			// The instance getters defer to the static versions, so a blank connection string
			// gives an empty string instead of being parsed.
			return GetCommunicationGroup(this);
		}

		/// <summary>
		///     Gets current value of ConnectionString Function Block Catalogue condition.
		/// </summary>
		/// <returns></returns>
		public string GetFunctionBlockCatalogue() {
			return GetFunctionBlockCatalogue(this);
		}

		/// <summary>
		///     Gets current value of ConnectionString Function Block Name condition.
		/// </summary>
		/// <returns></returns>
		public string GetFunctionBlock() {
			return GetFunctionBlock(this);
		}

		/// <summary>
		///     Gets current value of ConnectionString Connector condition.
		/// </summary>
		/// <returns></returns>
		public string GetConnector() {
			return GetConnector(this);
		}

		/// <summary>
		///     Gets current value of the ConnectionProperty Communication Group condition.
		/// </summary>
		/// <param name="property"></param>
		/// <returns>If Connection String is not specified, returns empty string.</returns>
		public static string GetCommunicationGroup(ConnectionProperty property) {
			string result;
			// A whitespace-only connection string also returns empty without being parsed.
			if (string.IsNullOrWhiteSpace(property.ConnectionString))
				result = string.Empty;
			else
				result = Data.ConnectionString.GetCommunicationGroup(property.ConnectionString);

			return result;
		}

		/// <summary>
		///     Gets current value of the ConnectionProperty Function Block Catalogue condition.
		/// </summary>
		/// <param name="property"></param>
		/// <returns>If Connection String is not specified, returns empty string.</returns>
		public static string GetFunctionBlockCatalogue(ConnectionProperty property) {
			string result;
			// Same blank-string guard as GetCommunicationGroup.
			if (string.IsNullOrWhiteSpace(property.ConnectionString))
				result = string.Empty;
			else
				result = Data.ConnectionString.GetFunctionBlockCatalogueName(property.ConnectionString);

			return result;
		}

		/// <summary>
		///     Gets current value of the ConnectionProperty Function Block Name condition.
		/// </summary>
		/// <param name="property"></param>
		/// <returns>If Connection String is not specified, returns empty string.</returns>
		public static string GetFunctionBlock(ConnectionProperty property) {
			string result;
			// Same blank-string guard as GetCommunicationGroup.
			if (string.IsNullOrWhiteSpace(property.ConnectionString))
				result = string.Empty;
			else
				result = Data.ConnectionString.GetFunctionBlockName(property.ConnectionString);

			return result;
		}

		/// <summary>
		///     Gets current value of the ConnectionProperty Connector condition.
		/// </summary>
		/// <param name="property"></param>
		/// <returns>If Connection String is not specified, returns empty string.</returns>
		public static string GetConnector(ConnectionProperty property) {
			string result;
			// Same blank-string guard as GetCommunicationGroup.
			if (string.IsNullOrWhiteSpace(property.ConnectionString))
				result = string.Empty;
			else
				result = Data.ConnectionString.GetConnectorName(property.ConnectionString);
			return result;
		}
	}
}
