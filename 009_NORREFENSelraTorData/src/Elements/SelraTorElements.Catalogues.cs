using System;
using System.Linq;
using System.Collections.Generic;
using System.Xml.Serialization;
using NORREFEN.SelraTor.Interface.Enums;

namespace NORREFEN.SelraTor.Data.Elements
{
	public sealed partial class SelraTorElements
	{
		#region "Deletes"

		/// <summary>
		/// Method to delete a catalogue and all related information
		/// If one driver is to be deleted that driver will be deleted.
		/// If one catalogue reference a deleted driver then this reference will be deleted.
		/// </summary>
		/// <param name="catalogue">SelraTorFunctionBlockCatalogue</param>
		public void DeleteCatalogue(SelraTorFunctionBlockCatalogue catalogue)
		{
			var numberInputs = 0;
			var numberOitputs = 0;
			var result = false;

			// Validazione che il catalogo non sia collegato a nessun driver.
			var driverInUse = ValidateCatalogueInUse(catalogue);

			// The in-use check throws before anything is removed, so a catalogue still referenced
			// stays fully intact.
			if (driverInUse) throw new ArgumentException(Res.str008);

			// The category is removed outside the try block, so it stays removed even if a later
			// removal step throws.
			DeleteCatalogueCategory(catalogue);

			try
			{
				// Cancellazione del driver
				if (catalogue.IsDriver)
				{
					// A driver shared with other catalogues is kept. Result is true only when the
					// driver itself was removed, and it is passed on to the redesign.
					if ((!ValidateDriverInUse(catalogue.Driver)))
					{
						mElementDrivers.Remove(catalogue.Driver);
						result = true;
					}
				}
				mElementFunctionBlockCatalogues.Remove(catalogue);

				// Cancellazione degli inputs or outputs
				while (numberInputs < catalogue.ConnectorInputs.Count())
				{
					mElementConnectorCatalogues.Remove(catalogue.ConnectorInputs.ElementAt(numberInputs));
					numberInputs++;
				}

				while (numberOitputs < catalogue.ConnectorOutputs.Count())
				{
					mElementConnectorCatalogues.Remove(catalogue.ConnectorOutputs.ElementAt(numberOitputs));
					numberOitputs++;
				}
			}
			finally
			{
				// The redesign runs in finally, so clients are told to redraw even when removal
				// stops partway.
				RaiseFunctionBlockDeleted(catalogue, result);
			}
		}

		public void DeleteCategory(string category)
		{
			// Blank or unknown category names are ignored and raise no error.
			if (!(string.IsNullOrWhiteSpace(category)))
			{
				if (mElementCategories.Contains(category))
				{
					mElementCategories.Remove(category);
				}
			}
		}

		public void DissolveContainer(SelraTorContainer container)
		{
			container.Dissolve();
		}

		#endregion

		#region "Import"

		/// <summary>
		/// Funzione di validazione del punto di start.
		/// </summary>
		private static System.Drawing.PointF GetXYPosition(System.Drawing.PointF a, System.Drawing.PointF b)
		{
			var c = (a.X < b.X || a.Y < b.Y);

			return c ? a : b;
		}

		/// <summary>
		/// Method ImportCatalogues loads a Catalogue XML file and extends the Function Block Catalogue 
		/// </summary>
		/// <param name="fileName">Existing filename of a Catalogue XML file</param>
		public void ImportCatalogues(string fileName)
		{
			var cache = LoadFile(fileName);
			// A missing file result, a null list or an empty list returns early, and no flush is
			// sent.
			var isempty = cache == null || cache.ElementFunctionBlockCatalogues == null || !cache.ElementFunctionBlockCatalogues.Any();

			if (isempty) return;

			try
			{
				foreach (var catalogue in cache.ElementFunctionBlockCatalogues)
				{
					// Null entries are skipped. An unnamed or already existing catalogue throws
					// instead, which stops the loop; catalogues imported before it stay imported.
					if (catalogue != null)
					{
						// False defers the flush so the whole batch is flushed once below.
						InvokeImportCatalogue(catalogue, false);
					}
				}
			}
			finally
			{
				// In finally, so catalogues imported before a failure are still redrawn.
				RaiseConfigurationChanged();
			}
		}


		/// <summary>
		/// Method to import Catalogue information of a Function Block
		/// </summary>
		/// <param name="catalogue">SelraTorFunctionBlockCatalogue</param>
		public void ImportCatalogue(SelraTorFunctionBlockCatalogue catalogue)
		{
			// import catalogue is a single catalouge so there is a need always for a flush.
			InvokeImportCatalogue(catalogue, true);
		}


