/*
 * Backs the trips screen: it shows whether any stored order is cancelled, two badge counts as
 * formatted text, and a place cover image. All three sources are subscribed only while the view is
 * visible. ViewAppeared subscribes to the badge manager and the event hub, then re-reads the
 * counts and cancellation state, because changes made while hidden are not received.
 * ViewDisappeared unsubscribes.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.Utils.Extentions;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public sealed class MyTripsScreenViewModel : BaseScreenViewModel, ISubscriber<UpdateFinishedEventArgs>, ISubscriber<PlaceCoverPrepared>, IAnalyticsNextViewSource
    {
        private const string Caller = nameof(MyTripsScreenViewModel);

        private readonly IRepository<OrderEntity> _orderRepository;
        private readonly IBadgeManager _badgeManager;
        private readonly ILogger _logger;

        /// <summary>
        /// The badge fields are set directly, so each change must be followed by a
        /// RaisePropertyChanged on the matching text property.
        /// </summary>
        private bool _hasCancelledTrips;
        private int _sharedTripsBadgeCount;
        private int _scheduleChangedBadgeCount;

        public string ScreenSourceCode => GlobalConstants.AnalyticsEvents.analytics_screen_source.trips.ToString();

        public bool HasCancelledTrips
        {
            get => _hasCancelledTrips;
            private set
            {
                // Raises PropertyChanged only on an actual change, so repeated recomputation after
                // updates does not re-notify bindings.
                if (value == _hasCancelledTrips)
                    return;

                _hasCancelledTrips = value;
                RaisePropertyChanged(() => HasCancelledTrips);
            }
        }

        public string SharedTripsBadgeCountFormattedText => _sharedTripsBadgeCount.BadgeCountToFormattedText();
        public string ScheduleChangedBadgeCountFormattedText => _scheduleChangedBadgeCount.BadgeCountToFormattedText();
        public byte[] PlaceCover { get; private set; }

        public MyTripsScreenViewModel(IRepository<OrderEntity> orderRepository, IBadgeManager badgeManager, ILogger logger)
        {
            _orderRepository = orderRepository;
            _badgeManager = badgeManager;
            _logger = logger;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            SubscribeEvents();
            // GetBadgesCount assigns the badge fields without notification, hence the two explicit
            // raises after it.
            HasCancelledTrips = GetHasCancelled();
            GetBadgesCount();
            RaisePropertyChanged(() => ScheduleChangedBadgeCountFormattedText);
            RaisePropertyChanged(() => SharedTripsBadgeCountFormattedText);
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            UnsubscribeEvents();
        }

        private void SubscribeEvents()
        {
            // Must stay paired with UnsubscribeEvents in ViewDisappeared; otherwise each
            // appearance would attach the badge handler once more and it would run several times
            // per event.
            _badgeManager.BadgeCountUpdated += BadgeCountUpdatedHandler;
            EventHub.Subscribe<UpdateFinishedEventArgs>(this);
            EventHub.Subscribe<PlaceCoverPrepared>(this);
        }

        private void UnsubscribeEvents()
        {
            _badgeManager.BadgeCountUpdated -= BadgeCountUpdatedHandler;
            EventHub.Unsubscribe<UpdateFinishedEventArgs>(this);
            EventHub.Unsubscribe<PlaceCoverPrepared>(this);
        }
        
        /// <summary>
        /// Only schedule-change and shared-trip badges matter here; other types fall through the
        /// switch untouched.
        /// </summary>
        private void BadgeCountUpdatedHandler(object sender, BadgeEventArgs e)
        {
            switch (e.Badge.BadgeType)
            {
                case BadgeType.ScheduleChange:
                    _scheduleChangedBadgeCount = e.Badge.BadgeCount;
                    RaisePropertyChanged(() => ScheduleChangedBadgeCountFormattedText);
                    break;
                case BadgeType.SharedTrip:
                    _sharedTripsBadgeCount = e.Badge.BadgeCount;
                    RaisePropertyChanged(() => SharedTripsBadgeCountFormattedText);
                    break;
            }
        }
        
        /// <summary>
        /// Any order or shared-trip update, single or list, triggers a fresh scan of the repository
        /// for cancelled orders; other update types are ignored. Failures are logged rather than
        /// thrown back to the event hub.
        /// </summary>
        public void HandleEvent(UpdateFinishedEventArgs message)
        {
            try
            {
                UpdateType updateType = message.Type;
                switch (updateType)
                {
                    case UpdateType.OrderList:
                    case UpdateType.SharedTripList:
                    case UpdateType.SharedTrip:
                    case UpdateType.Order:
                        HasCancelledTrips = GetHasCancelled();
                        break;
                }
            }
            catch (Exception ex)
            {
                _logger.Error(Caller, ex.Message, ex);
            }
        }

        /// <summary>
        /// Replaces the cover with whatever bytes the message carries, including null, and notifies
        /// the view.
        /// </summary>
        public void HandleEvent(PlaceCoverPrepared message)
        {
            PlaceCover = message.PlaceCover;
            RaisePropertyChanged(() => PlaceCover);
        }
        
        void GetBadgesCount()
        {
            _scheduleChangedBadgeCount = _badgeManager.GetBadgeEntity(BadgeType.ScheduleChange).BadgeCount;
            _sharedTripsBadgeCount = _badgeManager.GetBadgeEntity(BadgeType.SharedTrip).BadgeCount;
        }
        
        /// <summary>
        /// True when at least one order entity in the repository satisfies IsOrderCancelled; an
        /// empty repository gives false.
        /// </summary>
        bool GetHasCancelled() => _orderRepository.Any(OrderExtensions.IsOrderCancelled);
    }
}
