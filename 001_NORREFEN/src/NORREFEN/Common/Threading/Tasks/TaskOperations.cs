namespace NORREFEN.Common.Threading.Tasks
{
    using System;
    using System.Threading.Tasks;

    /// <summary>
    ///     Provides the operations related to <see cref="Task" />.
    /// </summary>
    /// <remarks>
    ///     Despite that this class has "Task" prefixed, it also supports legacy frameworks like net45.
    /// </remarks>
    public static class TaskOperations
    {
        /// <summary>
        ///     Executes the specified task synchronously.
        /// </summary>
        /// <typeparam name="TResult">The type of the task result.</typeparam>
        /// <param name="func">The function which returns the task to be executed synchronously.</param>
        /// <returns>The result returned by the function.</returns>
        /// <exception cref="InvalidOperationException">Occurred when execution failed.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="func" /> is <see langword="null" />.</exception>
        /// <remarks>
        ///     The function <paramref name="func" /> will be executed in a separated thread from the thread pool.
        /// </remarks>
        public static TResult ExecuteSync<TResult>(Func<Task<TResult>> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(paramName: nameof(func));
            }

            var task = Task.Run(function: func);

            try
            {
                task.Wait();
            }
            catch (AggregateException exception)
            {
                foreach (var ex in exception.InnerExceptions)
                {
                    throw ex;
                }
            }

            return task.Result;
        }

        /// <summary>
        ///     Executes the specified task synchronously.
        /// </summary>
        /// <param name="func">The function which returns the task to be executed synchronously.</param>
        /// <exception cref="InvalidOperationException">Occurred when execution failed.</exception>
        /// <exception cref="ArgumentNullException"><paramref name="func" /> is <see langword="null" />.</exception>
        /// <remarks>
        ///     The function <paramref name="func" /> will be executed in a separated thread from the thread pool.
        /// </remarks>
        public static void ExecuteSync(Func<Task> func)
        {
            if (func == null)
            {
                throw new ArgumentNullException(paramName: nameof(func));
            }

            var task = Task.Run(function: func);

            try
            {
                task.Wait();
            }
            catch (AggregateException exception)
            {
                foreach (var ex in exception.InnerExceptions)
                {
                    throw ex;
                }
            }
        }
    }
}
