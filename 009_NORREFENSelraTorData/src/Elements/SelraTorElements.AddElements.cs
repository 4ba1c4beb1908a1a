using System;
using System.Linq;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using NORREFEN.SelraTor.Data.Definitions;
using System.Data;
using System.Windows.Forms;

namespace NORREFEN.SelraTor.Data.Elements
{
	public sealed partial class SelraTorElements
	{
		#region Common Members 

		/// <summary>
		/// Copies selected values from the source block's pipe-separated settings into the
		/// destination block's settings. Each relation in the definition pairs a source row with a
		/// destination row, and a row's position in its table is the index of its value in the pipe
		/// string. If any argument is null, or either pipe string is blank, the method returns
		/// without writing anything.
		/// </summary>
		private  static void ApplyReplaceDefinition(ReplaceDefinition definition,  SelraTorFunctionBlock source,  SelraTorFunctionBlock destination,  DataTable sourceTable,  DataTable destinationTable)
		{
			string pipeString;
			string[] sourceValues;
			string[] destinationValues;
		
			if ((source == null) || (destination == null) || (definition == null) || (sourceTable == null) ||
				(destinationTable == null))
			{
				return;
			}
			if (string.IsNullOrWhiteSpace(pipeString = SelraTorFunctionBlockConfiguration.GetSettingPipeString(source)))
				return;
			// Split never returns an empty array, so the length check below cannot stop the loop.
			// A non-blank string with no '|' gives one value.
			sourceValues = pipeString.Split('|');
			if (string.IsNullOrWhiteSpace(pipeString = SelraTorFunctionBlockConfiguration.GetSettingPipeString(destination)))
				return;
			destinationValues = pipeString.Split('|');
			if (sourceValues.Length == 0 || destinationValues.Length == 0)
				return;
			foreach (var relation in definition.Settings)
			{
				var sourceIndex = IndexOfRow(sourceTable, relation.Item1);
				var destinationIndex = IndexOfRow(destinationTable, relation.Item2);
				// A relation whose row is not found in its table is skipped, and the other
				// relations still apply.
				if (sourceIndex < 0 || destinationIndex < 0) // Source or destination does not exist
					continue;
				// This guards against a table with more rows than the pipe string has values.
				// Example: a source table with 5 rows and "a|b|c" gives index 4, which is skipped.
				if (sourceValues.Length <= sourceIndex || destinationValues.Length <= destinationIndex) // Range is not valid
					continue;
				// Duplicate relations with the same destination row overwrite each other, so the
				// last one in definition.Settings wins.
				destinationValues[destinationIndex] = sourceValues[sourceIndex];
			}
			// The destination is written back even when no relation matched. Its value is then
			// rejoined unchanged.
			SelraTorFunctionBlockConfiguration.SetSettingPipeString(destination, string.Join("|", destinationValues));
		}

		/// <summary>
		/// Returns the zero-based position of the first row in the table that matches the given
		/// row, or -1 if none matches. The first column is compared as text, ignoring case. The
		/// second pair is compared with object.Equals on the stored values, so the types must match
		/// as well as the values.
		/// </summary>
		private static int IndexOfRow(DataTable table, DataRow row)
		{
			var index = 0;
			foreach (DataRow current in table.Rows)
			{
				if (string.Compare(current[Module1.br<string>(3836445226u)].ToString(), row[Module1.br<string>(3836445226u)].ToString(), StringComparison.OrdinalIgnoreCase) == 0 &&
					current[Module1.br<string>(1522607010u)].Equals(row[Module1.bs<string>(1969090333u)]))
					return index;
				index++;
			}
			return -1;
		}
		
		public SelraTorTextLabel AddTextLabel(RectangleF bounds, SelraTorContainer parent)
		{
			return AddTextLabel(SelraTorTextLabel.DefaultText, bounds, parent);
		}
		
		public SelraTorTextLabel AddTextLabel(string caption, SelraTorContainer parent)
		{
			return AddTextLabel(caption, RectangleF.Empty, parent);
		}
		
		public SelraTorTextLabel AddTextLabel(string caption, RectangleF bounds, SelraTorContainer parent)
		{
			return AddTextLabelCore(caption, bounds, parent, true);
		}
		
		internal SelraTorTextLabel AddTextLabelCore( string caption,  RectangleF bounds, SelraTorContainer  parent, bool sendEvent)
		{
			// A null parent places the label in the root container.
			if (parent == null) parent = mRootContainer;
			var label = new SelraTorTextLabel(caption, bounds, parent);
			// The finally block raises the added event after the return value has been taken, so
			// the label is fully built before listeners see it.
			try
			{
				return label;
			}
			finally
			{
				if (sendEvent) OnTextLabelAdded(label);
			}
			
		}

		#region Published Connectors 
		
		/// <summary>
		/// Add Connector To Published SelraTorConnector  List
		/// </summary>
		/// <param name="connectors">The connectors.</param>
		public void AddPublishedConnectors(params  SelraTorConnector[] connectors)
		{
			AddPublishedConnectorsCore(true, connectors);
		}
		
