using System.Collections.Concurrent;
using System.Threading;

namespace NORREFEN.Common.Collections.Concurrent
{
    /// <summary>Provides the common concurrent queue assistant.</summary>
    public static class CommonConcurrentQueueAssistant
    {
        /// <summary>
        /// Poll interval for the blocking reads; a 1 ms sleep keeps the spin from burning a full
        /// core while waiting.
        /// </summary>
        private const int WaitTimeInMilliseconds = 1;

        /// <summary>Dequeues the specified queue.</summary>
        /// <typeparam name="T">The type of item to work with.</typeparam>
        /// <param name="queue">The queue.</param>
        /// <returns>The current item.</returns>
        public static T Dequeue<T>(this ConcurrentQueue<T> queue)
        {
            T item;

            // Blocks with no timeout: returns only once an item arrives, so an empty queue that is
            // never filled hangs the caller forever.
            while (queue.TryDequeue(out item) == false)
            {
                Thread.Sleep(WaitTimeInMilliseconds);
            }

            return item;
        }

        /// <summary>Peeks the specified queue.</summary>
        /// <typeparam name="T">The type of item to work with.</typeparam>
        /// <param name="queue">The queue.</param>
        /// <returns>The current item.</returns>
        public static T Peek<T>(this ConcurrentQueue<T> queue)
        {
            T item;

            // Like Dequeue this waits forever on an empty queue, and the item stays in the queue.
            while (queue.TryPeek(out item) == false)
            {
                Thread.Sleep(WaitTimeInMilliseconds);
            }

            return item;
        }
    }
}
