/*
 * Swaps the function blocks of one catalogue for blocks of another catalogue inside this element
 * set. ReplaceCatalogue picks the blocks to replace, records their jump labels, layers and
 * connector variables and the containers' flags, deletes the old blocks and rebuilds each one from
 * the target catalogue under the same name and IDs. Recreated connectors keep their IDSimple, so
 * the recorded variables, container flags and jump labels can be found again through
 * GetConnectorById and reattached. Events are suppressed while the blocks are rebuilt, and the new
 * blocks and variables are designed in the finally block.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using NORREFEN.SelraTor.Data.Definitions;
using NORREFEN.SelraTor.Data.Definitions.CoreExtensions;
using NORREFEN.SelraTor.Data.Extensions;
using NORREFEN.SelraTor.Data.ProjectInterface;
namespace NORREFEN.SelraTor.Data.Elements {
	public sealed partial class SelraTorElements {
		// ---------------------------------------------------
		//  Method(s) - Public
		// ---------------------------------------------------

		/// <summary>
		/// Replaces the Catalogue.
		/// </summary>
		/// <param name="definition">The definition.</param>
		/// <param name="functionBlocks">The function blocks.</param>
		/// <exception cref="System.ArgumentException">
		/// If the called FB is linked with other FBs.
		/// or
		/// Same catalogue selected!  - FbCatalogue2
		/// </exception>
		public void ReplaceCatalogue(ReplaceDefinition definition, params SelraTorFunctionBlock[] functionBlocks) {
			SelraTorFunctionBlockCatalogue catalogue;
			List<SelraTorFunctionBlock> fbs;
			Dictionary<DesignBlock, List<JumpLabelTarget>> labels;
			Dictionary<SelraTorContainer, List<SelraTorContainerFlag>> containerFlags;
			Dictionary<SelraTorFunctionBlock, List<SelraTorLayer>> fbLayers;
			SelraTorFunctionBlockCatalogue catalogue2;
			bool generalCatalogueSelected;
			bool customCatalogue2EqualsPassedFBCatalogue;
			bool noBlocksPassed;
			SelraTorFunctionBlock[] ofbs;
			int p;
			SelraTorFunctionBlock passedFb;

			generalCatalogueSelected = false;
			if (functionBlocks != null && functionBlocks.Length != 0) {
				// Only the first passed block's catalogue is compared with the target catalogue;
				// when they match, duplicate relation items are removed from the definition.
				generalCatalogueSelected = definition.FunctionBlockCatalogue2.IsSameCatalogue(functionBlocks.ElementAt(0).Catalogue);
			}

			if (generalCatalogueSelected) {
				// remove duplicates
				definition = ReplaceDefinition.CheckAndCorrectDuplicateRelationItems(definition);
			}

			// The source catalogue is resolved by its namespaced name in this project, and the
			// definition's source must match it or the call throws.
			catalogue = GetCatalogueByName(definition.FunctionBlockCatalogue1.ToStringWithNamespace());

			if (!definition.FunctionBlockCatalogue1.IsSameCatalogue(catalogue)) {
				throw new ArgumentException("If the called FB is linked with other FBs.");
			}

			if (definition.FunctionBlockCatalogue2 == null) {
				throw new ArgumentException("Same catalogue selected!  - FbCatalogue2");
			}

			// Case-insensitive ordinal comparison, so for example "Lib.Pumps" and "lib.pumps"
			// count as the same catalogue; in that case the passed blocks are dropped and every
			// block of the catalogue is processed.
			if (catalogue.ToStringWithNamespace().CompareOrdinalIgnoreCase(definition.FunctionBlockCatalogue2.ToStringWithNamespace()) == 0) {
				customCatalogue2EqualsPassedFBCatalogue = true;
			} else {
				customCatalogue2EqualsPassedFBCatalogue = false;
			}

			if (customCatalogue2EqualsPassedFBCatalogue) {
				functionBlocks = null;
			}

			fbs = new List<SelraTorFunctionBlock>();

			noBlocksPassed = functionBlocks == null || functionBlocks.Length == 0;

			if (!noBlocksPassed) {
				ofbs = functionBlocks;

				// Passed blocks are skipped when repeated, absent from the elements, or from
				// another catalogue; if none qualify, fbs stays empty and there is no fallback to
				// the whole catalogue.
				for (p = 0; p < ofbs.Length; p++) {
					passedFb = ofbs[p];

					if (fbs.Contains(passedFb)) {
						continue;
					}

					if (!ValidateFunctionBlockExist(passedFb)) {
						continue;
					}

					if (passedFb.Catalogue.IsSameCatalogue(catalogue)) {
						fbs.Add(passedFb);
					}
				}
			} else {
				fbs.AddRange(this.GetFunctionBlocksByCatalogues(new[] { catalogue }));
			}

			labels = new Dictionary<DesignBlock, List<JumpLabelTarget>>();
			containerFlags = new Dictionary<SelraTorContainer, List<SelraTorContainerFlag>>();

			// Element container handling
			// dictionary for saving to and loading from container flags
			foreach (var container in mElementContainers) {
				containerFlags[container] = new List<SelraTorContainerFlag>();
				containerFlags[container].AddRange(container.GetContainerFlags());
				labels[container] = new List<JumpLabelTarget>();
				labels[container].AddRange(container.GetJumpLabels());
			}

			List<SelraTorVariable> layerLinks = new List<SelraTorVariable>();
			// Find layers
			fbLayers = new Dictionary<SelraTorFunctionBlock, List<SelraTorLayer>>();

			foreach (var fb in fbs) {
				labels[fb] = new List<JumpLabelTarget>();
				labels[fb].AddRange(fb.GetJumpLabels());

				// Layers are recorded per block so the replacement can be added on the same
				// layers.
				if (fb.Layers != null && Enumerable.Any<SelraTorLayer>(fb.Layers)) {
					if (!fbLayers.ContainsKey(fb)) {
						fbLayers.Add(fb, new List<SelraTorLayer>());
					}

					fbLayers[fb].AddRange(fb.Layers);
				}

				// Input variables are gathered here and output variables in the next loop; a
				// variable between two replaced blocks is gathered twice and left to the existence
				// check in the relink loop.
				layerLinks.AddRange(Enumerable.SelectMany<SelraTorConnector, SelraTorVariable>(fb.ConnectorInputs, onc => onc.Variables));
			}

			foreach (var fb in fbs) {
				layerLinks.AddRange(Enumerable.SelectMany<SelraTorConnector, SelraTorVariable>(fb.ConnectorOutputs, onc => onc.Variables));
			}

			var fbsForDelete = fbs.ToArray();

			// Cleanup, delete all
			DeleteDesignItems(fbsForDelete);

			// The source catalogue is deleted only once no remaining element uses it.
			if (!ValidateCatalogueInUse(catalogue)) {
				DeleteCatalogue(catalogue);
			}

			// An existing target catalogue is reused; otherwise the definition's catalogue object
			// is imported.
			catalogue2 = GetCatalogueByName(definition.FunctionBlockCatalogue2.ToStringWithNamespace());

			if (catalogue2 == null) {
				catalogue2 = definition.FunctionBlockCatalogue2;

				ImportCatalogue(catalogue2);
			}

			List<SelraTorFunctionBlock> newFbs = new List<SelraTorFunctionBlock>();
			List<SelraTorVariable> newVariables = new List<SelraTorVariable>();

			try {
				// SuppressEvents is reset in finally, so events resume even if the rebuild throws.
				SuppressEvents = true;
				definition.RestrictBlockCatalogues(catalogue, catalogue2);

				var setting1 = SelraTorFunctionBlockConfiguration.GetSettingDataTable(catalogue);
				var setting2 = SelraTorFunctionBlockConfiguration.GetSettingDataTable(catalogue2);

				var connectorCatalogues = definition.ConnectorCatalogues.ToArray();
				var configValue = SelraTorFunctionBlockConfiguration.GetSettingPipeString(catalogue2);

				foreach (var fb in fbs) {
					var newFb = this.AddFunctionBlock(catalogue2, fb.Name, fb.Client, fb.Parent,
					                                  fbLayers.ContainsKey(fb) ? fbLayers[fb].ToArray() : null);
					// Keeping ID and IDSimple lets references made to the old block resolve to the
					// new one.
					newFb.ID = fb.ID;
					newFb.IDSimple = fb.IDSimple;
					newFb.CloneProperties(fb, true);

					// Each old input is mapped through the definition's connector relations to a
					// connector name in the new block; inputs with no relation or no matching
					// connector are dropped.
					foreach (var coni in fb.ConnectorInputs) {
						SelraTorConnectorCatalogue connectorCatalogue =
							RelationItem<SelraTorConnectorCatalogue>.GetRelationItem(coni.Catalogue, connectorCatalogues);

						if (connectorCatalogue == null) {
							continue;
						}

						SelraTorConnector newConni = newFb[connectorCatalogue.Name, true];

						if (newConni == null) {
							continue;
						}

						// overwrite the old id with the new IDSimple, because ID will be generated randomly
						newConni.IDSimple = coni.IDSimple;
						newConni.Clone(coni);

						// The configuration input takes the target catalogue's setting pipe string
						// instead of the cloned value.
						if (newConni.IsFbConfig) {
							newConni.DefaultValue = configValue;
						}
					}

					foreach (var ono in fb.ConnectorOutputs) {
						SelraTorConnectorCatalogue connectorCatalogue =
							RelationItem<SelraTorConnectorCatalogue>.GetRelationItem(ono.Catalogue, connectorCatalogues);

						if (connectorCatalogue == null) {
							continue;
						}

						SelraTorConnector newOno = newFb.GetConnectorOutputByName(connectorCatalogue.Name);

						if (newOno == null) {
							continue;
						}

						// overwrite the old id with the new IDSimple, because ID will be generated randomly
						newOno.IDSimple = ono.IDSimple;
						newOno.Clone(ono);

						// Runs after Clone, so non-system outputs end up with the target
						// catalogue's default, not the old value.
						if (!newOno.IsSystem) {
							newOno.DefaultValue = newOno.Catalogue.DefaultValue;
						}
					}

					// Both setting tables are passed so the definition can map settings from the
					// old block to the new one.
					ApplyReplaceDefinition(definition, fb, newFb, setting1, setting2);

					newFbs.Add(newFb);
				}

				if (setting1 != null) {
					setting1.Dispose();
					setting1 = null;
				}

				if (setting2 != null) {
					setting2.Dispose();
					setting2 = null;
				}

				// A variable is recreated only when both connectors are found by IDSimple and no
				// variable yet joins them; if either is missing, equalConnectorCatalog stays true
				// and the link is skipped.
				foreach (var layerLink in layerLinks) {
					var source = GetConnectorById(layerLink.Source.IDSimple);
					var target = GetConnectorById(layerLink.Destination.IDSimple);

					bool equalConnectorCatalog = true;

					if (source != null && target != null) {
						equalConnectorCatalog = ValidateVariableExist(source, target);
					}

					if (equalConnectorCatalog) {
						continue;
					}

					SelraTorVariable var = CreateVariable(source, target, layerLink.Hidden, layerLink, false);

					// Control points are copied so the routing of the recreated variable matches
					// the old one.
					var.ControlPoints = layerLink.ControlPoints;

					newVariables.Add(var);
				}

				foreach (var containerLink in containerFlags) {
					foreach (var containerFlag in containerLink.Value) {
						// Flags whose connector no longer exists are dropped; the rest are
						// re-added to the container and their settings cloned onto the new flag.
						var connector = GetConnectorById(containerFlag.Connector.IDSimple);

						if (connector == null) {
							continue;
						}

						containerLink.Key.AddConnectors(connector);
						containerLink.Key.GetContainerFlag(connector).Clone(containerFlag);
					}
				}

				foreach (var jumpLabels in labels) {
					// The block is looked up by name because the dictionary key may be the deleted
					// block object, not its replacement.
					var designBlock = this.GetDesignBlockByName(jumpLabels.Key.Name);

					if (designBlock == null) {
						continue;
					}

					foreach (var jumpLabel in jumpLabels.Value) {
						var connector = GetConnectorById(jumpLabel.Connector.IDSimple);
						// A label is restored only if its connector still exists and still faces
						// the same direction.
						bool isNullOrConnectorDiff = connector == null || connector.IsInput != jumpLabel.IsInput;

						if (isNullOrConnectorDiff) {
							continue;
						}

						// When the target connector was not recreated, the recorded target object
						// is used as it stands.
						var target = GetConnectorById(jumpLabel.Target.IDSimple);

						if (target == null) {
							target = jumpLabel.Target;
						}

						var relation = designBlock.GetJumpLabel(connector, target);

						if (relation == null) {
							continue;
						}

						relation.Clone(jumpLabel, false);
					}
				}
			} finally {
				SuppressEvents = false;

				// Runs even after a failure, for the blocks created up to that point.
				foreach (var fb in newFbs) {
					OpenLayers(fb);

					// Each new block is designed on every layer it belongs to, or on the active
					// layer when it has none; with neither, it is not designed here.
					if (fb.Layers != null && Enumerable.Any<SelraTorLayer>(fb.Layers)) {
						var enumerator = fb.Layers.GetEnumerator();

						try {
							while (enumerator.MoveNext()) {
								var layer = enumerator.Current;

								Design(layer, new DesignBlock[] { fb });
							}
						} finally {
							if (enumerator != null) {
								enumerator.Dispose();
							}
						}

					} else if (ActiveLayer != null) {
						Design(ActiveLayer, new DesignBlock[] { fb });
					}
				}

				// New variables are designed in one call after all blocks are designed.
				if (newVariables.Count > 0) {
					DesignVariables(newVariables.ToArray());
				}
			}
		}
	}
}
