using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;

using NORREFEN.SelraTor.Data.Elements;

namespace NORREFEN.SelraTor.Data
{
    /// <summary>
    /// Pooling Description
    /// </summary>
    public static class PoolingDouble
    {
        /// <summary>
        /// Available Pooling modes
        /// </summary>
        public static IEnumerable<SelraTorPoolingMode> PoolingModes { get { return poolingModes; } }

        /// <summary>
        /// Return the List of possible pooling Modes
        /// </summary>
        private static readonly List<SelraTorPoolingMode> poolingModes = new List<SelraTorPoolingMode>() {
            SelraTorPoolingMode.Any
            , SelraTorPoolingMode.Avg
            , SelraTorPoolingMode.Max
            , SelraTorPoolingMode.Min
            , SelraTorPoolingMode.Sequence
            , SelraTorPoolingMode.Sum
        };

        /// <summary>
        /// Determine the result state.
        /// </summary>
        /// <returns>The result state the object changed or not </returns>
        /// <remarks>
        /// The determination of the resulting value depends on the PoolingMode in the Connector and the Code within each related 
        /// Variable object connected to the connector, plus the skip flag. 
        /// The PoolingMode could shortly described as;
        /// Mode    | Description
        ///---------|---------------------------------------------------\
        /// Max     | The highest value will be used
        /// Min     | The smallest value will be used
        /// Avg     | The value will be calculated, based on the connected variables
        /// ConCat  | Not supported for double values, an error is traced
        /// Any         | The Value is taken over in case of changes, if now changes are found the value stays unchanged
        /// Sum         | The values will be summed up
        /// </remarks>
        internal static bool Pushexternal(SelraTorConnector connector)
        {
            // Each mode handler returns true only when it has just written connector.Value and set
            // connector.IsChanged; a false result leaves the output as it was.
            SelraTorPoolingMode m = connector.PoolingMode;
            bool r;

            switch (m)
            {
                // Internal is absent from PoolingModes, yet it is still dispatched here, so that
                // list does not bound what this switch handles.
                case SelraTorPoolingMode.Internal:
                    r = Pooling.PoolConnector(connector);
                    break;
                case SelraTorPoolingMode.Max:
                    r = Maximum(connector);
                    break;
                case SelraTorPoolingMode.Min:
                    r = Minimum(connector);
                    break;
                case SelraTorPoolingMode.Avg:
                    r = Average(connector);
                    break;
                // ConCat, Not and any unlisted mode trace the same error and report no change; the
                // output value is never touched for them.
                case SelraTorPoolingMode.ConCat:
                    System.Diagnostics.Trace.TraceError(string.Format(Resources.PoolingUnknownMode, Resources.PoolingUnknownMode, System.Environment.NewLine, connector));
                    r = false;
                    break;
                case SelraTorPoolingMode.Any:
                    r = AnyOf(connector);
                    break;
                case SelraTorPoolingMode.Sum:
                    r = Summed(connector);
                    break;
                case SelraTorPoolingMode.Sequence:
                    r = Sequenced(connector);
                    break;
                case SelraTorPoolingMode.Not:
                    System.Diagnostics.Trace.TraceError(string.Format(Resources.PoolingUnknownMode, Resources.PoolingUnknownMode, System.Environment.NewLine, connector));
                    r = false;
                    break;
                default:
                    System.Diagnostics.Trace.TraceError(string.Format(Resources.PoolingUnknownMode, Resources.PoolingUnknownMode, System.Environment.NewLine, connector));
                    r = false;
                    break;
            }

            return r;
        }

        /// <summary>
        /// Pooling Averaged value 
        /// </summary>
        /// <param name="connector">The connector</param>
        /// <returns>The value</returns> 
        private static bool Average(SelraTorConnector connector)
        {

            bool chg = false;
            double sum;

            if (!connector.Variables.Any())
            {
                sum = 0;
                chg = false;
            }
            else
            {
                sum = 0;

                foreach (var variable in connector.Variables)
                {
                    // Every variable's IsChanged flag is cleared while summing, so after an Avg,
                    // Max, Min or Sum pass no variable still counts as changed for a later Any
                    // pass.
                    sum += (double)variable.Value;
                    variable.IsChanged = false;

                }

                // Variables is enumerated a second time for the count, which assumes it yields the
                // same items on both passes. Example: 2, 4 and 9 sum to 15, giving 15 / 3 = 5.
                sum = sum / connector.Variables.Count();
                bool ValueIsChanged = false;
                // With PoolingPassThrough set, the result is written and reported as a change even
                // when it equals the current output.
                if (connector.PoolingPassThrough)
                    ValueIsChanged = true;
                else
                    ValueIsChanged = !(((double)connector.Value) == (sum));

                if (ValueIsChanged)
                {
                    connector.Value = sum;
                    connector.IsChanged = true;
                    chg = true;
                }
                else
                    chg = false;
            }

            return chg;
        }

