/*
 * Declares background running of a task factory or an existing task, with a cancellation source.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.Utils.Threading
{
	public interface IBackgroundTask
	{
		Task Run(Func<Task> action, CancellationTokenSource cancellationTokenSource);
		Task Run(Task task, CancellationTokenSource cancellationTokenSource);
	}
}
