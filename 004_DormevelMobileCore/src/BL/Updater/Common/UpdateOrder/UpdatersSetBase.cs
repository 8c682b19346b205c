/*
 * Shared base for the update-order classes. It holds the updater registry and the logger, starts
 * updaters by type, and logs errors under the subclass's Caller name. The registry can return null
 * for a type, and each helper here skips such a type rather than failing. UpdateParams carries the
 * token, priority and events flag through one run.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Common.UpdateOrder
{
    public class UpdatersSetBase
    {
        protected readonly IUpdatersRegistry Registry;
        protected ILogger Logger { get; }
        protected virtual string Caller => nameof(UpdatersSetBase);

        public UpdatersSetBase(IUpdatersRegistry registry,
                                       ILogger logger)
        {
            Registry = registry;
            Logger = logger;
        }

        /// <summary>
        /// Runs past searches, feed and itinerary favorites one after another at background
        /// priority, whatever priority was requested. An exception skips the rest and passes to the
        /// caller.
        /// </summary>
        protected virtual async Task GetSearchResultsRelatedUpdaters(UpdateParams updateParams)
        {
            var pastSearches = Registry.FindUpdater(UpdateType.PastSearches);
            if (pastSearches != null)
            {
                await pastSearches.Update(updateParams.token, RequestPriority.Background, updateParams.isUpdatingEvents).ConfigureAwait(false);
            }
            var feed = Registry.FindUpdater(UpdateType.Feed);
            if (feed != null)
            {
                await feed.Update(updateParams.token, RequestPriority.Background, updateParams.isUpdatingEvents).ConfigureAwait(false);
            }
            var itinFavorites = Registry.FindUpdater(UpdateType.ItineraryFavorites);
            if (itinFavorites != null)
            {
                await itinFavorites.Update(updateParams.token, RequestPriority.Background, updateParams.isUpdatingEvents).ConfigureAwait(false);
            }
        }

        /// <summary>
        /// Starts the update at once and adds the running task; callers only await the list. A
        /// missing updater adds nothing, and WhenAll over an empty list completes immediately.
        /// </summary>
        protected void AddUpdateTask(List<Task> list, UpdateType type, UpdateParams updateParams)
        {
            var updater = Registry.FindUpdater(type);
            if (updater != null)
            {
                list.Add(updater.Update(updateParams.token, updateParams.priority, updateParams.isUpdatingEvents));
            }
        }

        /// <summary>
        /// Returning true marks each inner exception as handled, so Handle does not rethrow after
        /// logging.
        /// </summary>
        protected bool AggregateExceptionHandler(Exception e)
        {
            Logger.Error(Caller, e.Message, e);
            return true;
        }

        protected class UpdateParams
        {
            public CancellationToken token;
            public RequestPriority priority;
            public bool isUpdatingEvents;
        }
    }
}
