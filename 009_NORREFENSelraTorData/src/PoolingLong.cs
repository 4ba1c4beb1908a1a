/*
 * Pools the values of a connector's input variables into a single long on the connector, picked by
 * the connector's pooling mode. PoolConnectorLong switches on the mode and hands the connector to
 * one private routine, which writes connector.Value, sets connector.IsChanged and returns true
 * when it did so. Max, Min, Avg and Sum read every variable, clear each variable's IsChanged flag,
 * and write only when the result differs from the current value or PoolingPassThrough is set. Any
 * takes a changed variable, Sequence takes the next queued value, and Internal is passed on to
 * Pooling.PoolConnector.
 */
using ErrorMessages = global::SelraTor.Data.Interface.v1._0.Resources;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    public static class PoolingLong
    {
        /// <summary>
        /// Exposes the backing list itself, typed as IEnumerable; it holds six modes, and Internal,
        /// though dispatched below, is not among them.
        /// </summary>
        public static IEnumerable<SelraTorPoolingMode> PoolingModes
        {
            get { return PoolingModesLong; }
        }

        private static readonly List<SelraTorPoolingMode> PoolingModesLong = new List<SelraTorPoolingMode>
                                                                                {
                                                                                    SelraTorPoolingMode.Any,
                                                                                    SelraTorPoolingMode.Avg,
                                                                                    SelraTorPoolingMode.Max,
                                                                                    SelraTorPoolingMode.Min,
                                                                                    SelraTorPoolingMode.Sequence,
                                                                                    SelraTorPoolingMode.Sum,
                                                                                };


        /// <summary>
        /// The result is true only when the chosen routine wrote the connector; a mode with no
        /// matching case falls out of the switch and returns false without tracing.
        /// </summary>
        internal static bool PoolConnectorLong(SelraTorConnector connector)
        {
            var isChanged = false;
            var mode = connector.PoolingMode;
            switch (mode)
            {
                case SelraTorPoolingMode.Max: 
                    {
                        isChanged = PoolingMax(connector);
                        break;
                    }

                case SelraTorPoolingMode.Min: 
                    {
                        isChanged = PoolingMin(connector);
                        break;
                    }

                case SelraTorPoolingMode.Avg: 
                    {
                        isChanged = PoolingAvg(connector);
                        break;
                    }

                // ConCat and Not are traced as errors together with the connector's text, and the
                // connector is left untouched, so the result is false.
                case SelraTorPoolingMode.ConCat:
                case SelraTorPoolingMode.Not:
                    {
                        Trace.TraceError(string.Format(@"{0} {1}{2}", ErrorMessages.PoolingUnknownMode, Environment.NewLine, connector));
                        break;
                    }

                case SelraTorPoolingMode.Any:
                    {
                        isChanged = PoolingAny(connector);
                        break;
                    }

                case SelraTorPoolingMode.Sum:
                    {
                        isChanged = PoolingSum(connector);
                        break;
                    }

                case SelraTorPoolingMode.Internal:
                    {
                        isChanged = Pooling.PoolConnector(connector);
                        break;
                    }

                case SelraTorPoolingMode.Sequence:
                    {
                        isChanged = PoolingSequence(connector);
                        break;
                    }
            }
            return isChanged;
        }

        /// <summary>
        /// Accumulates in decimal and divides there, then the cast to long truncates toward zero:
        /// values 1 and 2 give 1.5, written as 1, while -3 and -2 give -2.5, written as -2.
        /// </summary>
        private static bool PoolingAvg(SelraTorConnector connector)
        {
            var isChanged = false;
            if (connector.Variables.Any())
            {
                decimal sum = 0;
                foreach (var variable in connector.Variables)
                {
                    sum += (long)variable.Value;
                    // Every variable's flag is cleared even when the connector value ends up
                    // unchanged.
                    variable.IsChanged = false;
                }
                sum /= connector.Variables.Count();

                // PoolingPassThrough forces the write and a true result even when the average
                // equals the current value.
                if (connector.PoolingPassThrough || (long)connector.Value != (long)sum)
                {
                    connector.IsChanged = true;
                    connector.Value = (long)sum;
                    isChanged = true;
                }
            }
            return isChanged;
        }

        /// <summary>
        /// Enumerates in order and stops at the first variable with IsChanged set; the finally
        /// clears only that variable's flag after the return value is fixed, so later changed
        /// variables keep theirs. No comparison with the current value is made, and an empty list
        /// or no changed variable gives false.
        /// </summary>
        private static bool PoolingAny(SelraTorConnector connector)
        {
            if (connector.Variables.Any())
            {
                foreach (var variable in connector.Variables)
                {
                    if (variable.IsChanged)
                    {
                        try
                        {
                            connector.IsChanged = true;
                            connector.Value = (long)variable.Value;
                            return true;
                        }
                        finally
                        {
                            variable.IsChanged = false;
                        }
                    }
                }
            }
            return false;
        }

        /// <summary>
        /// Starting at long.MinValue lets the first value always win or tie; the empty case returns
        /// before the loop, so MinValue itself is never written. Values 3, -7, 5 give 5.
        /// </summary>
        private static bool PoolingMax(SelraTorConnector connector)
        {
            var max = long.MinValue;
            var isChanged = false;

            if (!connector.Variables.Any())
            {
                return false;
            }
            foreach (var variable in connector.Variables)
            {
                if ((long)variable.Value > max)
                {
                    max = (long)variable.Value;
                }

                variable.IsChanged = false;
            }
            if (connector.PoolingPassThrough || (long)connector.Value != max)
            {
                connector.IsChanged = true;
                connector.Value = max;
                isChanged = true;
            }
            return isChanged;
        }


        /// <summary>
        /// Mirrors PoolingMax with long.MaxValue as the start; values 3, -7, 5 give -7.
        /// </summary>
        private static bool PoolingMin(SelraTorConnector connector)
        {
            long min = long.MaxValue;
            bool isChanged = false;

            if (!connector.Variables.Any()) return false;

            foreach (var variable in connector.Variables)
            {
                if ((long)variable.Value < min)
                {
                    min = (long)variable.Value;
                }

                variable.IsChanged = false;
            }
            if (connector.PoolingPassThrough || ((long)connector.Value != min))
            {
                connector.IsChanged = true;
                connector.Value = min;
                isChanged = true;
            }
            return isChanged;
        }

        /// <summary>
        /// Each call removes one value, so queued values reach the connector one per call in queue
        /// order; Variables are not read. A null or empty queue returns false and keeps the old
        /// Value, and any dequeued value counts as a change, even one equal to the current value.
        /// </summary>
        private static bool PoolingSequence(SelraTorConnector connector)
        {
            var isChanged = false;
            if (connector.Queue == null)
            {
                return false;
            }
            if (connector.Queue.Count == 0)
            {
                return false;
            }
            connector.Value = (long)connector.Queue.Dequeue();
            connector.IsChanged = true;
            isChanged = true;
            return isChanged;
        }

        /// <summary>
        /// Unlike PoolingAvg, the sum is kept in long; values 2, 3, -1 give 4, and if the connector
        /// already holds 4 without pass-through, nothing is written and false is returned.
        /// </summary>
        private static bool PoolingSum(SelraTorConnector connector)
        {
            var isChanged = false;
            if (connector.Variables.Any())
            {
                var sum = (long)0;
                foreach (var variable in connector.Variables)
                {
                    sum += (long)variable.Value;
                    variable.IsChanged = false;
                }

                if (connector.PoolingPassThrough || (long)connector.Value != sum)
                {
                    connector.IsChanged = true;
                    connector.Value = (long)sum;
                    isChanged = true;
                }
            }
            return isChanged;
        }
    }
}
