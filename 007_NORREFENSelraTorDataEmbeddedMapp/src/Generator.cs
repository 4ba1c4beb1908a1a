/*
 * Turns one SelraTorClient from a deserialized SelraTorElements configuration into a Mapping of
 * embedded tables, then writes it out as loose files or packs it into a container.
 * RequestClientFromUser and GetClient load the configuration file and pick a client, either by
 * dialog or by Id. GenerateFiles passes that client to Generate and saves the resulting Mapping,
 * and GenerateContainer wraps GenerateFiles in a temporary folder. Generate walks the client's
 * function blocks in order and gives each one a call table entry, a config entry and a dynamically
 * built image class, recording every connection as link entries whose offsets are resolved once
 * the classes exist. Values crossing the client boundary or feeding visualization pass through a
 * shared cache class placed before all block images. Deserialization and save failures come back
 * through errorMessage with a null or false result, while checked overflows and failed lookups
 * surface as exceptions.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection.Emit;
using System.Runtime.InteropServices;
using NORREFEN.Common;
using NORREFEN.Common.Runtime.InteropServices;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.CANConfguration;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Container;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Entries;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.Elements.Tables.Interfaces;
using NORREFEN.SelraTor.Data.EmbeddedMappingGenerator.EmbeddedEnums;
using NORREFEN.SelraTor.Data.Elements;
using NORREFEN.SelraTor.Data.PBXCommon;
using NORREFEN.SelraTor.Data.PBXCommon.CANDataModel;
using NORREFEN.SelraTor.Data.PBXCommon.Helpers;


namespace NORREFEN.SelraTor.Data.EmbeddedMappingGenerator
{
	/// <summary>
	/// Holds no mutable state of its own; besides constants it keeps only VersionString, so its
	/// methods can be called in any order.
	/// </summary>
	public static class Generator
	{
		#region Fields

		/// <summary>
		/// Name of the function block configuration folder.
		/// </summary>
		private const string CONFIG_FILE = "FbConfig";

		/// <summary>
		/// Name of the function block configuration file.
		/// </summary>
		private const string CONFIG_FILE_NAME = "FBCFG.AFC";

		/// <summary>
		/// The name of the Debug folder.
		/// </summary>
		public const string DefaultDebugFolderName = "Debug";

		/// <summary>
		/// Contains the current version if this component
		/// </summary>
		public static readonly string VersionString;

		#endregion
		#region Private Constructor

		/// <summary>
		/// Runs once before Generator is first used, so VersionString is set before anything can
		/// read it.
		/// </summary>
		static Generator()
		{
			// Version.ToString gives the dotted form of the executing assembly's version.
			VersionString = System.Reflection.Assembly.GetExecutingAssembly().GetName().Version.ToString();
		}
		#endregion

		/// <summary>
		/// Opens the selection dialog with no client preselected; the 0 passed along is ignored
		/// because isClientToSelect is false.
		/// </summary>
		public static SelraTorClient RequestClientFromUser(string configFile, System.Windows.Forms.IWin32Window owner, out string errorMessage)
		{
			return RequestClientFromUserHelper(configFile, owner, false, 0, out errorMessage);
		}

		/// <summary>
		/// Opens the selection dialog with the client whose Id equals clientIdToSelect already
		/// preselected.
		/// </summary>
		public static SelraTorClient RequestClientFromUser(string configFile, System.Windows.Forms.IWin32Window owner, int clientIdToSelect, out string errorMessage)
		{
			return RequestClientFromUserHelper(configFile, owner, true, clientIdToSelect, out errorMessage);
		}

		/// <summary>
		/// Returns the client chosen in the dialog, or null. A null result with errorMessage still
		/// null means the dialog was closed without OK. A null result with errorMessage set means
		/// the file could not be deserialized, and the message then holds the full exception text
		/// including the stack trace.
		/// </summary>
		private static SelraTorClient RequestClientFromUserHelper(string configFile, System.Windows.Forms.IWin32Window owner, bool isClientToSelect, int clientIdToSelect, out string errorMessage)
		{
			SelraTorElements selraTorElements = null;
			SelraTorClient result = null;
			bool doNotShow;

			errorMessage = null;

			#region Try to deserialize given file into SelraTorElements

			try
			{
				selraTorElements = SelraTorElements.Deserialize(configFile);
			}
			catch (Exception ex)
			{
				errorMessage = ex.ToString();
				return null;
			}
			#endregion

			// The using block disposes the dialog, but only after SelectedClient has been read.
			using (var DlgSelect = new DlgSelectSelraTorClient(selraTorElements))
			{
				if (isClientToSelect)
				{
					// FirstOrDefault gives null when no client has that Id, so the dialog opens
					// with nothing preselected instead of failing. If several clients share the
					// Id, the first one in ElementClients wins.
					DlgSelect.SelectedClient = selraTorElements.ElementClients.Where(X => X.Id == clientIdToSelect).FirstOrDefault();
					// Any dialog result other than OK, such as Cancel or closing the window,
					// counts as not confirmed.
					doNotShow = !(DlgSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK);
				}
				else
				{
					doNotShow = !(DlgSelect.ShowDialog() == System.Windows.Forms.DialogResult.OK);
				}

				if (doNotShow)
				{
					return null;
				}

				result = DlgSelect.SelectedClient;
			}

			return result;
		}

		/// <summary>
		/// Loads the configuration and returns the client with the given Id, without any UI. It
		/// returns null both on a load failure (errorMessage set) and when no client has that Id
		/// (errorMessage null), so callers must check errorMessage to tell the two cases apart.
		/// </summary>
		public static SelraTorClient GetClient(string configFile, int clientId, out string errorMessage)
		{
			SelraTorElements selraTorElements;

			errorMessage = null;

			#region Try to deserialize given file into SelraTorElements

			try
			{
				selraTorElements = SelraTorElements.Deserialize(configFile);
			}
			catch (Exception ex)
			{
				errorMessage = ex.ToString();
				return null;
			}
			#endregion

			return selraTorElements.ElementClients.Where(x => x.Id == clientId).FirstOrDefault();
		}

		/// <summary>
		/// LinkDemand requires the immediate caller to hold unmanaged-code permission under code
		/// access security. Writes the Mapping built by Generate into outputFolderName. With
		/// generateDebugInformation set, debug output goes to a Debug subfolder; otherwise
		/// SaveToFiles receives null as the debug folder. Returns false if Generate returns null or
		/// SaveToFiles fails, with errorMessage taken from the step that failed.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		public static bool GenerateFiles(SelraTorClient client, string outputFolderName, bool generateDebugInformation, out string errorMessage)
		{
			string debugFolderName = null;
			Mapping map;

			if (generateDebugInformation)
			{
				debugFolderName = Path.Combine(outputFolderName, DefaultDebugFolderName);
			}

			map = Generate(client, out errorMessage);

			if (map == null)
			{
				return false;
			}

			if (!map.SaveToFiles(outputFolderName, debugFolderName, out errorMessage))
			{
				return false;
			}

			return true;
		}

		/// <summary>
		/// Generates the files into a fresh temporary folder, packs them into outputContainerName,
		/// and removes the temporary folder in every case, even when an exception escapes. Only
		/// files at the top level of that folder go into the container, because Directory.GetFiles
		/// without a search option does not descend into subfolders such as Debug.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		public static bool GenerateContainer(SelraTorClient client, string outputContainerName, bool generateDebugInformation, out string errorMessage)
		{
			// Generate files into temporary folder
			string tmpFolder = Globals.GetUniquePath();
			bool HadError;

			string copyConfigFrom;
			string copyConfigTo;

			try
			{
				// The out parameter makes errorMessage definitely assigned here, which is what
				// allows it to be passed by ref to FileContainer.Create below.
				HadError = !Generator.GenerateFiles(client, tmpFolder, generateDebugInformation, out errorMessage);

				if (HadError)
				{
					return false;
				}

				#region Save container file and copy the generated configuration
				if (!NORREFEN.Data.Embedded.FileContainer.FileContainer.Create(outputContainerName, Directory.GetFiles(tmpFolder), 2, ref errorMessage))
				{
					return false;
				}

				// The configuration copy is made only for debug runs; the finally block still
				// deletes the temporary folder when returning here.
				if (!generateDebugInformation)
				{
					return true;
				}

				// This path is the copy target: a folder named by CONFIG_FILE_NAME in the same
				// directory as the container.
				copyConfigFrom = Path.Combine(Path.GetDirectoryName(outputContainerName), CONFIG_FILE_NAME);
				// Copy source: the folder named by CONFIG_FILE inside the temporary output, used
				// only if it exists.
				copyConfigTo = Path.Combine(tmpFolder, CONFIG_FILE);

				// The old target is removed first so that stale files from an earlier run do not
				// survive. If the source folder is absent, the target is simply left deleted.
				if (Directory.Exists(copyConfigFrom))
				{
					Directory.Delete(copyConfigFrom, true);
				}

				if (Directory.Exists(copyConfigTo))
				{
					Directory.CreateDirectory(copyConfigFrom);
					SaveLoadHelper.CopyDirectoryContent(copyConfigTo, copyConfigFrom);
				}
				#endregion

				return true;
			}
			finally
			{
				// Always delete folder
				try
				{
					// Cleanup errors are swallowed so they cannot replace the return value or an
					// exception already propagating from the try block.
					Directory.Delete(tmpFolder, true);
				}
				catch (Exception)
				{
					// Continue
				}
			}
		}

		/// <summary>
		/// Builds the whole Mapping for one client in a single pass over client.FunctionBlocks.
		/// Block order decides each block's local id (0, 1, 2, ...) and its position in the call
		/// table, the config area and the image. errorMessage is null on every return; problems
		/// surface as exceptions instead, such as OverflowException from the checked conversions or
		/// InvalidOperationException when PBXInformation has no entry for a client that has CAN
		/// configuration.
		/// </summary>
		[System.Security.Permissions.SecurityPermissionAttribute(System.Security.Permissions.SecurityAction.LinkDemand, Flags = System.Security.Permissions.SecurityPermissionFlag.UnmanagedCode)]
		public static Mapping Generate(SelraTorClient client, out string errorMessage)
		{
			#region Tables to fill
			CallTable callTable = new CallTable();
			LinkTableGlobal linkTableGlobal = new LinkTableGlobal();
			FunctionBlockConfigs fbConfigTable = new FunctionBlockConfigs();
			#endregion

			#region Used to determine the fill status during creation of some internal stuff
			// Pairs the two sightings of an internal connection. The block met first stores its
			// half here, keyed by the variable; the block met second takes that half out and
			// builds the combined link entry. Variables still left here after the loop were never
			// matched and produce no link entry.
			Dictionary<SelraTorVariable, VariableCallTableEntryTempContainer> variablesCallTableEntries = new Dictionary<SelraTorVariable, VariableCallTableEntryTempContainer>();
			// Collects one dynamic class per block, in block order, plus the shared cache class.
			DefaultFunctionBlockImage defaultFunctionBlockImage = new DefaultFunctionBlockImage();
			#endregion

			#region Offsets
			// Incremented after each block with a checked cast, so 65536 or more blocks throw
			// OverflowException.
			ushort localFunctionBlockId = 0;			// Also Index into global table
			// Running byte offset of the current block's image, counted without the cache; after
			// the loop, cacheSize is added to every stored copy of it.
			uint localFullImageOffset = 0;				// Also Index into global table
			// Example: config blocks of 10 and 6 bytes get offsets 0 and 10, and the final 16
			// becomes SysIdx.FunctionBlockConfigSize.
			uint localConfigOffset = 0;					// Also Index into global table
			// Stays 0 when no block needs the cache, and in that case no offset is shifted.
			uint cacheSize = 0;
			// Sum of the per-block memory sizes from Globals.GetFunctionBlockCatalogMemorySize; it
			// becomes SysIdx.FunctionBlockMemorySize.
			uint localFBMemOffset = 0;
			#endregion

			#region Variables
			// Shared across all blocks: every cache slot created for external and visu inputs, in
			// creation order, later turned into one cache class.
			List<ClassFieldDetails> cacheFields = new List<ClassFieldDetails>();
			// Entries whose source or destination field lies in the cache. Their offsets can only
			// be resolved after the loop, once the cache class exists.
			List<ISourceImageOffsetContainer> cacheSourceEntries = new List<ISourceImageOffsetContainer>();
			List<IDestinationImageOffsetContainer> cacheDestinationEntries = new List<IDestinationImageOffsetContainer>();

			// Recreated for each block. linkTablesInternalInput collects entries whose source
			// field lies in this block's image, and linkTablesInternalOutput collects those whose
			// destination field does.
			List<ClassFieldDetails> fieldsOfTheClass;
			List<ISourceImageOffsetContainer> linkTablesInternalInput;
			List<IDestinationImageOffsetContainer> linkTablesInternalOutput;
			CANConfigModel canConfig;
			bool canDefinedForClient;
			// Maps a CAN output function block to its CANSignal_Out_SIG; it stays null when the
			// client has no CAN configuration.
			Dictionary<SelraTorFunctionBlock, CANSignal_Out_SIG> out_SIG_SIG_FB;
			ConfigurationFile configurationFile;

			LinkTableInternalInput linkTabInternal;
			LinkTableExternalInput linkTabExternalInput;
			LinkTableExternalInputVisu linkTabExternalInputVisu;
			LinkTableExternalOutput linkTabExternalOutput;
			LinkTableExternalOutputVisu linkTabExternalOutputVisu;
			ConnectorTableLoggingEnabled connectorDataLogEnabled;

			uint externalOutputSize;
			uint externalOutputVisuSize;

			Mapping result;
			#endregion

			errorMessage = null;

			// Get data for CAN configuration
			canConfig = CANConfigModel.Load(client);
			// A null model from CANConfigModel.Load turns off every CAN step below.
			canDefinedForClient = canConfig != null;

			out_SIG_SIG_FB = null;
			configurationFile = null;

			if (canDefinedForClient)
			{
				out_SIG_SIG_FB = new Dictionary<SelraTorFunctionBlock, CANSignal_Out_SIG>();
				configurationFile = new ConfigurationFile();
				configurationFile.Model = canConfig;
				// First throws InvalidOperationException if PBXInformation.Infos has no entry for
				// this client's Id.
				configurationFile.PID = PBXInformation.Infos.Where(x => x.ClientId == client.Id).First().PID;

				foreach (KeyValuePair<CANSignal, SelraTorFunctionBlock> signalBlock in SaveLoadHelper.GetFunctionBlocksForSignals(canConfig.GetOutputSignalsWithFbs().ToList(), SaveLoadHelper.GetListOfCANOutBlocks(client)))
				{
					// Only Out_SIG signals that were matched to a block are kept.
					if (signalBlock.Key is CANSignal_Out_SIG && signalBlock.Value != null)
					{
						// If two signals map to the same block, the later one overwrites the
						// earlier.
						out_SIG_SIG_FB[signalBlock.Value] = (CANSignal_Out_SIG)signalBlock.Key;
					}
				}
			}

			#region Function Blocks
			// Each pass lays out one block: its call table entry, its config entry, image fields
			// from input connectors and then output connectors, and finally the offsets for the
			// next block. So in each image class the input fields come before the output fields.
			foreach (SelraTorFunctionBlock block in client.FunctionBlocks)
			{
				#region CallTable
				// Records where this block's config, image and memory start, using the running
				// offsets before this block's own sizes are added.
				CallTableEntryContainer callTableEntry = new CallTableEntryContainer(block) { Entry = { LocalConfigOffset = localConfigOffset, LocalFullImageOffset = localFullImageOffset, FBMemOffset = localFBMemOffset } };
				callTable.Entries.Add(callTableEntry);			// Add new entry to call table
				#endregion

				#region FBConfig Table
				FunctionBlockConfig fBConfig = new FunctionBlockConfig(block, localFunctionBlockId); // This initializes the fbconfig structure
				// The checked cast makes a config block over 65535 bytes throw. This length is
				// also the IOLength for FbConfig connectors, which carry the whole config block
				// rather than a single value.
				ushort lengthOfThisConfigBlock = checked((ushort)fBConfig.GetBytes().Length);
				fbConfigTable.Entries.Add(fBConfig);
				#endregion

				#region Get the FieldsOfTheClass of one Function Block
				fieldsOfTheClass = new List<ClassFieldDetails>();
				linkTablesInternalInput = new List<ISourceImageOffsetContainer>();
				linkTablesInternalOutput = new List<IDestinationImageOffsetContainer>();

				// The cast to DesignBlock throws InvalidCastException for any other block type.
				foreach (SelraTorConnector trgtConnector in ((DesignBlock)block).ConnectorInputs)
				{
					bool isFbConfig = trgtConnector.IsFbConfig;

					#region Add field of the input connector
					DataTypeInformation trgtDatatypeInput = Globals.GetEmbeddedDataType(trgtConnector.Catalogue);
					ushort trgtLengthInput = Globals.GetDataTypeLength(trgtDatatypeInput);
					ConnectorPoolingModes trgtPoolingModeInput = Globals.GetEmbeddedPoolingMode(trgtConnector.PoolingMode);

					// Every input connector gets one field in the block image, connected or not,
					// initialized from the connector's own value.
					ClassFieldDetails trgtFieldInput = new ClassFieldDetails(Globals.GetClrType(trgtDatatypeInput.EmbeddedDataType), Globals.GetValue(trgtConnector, trgtDatatypeInput));
					// Special handling for strings (length in table is always the max size
					bool isString = trgtDatatypeInput.EmbeddedDataType == ConnectorDataTypes.String;
					if (isString)
					{
						trgtFieldInput.SizeConst = trgtDatatypeInput.MaxLength;
					}

					fieldsOfTheClass.Add(trgtFieldInput);
					#endregion

					#region Add it to the link table
					foreach (SelraTorVariable variable in trgtConnector.Variables)
					{
						// A connection is internal when both blocks belong to the same client;
						// otherwise the value arrives through the cache.
						bool sourceIsInternal = block.Client == variable.Source.FunctionBlock.Client;
						if (sourceIsInternal)
						{
							#region Source within the same client
							// Second sighting: the source block, met earlier in the loop, left its
							// half with the source id and image offset, and the current block
							// fills in the destination side.
							if (variablesCallTableEntries.ContainsKey(variable))
							{
								// The source block was already handled
								VariableCallTableEntryTempContainer tmpTable = variablesCallTableEntries[variable];
								// Removing the pair stops a variable from producing more than one
								// combined entry.
								variablesCallTableEntries.Remove(variable);

								LinkTableGlobalEntryContainer entryInternal =
									new LinkTableGlobalEntryContainer(variable, typeof(LinkTableInternalInput))
									{
										Entry =
										{
											IODetails =
											{
												IOType = trgtDatatypeInput.EmbeddedDataType,
												IOSubType = trgtDatatypeInput.EmbeddedSubDataType,
												PoolingMode = trgtPoolingModeInput,
												EvenEnabled = false,
												IOLength = isFbConfig ? lengthOfThisConfigBlock : trgtLengthInput
											},
											SourceLocalFunctionBlockId = tmpTable.SourceLocalFunctionBlockId,
											SourceLocalFullFunctionBlockImageOffset = tmpTable.SourceLocalFullFunctionBlockImageOffset,
											DestinationLocalFunctionBlockId = localFunctionBlockId
										},
										DestinationBlockImageStart = localFullImageOffset,
										FieldForDestinationImageOffset = trgtFieldInput
									};

								linkTableGlobal.Entries.Add(entryInternal);
								// Listed as a destination-side entry so that its offset is
								// resolved against this block's class once that class is built.
								linkTablesInternalOutput.Add(entryInternal);
							}
							else
							{
								/* Info: This may look like a long workaround. But simplyfies the creation of the link tables to FULL images, since this is the central information and common code */
								VariableCallTableEntryTempContainer newEntry = new VariableCallTableEntryTempContainer(variable, callTableEntry, 0, 0, 0, localFunctionBlockId, 0) { DestinationBlockImageStart = localFullImageOffset, FieldForDestinationImageOffset = trgtFieldInput };
								// First sighting: stores this block's destination half for the
								// source block, later in the loop, to complete. The temporary
								// container goes only into the per-block list and never into
								// linkTableGlobal, so only the combined entry is later shifted by
								// the cache size.
								variablesCallTableEntries.Add(variable, newEntry);
								linkTablesInternalOutput.Add(newEntry);
							}
							#endregion
						}
						else
						{
							#region External Source (passed through the cache)
							// The cache slot is initialized from the remote source connector's
							// value, not from this input's own value.
							ClassFieldDetails cacheField = new ClassFieldDetails(Globals.GetClrType(trgtDatatypeInput.EmbeddedDataType), Globals.GetValue(variable.Source, trgtDatatypeInput));
							if (isString)
							{
								cacheField.SizeConst = trgtDatatypeInput.MaxLength;
							}

							cacheFields.Add(cacheField);

							// First hop: the external value is written into the cache slot. The
							// destination start is 0 because cache addresses count from the image
							// start, where the cache lies.
							LinkTableGlobalEntryContainer entryInput =
								new LinkTableGlobalEntryContainer(variable, typeof(LinkTableExternalInput))
								{
									Entry =
									{
										IODetails =
										{
											IOType = trgtDatatypeInput.EmbeddedDataType,
											IOSubType = trgtDatatypeInput.EmbeddedSubDataType,
											PoolingMode = trgtPoolingModeInput,
											EvenEnabled = false,
											IOLength = isFbConfig ? lengthOfThisConfigBlock : trgtLengthInput
										},
										DestinationLocalFunctionBlockId = localFunctionBlockId
									},
									IsDestinationAddressCacheAddress = true,
									DestinationBlockImageStart = 0,
									FieldForDestinationImageOffset = cacheField
								};

							linkTableGlobal.Entries.Add(entryInput);
							cacheDestinationEntries.Add(entryInput);

							// Second hop: an internal entry copies the cache slot into this
							// block's input field, so each external source variable yields a chain
							// of two entries.
							LinkTableGlobalEntryContainer entryFromCache =
								new LinkTableGlobalEntryContainer(variable, typeof(LinkTableInternalInput))
								{
									Entry =
									{
										IODetails =
										{
											IOType = trgtDatatypeInput.EmbeddedDataType,
											IOSubType = trgtDatatypeInput.EmbeddedSubDataType,
											PoolingMode = trgtPoolingModeInput,
											EvenEnabled = false
										},
										DestinationLocalFunctionBlockId = localFunctionBlockId
									},
									IsSourceAddressCacheAddress = true,
									SourceBlockImageStart = 0,
									FieldForSourceImageOffset = cacheField,
									DestinationBlockImageStart = localFullImageOffset,
									FieldForDestinationImageOffset = trgtFieldInput
								};

							// IOLength is set after the initializer rather than inside it, but it
							// ends up with the same value as in the sibling entries.
							entryFromCache.Entry.IODetails.IOLength = isFbConfig ? lengthOfThisConfigBlock : trgtLengthInput;

							linkTableGlobal.Entries.Add(entryFromCache);
							cacheSourceEntries.Add(entryFromCache);
							linkTablesInternalOutput.Add(entryFromCache);
							#endregion
						}
					} // foreach (SelraTorVariable variable in trgtConnector.Variables)
					#endregion

					#region Source Visu
					// Event-enabled inputs get their own cache slot, fed by an external visu entry
					// and then copied into the block field. This follows the same two-hop pattern
					// as external sources but is keyed by the connector's IDSimple.
					if (trgtConnector.EventEnabled)
					{
						ClassFieldDetails visuCacheField = new ClassFieldDetails(Globals.GetClrType(trgtDatatypeInput.EmbeddedDataType), Globals.GetValue(trgtConnector, trgtDatatypeInput));
						if (isString)
						{
							visuCacheField.SizeConst = trgtDatatypeInput.MaxLength;
						}

						cacheFields.Add(visuCacheField);

						// An IDSimple above 65535 throws OverflowException here and in the other
						// checked casts of IDSimple.
						LinkTableGlobalEntryContainer visuInputEntry =
							new LinkTableGlobalEntryContainer(checked((ushort)trgtConnector.IDSimple), typeof(LinkTableExternalInputVisu))
							{
								Entry =
								{
									DestinationLocalFunctionBlockId = localFunctionBlockId,
									IODetails =
									{
										IOType = trgtDatatypeInput.EmbeddedDataType,
										IOSubType = trgtDatatypeInput.EmbeddedSubDataType,
										PoolingMode = trgtPoolingModeInput,
										EvenEnabled = true,
										IOLength = isFbConfig ? lengthOfThisConfigBlock : trgtLengthInput
									}
								},
								IsDestinationAddressCacheAddress = true,
								DestinationBlockImageStart = 0,
								FieldForDestinationImageOffset = visuCacheField
							};

						linkTableGlobal.Entries.Add(visuInputEntry);
						cacheDestinationEntries.Add(visuInputEntry);

						LinkTableGlobalEntryContainer visuToBlockEntry =
							new LinkTableGlobalEntryContainer(checked((ushort)trgtConnector.IDSimple), typeof(LinkTableInternalInput))
							{
								Entry =
								{
									DestinationLocalFunctionBlockId = localFunctionBlockId,
									IODetails =
									{
										IOType = trgtDatatypeInput.EmbeddedDataType,
										IOSubType = trgtDatatypeInput.EmbeddedSubDataType,
										PoolingMode = trgtPoolingModeInput,
										EvenEnabled = true,
										IOLength = isFbConfig ? lengthOfThisConfigBlock : trgtLengthInput
									}
								},
								IsSourceAddressCacheAddress = true,
								SourceBlockImageStart = 0,
								FieldForSourceImageOffset = visuCacheField,
								DestinationBlockImageStart = localFullImageOffset,
								FieldForDestinationImageOffset = trgtFieldInput
							};

						linkTableGlobal.Entries.Add(visuToBlockEntry);
						cacheSourceEntries.Add(visuToBlockEntry);
						linkTablesInternalOutput.Add(visuToBlockEntry);
					}
					#endregion

					#region Logging Enabled for this connector
					// A nonzero change or cycle logging setting, or event enabling, registers the
					// connector in the logging table with its field in this block's image as the
					// source.
					if (trgtConnector.DataLogChange > 0 || trgtConnector.DataLogCycle > 0 || trgtConnector.EventEnabled)
					{
						LinkTableGlobalEntryContainer dataLogEntryInput =
							new LinkTableGlobalEntryContainer(checked((ushort)trgtConnector.IDSimple), typeof(ConnectorTableLoggingEnabled))
							{
								Entry =
								{
									IODetails =
									{
										IOType = trgtDatatypeInput.EmbeddedDataType,
										IOSubType = trgtDatatypeInput.EmbeddedSubDataType,
										EvenEnabled = false,
										IOLength = isFbConfig ? lengthOfThisConfigBlock : trgtLengthInput
									}
								},
								FieldForSourceImageOffset = trgtFieldInput,
								SourceBlockImageStart = localFullImageOffset
							};

						linkTableGlobal.Entries.Add(dataLogEntryInput);
						linkTablesInternalInput.Add(dataLogEntryInput);
					}
					#endregion

					#region CAN Output Signal
					// Applies only when this block was matched to a CAN output signal; each
					// non-system input connector of the block then becomes one OutputSignalEntry
					// that reads from its field. canDefinedForClient is checked first, so the null
					// dictionary is never touched when CAN is off.
					if (!trgtConnector.IsSystem && canDefinedForClient && out_SIG_SIG_FB.ContainsKey(block))
					{
						// Add CAN Configuration
						OutputSignalEntry cfgEntry = new OutputSignalEntry();
						cfgEntry.FieldForSourceImageOffset = trgtFieldInput;
						cfgEntry.OutputSignal = out_SIG_SIG_FB[block];
						cfgEntry.SourceBlockImageStart = localFullImageOffset;

						configurationFile.OutputSignalEntries.Add(cfgEntry);
						// Added to the source list so its offset is resolved with this block's
						// class. Because it is not in linkTableGlobal, its cache shift is applied
						// separately after the loop.
						linkTablesInternalInput.Add(cfgEntry);
					}
					#endregion
				} // foreach (SelraTorConnector trgtConnector in ((DesignBlock)block).ConnectorInputs)
				#endregion

				#region Get the FieldsOfTheClass of the output connectors of the current Function Block
				// Output connector fields follow all of the input fields in the image class.
				foreach (SelraTorConnector ownConnector in ((DesignBlock)block).ConnectorOutputs)
				{
					bool isFbConfig = ownConnector.IsFbConfig;

					DataTypeInformation effectiveDatatype = Globals.GetEmbeddedDataType(ownConnector.Catalogue);
					ushort sourceLength = Globals.GetDataTypeLength(effectiveDatatype);

					#region Add field to field list
					ClassFieldDetails field = new ClassFieldDetails(Globals.GetClrType(effectiveDatatype.EmbeddedDataType), Globals.GetValue(ownConnector, effectiveDatatype));
					// Special handling for strings (length in table is always the max size)
					bool isString = effectiveDatatype.EmbeddedDataType == ConnectorDataTypes.String;
					if (isString)
					{
						field.SizeConst = effectiveDatatype.MaxLength;
					}

					fieldsOfTheClass.Add(field);
					#endregion

					#region Targets
					foreach (SelraTorVariable variable in ownConnector.Variables)
					{
						// Mirrors the input side: internal destinations are paired through
						// variablesCallTableEntries, and external ones become
						// LinkTableExternalOutput entries.
						bool destinationIsInternal = block.Client == variable.Destination.FunctionBlock.Client;
						if (destinationIsInternal)
						{
							#region Destination within the same client
							// The destination block came earlier in block order, so its stored
							// half carries the destination id and image offset.
							if (variablesCallTableEntries.ContainsKey(variable))
							{
								// The destination block was already handled
								VariableCallTableEntryTempContainer tmpTable = variablesCallTableEntries[variable];
								variablesCallTableEntries.Remove(variable);

								// Pooling mode comes from the destination connector, matching what
								// the input side uses when it completes a pair.
								LinkTableGlobalEntryContainer entryInternal =
									new LinkTableGlobalEntryContainer(variable, typeof(LinkTableInternalInput))
									{
										Entry =
										{
											IODetails =
											{
												IOType = effectiveDatatype.EmbeddedDataType,
												IOSubType = effectiveDatatype.EmbeddedSubDataType,
												PoolingMode = Globals.GetEmbeddedPoolingMode(variable.Destination.PoolingMode),
												EvenEnabled = false,
												IOLength = isFbConfig ? lengthOfThisConfigBlock : sourceLength
											},
											SourceLocalFunctionBlockId = localFunctionBlockId,
											DestinationLocalFunctionBlockId = tmpTable.DestinationLocalFunctionBlockId,
											DestinationLocalFullFunctionBlockImageOffset = tmpTable.DestinationLocalFullFunctionBlockImageOffset
										},
										FieldForSourceImageOffset = field,
										SourceBlockImageStart = localFullImageOffset
									};

								linkTableGlobal.Entries.Add(entryInternal);
								linkTablesInternalInput.Add(entryInternal);
							}
							else
							{
								// First sighting from the source side; the destination block,
								// later in the loop, completes it.
								VariableCallTableEntryTempContainer newEntry = new VariableCallTableEntryTempContainer(variable, callTableEntry, localFunctionBlockId, 0, 0, 0, 0) { FieldForSourceImageOffset = field, SourceBlockImageStart = localFullImageOffset };
								variablesCallTableEntries.Add(variable, newEntry);
								linkTablesInternalInput.Add(newEntry);
							}
							#endregion
						}
						else
						{
							#region External Target
							// Values leaving the client are read from this block's field, and no
							// destination offset is set.
							LinkTableGlobalEntryContainer outputEntry =
								new LinkTableGlobalEntryContainer(variable, typeof(LinkTableExternalOutput))
								{
									Entry =
									{
										SourceLocalFunctionBlockId = localFunctionBlockId,
										IODetails =
										{
											IOType = effectiveDatatype.EmbeddedDataType,
											IOSubType = effectiveDatatype.EmbeddedSubDataType,
											EvenEnabled = false,
											IOLength = isFbConfig ? lengthOfThisConfigBlock : sourceLength
										}
									},
									FieldForSourceImageOffset = field,
									SourceBlockImageStart = localFullImageOffset
								};

							linkTableGlobal.Entries.Add(outputEntry);
							linkTablesInternalInput.Add(outputEntry);
							#endregion
						}
					}
					#endregion

					#region Destination Visu
					// Event-enabled outputs are also published to visualization, read straight
					// from the block field with no cache hop.
					if (ownConnector.EventEnabled)
					{
						// Add the visu Information
						LinkTableGlobalEntryContainer outputEntry =
							new LinkTableGlobalEntryContainer(checked((ushort)ownConnector.IDSimple), typeof(LinkTableExternalOutputVisu))
							{
								Entry =
								{
									SourceLocalFunctionBlockId = localFunctionBlockId,
									IODetails =
									{
										IOType = effectiveDatatype.EmbeddedDataType,
										IOSubType = effectiveDatatype.EmbeddedSubDataType,
										EvenEnabled = true,
										IOLength = isFbConfig ? lengthOfThisConfigBlock : sourceLength
									}
								},
								FieldForSourceImageOffset = field,
								SourceBlockImageStart = localFullImageOffset
							};

						linkTableGlobal.Entries.Add(outputEntry);
						linkTablesInternalInput.Add(outputEntry);
					}
					#endregion

					#region Logging Enabled for this connector
					if (ownConnector.DataLogChange > 0 || ownConnector.DataLogCycle > 0 || ownConnector.EventEnabled)
					{
						LinkTableGlobalEntryContainer dataLogEntryOutput =
							new LinkTableGlobalEntryContainer(checked((ushort)ownConnector.IDSimple), typeof(ConnectorTableLoggingEnabled))
							{
								Entry =
								{
									IODetails =
									{
										IOType = effectiveDatatype.EmbeddedDataType,
										IOSubType = effectiveDatatype.EmbeddedSubDataType,
										EvenEnabled = false,
										IOLength = isFbConfig ? lengthOfThisConfigBlock : sourceLength
									}
								},
								FieldForSourceImageOffset = field,
								SourceBlockImageStart = localFullImageOffset
							};

						linkTableGlobal.Entries.Add(dataLogEntryOutput);
						linkTablesInternalInput.Add(dataLogEntryOutput);
					}
					#endregion
				}
				#endregion

				#region Add the Fields list to the current Entry in DefaultFunctionBlockImage

				// The field list becomes a class packed to 4 bytes, and its marshalled size
				// decides where the next block's image starts.
				defaultFunctionBlockImage.ConnectorEntries.Add(DynamicClassGenerator.CreateDynamicClass(fieldsOfTheClass, PackingSize.Size4));

				#endregion

				// Resolves the offsets of this block's entries now that its class exists, skipping
				// entries with no field. The temporary pairing halves are in these lists too,
				// before their partner block reads them.
				foreach (ISourceImageOffsetContainer entry in linkTablesInternalInput.Where(x => x.FieldForSourceImageOffset != null))
				{
					entry.SetSourceLocalFullFunctionBlockId();
				}

				foreach (IDestinationImageOffsetContainer entry in linkTablesInternalOutput.Where(x => x.FieldForDestinationImageOffset != null))
				{
					entry.SetDestinationLocalFullFunctionBlockId();
				}

				#region Calculate some important offsets for the following iteration

				localFunctionBlockId = checked((ushort)(localFunctionBlockId + 1)); // Next local id
				// Adds this block's class size as adjusted by CalculateSizeAccordingAlignment for
				// 4-byte packing. The checked cast to ushort throws if one block image exceeds
				// 65535 bytes.
				localFullImageOffset = checked(localFullImageOffset + (ushort)MarshalExtensions.CalculateSizeAccordingAlignment(Marshal.SizeOf(defaultFunctionBlockImage.ConnectorEntries[defaultFunctionBlockImage.ConnectorEntries.Count - 1]), PackingSize.Size4)); // As long as we do not support data types with big sizes, this should not be an issue
				// With configs of 10 and 6 bytes, the second block's config starts at 10, even
				// when that is not a multiple of 4.
				localConfigOffset = checked(localConfigOffset + lengthOfThisConfigBlock); // Caution! This does not consider an alignment!
				localFBMemOffset = checked(localFBMemOffset + Globals.GetFunctionBlockCatalogMemorySize(block.Catalogue));
				#endregion
			}
			#endregion

			#region Create a class for the cache
			// With no cache fields, both cache entry lists are empty too, cacheSize stays 0 and no
			// offset needs shifting.
			if (cacheFields.Count > 0)
			{
				// Cache slots are resolved only here because the cache class is built from the
				// slots of all blocks.
				defaultFunctionBlockImage.CacheEntries = DynamicClassGenerator.CreateDynamicClass(cacheFields, PackingSize.Size4);

				foreach (ISourceImageOffsetContainer entry in cacheSourceEntries)
				{
					if (entry.FieldForSourceImageOffset != null)
					{
						entry.SetSourceLocalFullFunctionBlockId();
					}
				}

				foreach (IDestinationImageOffsetContainer entry in cacheDestinationEntries)
				{
					if (entry.FieldForDestinationImageOffset != null)
					{
						entry.SetDestinationLocalFullFunctionBlockId();
					}
				}

				// Cache size in bytes after alignment; it is the amount by which every block image
				// offset is shifted below.
				cacheSize = checked((uint)MarshalExtensions.CalculateSizeAccordingAlignment(Marshal.SizeOf(defaultFunctionBlockImage.CacheEntries), PackingSize.Size4)); // As long as we do not support data types with big sizes, this should not be an issue

				#region Update FullImageOffsets Relative to Image Start Offset for all Table Entries
				// We have to do this, since we do not have the cache size during creation.
				foreach (CallTableEntryContainer tblEntry in callTable.Entries)
				{
					// Example: with cacheSize 16, a block whose image started at 24 now starts at
					// 40.
					tblEntry.Entry.LocalFullImageOffset = checked(tblEntry.Entry.LocalFullImageOffset + cacheSize);
				}

				// Update the Link Tables
				foreach (LinkTableGlobalEntryContainer linkEntry in linkTableGlobal.Entries)
				{
					// Cache addresses are already relative to the image start and stay as they
					// are; every other address moves by cacheSize.
					if (!linkEntry.IsSourceAddressCacheAddress)
					{
						linkEntry.Entry.SourceLocalFullFunctionBlockImageOffset = checked(linkEntry.Entry.SourceLocalFullFunctionBlockImageOffset + cacheSize);
					}

					if (!linkEntry.IsDestinationAddressCacheAddress)
					{
						linkEntry.Entry.DestinationLocalFullFunctionBlockImageOffset = checked(linkEntry.Entry.DestinationLocalFullFunctionBlockImageOffset + cacheSize);
					}
				}

				if (canDefinedForClient)
				{
					// CAN entries are not in linkTableGlobal, so they need their own shift.
					foreach (OutputSignalEntry entry in configurationFile.OutputSignalEntries)
					{
						entry.SourceLocalFullFunctionBlockImageOffset = checked(entry.SourceLocalFullFunctionBlockImageOffset + cacheSize);
					}
				}
				#endregion
			}
			#endregion

			linkTabInternal = new LinkTableInternalInput();
			linkTabExternalInput = new LinkTableExternalInput();
			linkTabExternalInputVisu = new LinkTableExternalInputVisu();
			linkTabExternalOutput = new LinkTableExternalOutput();
			linkTabExternalOutputVisu = new LinkTableExternalOutputVisu();
			connectorDataLogEnabled = new ConnectorTableLoggingEnabled();

			// Fills the six tables from linkTableGlobal; each entry was created with one of these
			// six table types.
			linkTableGlobal.DistributeEntries(linkTabInternal, linkTabExternalInput, linkTabExternalInputVisu, linkTabExternalOutput, linkTabExternalOutputVisu, connectorDataLogEnabled);

			// Example: two external output entries with IOLength 2 and 8 give (4+2)+(4+8) = 18
			// bytes.
			externalOutputSize = checked((uint)linkTabExternalOutput.Entries.Sum(Entry => checked(4 + Entry.IODetails.IOLength)));
			externalOutputVisuSize = checked((uint)linkTabExternalOutputVisu.Entries.Sum(Entry => checked(4 + Entry.IODetails.IOLength)));

			result = new Mapping();
			// Finally fill the result
			result.SysIdx.CallTableEntries = checked((ushort)callTable.Entries.Count);     // Note: It is expected that IDs are used as index and are unique! (not double)

			// These checked casts throw if the client Id or any table count exceeds 65535.
			result.SysIdx.ClientId = checked((ushort)client.Id);
			result.SysIdx.FunctionBlockConfigSize = localConfigOffset;
			result.SysIdx.FunctionBlockMemorySize = localFBMemOffset;

			result.SysIdx.LinkTableInternalInputEntries = checked((ushort)linkTabInternal.Entries.Count);
			result.LinkTabInternal = linkTabInternal;

			result.SysIdx.LinkTableExternalInputEntries = checked((ushort)linkTabExternalInput.Entries.Count);
			result.SysIdx.LinkTableExternalInputVisuEntries = checked((ushort)linkTabExternalInputVisu.Entries.Count);
			result.LinkTabFromExternal = linkTabExternalInput;
			result.LinkTabFromExternalVisu = linkTabExternalInputVisu;

			result.SysIdx.LinkTableExternalOutputEntries = checked((ushort)linkTabExternalOutput.Entries.Count);
			result.SysIdx.LinkTableToExternalOutputVisuEntries = checked((ushort)linkTabExternalOutputVisu.Entries.Count);
			result.LinkTabToExternal = linkTabExternalOutput;
			result.LinkTabToExternalVisu = linkTabExternalOutputVisu;
			result.ConnectorTabLogEnabled = connectorDataLogEnabled;
			result.SysIdx.ConnectorTableLoggingEnabledEntries = checked((ushort)connectorDataLogEnabled.Entries.Count);

			// The full image is the cache followed by all block images.
			result.SysIdx.FullFunctionBlockImageSize = checked(localFullImageOffset + cacheSize);
			result.SysIdx.ExternalOutputImageSize = externalOutputSize;
			result.SysIdx.ExternalOutputVisuImageSize = externalOutputVisuSize;

			if (canDefinedForClient)
			{
				// Without CAN configuration, CANConfigurationFile keeps whatever value the new
				// Mapping gave it.
				result.CANConfigurationFile = configurationFile;
			}

			result.CallTab = callTable;
			result.FBConfigs = fbConfigTable;
			result.DefaultImage = defaultFunctionBlockImage;
			errorMessage = null;
			return result;
		}
	}
}
