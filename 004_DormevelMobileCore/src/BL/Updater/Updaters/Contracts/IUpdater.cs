/*
 * Defines an updater keyed by its UpdateType, with a cancellable Update and a ForceUpdate that
 * takes extra object arguments but no cancellation token.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts
{
    public interface IUpdater
    {
        UpdateType UpdateType { get; }

        Task Update(CancellationToken token, Core.Utils.WebClient.RequestPriority priority, bool raiseEvents);
        Task ForceUpdate(Core.Utils.WebClient.RequestPriority priority, bool raiseEvents, object[] args);
    }
}
