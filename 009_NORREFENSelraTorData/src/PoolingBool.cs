using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Pooling of boolean inputs: the values of all linked variables are combined into the
    /// connector's value.
    /// </summary>
    public static class PoolingBool
    {
        public static IEnumerable<SelraTorPoolingMode> PoolingModes => poolingModes;

        private static readonly List<SelraTorPoolingMode> poolingModes = new List<SelraTorPoolingMode>
        {
            SelraTorPoolingMode.And,
            SelraTorPoolingMode.Or,
            SelraTorPoolingMode.NAnd,
            SelraTorPoolingMode.NOr,
            SelraTorPoolingMode.Not,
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
                case SelraTorPoolingMode.And:
                    return Combine(connector, values => values.All(v => v));
                case SelraTorPoolingMode.Or:
                    return Combine(connector, values => values.Any(v => v));
                case SelraTorPoolingMode.NAnd:
                    return Combine(connector, values => !values.All(v => v));
                case SelraTorPoolingMode.NOr:
                    return Combine(connector, values => !values.Any(v => v));
                case SelraTorPoolingMode.Not:
                    return Combine(connector, values => !values.First());
                case SelraTorPoolingMode.Any:
                    return AnyOf(connector);
                case SelraTorPoolingMode.Sequence:
                    return Sequenced(connector);
                case SelraTorPoolingMode.Internal:
                    return Pooling.PoolConnector(connector);
                default:
                    Trace.TraceError(string.Format("{0}{1}{2}", Resources.PoolingUnknownMode, System.Environment.NewLine, connector));
                    return false;
            }
        }

        /// <summary>
        /// Writes the combined value of all inputs; with no inputs nothing is written.
        /// </summary>
        private static bool Combine(SelraTorConnector connector, System.Func<IEnumerable<bool>, bool> combine)
        {
            if (!connector.Variables.Any())
                return false;

            var values = connector.Variables.Select(variable => System.Convert.ToBoolean(variable.Value)).ToList();

            foreach (var variable in connector.Variables)
                variable.IsChanged = false;

            var result = combine(values);

            if (!connector.PoolingPassThrough && connector.Value is bool current && current == result)
                return false;

            connector.Value = result;
            connector.IsChanged = true;
            return true;
        }

        /// <summary>
        /// Takes the first changed input, as the other poolers do.
        /// </summary>
        private static bool AnyOf(SelraTorConnector connector)
        {
            foreach (var variable in connector.Variables)
            {
                if (!variable.IsChanged)
                    continue;

                variable.IsChanged = false;
                connector.Value = System.Convert.ToBoolean(variable.Value);
                connector.IsChanged = true;
                return true;
            }

            return false;
        }

        /// <summary>
        /// Consumes one queued value per call.
        /// </summary>
        private static bool Sequenced(SelraTorConnector connector)
        {
            if (connector.Queue == null || connector.Queue.Count == 0)
                return false;

            connector.Value = System.Convert.ToBoolean(connector.Queue.Dequeue());
            connector.IsChanged = true;
            return true;
        }
    }
}
