/*
 * Runs a full background update in stages. The user profile updater runs first and is awaited.
 * Three chains then run concurrently. The orders chain runs order list and shared trip list, then
 * order and shared trip, then weather and place cover. The reviews chain runs airline review, then
 * feedbacks and the two uploads together. The third is a group of unrelated updaters that includes
 * the search-related chain. Inside a chain each stage waits for the previous one, logs its
 * failures and continues, and the token is checked between stages. Subclasses can override any
 * stage.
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
    public class ParallelUpdate : UpdatersSetBase, IBackgroundUpdateOrder
    {
        protected override string Caller => nameof(ParallelUpdate);

        public ParallelUpdate(IUpdatersRegistry registry, ILogger logger) : base(registry, logger)
        {
        }

        /// <summary>
        /// The profile stage is awaited outside the try block, so a failure there ends the run
        /// before the parallel chains start.
        /// </summary>
        public async Task ProceedUpdates(CancellationToken token, RequestPriority priority, bool isUpdatingEvents)
        {
            // Bundles the three arguments so each stage receives one object.
            var updParams = new UpdateParams{token = token, priority = priority, isUpdatingEvents = isUpdatingEvents};

            await FirstLineUpdaters(updParams).ConfigureAwait(false);

            // lets run the rest in parallel
            var updatersTasks = new[]{

                OrderUpdaters(updParams),

                ReviewUpdaters(updParams),

                NotRelatedUpdaters(updParams)
            };
            // All three chains are already running, because their methods were called while
            // building the array; WhenAll only waits for them. Failures from the chains are logged
            // by the catches below and not rethrown.
            var fullUpdate = Task.WhenAll(updatersTasks);
            try
            {
                await fullUpdate;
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
        /// Returns an already completed task when the registry has no profile updater, so the run
        /// goes straight to the parallel chains.
        /// </summary>
        protected virtual Task FirstLineUpdaters(UpdateParams updateParams)
        {
            var userProfile = Registry.FindUpdater(UpdateType.UserProfile);
            if (userProfile == null)
            {
                return Task.CompletedTask;
            }
            return userProfile.Update(updateParams.token, updateParams.priority, updateParams.isUpdatingEvents);
        }


        /// <summary>
        /// Exact order in orders data is required
        /// </summary>
        protected virtual async Task OrderUpdaters(UpdateParams updateParams)
        {
            // Each cancellation check in this chain skips all later stages, but it cannot stop a
            // stage that is already running.
            if (updateParams.token.IsCancellationRequested)
            {
                return;
            }

            // Could not be done in parallel:

            // 0. Things to be got ASAP
            var launchTasks = new List<Task>();
            AddUpdateTask(launchTasks, UpdateType.OrderList, updateParams);
            AddUpdateTask(launchTasks, UpdateType.SharedTripList, updateParams);

            var launchData = Task.WhenAll(launchTasks);
            try
            {
                await launchData.ConfigureAwait(false);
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

            // List should be got before, so we can filter guid elements
            var orderTasks = new List<Task>();
            // Order and shared trip start only after both lists have settled, even if one list
            // update failed.
            AddUpdateTask(orderTasks, UpdateType.Order, updateParams);
            AddUpdateTask(orderTasks, UpdateType.SharedTrip, updateParams);

            var orderData = Task.WhenAll(orderTasks);
            try
            {
                await orderData.ConfigureAwait(false);
            }
            catch (AggregateException ae)
            {
                ae.Flatten().Handle(AggregateExceptionHandler);
            }
            catch (Exception exc)
            {
                Logger.Error(Caller, exc.Message, exc);
            }
            // Need a weather data for each flight in order to do it.
            // Order should be got before

            if (updateParams.token.IsCancellationRequested)
            {
                return;
            }
            var updTasks = new List<Task>();
            // Weather and place cover start after the order stage settles, again regardless of its
            // failures.
            AddUpdateTask(updTasks, UpdateType.Weather, updateParams);
            AddUpdateTask(updTasks, UpdateType.PlaceCover, updateParams);

            var additionalData = Task.WhenAll(updTasks);
            try
            {
                await additionalData.ConfigureAwait(false);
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

        protected virtual async Task ReviewUpdaters(UpdateParams updateParams)
        {
            if (updateParams.token.IsCancellationRequested)
            {
                return;
            }

            // First: we get criteria and update reviews by it
            // Then: we upload whole data to server, current reviews update then
            // Need to make it sequential
            var criteria = Registry.FindUpdater(UpdateType.AirlineReview);
            // Without an airline review updater the whole review chain is skipped, including the
            // two uploads to the server.
            if (criteria == null)
            {
                return;
            }
            // Awaited outside any try block, so an exception here ends the review chain and
            // surfaces through the WhenAll in ProceedUpdates, where it is logged.
            await criteria.Update(updateParams.token, updateParams.priority, updateParams.isUpdatingEvents).ConfigureAwait(false);

            if (updateParams.token.IsCancellationRequested)
            {
                return;
            }
            var reviews = new List<Task>();
            AddUpdateTask(reviews, UpdateType.ReviewFeedbacks, updateParams);
            AddUpdateTask(reviews, UpdateType.ReviewPhotosToServer, updateParams);
            AddUpdateTask(reviews, UpdateType.ReviewFeedbackToServer, updateParams);

            var reviewsUpdate = Task.WhenAll(reviews);
            try
            {
                await reviewsUpdate.ConfigureAwait(false);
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
        /// Not async: it only starts the tasks and returns their WhenAll, so failures surface
        /// through the combined task in ProceedUpdates. Because GetSearchResultsRelatedUpdaters is
        /// virtual, LoginUpdatersSet replaces it with its forced version.
        /// </summary>
        protected virtual Task NotRelatedUpdaters(UpdateParams updateParams)
        {
            var updaters = new List<Task>();

            updaters.Add(GetSearchResultsRelatedUpdaters(updateParams));
            AddUpdateTask(updaters, UpdateType.CurrencyRates, updateParams);
            AddUpdateTask(updaters, UpdateType.Content, updateParams);
            AddUpdateTask(updaters, UpdateType.UserTutorial, updateParams);
            AddUpdateTask(updaters, UpdateType.CarrierUris, updateParams);

            return Task.WhenAll(updaters);
        }
    }
}
