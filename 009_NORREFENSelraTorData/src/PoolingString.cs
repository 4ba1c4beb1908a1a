using Properties = global::SelraTor.Data.Interface.v1._0;
namespace NORREFEN.SelraTor.Data
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using System.Text;

    using NORREFEN.SelraTor.Data.Elements;

    /// <summary>
    /// Utility class to Parse a PoolingString
    /// </summary>
    public static class PoolingString
    {
        /// <summary>
        /// Gets a List of the possible Pooling Modes (Any, ConCat, Sequence)
        /// </summary>
        public static IEnumerable<SelraTorPoolingMode> PoolingModes
        {
            get { return poolingModes; }
        }

        /// <summary>
        /// Gets a List of the possible Pooling Modes (Any, Sequence) for
        /// the special Issue with Question Value entered by Fieldbus User
        /// </summary>
        internal static IEnumerable<SelraTorPoolingMode> PoolingModesFbSetting
        {
            get { return poolingModesFbSetting; }
        }

        /// <summary>
        /// Computes the Pooling and stores the result in the Value Property
        /// </summary>
        /// <param name="connector">The Connector to Pool</param>
        /// <returns>True, when the Value Property of the Connector was updated, else False</returns>
        internal static bool QueueSingle(SelraTorConnector connector)
        {
            bool result;
            // Internal is not among the modes offered to users; it is handled by
            // Pooling.PoolInternal.
            switch (connector.PoolingMode)
            {
                case SelraTorPoolingMode.Any:
                    result = Pool_Any(connector);
                    break;

                case SelraTorPoolingMode.ConCat:
                    result = Pool_ConCat(connector);
                    break;

                case SelraTorPoolingMode.Sequence:
                    result = Pool_Sequence(connector);
                    break;

                case SelraTorPoolingMode.Internal:
                    result = Pooling.PoolConnector(connector);
                    break;

                // An unknown mode is only traced, and the connector's Value is left as it was.
                default:
                    Trace.TraceError(string.Format("{0}{1}{2}", Properties.Resources.PoolingUnknownMode, Environment.NewLine, connector));
                    result = false;
                    break;
            }

            return result;
        }

        /// <summary>Computes the pooling for the special 'Any' Mode</summary>
        /// <param name="connector">The Connector to Pool</param>
        /// <returns>True, when the Value Property of the Connector was updated, else False</returns>
        private static bool Pool_Any(SelraTorConnector connector)
        {
            bool anyIsChanged;
            if (connector.Variables.Any())
            {
                anyIsChanged = false;
                foreach (SelraTorVariable variable in connector.Variables)
                {
                    // Variables that have not changed are skipped and keep their flag.
                    if (!variable.IsChanged)
                    {
                        continue;
                    }

                    // The finally clears IsChanged even when the value is null or the cast throws,
                    // so a changed variable is consumed once.
                    try
                    {
                        if (variable.Value != null)
                        {
                            connector.Value = (string)variable.Value;
                            connector.IsChanged = true;
                            anyIsChanged = true;
                            // Only the first changed variable with a value is taken. Changed
                            // variables after it keep their flag and are handled on a later call.
                            break;
                        }
                    }
                    finally
                    {
                        variable.IsChanged = false;
                    }
                }
            }
            else
            {
                anyIsChanged = false;
            }

            return anyIsChanged;
        }

        /// <summary>Computes the pooling for the special 'ConCat' Mode</summary>
        /// <param name="connector">The Connector to Pool</param>
        /// <returns>True, when the Value Property of the Connector was updated, else False</returns>
        private static bool Pool_ConCat(SelraTorConnector connector)
        {
            bool anyIsChanged;
            if (connector.Variables.Any())
            {
                anyIsChanged = false;

                StringBuilder sb = new StringBuilder();
                foreach (SelraTorVariable variable in connector.Variables)
                {
                    // Null and empty values add nothing, so the values "A", null and "B" give
                    // "AB".
                    if (variable.Value != null && !string.IsNullOrEmpty((string)variable.Value))
                    {
                        sb.Append((string)variable.Value);
                    }

                    // Every variable's flag is cleared, changed or not, because the joined text is
                    // rebuilt from all of them on each call.
                    variable.IsChanged = false;
                }

                string value = sb.ToString();

                // PassThrough reports the value even when it is unchanged. Otherwise the
                // comparison ignores case, so going from "ab" to "AB" is not taken as a change.
                if (connector.PoolingPassThrough ||
                    string.Compare(value, (string)connector.Value, StringComparison.OrdinalIgnoreCase) != 0)
                {
                    connector.Value = value;
                    connector.IsChanged = true;
                    anyIsChanged = true;
                }
            }
            else
            {
                anyIsChanged = false;
            }

            return anyIsChanged;
        }

        /// <summary>Computes the pooling for the special "Sequence" Mode</summary>
        /// <param name="connector">The Connector.</param>
        /// <returns>True, when the Value Property of the Connector was updated, else False</returns>
        private static bool Pool_Sequence(SelraTorConnector connector)
        {
            bool result = false;

            // One value is dequeued per call. Any further queued values stay in the queue and are
            // delivered on later calls.
            if ((connector.Queue != null) && (connector.Queue.Count > 0))
            {
                connector.Value = (string)connector.Queue.Dequeue();
                connector.IsChanged = true;
                result = true;
            }

            // A null or empty queue returns false and leaves Value untouched.
            return result;
        }

        /// <summary>Holds the local copy of all possible Pooling Modes</summary>
        private static readonly List<SelraTorPoolingMode> poolingModes = new List<SelraTorPoolingMode>
        {
            SelraTorPoolingMode.Any,
            SelraTorPoolingMode.ConCat,
            SelraTorPoolingMode.Sequence
        };

        /// <summary>
        /// Holds the local copy of all possible Pooling Modes for
        /// the special Issue with Question Value entered by Fieldbus User
        /// </summary>
        private static readonly List<SelraTorPoolingMode> poolingModesFbSetting = new List<SelraTorPoolingMode>
        {
            SelraTorPoolingMode.Any,
            SelraTorPoolingMode.Sequence
        };
    }
}
