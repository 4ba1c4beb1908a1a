using System.Collections.Generic;
using System.Diagnostics;

namespace NORREFEN.SelraTor.Data.Tools
{
    /// <summary>
    /// A queue of values for a connector in sequence pooling. It holds at most
    /// <see cref="MaximumCount"/> values; when full, the oldest value is dropped and traced.
    /// </summary>
    public class LimitedQueue<T> : Queue<T>
    {
        /// <summary>
        /// Number of values a queue holds at most.
        /// </summary>
        public const int MaximumCount = 1000;

        /// <summary>
        /// The name used in the trace when values are dropped.
        /// </summary>
        public string Name { get; }

        public LimitedQueue(string name)
        {
            Name = name;
        }

        public new void Enqueue(T item)
        {
            if (Count >= MaximumCount)
            {
                Dequeue();
                Trace.TraceWarning("The queue of " + Name + " is full; the oldest value was dropped.");
            }

            base.Enqueue(item);
        }
    }
}
