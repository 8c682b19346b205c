/*
 * Coordinates data updates. Callers can force one update type with optional arguments and
 * notifications, or run a cancellable sequence. They can run post-update processing and ask
 * whether the data is outdated or offline past an interval.
 */
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.Updater.Common.Contracts
{
    public interface IUpdateManager
    {
        Task ForceUpdate(UpdateType updateType, RequestPriority priority, bool isUpdatingEvents, bool generateNotifications = false, params object[] args);
        Task Update(CancellationToken token, RequestPriority priority, bool isUpdatingEvents, UpdateSequenceType sequenceType = UpdateSequenceType.Undefined);
        Task PostUpdateProcessing();
        bool IsDataOutdated(TimeSpan syncInterval);
        bool IsOfflineMoreThan(TimeSpan syncInterval);
    }
}
