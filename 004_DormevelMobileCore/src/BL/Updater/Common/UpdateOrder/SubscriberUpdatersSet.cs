/*
 * Runs a reduced update. The search-related chain from the base class (past searches, feed and
 * itinerary favorites in turn) runs alongside carrier URIs, currency rates and content. All are
 * started together and awaited as one. Unlike ParallelUpdate there are no profile, orders or
 * review stages and no cancellation check of its own; the token only reaches the updaters.
 * Failures are logged and not rethrown.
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
    public sealed class SubscriberUpdatersSet : UpdatersSetBase,
                                                IBackgroundUpdateOrder
    {
        protected override string Caller => nameof(SubscriberUpdatersSet);

        public SubscriberUpdatersSet(IUpdatersRegistry registry,
            ILogger logger) : base(registry,
            logger)
        {
        }

        public async Task ProceedUpdates(CancellationToken token, RequestPriority priority, bool isUpdatingEvents)
        {
            var updateParams =
                new UpdateParams {token = token, priority = priority, isUpdatingEvents = isUpdatingEvents};

            // The search chain runs sequentially inside its own task, so it does not hold back the
            // updaters added next, which start as soon as they are added.
            var tasks = new List<Task>
            {
                GetSearchResultsRelatedUpdaters(updateParams)
            };
            AddUpdateTask(tasks, UpdateType.CarrierUris, updateParams);
            AddUpdateTask(tasks, UpdateType.CurrencyRates, updateParams);
            AddUpdateTask(tasks, UpdateType.Content, updateParams);

            var updaters = Task.WhenAll(tasks);
            try
            {
                await updaters.ConfigureAwait(false);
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
    }
}
