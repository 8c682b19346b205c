/*
 * Supplies the shared run flow for background updaters. Update asks the subclass whether work is
 * due, ForceUpdate asks it for parameters unconditionally, and both then hand the item to
 * ProceedUpdateWithParams on a thread-pool task. Exceptions from that step are logged as warnings
 * and do not reach the caller. Subclasses report progress through RaiseUpdateStarted and
 * RaiseUpdateFinished; the finished path always records the last update date in the deposit, but
 * publishes to the event aggregator only when events are enabled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.AppLifecycle;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Model;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Updaters
{
    public abstract class BaseUpdater : IUpdater
    {
        protected readonly IEventAggregator eventAggregator;
        protected readonly ILogger Logger;
        private readonly IUpdaterDeposit _updaterDeposit;
        private readonly IAppSettingsManager _settingsManager;
        private readonly IFirstLaunchHolder _firstLaunchHolder;

        protected abstract BaseUpdateItem GetUpdateParams();
        protected abstract BaseUpdateItem GetForceUpdateParams(object[] args);
        protected abstract Task ProceedUpdateWithParams(BaseUpdateItem updateParams, RequestPriority priority);
        protected virtual string Caller => GetType().Name;

        public UpdateType UpdateType { get; }

        protected BaseUpdater(UpdateType updateType, IUpdaterDeposit updaterDeposit, IAppSettingsManager settingsManager, ILogger logger)
        {
            this.UpdateType = updateType;
            _updaterDeposit = updaterDeposit;
            Logger = logger;

            // Resolved from the app container rather than injected, so App.IoCContainer must be
            // set up before any updater is constructed.
            eventAggregator = App.IoCContainer.Resolve<IEventAggregator>();

            _settingsManager = settingsManager;
            _firstLaunchHolder = App.IoCContainer.Resolve<IFirstLaunchHolder>();
        }

        public Task Update(CancellationToken token, RequestPriority priority, bool raiseEvents)
        {
            // An already-cancelled token returns a completed task without calling the subclass at
            // all.
            if (token.IsCancellationRequested)
                return Task.CompletedTask;

            // The token is also passed to Task.Run, so cancellation before the task starts cancels
            // it. GetUpdateParams is outside the try below, so an exception there faults the
            // returned task.
            return Task.Run(async () =>
            {
                var updateParams = GetUpdateParams();

                // Checked again after GetUpdateParams, because that call may take time; null means
                // the subclass found no update due.
                if (token.IsCancellationRequested || updateParams == null)
                    return;

                // The flag travels on the item so the subclass can pass it on to the Raise
                // methods.
                updateParams.RaiseEvents = raiseEvents;

                try
                {
                    await ProceedUpdateWithParams(updateParams, priority).ConfigureAwait(false);
                    updateParams = null;
                }
                catch
                {
                    Logger.Warning(Caller, $"Update for {UpdateType} failed");
                }

            }, token);
        }

        /// <summary>
        /// Update with no checking the last update date and fail time
        /// </summary>
        /// <param name="priority">The request priority</param>
        /// <param name="raiseEvents"></param>
        /// <param name="args">Updater specific args</param>
        public Task ForceUpdate(RequestPriority priority, bool raiseEvents, object[] args)
        {
            // There is no token and no due check here: GetForceUpdateParams decides alone, and a
            // null result ends the run.
            return Task.Run(async () =>
            {
                var updateParams = GetForceUpdateParams(args);

                if (updateParams == null)
                    return;

                updateParams.RaiseEvents = raiseEvents;

                try
                {
                    await ProceedUpdateWithParams(updateParams, priority).ConfigureAwait(false);
                }
                catch
                {
                    Logger.Warning(Caller, $"Force update for {UpdateType} failed");
                }
            });
        }

        protected LoadingStatus GetLoadingStatus(DepositEntity deposit)
        {
            // && binds tighter than ||, so a missing deposit, or a failure with a nonzero fail
            // count, counts as still in progress. For example, UpdateResult Fail with
            // FailUpdateCount 0 passes both tests without a match and returns Failed.
            if (deposit == null || deposit.UpdateResult == UpdateResult.Fail && deposit.FailUpdateCount > 0)
                return LoadingStatus.InProgress;

            if (deposit.UpdateResult == UpdateResult.Success)
                return LoadingStatus.Finished;

            return LoadingStatus.Failed;
        }

        protected DepositEntity GetNewUpdaterDeposit(string depositLabel)
        {
            return new DepositEntity()
            {
                CreateDateUtc = DateTime.UtcNow,
                Label = depositLabel,
            };
        }

        protected bool IsPushNotificationsTurnedOn()
        {
            if (_settingsManager == null || _firstLaunchHolder == null)
                return false;

            var setting = _settingsManager.GetSettings();

            // Push notifications count as on only when a setting exists, the user has enabled
            // them, and this is not the first launch; missing dependencies give false.
            return setting != null && setting.IsPushNotification && _firstLaunchHolder.IsFirstAppLaunch == false;
        }

        protected void RaiseUpdateStarted<T>(bool raiseEvents, T eventMessage) where T : UpdateStartedEventArgs
        {
            PublishToEventAggregator(raiseEvents, eventMessage);
        }

        protected void RaiseUpdateFinished<T>(bool raiseEvents, T eventMessage) where T : UpdateFinishedEventArgs
        {
            // Recorded before publishing and regardless of raiseEvents, so silent updates still
            // update the deposit's last update date.
            _updaterDeposit.RecordLastUpdateDate(eventMessage.IsSuccess);

            PublishToEventAggregator(raiseEvents, eventMessage);
        }

        private void PublishToEventAggregator<T>(bool raiseEvents, T eventArgs) where T : EventMessage
        {
            if (raiseEvents)
                eventAggregator.Publish(eventArgs);
        }
    }
}
