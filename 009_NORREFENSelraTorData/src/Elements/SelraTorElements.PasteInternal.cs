/*
 * Copies function blocks, text labels and containers into a target container of this element set,
 * then rebuilds the copied connections and jump labels between the copies. PasteInternal stops
 * with an exception when the catalogue check reports any catalogue, and handles containers only
 * after all other items. A name-keyed dictionary links each original function block, including
 * those copied inside pasted containers, to its copy so variables can be pointed at the copies.
 * The result pairs each original with its copy and lists the created variables.
 * AddDesignBlocksToLayer puts the copied blocks into the not-assigned layer, and ReplaceCatalogue
 * forwards to an overload with no block list.
 */
using ErrorMessages = global::SelraTor.Data.Interface.v1._0.Resources;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using NORREFEN.SelraTor.Data.Definitions;
using NORREFEN.SelraTor.Data.Elements.Definitions;
using NORREFEN.SelraTor.Data.Elements.Exceptions;

namespace NORREFEN.SelraTor.Data.Elements
{
	public sealed partial class SelraTorElements
	{
		internal PasteResult PasteInternal(IEnumerable<DesignItem> designItems, IEnumerable<SelraTorVariable> variables, SelraTorContainer parent, bool cloneLayers = false, bool fillJumpLabelReference = true)
		{
			// A null or empty input gives a null result, not an empty PasteResult, so callers must
			// check for null.
			if (designItems == null || !designItems.Any())
			{
				return null;
			}
			// Each catalogue returned here is listed by title and namespace in the exception
			// message, and nothing is pasted.
			IEnumerable<SelraTorFunctionBlockCatalogue> source = GetDifferentCatalogues(GetCatalogues(designItems, false).ToArray());
			if (source.Any())
			{
				List<string> list = new List<string>();
				foreach (SelraTorFunctionBlockCatalogue item in source)
				{
					list.Add(ErrorMessages.FunctionBlockTitle + item.ToStringWithNamespace());
				}
				throw new ArgumentException(ErrorMessages.MessagePasteCatalogueDifferences + Environment.NewLine + Environment.NewLine + string.Join(Environment.NewLine, list));
			}
			Dictionary<string, SelraTorFunctionBlock> dictionary = new Dictionary<string, SelraTorFunctionBlock>();
			List<DesignItem> orderedItems = new List<DesignItem>();
			orderedItems.AddRange(designItems.Where(designItem => !(designItem is SelraTorContainer)));
			orderedItems.AddRange(designItems.Where(designItem => designItem is SelraTorContainer));
			if (parent != null)
			{
				// The given parent is looked up again by name in this instance; when no container
				// has that name, or no parent was given, the root container is used.
				parent = GetContainerByName(parent.Name);
			}
			if (parent == null)
			{
				parent = mRootContainer;
			}
			List<SelraTorVariable> pastedVariables = new List<SelraTorVariable>();
			List<RelationItem<DesignItem>> pastedItems = new List<RelationItem<DesignItem>>();
			foreach (DesignItem designItem in orderedItems)
			{
				RelationItem<DesignItem> relationItem = null;
				SelraTorFunctionBlock selraTorFunctionBlock = designItem as SelraTorFunctionBlock;
				if (selraTorFunctionBlock != null)
				{
					SelraTorFunctionBlock copiedFunctionBlock = CreateFunctionBlock(selraTorFunctionBlock.Catalogue, selraTorFunctionBlock.Name, parent, selraTorFunctionBlock.Client, selraTorFunctionBlock.Location, false, cloneLayers ? selraTorFunctionBlock.Layers.ToArray() : null);
					copiedFunctionBlock.Clone(selraTorFunctionBlock, false);
					// The dictionary is keyed by the original block's name, so if two pasted
					// blocks share a name the later copy replaces the earlier one.
					dictionary[selraTorFunctionBlock.Name] = copiedFunctionBlock;
					relationItem = new RelationItem<DesignItem>(selraTorFunctionBlock, copiedFunctionBlock);
				}
				else
				{
					SelraTorTextLabel selraTorTextLabel = designItem as SelraTorTextLabel;
					if (selraTorTextLabel != null)
					{
						SelraTorTextLabel copiedTextLabel = AddTextLabelCore(string.Empty, System.Drawing.RectangleF.Empty, parent, false);
						copiedTextLabel.Clone(selraTorTextLabel);
						relationItem = new RelationItem<DesignItem>(selraTorTextLabel, copiedTextLabel);
					}
					else
					{
						SelraTorContainer selraTorContainer = designItem as SelraTorContainer;
						if (selraTorContainer != null)
						{
							SelraTorContainer copiedContainer = new SelraTorContainer(selraTorContainer.Name, this);
							// The new container is registered before Clone runs and is added to
							// the parent only after its contents have been copied.
							mElementContainers.Add(copiedContainer);
							PasteResult pasteResult = copiedContainer.Clone(selraTorContainer, cloneLayers);
							if (pasteResult != null)
							{
								if (pasteResult.DesignItems.Any())
								{
									foreach (RelationItem<DesignItem> childItem in pasteResult.DesignItems)
									{
										SelraTorFunctionBlock childBlock = childItem.Item1 as SelraTorFunctionBlock;
										if (childBlock != null)
										{
											// Blocks copied inside a pasted container are mapped
											// too, so variables that reach into the container are
											// rewired to those copies.
											dictionary[childBlock.Name] = childItem.Item2 as SelraTorFunctionBlock;
										}
									}
									// Nested pairs join the result, so the jump-label pass below
									// also covers blocks inside pasted containers.
									pastedItems.AddRange(pasteResult.DesignItems);
								}
								pastedVariables.AddRange(pasteResult.Variables);
							}
							parent.AddDesignItems(copiedContainer);
							relationItem = new RelationItem<DesignItem>(selraTorContainer, copiedContainer);
						}
					}
				}
				if (relationItem != null)
				{
					pastedItems.Add(relationItem);
				}
			}
			if (variables != null)
			{
				foreach (SelraTorVariable variable in variables)
				{
					DesignBlock sourceBlock = null;
					SelraTorFunctionBlock foundSource;
					// An endpoint is swapped for its copy when the dictionary holds one; otherwise
					// the original block is kept. For example, with a variable from A to B where
					// only B was pasted, the new variable runs from A to B's copy.
					if (variable.Source.FunctionBlock != null && dictionary.TryGetValue(variable.Source.FunctionBlock.Name, out foundSource))
					{
						sourceBlock = foundSource;
					}
					if (sourceBlock == null)
					{
						sourceBlock = variable.Source.FunctionBlock;
					}
					DesignBlock destinationBlock = null;
					SelraTorFunctionBlock foundDestination;
					if (variable.Destination.FunctionBlock != null && dictionary.TryGetValue(variable.Destination.FunctionBlock.Name, out foundDestination))
					{
						destinationBlock = foundDestination;
					}
					if (destinationBlock == null)
					{
						destinationBlock = variable.Destination.FunctionBlock;
					}
					// The connectors are looked up by catalogue name on the chosen blocks; if
					// either one is not found, the variable is dropped without error.
					SelraTorConnector sourceConnector = sourceBlock[variable.Source.Catalogue.Name, false];
					SelraTorConnector destinationConnector = destinationBlock[variable.Destination.Catalogue.Name, true];
					if (sourceConnector == null || destinationConnector == null)
					{
						continue;
					}
					// A variable is created only when both blocks belong to this element set and
					// ValidateVariableExist returns false for the connector pair.
					bool skip = !mElementFunctionBlocks.Contains(sourceConnector.FunctionBlock) || !mElementFunctionBlocks.Contains(destinationConnector.FunctionBlock) || ValidateVariableExist(sourceConnector, destinationConnector);
					if (!skip)
					{
						pastedVariables.Add(CreateVariable(sourceConnector, destinationConnector, variable.Hidden, variable, false));
					}
				}
			}
			// This runs only after all connections exist, only when jump-label references are to
			// be filled, and only for pairs where both the original and the copy are blocks.
			foreach (RelationItem<DesignItem> pastedPair in pastedItems)
			{
				DesignBlock designBlock = pastedPair.Item1 as DesignBlock;
				if (designBlock == null || !fillJumpLabelReference)
				{
					continue;
				}
				DesignBlock copiedBlock = pastedPair.Item2 as DesignBlock;
				if (copiedBlock != null)
				{
					copiedBlock.CloneJumpLabels(designBlock);
				}
			}
			orderedItems = null;
			dictionary = null;
			// Distinct drops repeated entries from the variables gathered from nested containers
			// and from the loop above.
			return new PasteResult(pastedItems, pastedVariables.Distinct());
		}

		/// <summary>
		/// Only the pasted copies are added. This does nothing when mNotAssignedLayer is null.
		/// </summary>
		private void AddDesignBlocksToLayer(IEnumerable<RelationItem<DesignItem>> relationItems)
		{
			// A null sequence is ignored just like a missing layer.
			if (mNotAssignedLayer == null || relationItems == null)
			{
				return;
			}
			List<DesignBlock> list = new List<DesignBlock>();
			foreach (RelationItem<DesignItem> relationItem in relationItems)
			{
				// Item2 holds the copy; pairs whose copy is not a DesignBlock, such as text
				// labels, are skipped.
				DesignBlock designBlock = relationItem.Item2 as DesignBlock;
				if (designBlock != null)
				{
					list.Add(designBlock);
				}
			}
			// The layer is called once with all blocks, and not at all when none were found.
			if (list.Any())
			{
				mNotAssignedLayer.AddDesignBlocks(list.ToArray());
			}
		}

		public void ReplaceCatalogue(ReplaceDefinition definition)
		{
			// The cast to SelraTorFunctionBlock[] makes the compiler pick the array overload for
			// the null argument.
			ReplaceCatalogue(definition, (SelraTorFunctionBlock[])null);
		}
	}
}
