/*
 * Runs background updates under a cancellation token and request priority, optionally including
 * events.
 */
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Common.Contracts
{
    public interface IBackgroundUpdateOrder
    {
        Task ProceedUpdates(CancellationToken token, RequestPriority priority, bool isUpdatingEvents);
    }
}