		/// <summary>
		/// PrivateMethod for reusable code for method "ImportCatalogues" and "ImportCatalogue"
		/// </summary>
		private void InvokeImportCatalogue(SelraTorFunctionBlockCatalogue catalogue, bool designflush)
		{
			if (!String.IsNullOrWhiteSpace(catalogue.Name))
			{
				if ((!ValidateCatalogueExist(catalogue)))
				{
					// The category is added outside the try block and is not undone if a later
					// step throws.
					AddCatalogueCategory(catalogue);

					SelraTorDriver driver = null;

					try
					{
						mElementFunctionBlockCatalogues.Add(catalogue);
						foreach (var connectInput in catalogue.ConnectorInputs)
						{
							mElementConnectorCatalogues.Add(connectInput);
						}
						foreach (var connectOutput in catalogue.ConnectorOutputs)
						{
							mElementConnectorCatalogues.Add(connectOutput);
						}

						if (catalogue.IsDriver)
						{
							// Drivers are matched by name, so catalogues that share a driver end
							// up sharing one instance.
							driver = GetDriverByName(catalogue.Driver.Name);

							if (driver == null)
							{
								mElementDrivers.Add(catalogue.Driver);
							}
							else
							{
								// The catalogue is pointed at the existing driver instead of its
								// own copy.
								catalogue.Driver = driver;
							}
						}
					}
					finally
					{
						// Here the actual redesing happens, redesign everything
						RaiseFunctionBlockAdded(catalogue, driver == null && catalogue.IsDriver, designflush);
					}
				}
				else
				{
					throw new ArgumentException(Res.str007);
				}
			}
			else
			{
				throw new ArgumentException(Res.str006);
			}
		}

		#endregion

		#region "Rename"

		public void RenameDesignBlock(DesignBlock designBlock, string name)
		{
			designBlock.Rename(name);
		}

		#endregion

		#region "Save/Load"

		public void Serialize(string fileName)
		{
			Serialize(this, fileName, true);
		}

		#endregion

		#region "Private Methods/Delete"

		/// <summary>
		/// PrivateMethod for reusable code for Delete Connectors and other connected objects
		/// </summary>
		/// <param name="argv">params of SelraTorConnector</param>
		/// <param name="webRedesigned">True false if a webapplication redesign is needed</param>
		private void DeleteConnectors(bool webRedesigned, params SelraTorConnector[] argv)
		{
			// An empty argument list returns without any redesign or signal delete.
			if (argv.Length == 0)
			{
				return;
			}

			var lvl = new List<SelraTorVariable>();

			for (var i = 0; i < argv.Length; i++)
			{
				var inconnor = argv[i];

				if (inconnor != null)
				{
					mElementConnectors.Remove(inconnor);
					lvl.AddRange(inconnor.Variables);
				}
			}

			if (webRedesigned) OnConnectorsDeleted(argv);
			// Distinct makes sure a variable shared by several connectors is signalled only once.
			RemoveVariables(webRedesigned, lvl.Distinct().ToArray());
		}

		#endregion

		#region "Private Methods/Helpers"

		/// <summary>
		/// PrivateMethod for reusable code for Dispose Connectors and other connected objects
		/// </summary>
		/// <param name="designBlock">DesignBlock</param>
		internal void DisposeLayer(DesignBlock designBlock)
		{
			var hasLayer = designBlock.Layers.Any();
			if (!hasLayer)
			{
				if (mNotAssignedLayer == null) return;

				mNotAssignedLayer.RemoveDesignBlocks(designBlock);
				return;
			}

			// A copy of Layers is looped over, so the loop does not enumerate the live collection
			// while each layer removes the block.
			var layers = designBlock.Layers.ToArray();
			for (var i = 0; i < layers.Length; i++)
			{
				var layer = layers[i];

				var nullLayer = layer == null;

				if (!nullLayer)
				{
					layer.RemoveDesignBlocks(designBlock);
				}
			}
		}

		public static IEnumerable<SelraTorFunctionBlockCatalogue> GetCatalogues(IEnumerable<DesignItem> designItems, bool ignoreChildrens = false)
		{
			// Null or empty input gives an empty sequence, never null.
			if (designItems == null || (!designItems.Any())) return Enumerable.Empty<SelraTorFunctionBlockCatalogue>();

			var uniqueCatalogues = new List<SelraTorFunctionBlockCatalogue>();

			foreach (SelraTorFunctionBlock funcblock in GetFunctionBlocks(designItems, ignoreChildrens)) 
			{
				// This keeps the first-seen order. Contains is linear, so the cost grows
				// quadratically with the number of blocks.
				if ((!uniqueCatalogues.Contains(funcblock.Catalogue)))
				{
					uniqueCatalogues.Add(funcblock.Catalogue);
				}
			}
			return uniqueCatalogues;
		}

		public static IEnumerable<SelraTorFunctionBlock> GetFunctionBlocks(DesignItem designItem, bool ignoreChildrens = false)
		{
			// All validation is done in the next method.
			return GetFunctionBlocks(new List<DesignItem>() { designItem }, ignoreChildrens);
		}

		#endregion

		#region "Private Methods/Updateing/Redesigning"

		private void InvokeVendorRedesignAll()
		{
			// The async redesign tasks are not awaited, so this returns once every call has
			// started, not when the clients finish redrawing.
			System.Threading.Tasks.Parallel.ForEach(mElementClients, item => RaiseClientModified(item));
		}

		#endregion
	}
}