		internal void AddPublishedConnectorsCore( bool sendEvent,  params SelraTorConnector[] connectors)
		{
			// Connectors that are null, or that the owning block does not accept (oy returns
			// false), are left out of the event.
			if (connectors.Length == 0) return;
			var added = new List<SelraTorConnector>();
			int index;
			for (index = 0; index < connectors.Length; index++)
			{
				var connector = connectors[index];
				if ((connector != null) && connector.FunctionBlock.AddPublishedConnector(connector))
					added.Add(connector);
			}
			// The event is raised only when at least one connector was actually added, so a call
			// that changes nothing stays silent.
			if (sendEvent && added.Count > 0) OnPublishedConnectorsAdded(added.ToArray());
			return;
		}
		
		/// <summary>
		/// Remove published connectors
		/// </summary>
		/// <param name="connectors">Connectors to remove from published</param>
		public void RemovePublishedConnectors(params  SelraTorConnector[] connectors)
		{
			RemovePublishedConnectorsCore(true, connectors);
		}
		
		internal void RemovePublishedConnectorsCore( bool sendEvent,  params SelraTorConnector[] connectors)
		{
			if (connectors.Length == 0) return;
			SelraTorVariable[] variables;
			var removedVariables = new List<SelraTorVariable>();
			var removedConnectors = new List<SelraTorConnector>();
			for (var index = 0; index < connectors.Length; index++)
			{
				var connector = connectors[index];
				// Connectors that are null or not published are ignored, so calling this twice for
				// the same connector is harmless.
				if (connector == null || !connector.Published) continue;
				mElementPublishedConnectors.Remove(connector);
				removedConnectors.Add(connector);
				variables = connector.GetVariables(false, true).ToArray();
				// For an output connector, all of its variables are removed, and pb is called with
				// a null destination.
				if (!connector.IsInput)
				{
					connector.FunctionBlock.RemoveJumpLabels(connector, null);
					removedVariables.AddRange(variables);
					RemoveVariables(false, variables);
					continue;
				}
				// For an input connector that has variables, pb is called once per variable with
				// that variable's destination, and the variables are kept. An input connector with
				// no variables falls back to a single call with null.
				if (variables.Length == 0)
				{
					connector.FunctionBlock.RemoveJumpLabels(connector, null);
					continue;
				}
				for (var variableIndex = 0; variableIndex < variables.Length; variableIndex++)
				{
					var variable = variables[variableIndex];
					connector.FunctionBlock.RemoveJumpLabels(connector, variable.Destination);
				}
			}
			// Distinct is used because the same variable can come from more than one removed
			// output connector. The variable event is raised before the connector event.
			if (sendEvent && removedVariables.Count > 0)
				OnVariablesDeleted(removedVariables.Distinct().ToArray());
			if (sendEvent && removedConnectors.Count > 0)
				OnPublishedConnectorsRemoved(removedConnectors.ToArray());
			return;
		}

		#endregion 
			
		
		#region Containers
		
		/// <summary>
		/// Adds a container.
		/// </summary>
		/// <param name="name">The node name.</param>
		/// <returns>The container added.</returns>
		public SelraTorContainer AddContainer(string name)
		{
			// Only this overload passes an empty child array. Others pass null, and both skip the
			// child handling in the core method.
			return AddContainer(name, string.Empty, null, new DesignItem[0]);
		}
		
		/// <summary>
		/// Adds a container.
		/// </summary>
		/// <param name="name">The node name.</param>
		/// <param name="parent">The parent container.</param>
		/// <returns>The container added.</returns>
		public SelraTorContainer AddContainer(string name, SelraTorContainer parent)
		{
			return AddContainer(name, string.Empty, parent, null);
		}
		
		/// <summary>
		/// Adds a container.
		/// </summary>
		/// <param name="name">The node name.</param>
		/// <param name="parent">The parent container.</param>
		/// <param name="childs">Childs</param>
		/// <returns>The container added.</returns>
		public SelraTorContainer AddContainer(string name, SelraTorContainer parent, params DesignItem[] childs)
		{
			return AddContainer(name, string.Empty, parent, childs);
		}
		
		/// <summary>
		/// Adds a container.
		/// </summary>
		/// <param name="name">The node name.</param>
		/// <param name="description">Container description</param>
		/// <param name="parent">Parent node to add.</param>
		/// <param name="childs">Childs</param>
		/// <returns>The new node added.</returns>
		public SelraTorContainer AddContainer(string name, string description, SelraTorContainer parent, params DesignItem[] childs)
		{
			return AddContainerCore(name, description, PointF.Empty, parent, true, childs);
		}
		
		/// <summary>
		/// Adds a container.
		/// </summary>
		/// <param name="name">The container name.</param>
		/// <param name="location">Location</param>
		/// <param name="parent">Parent container to add.</param>
		/// <param name="childs">Childs</param>
		/// <returns>The new node added.</returns>
		public SelraTorContainer AddContainer(string name, PointF location, SelraTorContainer parent, params DesignItem[] childs)
		{
			return AddContainerCore(name,string.Empty, location, parent, true, childs);
		}
		
