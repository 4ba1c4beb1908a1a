/*
 * Adds layers, connections between connectors (variables) and categories to this element store,
 * and looks up drivers, catalogues, design blocks and connectors. Layer code shares mElementLayers
 * and mNotAssignedLayer. Variable creation changes mElementVariables, the parents' external
 * connectors and the destination block's jump labels. Single adds raise their own created event,
 * while batch adds suppress per-item events and raise one event at the end. The lookups filter the
 * mElement lists lazily and return null when nothing matches.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using NORREFEN.SelraTor.Data.Notifications;

namespace NORREFEN.SelraTor.Data.Elements
{
	public sealed partial class SelraTorElements
	{
		/// <summary>
		/// Adds the layer to mElementLayers before attaching blocks. If attaching throws, the layer
		/// stays in the list, the exception propagates and the created notification still fires
		/// from the finally block.
		/// </summary>
		internal SelraTorLayer AddLayerCore(string nameSpace,
			string name,
			string description,
			Color color,
			Image image,
			bool sendEvent,
			params DesignBlock[] designBlocks)
		{
			// A null designBlocks skips validation and attachment, giving an empty layer.
			if (designBlocks != null && !ValidateDesignItemsExist(designBlocks))
			{
				throw new ArgumentException(@"designBlocks");
			}

			var layer = new SelraTorLayer(nameSpace, name, description, color, image, this);

			SelraTorLayer newLayer;

			try
			{
				mElementLayers.Add(layer);

				if (designBlocks != null)
				{
					layer.InternalAddDesignBlocks(sendEvent, designBlocks);
				}

				newLayer = layer;
			}
			finally
			{
				if (sendEvent)
				{
					NotifyLayerCreated(layer);
				}
			}

			return newLayer;
		}

		/// <summary>
		/// Each layer is used as is if it belongs to this store or is the not-assigned layer.
		/// Otherwise a layer with the same namespaced name is reused, or an eventless empty copy is
		/// created. The blocks are then added to each resolved layer through the public
		/// AddDesignBlocks.
		/// </summary>
		internal void AddDesignBlocksToLayers(IEnumerable<SelraTorLayer> layers, params DesignBlock[] designBlocks)
		{
			if (!layers.Any() || designBlocks.Length == 0)
			{
				return;
			}

			// clone layer
			var newLayers = new List<SelraTorLayer>();

			foreach (var layer in layers)
			{
				var isPresent = mElementLayers.Contains(layer) || layer.IsNotAssignedLayer;

				if (isPresent)
				{
					newLayers.Add(layer);
				}
				else
				{
					var cloneLayer = GetLayerByName(layer.ToStringWithNamespace());

					if (cloneLayer == null)
					{
						cloneLayer = AddLayerCore(layer.Namespace, layer.Name, layer.Description, layer.NamespaceColor, layer.Image, false);
					}

					newLayers.Add(cloneLayer);
				}
			}

			foreach (var cl in newLayers)
			{
				if (cl != null)
				{
					cl.AddDesignBlocks(designBlocks);
				}
			}
		}

		#region VARIABLES

		/// <summary>
		/// Runs Initialize on every source/destination pair before creating any variable, so if it
		/// throws for any pair, mElementVariables is left unchanged. Variables are then created
		/// without individual events, and one batched added event covers them all.
		/// </summary>
		public void AddVariables(params VariableCreationInformation[] relations)
		{
			// Return
			if (!relations.Any())
			{
				return;
			}

			// Loop to verify
			foreach (var c in relations)
			{
				SelraTorVariable.Initialize(c.Source, c.Destination);
			}

			// Create
			var createdVariables = new List<SelraTorVariable>();

			foreach (var c in relations)
			{
				createdVariables.Add(CreateVariable(c.Source, c.Destination, c.Hidden));
			}

			// Return
			if (createdVariables.Count <= 0)
			{
				return;
			}

			// Raise event
			OnVariablesAdded(createdVariables.ToArray());
		}

		public SelraTorVariable AddVariable(
			SelraTorConnector source,
			SelraTorConnector destination,
			bool hidden = false)
		{
			// raiseEvent is true, so each call raises its own added event.
			var variable = CreateVariable(source, destination, hidden, null, true);

			return variable;
		}

		public SelraTorVariable AddVariable(
			SelraTorConnector source,
			SelraTorConnector destination,
			SelraTorVariable clone)
		{
			// Hidden comes from the clone, which therefore must not be null. The clone is passed
			// as template so its settings are copied.
			var variable = CreateVariable(source, destination, clone.Hidden, clone, true);

			return variable;
		}

		/// <summary>
		/// If any step throws after the variable is built, the added event still fires from the
		/// finally block, even though the variable may not be in mElementVariables.
		/// </summary>
		private SelraTorVariable CreateVariable(
			SelraTorConnector source,
			SelraTorConnector destination,
			bool hidden,
			SelraTorVariable template = null,
			bool raiseEvent = false)
		{
			var variable = new SelraTorVariable(source, destination, hidden);

			try
			{
				if (template != null)
				{
					variable.Clone(template);

					// Control points copied from the template are dropped. They come back only
					// when an endpoint's parent differs from the template's.
					variable.ControlPoints = null;
				}

				if (!variable.Hidden)
				{
					// When the two function blocks sit in different parents, each parent gets its
					// own side's connector pasted as an external connector.
					var isInterLink = source.FunctionBlock.Parent != destination.FunctionBlock.Parent;

					if (isInterLink)
					{
						source.FunctionBlock.Parent.PasteExternalConnectors(new[] { source });
						destination.FunctionBlock.Parent.PasteExternalConnectors(new[] { destination });
					}

					var parentsChanged = template != null
						&& (template.Source.FunctionBlock.Parent != variable.Source.FunctionBlock.Parent
							|| template.Destination.FunctionBlock.Parent != variable.Destination.FunctionBlock.Parent);

					if (parentsChanged)
					{
						variable.ControlPoints = template.ControlPoints;
					}
				}

				// Jump labels are registered on the destination block for hidden variables too.
				destination.FunctionBlock.AddJumpLabels(variable, null);

				mElementVariables.Add(variable);
			}
			finally
			{
				if (raiseEvent)
				{
					OnVariablesAdded(new[] { variable });
				}
			}

			return variable;
		}

		#endregion

		public void AddCategory(string category)
		{
			// The body runs at most once, because after Add the Contains check ends the loop.
			// Blank names and duplicates are ignored.
			while (!(string.IsNullOrWhiteSpace(category) || mElementCategories.Contains(category)))
			{
				mElementCategories.Add(category);
			}
		}

		/// <summary>
		/// Replaces mNotAssignedLayer on each call. Containers and function blocks other than the
		/// root container that belong to no layer are collected and added without events, followed
		/// by one created notification.
		/// </summary>
		public SelraTorLayer CreateNotAssignedLayer()
		{
			mNotAssignedLayer = new SelraTorLayer(string.Empty, SelraTorLayer.NotAssignedLayerName, string.Empty, SystemColors.GradientActiveCaption, null, this);

			var cNotAssignedDesignBlocks = new List<DesignBlock>();
			cNotAssignedDesignBlocks.AddRange(mElementContainers);
			cNotAssignedDesignBlocks.AddRange(mElementFunctionBlocks);
			cNotAssignedDesignBlocks.Remove(mRootContainer);

			var yTmpLayer = mNotAssignedLayer;

			// Add design blocks to temp layer
			yTmpLayer.InternalAddDesignBlocks(false, cNotAssignedDesignBlocks.Where(designBlock => !designBlock.Layers.Any()).ToArray());

			NotifyLayerCreated(yTmpLayer);

			return yTmpLayer;
		}

		public string CreateDesignBlockName(string name)
		{
			if (string.IsNullOrWhiteSpace(name))
			{
				throw new ArgumentException(@"name");
			}

			name = DesignBlock.FormattedName(name);

			// Suffixes go on the formatted name. If "Pump" and "Pump_1" exist, the loop returns
			// "Pump_2".
			var aIdentifier = 1;
			var xName = name;

			while (ValidateDesignBlockNameExist(xName))
			{
				xName = string.Format(@"{0}_{1}", name, aIdentifier++);
			}

			return xName;
		}

		/// <summary>
		/// Returns only catalogues that have a stored counterpart with the same namespaced name and
		/// differ from it. Null entries and unknown names count as the same and are dropped.
		/// Repeats are removed by Distinct.
		/// </summary>
		public IEnumerable<SelraTorFunctionBlockCatalogue> GetDifferentCatalogues(params SelraTorFunctionBlockCatalogue[] catalogues)
		{
			// Prepare list
			var newCatalogues = new List<SelraTorFunctionBlockCatalogue>();

			// Get new catalogue list who tell us which catalogues are different from store catalogues

			// Loop through all catalogues from function blocks
			foreach (var cat in catalogues)
			{
				SelraTorFunctionBlockCatalogue baseVariant = null;

				if (cat != null)
				{
					// Try get same catalogue from store
					baseVariant = GetCatalogueByName(cat.ToStringWithNamespace());
				}

				var sameCatalogue = baseVariant == null || baseVariant.IsSameCatalogue(cat);

				// Catalogues are not the same, hold on to new catalogue
				if (!sameCatalogue)
				{
					newCatalogues.Add(cat);
				}
			}

			// return distinct catalogues
			return newCatalogues.Distinct();
		}

		public SelraTorDriver GetDriverByName(string driverName)
		{
			if (string.IsNullOrWhiteSpace(driverName))
			{
				throw new ArgumentException(@"driverName");
			}

			// Uses case-sensitive string Equals and returns null when no driver matches.
			return mElementDrivers.FirstOrDefault(driver => driver.Name.Equals(driverName));
		}

		public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByDriver(string driverName)
		{
			// An unknown name gives a null driver, which then matches blocks whose Driver is null.
			return this.GetFunctionBlocksByDriver(GetDriverByName(driverName));
		}

		public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByDriver(SelraTorDriver driver)
		{
			return GetFunctionBlocksByDriver(mElementFunctionBlocks, driver);
		}

		public static IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByDriver(IEnumerable<SelraTorFunctionBlock> functionBlocks, SelraTorDriver driver)
		{
			return functionBlocks.Where(functionBlock => functionBlock.Driver == driver);
		}

		public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByCatalogue(string namespaceWithCatalogueName)
		{
			return GetFunctionBlocksByCatalogues(mElementFunctionBlocks, GetCatalogueByName(namespaceWithCatalogueName));
		}

		public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByCatalogue(string nameSpace, string catalogueName)
		{
			return GetFunctionBlocksByCatalogues(mElementFunctionBlocks, GetCatalogueByName(nameSpace, catalogueName));
		}

		public IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByCatalogues(params SelraTorFunctionBlockCatalogue[] catalogues)
		{
			return GetFunctionBlocksByCatalogues(mElementFunctionBlocks, catalogues);
		}

		public static IEnumerable<SelraTorFunctionBlock> GetFunctionBlocksByCatalogues(IEnumerable<SelraTorFunctionBlock> functionBlocks, params SelraTorFunctionBlockCatalogue[] catalogues)
		{
			// A block is yielded once per catalogue it matches, so repeated or equivalent
			// catalogues yield it more than once.
			return from functionBlock in functionBlocks from catalogue in catalogues where functionBlock.Catalogue.IsSameCatalogue(catalogue) select functionBlock;
		}

		public DesignBlock GetDesignBlockByName(string name)
		{
			// Find function block
			var vFunctionBlock = GetFunctionBlockByName(name);

			// If nothing, find container
			if (vFunctionBlock == null)
			{
				return GetContainerByName(name);
			}

			// Return if found
			return vFunctionBlock;
		}

		/// <summary>Returns first match</summary>
		public SelraTorFunctionBlock GetFunctionBlockByName(string name)
		{
			return mElementFunctionBlocks.FirstOrDefault(functionBlock => functionBlock.Name.Equals(name));
		}

		public SelraTorFunctionBlock GetFunctionBlockByID(int id)
		{
			return mElementFunctionBlocks.FirstOrDefault(functionBlock => functionBlock.IDSimple == id);
		}

		public SelraTorConnector GetConnectorByName(string functionBlockName, string connectorName, bool isInput)
		{
			var functionBlock = GetFunctionBlockByName(functionBlockName);

			// Indexes the block by connector name and direction. An unknown block name gives null.
			return functionBlock != null ? functionBlock[connectorName, isInput] : null;
		}

		public SelraTorConnector GetConnectorById(int id)
		{
			return mElementConnectors.FirstOrDefault(connector => connector.IDSimple == id);
		}
	}
}
