using System.Collections.Generic;
using System.Diagnostics;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Pooling of object inputs: objects cannot be combined, so a changed input is taken over
    /// as it is, or queued values are taken one by one.
    /// </summary>
    public static class PoolingObject
    {
        public static IEnumerable<SelraTorPoolingMode> PoolingModes => poolingModes;

        private static readonly List<SelraTorPoolingMode> poolingModes = new List<SelraTorPoolingMode>
        {
            SelraTorPoolingMode.Any,
            SelraTorPoolingMode.Sequence
        };

        /// <summary>
        /// Computes the pooling and stores the result in the Value property.
        /// </summary>
        /// <returns>True, when the Value property of the connector was updated, else false.</returns>
        internal static bool PoolValue(SelraTorConnector connector)
        {
            switch (connector.PoolingMode)
            {
                case SelraTorPoolingMode.Any:
                    foreach (var variable in connector.Variables)
                    {
                        if (!variable.IsChanged)
                            continue;

                        variable.IsChanged = false;
                        connector.Value = variable.Value;
                        connector.IsChanged = true;
                        return true;
                    }

                    return false;

                case SelraTorPoolingMode.Sequence:
                    if (connector.Queue == null || connector.Queue.Count == 0)
                        return false;

                    connector.Value = connector.Queue.Dequeue();
                    connector.IsChanged = true;
                    return true;

                case SelraTorPoolingMode.Internal:
                    return Pooling.PoolConnector(connector);

                default:
                    Trace.TraceError(string.Format("{0}{1}{2}", Resources.PoolingUnknownMode, System.Environment.NewLine, connector));
                    return false;
            }
        }
    }
}
