/*
 * Overrides two stages of the parallel update run for the login case. Its order stage first runs
 * upcoming orders, the shared trip list and past orders together and waits for all of them, then
 * runs weather and place cover together. Its search-related stage forces past searches, feed and
 * itinerary favorites one after another at background priority. Failures inside the order stage
 * are logged and the next group still runs; only cancellation stops it.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Common.UpdateOrder
{
    public sealed class LoginUpdatersSet : ParallelUpdate
    {
        protected override string Caller => nameof(LoginUpdatersSet);

        public LoginUpdatersSet(IUpdatersRegistry registry, ILogger logger) : base(registry, logger)
        {
        }

        protected override async Task OrderUpdaters(UpdateParams updateParams)
        {
            // Cancellation is checked only before each group; a group that has already started
            // runs to completion.
            if (updateParams.token.IsCancellationRequested)
            {
                return;
            }

            // Could not be done in parallel:

            var tasks = new List<Task>();

            // This data rely on UserProfile. Call it first
            var upcomingOrders = Registry.FindUpdater(UpdateType.UpcomingOrdersOnly);
            if (upcomingOrders != null)
            {
                // Upcoming orders are always forced at background priority with no extra
                // arguments, whatever priority the run asked for.
                tasks.Add(upcomingOrders.ForceUpdate(RequestPriority.Background, updateParams.isUpdatingEvents, null));
            }

            var sharedTripList = Registry.FindUpdater(UpdateType.SharedTripList);
            if (sharedTripList != null)
            {
                // The shared trip list keeps the caller's priority and passes a single true
                // argument to ForceUpdate; neither forced call receives the token.
                tasks.Add(sharedTripList.ForceUpdate(updateParams.priority, updateParams.isUpdatingEvents, new object[] { true }));
            }

            // Past orders go through the regular Update path, so unlike the two forced updates
            // above they get the caller's token.
            AddUpdateTask(tasks, UpdateType.PastOrdersOnly, updateParams);

            // Need to be sequential

            var firstUpdate = Task.WhenAll(tasks);

            try
            {
                // Awaiting WhenAll surfaces one exception, which one of the two catch blocks logs;
                // the method then carries on to the next group.
                await firstUpdate.ConfigureAwait(false);
            }
            catch (AggregateException ae)
            {
                ae.Flatten().Handle(AggregateExceptionHandler);
            }
            catch (Exception exc)
            {
                Logger.Error(Caller, exc.Message, exc);
            }

            if (updateParams.token.IsCancellationRequested)
            {
                return;
            }
            // After orders data has been got
            tasks = new List<Task>();
            // Weather and place cover start only after the first group has settled, whether it
            // succeeded or failed.
            AddUpdateTask(tasks, UpdateType.Weather, updateParams);
            AddUpdateTask(tasks, UpdateType.PlaceCover, updateParams);

            var secondUpdate = Task.WhenAll(tasks);
            try
            {
                await secondUpdate.ConfigureAwait(false);
            }
            catch (AggregateException ae)
            {
                ae.Flatten().Handle(AggregateExceptionHandler);
            }
            catch (Exception exc)
            {
                Logger.Error(Caller, exc.Message, exc);
            }
        }

        /// <summary>
        /// Forces the three updaters in turn at background priority, each awaited before the next.
        /// With no try block here, an exception skips the remaining ones and passes to the caller.
        /// </summary>
        protected override async Task GetSearchResultsRelatedUpdaters(UpdateParams updateParams)
        {
            var pastSearches = Registry.FindUpdater(UpdateType.PastSearches);
            if (pastSearches != null)
            {
                await pastSearches.ForceUpdate(RequestPriority.Background, updateParams.isUpdatingEvents, null).ConfigureAwait(false);
            }

            var feed = Registry.FindUpdater(UpdateType.Feed);
            if (feed != null)
            {
                await feed.ForceUpdate(RequestPriority.Background, updateParams.isUpdatingEvents, null).ConfigureAwait(false);
            }

            var itinFavorites = Registry.FindUpdater(UpdateType.ItineraryFavorites);
            if (itinFavorites != null)
            {
                await itinFavorites.ForceUpdate(RequestPriority.Background, updateParams.isUpdatingEvents, null).ConfigureAwait(false);
            }
        }
    }
}
