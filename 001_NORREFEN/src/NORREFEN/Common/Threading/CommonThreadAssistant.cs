/*
 * Blocks the caller by polling another thread's ThreadState every millisecond until it shares a
 * flag with the requested state, with no timeout.
 */
namespace NORREFEN.Common.Threading
{
    using System;
    using System.Threading;

    /// <summary>
    ///     Provides the various threading operations.
    /// </summary>
    public static class CommonThreadAssistant
    {
        public static void WaitForStatus(this Thread thread, ThreadState state)
        {
            if (thread == null)
            {
                return;
            }

            try
            {
                while (!Has(thread.ThreadState, state))
                {
                    Thread.Sleep(millisecondsTimeout: 1);
                }
            }
            finally
            {
                // No action.
            }
        }
        /// <summary>
        /// A zero request, such as ThreadState.Running, matches only an exact zero state; any other
        /// request matches when any of its bits is set, so Stopped matches Stopped alone or
        /// combined.
        /// </summary>
        private static Boolean Has<T>(this T x, T a) where T : struct
        {
            var xValue = Convert.ToInt64(value: x);
            var aValue = Convert.ToInt64(value: a);

            // ReSharper disable once RedundantCast
            return aValue == 0 ? xValue == 0 : (((Int64)xValue) & ((Int64)aValue)) != 0;
        }
    }
}
