using System;
using System.Runtime.ExceptionServices;
using System.Threading;
using System.Threading.Tasks;
using Android.OS;

namespace EldeRex.AndroidShared.Extensions
{
    public static class TaskExtensions
    {
        /// <summary>
        /// Returns true when the task faulted. The exception is always dispatched to the main
        /// looper, even if the continuation already runs there.
        /// </summary>
        static bool CheckForAndHandleException(Task task, Action<Exception> onException)
        {
            if (task.Exception == null)
            {
                return false;
            }

            new Handler(Looper.MainLooper).Post(() =>
            {
                // Throw the inner exception to preserve the stack
                if (onException == null)
                {
                    // Throwing inside the posted callback crashes on the main thread with the
                    // original stack. onException is not called in this case, because Throw never
                    // returns.
                    ExceptionDispatchInfo.Capture(task.Exception?.InnerException ?? task.Exception).Throw();
                }

                // The handler receives the full AggregateException, not its inner exception.
                onException(task.Exception);
            });

            return true;
        }

        /// <summary>
        /// The current synchronization context, usually the UI thread, is used only when one exists
        /// and was requested. Otherwise TaskScheduler.Current is used.
        /// </summary>
        static TaskScheduler GetTaskScheduler(bool continueWithCurrentContext = true)
        {
            if (SynchronizationContext.Current != null)
            {
                if (continueWithCurrentContext)
                {
                    return TaskScheduler.FromCurrentSynchronizationContext();
                }
            }

            return TaskScheduler.Current;
        }

        #region SafeContinueWith

        /// <summary>
        /// Continues with while maintaining the context, or optionally on the current thread.
        /// </summary>
        /// <param name="task">Task to continue after</param>
        /// <param name="onSuccess">Action to perform when the preceding task has completed successfully</param>
        /// <param name="options">Task options to use for the call to ContinueWith</param>
        /// <param name="cancellationToken">Token to allow the task to be canceled</param>
        /// <param name="continueWithCurrentContext">
        /// Whether to continue with the current synchronization context or use TaskScheduler.Current instead.
        /// This includes continuing with the UI thread or posting to the main looper thread.
        /// </param>
        /// <param name="onException">
        /// Action to be performed if an exception was thrown, if null the exception will literally be rethrown.
        /// </param>
        /// <returns>Task</returns>
        public static Task SafeContinueWith(
            this Task task,
            Action onSuccess = null,
            TaskContinuationOptions options = TaskContinuationOptions.None,
            CancellationToken cancellationToken = default,
            bool continueWithCurrentContext = true,
            Action<Exception> onException = null)
        {
            // A cancelled antecedent has no exception, so it is treated as success and onSuccess
            // still runs.
            return task.ContinueWith(
                continuation =>
                {
                    if (!CheckForAndHandleException(continuation, onException))
                    {
                        onSuccess?.Invoke();
                    }
                },
                cancellationToken,
                options,
                GetTaskScheduler(continueWithCurrentContext)
            );
        }

        /// <summary>
        /// Continues with while maintaining the context, or optionally on the current thread.
        /// </summary>
        /// <param name="task">Task to continue after</param>
        /// <param name="onSuccess">Function to perform when the preceding task has completed successfully</param>
        /// <param name="options">Task options to use for the call to ContinueWith</param>
        /// <param name="cancellationToken">Token to allow the task to be canceled</param>
        /// <param name="continueWithCurrentContext">
        /// Whether to continue with the current synchronization context or use TaskScheduler.Current instead.
        /// This includes continuing with the UI thread or posting to the main looper thread.
        /// </param>
        /// <param name="onException">
        /// Action to be performed if an exception was thrown, if null the exception will literally be rethrown.
        /// </param>
        /// <returns>Task</returns>
        public static Task<R> SafeContinueWith<R>(
            this Task task,
            Func<R> onSuccess = null,
            TaskContinuationOptions options = TaskContinuationOptions.None,
            CancellationToken cancellationToken = default,
            bool continueWithCurrentContext = true,
            Action<Exception> onException = null)
        {
            return task.ContinueWith(
                continuation =>
                {
                    if (!CheckForAndHandleException(continuation, onException))
                    {
                        // When the task faulted, the returned task completes with default(R)
                        // rather than faulting.
                        return onSuccess == null ? default(R) : onSuccess();
                    }

                    return default(R);
                },
                cancellationToken,
                options,
                GetTaskScheduler(continueWithCurrentContext)
            );
        }

        /// <summary>
        /// Continues with while maintaining the context, or optionally on the current thread.
        /// </summary>
        /// <param name="task">Task to continue after</param>
        /// <param name="onSuccess">Action to perform when the preceding task has completed successfully</param>
        /// <param name="options">Task options to use for the call to ContinueWith</param>
        /// <param name="cancellationToken">Token to allow the task to be canceled</param>
        /// <param name="continueWithCurrentContext">
        /// Whether to continue with the current synchronization context or use TaskScheduler.Current instead.
        /// This includes continuing with the UI thread or posting to the main looper thread.
        /// </param>
        /// <param name="onException">
        /// Action to be performed if an exception was thrown, if null the exception will literally be rethrown.
        /// </param>
        /// <returns>Task</returns>
        public static Task SafeContinueWith<T>(
            this Task<T> task,
            Action<T> onSuccess,
            TaskContinuationOptions options = TaskContinuationOptions.None,
            CancellationToken cancellationToken = default,
            bool continueWithCurrentContext = true,
            Action<Exception> onException = null)
        {
            return task.ContinueWith(
                continuation =>
                {
                    if (!CheckForAndHandleException(continuation, onException))
                    {
                        // Result is read only after the fault check, so a faulted task's exception
                        // is not rethrown here.
                        onSuccess?.Invoke(continuation.Result);
                    }
                },
                cancellationToken,
                options,
                GetTaskScheduler(continueWithCurrentContext)
            );
        }

        /// <summary>
        /// Continues with while maintaining the context, or optionally on the current thread.
        /// </summary>
        /// <param name="task">Task to continue after</param>
        /// <param name="onSuccess">Function to perform when the preceding task has completed successfully</param>
        /// <param name="options">Task options to use for the call to ContinueWith</param>
        /// <param name="cancellationToken">Token to allow the task to be canceled</param>
        /// <param name="continueWithCurrentContext">
        /// Whether to continue with the current synchronization context or use TaskScheduler.Current instead.
        /// This includes continuing with the UI thread or posting to the main looper thread.
        /// </param>
        /// <param name="onException">
        /// Action to be performed if an exception was thrown, if null the exception will literally be rethrown.
        /// </param>
        /// <returns>Task</returns>
        public static Task SafeContinueWith<T, R>(
            this Task<T> task,
            Func<T, R> onSuccess,
            TaskContinuationOptions options = TaskContinuationOptions.None,
            CancellationToken cancellationToken = default,
            bool continueWithCurrentContext = true,
            Action<Exception> onException = null)
        {
            // The returned Task is untyped, so callers cannot read R without casting.
            return task.ContinueWith(
                continuation =>
                {
                    if (!CheckForAndHandleException(continuation, onException))
                    {
                        return (onSuccess == null ? default(R) : onSuccess(continuation.Result));
                    }
                    return default(R);
                },
                cancellationToken,
                options,
                GetTaskScheduler(continueWithCurrentContext)
            );
        }

        #endregion
    }
}
