using System;
using System.Threading;
using System.Threading.Tasks;

namespace JaldeMex.Common.Util
{
    /// <summary>
    /// Continues a task on the UI thread: the synchronization context of the caller.
    /// </summary>
    public static class TaskExtensions
    {
        public static Task ContinueWithOnUI(this Task task, Action<Task> continuation)
        {
            ThrowHelper.ThrowIfArgumentNull(task, "task");
            ThrowHelper.ThrowIfArgumentNull(continuation, "continuation");

            return task.ContinueWith(continuation, CancellationToken.None, TaskContinuationOptions.None, TaskScheduler.FromCurrentSynchronizationContext());
        }
    }
}
