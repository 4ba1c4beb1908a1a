/*
 * Pushes values into a function block's input connectors in parallel. Each connector is handed to
 * a pooling routine chosen by its data type. Failures are recorded per connector, so an identical
 * error is traced only once. On the first run, PoolFunctionBlock leaves connectors that hold a
 * configured non-default value alone, pools the rest and then clears their variables' change
 * flags. PoolQueue feeds Sequence-mode destinations, and GetValidPoolingModes reports which
 * pooling modes a data type or a connector selection allows.
 */
using ErrorMessages = global::SelraTor.Data.Interface.v1._0.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    public static class Pooling
    {
		internal static void PoolFunctionBlock(SelraTorFunctionBlock functionBlock)
		{
			if (functionBlock == null) return;

			Parallel.ForEach(
				functionBlock.ConnectorInputs,
				connector =>
					{
						try
						{
							if (functionBlock.IsFirstRun)
							{
								// A non-system connector whose value differs from its catalogue
								// default, converted to the connector's data type, is treated as
								// configuration data. It is marked changed and is not overwritten
								// by pooling.
								bool isConfigDataValue = !connector.IsSystem &&
														 connector.Value != null &&
														 !connector.Value.Equals(StringTool.GetValueAsObject(connector.Catalogue.DataType, connector.Catalogue.DefaultValue));

								if (isConfigDataValue)
								{
									connector.IsChanged = true;
									// This return only ends this connector's iteration. The
									// finally block still runs and clears its variables' change
									// flags.
									return;
								}

								PoolValue(connector);

								if (connector.IsSystem)
									connector.IsChanged = true;
							}
							else if (connector.IsChanged || connector.Variables.Any())
							{
								PoolValue(connector);
							}

							// A successful pass forgets any stored error for this connector, so a
							// later failure with the same text is traced again.
							lock (_configDataUpdates)
							{
								if (_configDataUpdates.ContainsKey(connector))
									_configDataUpdates.Remove(connector);
							}
						}
						catch (Exception ex)
						{
							string message =
								"Pooling failed." + Environment.NewLine +
								"Function block: " + functionBlock.Name + Environment.NewLine +
								"Function block catalogue: " + functionBlock.Catalogue.Name + Environment.NewLine +
								"Connector: " + connector.Catalogue.Name + Environment.NewLine +
								string.Format("Data type: {0}{1}", connector.Catalogue.DataType, Environment.NewLine) +
								string.Format("Exception: {0}", ex);

							// The dictionary is shared by all parallel iterations and needs the
							// lock. A message is traced only when it is new for this connector or
							// differs from the stored one, ignoring case.
							lock (_configDataUpdates)
							{
								if (!_configDataUpdates.ContainsKey(connector) ||
									string.Compare(_configDataUpdates[connector], message, StringComparison.OrdinalIgnoreCase) != 0)
								{
									_configDataUpdates[connector] = message;
									Trace.TraceError(message);
								}
							}
						}
						finally
						{
							if (functionBlock.IsFirstRun)
								Parallel.ForEach(connector.Variables, variable => variable.IsChanged = false);
						}
					});
		}

		/// <summary>
		/// Holds the last traced pooling error per connector. It is read and written only under its
		/// own lock.
		/// </summary>
		private static readonly Dictionary<SelraTorConnector, string> _configDataUpdates = new Dictionary<SelraTorConnector, string>();

		/// <summary>
		/// Sets and returns the connector's changed flag from its variables. A connector with no
		/// variables yields false.
		/// </summary>
		internal static bool PoolConnector(SelraTorConnector connector)
		{
			bool isChanged = connector.Variables.Any(x => x.IsChanged);
			connector.IsChanged = isChanged;

			return isChanged;
		}

		private static bool PoolValue(SelraTorConnector connector)
		{
			SelraTorDataType dataType = connector.Catalogue.DataType;

			// The flag is cleared before the gate below, so a connector that is skipped reports
			// unchanged.
			connector.IsChanged = false;

            // Sequence-mode connectors and every first run are always dispatched. Otherwise a
            // connector is dispatched only when at least one of its variables changed.
            if (connector.PoolingMode != SelraTorPoolingMode.Sequence &&
				!connector.FunctionBlock.IsFirstRun &&
				!connector.Variables.Any(x => x.IsChanged))
				return false;

			switch (dataType)
			{
				case SelraTorDataType.Boolean : return PoolingBool.PoolValue(connector);
				case SelraTorDataType.Double  : return PoolingDouble.Pushexternal(connector);
				case SelraTorDataType.Long    : return PoolingLong.PoolConnectorLong(connector);
				case SelraTorDataType.String  : return PoolingString.QueueSingle(connector);
				case SelraTorDataType.Object  : return PoolingObject.PoolValue(connector);
				// Unknown data types are traced rather than thrown, so one bad connector does not
				// stop the parallel pass.
				default:
					Trace.TraceError(
						$"{ErrorMessages.PoolingUnknownDatatype}" + Environment.NewLine +
						$"{connector.Catalogue.Name}" + Environment.NewLine +
						$"{connector.FunctionBlock.Name}" + Environment.NewLine);
					return false;
			}
		}

		/// <summary>
		/// Returns true only if the variable has both a source and a destination, the destination
		/// uses Sequence mode and its data type is not None.
		/// </summary>
		internal static bool PoolQueue(SelraTorVariable variable)
		{
			SelraTorConnector source = null, destination = null;
			bool isQueued = false;

			if (variable             != null &&
				variable.Source      != null  &&
				variable.Destination != null  &&
				variable.Destination.PoolingMode == SelraTorPoolingMode.Sequence)
			{
				source      = variable.Source;
				destination = variable.Destination;

				if (destination.Catalogue.DataType != SelraTorDataType.None)
				{
					destination.Queue.Enqueue(source.Value);
					isQueued = true;
				}
				else
				{
					Trace.TraceError(
						$"{ErrorMessages.PoolingUnknownDatatypeQueue}" + Environment.NewLine +
						$"{destination.Catalogue.Name}" + Environment.NewLine +
						$"{destination.FunctionBlock.Name}" + Environment.NewLine);
				}
			}

			return isQueued;
		}

		public static IEnumerable<SelraTorPoolingMode> GetValidPoolingModes(SelraTorDataType dataType)
		{
			IEnumerable<SelraTorPoolingMode> valid;
			switch (dataType)
			{
				case SelraTorDataType.Boolean : valid = PoolingBool.PoolingModes;   break;
				case SelraTorDataType.Double  : valid = PoolingDouble.PoolingModes; break;
				case SelraTorDataType.Long    : valid = PoolingLong.PoolingModes;   break;
				case SelraTorDataType.String  : valid = PoolingString.PoolingModes; break;
				case SelraTorDataType.Object  : valid = PoolingObject.PoolingModes; break;
				default: throw new ArgumentOutOfRangeException(nameof(dataType));
			}
			return valid;
		}

		/// <summary>
		/// The rules apply in order, and later ones override earlier ones. Mixed data types give an
		/// empty list. If all connectors use Internal, the result is just Internal. A single
		/// function-block-config connector gets the function-block-setting modes whatever its type.
		/// For example, two Double connectors, both Internal, yield only Internal.
		/// </summary>
		public static IEnumerable<SelraTorPoolingMode> GetValidPoolingModes(params SelraTorConnector[] connectors)
		{
			SelraTorDataType dataType = SelraTorDataType.None;
			bool isFbSetting = false;

			if (connectors == null || connectors.Length == 0)
				return Enumerable.Empty<SelraTorPoolingMode>();

			dataType = connectors.First().Catalogue.DataType;
			isFbSetting = connectors.First().IsFbConfig;

			bool allConnectorsInternalPooling = connectors.All(x => x.PoolingMode == SelraTorPoolingMode.Internal);

			SelraTorConnector[] portsSelected = connectors;
			for (int i = 0; i < portsSelected.Length; i++)
			{
				SelraTorConnector portFunction = portsSelected[i];
				if (portFunction.Catalogue.DataType == dataType)
					continue;
				dataType = SelraTorDataType.None;
				break;
			}

			List<SelraTorPoolingMode> validList = dataType == SelraTorDataType.None
				? new List<SelraTorPoolingMode>()
				: new List<SelraTorPoolingMode>(GetValidPoolingModes(dataType));
			if (allConnectorsInternalPooling)
				validList = new List<SelraTorPoolingMode> { SelraTorPoolingMode.Internal };
			if (connectors.Length == 1 && isFbSetting)
				validList = new List<SelraTorPoolingMode>(PoolingString.PoolingModesFbSetting);

			// Sorting is by enum name text, not by numeric value, so the order is alphabetical.
			validList.Sort((x, y) => x.ToString().CompareTo(y.ToString()));
			return validList;
		}
	}
}
