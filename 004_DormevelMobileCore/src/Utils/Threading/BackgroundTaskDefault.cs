/*
 * Implements IBackgroundTask with no scheduling of its own: the work runs, or is returned, as is
 * on the caller's context, and the cancellation source is never read.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.Utils.Threading
{
    public class BackgroundTaskDefault : IBackgroundTask
    {
        public Task Run(Func<Task> action, CancellationTokenSource cancellationTokenSource)
        {
            // The delegate starts synchronously on the calling thread and runs up to its first
            // await.
            return action.Invoke();
        }

        public Task Run(Task task, CancellationTokenSource cancellationTokenSource)
        {
            return task;
        }
    }
}