		/// <summary>
		/// Adds a container.
		/// </summary>
		/// <param name="name">The container name.</param>
		/// <param name="description">Container description to add.</param>
		/// <param name="location">Location</param>
		/// <param name="parent">Parent container to add.</param>
		/// <param name="childs">Childs</param>
		/// <returns>The new node added.</returns>
		public SelraTorContainer AddContainer(string name, string description, PointF location, SelraTorContainer parent, params DesignItem[] childs)
		{
			return AddContainerCore(name, description, location, parent, true, childs);
		}

		internal SelraTorContainer AddContainerCore( string name,  string description, PointF location,  SelraTorContainer  parent, bool  sendEvents,  params DesignItem[] childs)
		{
			// Every child must already exist in the model, otherwise an ArgumentException is
			// thrown before anything is created.
			if (childs != null && !ValidateDesignItemsExist(childs))
			{
				throw new ArgumentException(Module1.bt<string>(52125074u));
			}
			if (parent == null) parent = mRootContainer;
			// With no explicit location, the container is placed at the top-left-most child.
			// Example: children at (40,10) and (20,30) give (20,10). A child at (0,0) counts as
			// empty and is replaced by the next child's location.
			if (location.IsEmpty && childs != null)
				for (var index = 0; index < childs.Length; index++)
				{
					var child = childs[index];
					if (!location.IsEmpty)
					{
						if (child.Location.X < location.X) location.X = child.Location.X;
						if (child.Location.Y < location.Y) location.Y = child.Location.Y;
						continue;
					}
					location = child.Location;
				}
			var container = new SelraTorContainer(name, description, location, parent);
			try
			{
				if (childs != null && childs.Length > 0)
				{
					// The zoom factor is set to -1 before the children are moved in.
					container.Settings.ZoomFactor = -1;
					container.AddDesignItems(false, false, childs);
				}
				return container;
			}
			finally
			{
				// The container event is raised before the event for its connectors, so listeners
				// already know the owner when they see the connectors.
				if (sendEvents)
				{
					NotifyContainerCreated(container);
					var connectors = container.ConnectorInputs.Concat(container.ConnectorOutputs).ToArray();
					if (connectors.Length > 0)
						NotifyConnectorsAdded(container, connectors);
				}
				// A container with no layers is handed to mNotAssignedLayer when it is set. This happens even
				// when events are suppressed, and it still runs if adding the children throws.
				if (!container.Layers.Any())
					mNotAssignedLayer?.InternalAddDesignBlocks(sendEvents, container);
			}

		}//AddContainer
		
		#endregion
		
		#region Layers
		
		/// <summary>
		/// Add a new Layer
		/// </summary>
		/// <param name="nameSpace">Name space.</param>
		/// <param name="name">Name.</param>
		public SelraTorLayer AddLayer(string nameSpace, string name)
		{
			return AddLayer(nameSpace, name, string.Empty);
		}//AddLayer
		
		/// <summary>
		/// Add a new Layer
		/// </summary>
		/// <param name="nameSpace">Name space.</param>
		/// <param name="name">Name.</param>
		/// <param name="description">The description to add</param>
		public SelraTorLayer AddLayer(string nameSpace, string name, string description)
		{
			return AddLayer(nameSpace, name, description, Color.Empty);
		}
		
		/// <summary>
		/// Add a new Layer
		/// </summary>
		/// <param name="nameSpace">Name space.</param>
		/// <param name="name">Name.</param>
		/// <param name="description">The description to add</param>
		/// <param name="color">The color to add</param>
		public SelraTorLayer AddLayer(string nameSpace, string name, string description, Color color)
		{
			return AddLayer(nameSpace, name, description, color, null);
		}
		
		/// <summary>
		/// Add a new Layer
		/// </summary>
		/// <param name="nameSpace">Name space.</param>
		/// <param name="name">Name.</param>
		/// <param name="description">The description to add</param>
		/// <param name="color">The color to add</param>
		/// <param name="image">The image to add</param>
		public SelraTorLayer AddLayer(string nameSpace, string name, string description, Color color, Image image)
		{
			return AddLayerCore(nameSpace, name, description, color, image, true);
		}
		
		/// <summary>
		/// Add a new Layer
		/// </summary>
		/// <param name="nameSpace">Name space.</param>
		/// <param name="name">Name.</param>
		/// <param name="description">The description to add</param>
		/// <param name="color">The color to add</param>
		/// <param name="image">The image to add</param>
		/// <param name="designBlocks">Design block childs to add</param>
		public SelraTorLayer AddLayer(string nameSpace, string name, string description, Color color, Image image, params DesignBlock[] designBlocks)
		{
			return AddLayerCore(nameSpace, name, description, color, image, true, designBlocks) ;
		}//AddLayer
		#endregion
		#endregion
		
		}
}