        /// <summary>
        /// Pooling Any value 
        /// </summary>
        /// <param name="connector">The connector</param>
        /// <returns>The value</returns> 
        private static bool AnyOf(SelraTorConnector connector)
        {
            bool chg = false;

            // Is there somethng at all
            if (connector.Variables.Any())
            {
                foreach (var variable in connector.Variables)
                {
                    // Unchanged variables are skipped; the first changed variable in enumeration
                    // order wins, and later changed variables keep their IsChanged flag for the
                    // next call.
                    if (!variable.IsChanged)
                    {
                        chg = false;
                        continue;
                    }
                    variable.IsChanged = false;
                    // PoolingPassThrough is not consulted in this mode; a value is taken only when
                    // a variable is flagged as changed, even if it equals the current output.
                    connector.Value = (double)variable.Value;
                    connector.IsChanged = true;
                    chg = true;
                    break;
                }
            }
            else
            {
                chg = false;
            }
            return chg;
        }


        /// <summary>
        /// Pooling Maximum value
        /// </summary>
        /// <param name="connector">The connector</param>
        /// <returns>The value</returns>
        private static bool Maximum(SelraTorConnector connector)
        {
            bool chg = false;
            // Starting at double.MinValue means the first reading always replaces it, unless a
            // reading is NaN, which never compares greater and so is ignored.
            double max = double.MinValue;
            bool valueischanged;

            // Is there somethng at all
            if (connector.Variables.Any())
            {
                foreach (var variable in connector.Variables)
                {
                    if ((double)variable.Value > max)
                        max = (double)variable.Value;

                    variable.IsChanged = false;

                }


                valueischanged = false;
                // PoolingPassThrough forces a write of the maximum even when it equals the current
                // output.
                if (connector.PoolingPassThrough)
                    valueischanged = true;
                else
                    valueischanged = !((double)connector.Value == max);

                if (valueischanged)
                {
                    connector.Value = max;
                    connector.IsChanged = true;
                    chg = true;
                }
                else
                    chg = false;
            }
            else
            {
                chg = false;

            }
            return chg;
        }

        private static bool Minimum(SelraTorConnector connector)
        {
            bool chg = false;

            // Is there somethng at all

            if (!connector.Variables.Any())
            {
                chg = false;
            }
            else
            {
                // Starting at double.MaxValue means the first reading always replaces it; NaN
                // readings never compare smaller and are ignored.
                double min = double.MaxValue;

                foreach (var variable in connector.Variables)
                {
                    if ((double)variable.Value < min)
                        min = (double)variable.Value;

                    variable.IsChanged = false;

                }


                bool valueischanged = false;
                // PoolingPassThrough forces a write of the minimum even when it equals the current
                // output.
                if (connector.PoolingPassThrough)
                    valueischanged = true;
                else
                    valueischanged = !((double)connector.Value == min);

                if (valueischanged)
                {
                    connector.Value = min;
                    connector.IsChanged = true;
                    chg = true;
                }
                else
                    chg = false;
            }

            return chg;
        }
        /// <summary>
        /// Pooling Sequenced value 
        /// </summary>
        /// <param name="connector">The connector</param>
        /// <returns>The value</returns> 
        private static bool Sequenced(SelraTorConnector connector)
        {
            bool chg = false;

            if (connector.Queue != null)
            {
                if (connector.Queue.Count == 0)
                    chg = false;
                else
                {
                    // Only one queued entry is consumed per call, so a queue holding three values
                    // needs three calls to drain; an empty or null queue reports no change.
                    connector.Value = (double)connector.Queue.Dequeue();
                    connector.IsChanged = true;
                    chg = true;
                }
            }
            else
            {
                chg = false;
            }

            return chg;
        }

        /// <summary>
        /// Pooling Summed value 
        /// </summary>
        /// <param name="connector">The connector</param>
        /// <returns>The value</returns> 
        private static bool Summed(SelraTorConnector connector)

        {



            bool chg = false;
            // An empty variable set leaves the output untouched rather than writing 0. Example:
            // readings 1.5 and 2.5 produce 4.
            double sum = 0;

            if (connector.Variables.Any())
            {
                foreach (var variable in connector.Variables)
                {
                    sum += (double)variable.Value;
                    variable.IsChanged = false;

                }

                bool valueischanged = false;
                // PoolingPassThrough forces a write of the sum even when it equals the current
                // output.
                if (connector.PoolingPassThrough)
                    valueischanged = true;
                else
                    valueischanged = !((double)connector.Value == sum);

                if (valueischanged)
                {
                    connector.Value = sum;
                    connector.IsChanged = true;
                    chg = true;
                }
                else
                    chg = false;
            }
            else
            {
                chg = false;
            }

            return chg;
        }
    }
}
