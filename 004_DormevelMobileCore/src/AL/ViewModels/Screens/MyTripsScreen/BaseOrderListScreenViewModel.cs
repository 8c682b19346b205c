/*
 * Shared base for the trip list tabs: it ties a synced order collection to the MyTrips empty state
 * and reloads the list from local storage when the view appears and on each tick of a timer
 * service. Subclasses pass the update type to the constructor and supply the empty-list texts and
 * the item loading. This class adds the extra update types it reacts to and one reusable
 * load-finished message. ViewAppeared loads, subscribes the tick handler and starts the timer;
 * ViewDisappeared stops the timer and unsubscribes; Dispose also releases the timer service.
 */
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen
{
    public abstract class BaseOrderListScreenViewModel<TItem> : BaseSyncableCollection<object, TItem, OrdersDataPrepared>
        where TItem : class
    {
        /// <summary>
        /// Resolved on the first appearance and kept across disappear/appear cycles; only Dispose
        /// releases it and clears the field.
        /// </summary>
        private ITimerService _timerService;
        private UpdateType[] _additionalDataTypes;
        private OrdersDataPrepared _loadFinishedMessage;

        protected abstract string EmptyListText { get; }
        protected abstract string EmptyListTripTypeText { get; }

        public override string ScreenSourceCode => GlobalConstants.AnalyticsEvents.analytics_screen_source.trips.ToString();

        /// <summary>
        /// Created on first access and then reused, so every load-finished notification from this
        /// screen is the same message instance.
        /// </summary>
        protected override OrdersDataPrepared LoadFinishedMessage => _loadFinishedMessage ?? (_loadFinishedMessage = new OrdersDataPrepared());
        protected override UpdateType DataType { get; }

        protected BaseOrderListScreenViewModel(UpdateType dataType)
        {
            DataType = dataType;
        }

        #region Lifecycle

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Storage is read at once, so the list is filled before the first timer tick.
            TryLoadFromStorage();
            StartScreenUpdater();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            StopScreenUpdater();
        }

        #endregion

        #region Abstract class members implementations

        protected override UpdateType[] GetAdditionalDataTypes()
        {
            // Built on the first call and cached, so later calls return the same array.
            return _additionalDataTypes ?? (_additionalDataTypes = new UpdateType[]
            {
                UpdateType.Order,
                UpdateType.OrderList,
                UpdateType.UpcomingOrdersOnly,
                UpdateType.PastOrdersOnly,
            });
        }

        protected override EmptyStateViewModel GetEmptyState() => GetEmptyState(ScreenType.MyTrips);

        protected override string GetEmptyStateDataTypeFailedText() => EmptyListTripTypeText;
        protected override string GetEmptyStateDownloadingText() => AppStrings.MyTrips_EmptyList_LoadingText;
        protected override string GetEmptyStateNormalText() => EmptyListText;

        protected override void EmptyStateBottomButtonTap()
        {
            // Only the NotLoggedIn status changes the button: its tap action becomes the sign-in
            // prompt's SignInUp. Other statuses leave it as it was.
            if (EmptyStateViewModel.Status == EmptyStateStatus.NotLoggedIn)
            {
                var signInLessSendCodeViewModel = new TripsSignInLessPromptViewModel();
                EmptyStateViewModel.BottomButtonTap = signInLessSendCodeViewModel.SignInUp;
            }
        }

        #endregion

        #region Additional methods

        private void StartScreenUpdater()
        {
            InitTimer();
            this._timerService.StartDefaultTimer();
        }

        private void StopScreenUpdater()
        {
            if (_timerService == null)
            {
                return;
            }

            _timerService.StopTimer();
            DeinitTimer();
        }

        private void InitTimer()
        {
            if (_timerService == null)
            {
                _timerService = App.IoCContainer.Resolve<ITimerService>();
            }

            // Each call adds another subscription, so every InitTimer must be matched by a
            // DeinitTimer. An unmatched call would make one tick trigger several storage loads.
            _timerService.ScheduledEvent += TimerTick;
        }

        private void DeinitTimer()
        {
            _timerService.ScheduledEvent -= TimerTick;
        }

        private void TimerTick(object sender, System.EventArgs e)
        {
            TryLoadFromStorage();
        }

        #endregion

        #region Disposable support

        protected override void Dispose(bool disposing)
        {
            // Stops, unsubscribes and disposes the timer, then clears the field so a later
            // StopScreenUpdater returns early instead of using the disposed service.
            if (disposing && _timerService != null)
            {
                _timerService.StopTimer();
                _timerService.ScheduledEvent -= TimerTick;
                _timerService.Dispose();
                _timerService = null;
            }

            base.Dispose(disposing);
        }

        #endregion
    }

    public sealed class OrdersDataPrepared : EventMessage
    {
    }
    public sealed class PlaceCoverPrepared : EventMessage
    {
        public byte[] PlaceCover { get; }

        public PlaceCoverPrepared(byte[] placeCover)
        {
            PlaceCover = placeCover;
        }
    }
}
