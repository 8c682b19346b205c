/*
 * Builds the updater for a requested UpdateType. Each updater gets the shared deposit, settings
 * manager and logger, plus the repositories, managers and services its kind needs. Every call
 * constructs a new instance, so the factory holds no updater state of its own. Most dependencies
 * come through the constructor. The order manager is resolved from the app container on first use
 * and cached. The notification manager and order note manager are resolved from the container on
 * every call that needs them. A type without a case yields null.
 */
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Updaters.ReviewFeedbacks;
using Dormevel.Mobile.Core.BL.Updater.Updaters.Syncable;
using Dormevel.Mobile.Core.DAL.Entities;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Contracts;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.BL.Notifications.Contracts;

namespace Dormevel.Mobile.Core.BL.Updater.Common
{
	public class UpdaterFactory : IUpdaterFactory
	{
		private readonly IAppSettingsManager _settingsManager;
		private readonly IUpdaterDeposit _updaterDeposit;
		private readonly IRepository<DepositEntity> _depositRepository;
		private readonly IRepository<OrderEntity> _orderRepository;
		private readonly IRepository<SharedTripEntity> _sharedTripRepository;
		private readonly IRepository<WeatherEntity> _weatherRepository;
		private readonly IRepository<AirlineReviewEntity> _airlineReviewRepository;
		private readonly IRepository<ContentEntity> _contentRepository;
		private readonly IRepository<PlaceCoverEntity> _placeCoverRepository;
		private readonly IRepository<TutorialEntity> _userTutorialRepository;
		private readonly ICarrierUriRepository _carrierUriRepository;
		private IOrderManager _orderMan;
		/// <summary>
		/// The backing field is filled on the first read and reused afterwards. IOrderManager
		/// therefore comes from App.IoCContainer rather than the constructor, and the container
		/// must be able to supply it by the time an order, weather, place cover or order-only
		/// updater is first requested.
		/// </summary>
		private IOrderManager _orderManager => _orderMan ?? (_orderMan = App.IoCContainer.Resolve<IOrderManager>());
		private readonly ISharedTripManager _sharedTripManager;
		private readonly IAirlineReviewManager _airlineReviewManager;
		private readonly IAirlineReviewFeedbackManager _feedbackManager;
		private readonly ITutorialManager _userTutorialManager;
		private readonly IRemoteSynchronizer _remoteSynchronizer;
		private readonly ICurrencyRatesManager _currencyRatesManager;
		private readonly IItineraryFavoritesManager _itineraryFavoritesManager;
		private readonly IOrderService _orderService;
		private readonly ISharedTripService _sharedTripService;
		private readonly IWeatherService _weatherService;
		private readonly IAirlineReviewService _airlineReviewService;
		private readonly IContentService _contentService;
		private readonly ITutorialService _userTutorialService;
		private readonly IUriService _uriService;
		private readonly ILogger _logger;
		
		/// <summary>
		/// The constructor only stores its arguments and checks none of them for null, so a missing
		/// dependency shows up only when an updater that uses it is built or run.
		/// </summary>
		public UpdaterFactory(
			IAppSettingsManager settingsManager,
			IUpdaterDeposit updaterDeposit,
			IRepository<DepositEntity> depositRepository,
			IRepository<OrderEntity> orderRepository,
			IRepository<SharedTripEntity> sharedTripRepository,
			IRepository<WeatherEntity> weatherRepository,
			IRepository<AirlineReviewEntity> airlineReviewRepository,
			IRepository<ContentEntity> contentRepository,
			IRepository<PlaceCoverEntity> placeCoverRepository,
			IRepository<TutorialEntity> tutorialRepository,
			ICarrierUriRepository carrierUriRepository,
			ISharedTripManager sharedTripManager,
			IAirlineReviewManager airlineReviewManager,
			IAirlineReviewFeedbackManager feedbackManager,
			ITutorialManager tutorialManager,
			IRemoteSynchronizer remoteSynchronizer,
			ICurrencyRatesManager currencyRatesManager,
			IItineraryFavoritesManager itineraryFavoritesManager,
			IOrderService orderService,
			ISharedTripService sharedTripService,
			IWeatherService weatherService,
			IAirlineReviewService airlineReviewService,
			IContentService contentService,
			ITutorialService tutorialService,
			IUriService uriService,
			ILogger logger)
		{
			_settingsManager = settingsManager;
			_updaterDeposit = updaterDeposit;
			_depositRepository = depositRepository;
			_orderRepository = orderRepository;
			_sharedTripRepository = sharedTripRepository;
			_weatherRepository = weatherRepository;
			_airlineReviewRepository = airlineReviewRepository;
			_contentRepository = contentRepository;
			_placeCoverRepository = placeCoverRepository;
			_userTutorialRepository = tutorialRepository;
			_carrierUriRepository = carrierUriRepository;
			_sharedTripManager = sharedTripManager;
			_airlineReviewManager = airlineReviewManager;
			_feedbackManager = feedbackManager;
			_userTutorialManager = tutorialManager;
			_remoteSynchronizer = remoteSynchronizer;
			_currencyRatesManager = currencyRatesManager;
			_itineraryFavoritesManager = itineraryFavoritesManager;
			_orderService = orderService;
			_sharedTripService = sharedTripService;
			_weatherService = weatherService;
			_airlineReviewService = airlineReviewService;
			_contentService = contentService;
			_userTutorialService = tutorialService;
			_uriService = uriService;
			_logger = logger;
		}

		/// <summary>
		/// Callers must handle a null result, which is returned for any UpdateType not matched
		/// below. Repeated calls with the same type return distinct objects, not a cached one.
		/// </summary>
		public IUpdater GetUpdater(UpdateType updateType)
		{
			switch (updateType)
			{
				case UpdateType.UserProfile:
					// The user profile updater needs nothing beyond the shared deposit, settings
					// and logger.
					return new UserProfileUpdater(updateType, _updaterDeposit, _settingsManager, _logger);

				case UpdateType.OrderList:
					return new OrderListUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository, 
						_orderRepository, _orderManager, _orderService, _logger);

				case UpdateType.Order:
					// INotificationManager is resolved at this point on each call and not cached,
					// unlike the order manager.
					return new OrderUpdater(updateType, _updaterDeposit, _settingsManager, _orderRepository, _orderManager,
						_orderService, App.IoCContainer.Resolve<INotificationManager>(), _logger);

				case UpdateType.SharedTripList:
					return new SharedTripListUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository,
						_sharedTripRepository, _sharedTripManager, _sharedTripService, _logger);

				case UpdateType.SharedTrip:
					return new SharedTripUpdater(updateType, _updaterDeposit, _settingsManager, _sharedTripRepository,
						_sharedTripManager, _sharedTripService, App.IoCContainer.Resolve<INotificationManager>(), _logger);

				// PastSearches and Feed use the same SyncableEntitiesUpdater class. They differ
				// only in deposit label, update interval, and which ItemSynchronizerType the
				// shared remote synchronizer is wrapped with. For example, Feed pairs
				// FeedUpdaterLabel and FeedUpdateInterval with ItemSynchronizerType.Feed.
				case UpdateType.PastSearches:
					return new SyncableEntitiesUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository,
						GlobalConstants.DepositLabel.PastSearchesUpdaterLabel,
						GlobalConstants.Update.PastSearchesUpdateInterval,
						new SyncableSynchronizer(_remoteSynchronizer, ItemSynchronizerType.PastSearches), _logger);

				case UpdateType.Feed:
					return new SyncableEntitiesUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository,
						GlobalConstants.DepositLabel.FeedUpdaterLabel,
						GlobalConstants.Update.FeedUpdateInterval,
						new SyncableSynchronizer(_remoteSynchronizer, ItemSynchronizerType.Feed), _logger);

				case UpdateType.Content:
					return new ContentUpdater(updateType, _updaterDeposit, _settingsManager, _contentRepository, _depositRepository,
						_contentService, _logger);

				// The two review-to-server updaters take identical arguments in the same order,
				// including the same feedback manager. Only the updater class differs.
				case UpdateType.ReviewFeedbackToServer:
					return new ReviewFeedbackServerUpdater(updateType, _updaterDeposit, _settingsManager, _logger, 
						_depositRepository, _feedbackManager);

				case UpdateType.ReviewPhotosToServer:
					return new ReviewFeedbackPhotosServerUpdater(updateType, _updaterDeposit, _settingsManager, _logger, 
						_depositRepository, _feedbackManager);

				// Unlike the two server updaters, this one also receives the airline review
				// manager alongside the feedback manager.
				case UpdateType.ReviewFeedbacks:
					return new ReviewFeedbackUpdater(updateType, _updaterDeposit, _settingsManager, _logger, _depositRepository,
						_feedbackManager, _airlineReviewManager);

				case UpdateType.AirlineReview:
					return new AirlineReviewUpdater(updateType, _updaterDeposit, _settingsManager, _airlineReviewRepository,
						_airlineReviewManager, _airlineReviewService, _logger);

				// Weather and place cover updaters both take the order manager and the shared trip
				// manager. Place cover fetches through the content service rather than a dedicated
				// one.
				case UpdateType.Weather:
					return new WeatherUpdater(updateType, _updaterDeposit, _settingsManager, _weatherRepository,
						_orderManager, _sharedTripManager, _weatherService, _logger);

				case UpdateType.PlaceCover:
					return new PlaceCoverUpdater(updateType, _updaterDeposit, _settingsManager, _placeCoverRepository,
						_orderManager, _sharedTripManager, _contentService, _logger);

				case UpdateType.UserTutorial:
					return new UserTutorialUpdater(updateType, _updaterDeposit, _settingsManager, _userTutorialRepository,
						_userTutorialManager, _userTutorialService, _logger);

				case UpdateType.CarrierUris:
					// The argument order here differs from most cases: the uri service comes
					// before the deposit repository, and the carrier uri repository follows it.
					return new CarrierUriUpdater(updateType, _updaterDeposit, _settingsManager, _uriService, _depositRepository, _carrierUriRepository, _logger);

				case UpdateType.UpcomingOrdersOnly:
                    // The upcoming-only and past-only order updates pass TimeSpan.MaxValue as
                    // their interval instead of a GlobalConstants.Update value. Their
                    // synchronizers wrap the lazily resolved order manager and the order service.
                    return new SyncableEntitiesUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository,
                        GlobalConstants.DepositLabel.UpcomingOrdersOnly,
                        System.TimeSpan.MaxValue,
                        new SyncableUpcomingOrders(_orderManager, _orderService), _logger);

                case UpdateType.PastOrdersOnly:
                    return new SyncableEntitiesUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository,
                        GlobalConstants.DepositLabel.PastOrdersOnly,
                        System.TimeSpan.MaxValue,
                        new SyncablePastOrders(_orderManager, _orderService), _logger);
                
                case UpdateType.CurrencyRates:
                    // Currency rates follow the same pattern as the other syncable updaters, with
                    // their own label, interval and a synchronizer built over the currency rates
                    // manager.
                    return new SyncableEntitiesUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository,
	                    GlobalConstants.DepositLabel.CurrencyRatesLabel,
	                    GlobalConstants.Update.CurrencyRatesInterval,
	                    new SyncableCurrencyRates(_currencyRatesManager), _logger);
                
                case UpdateType.OrderNotes:
	                // This updater is constructed without the updateType argument the others
	                // receive, and its IOrderNoteManager is resolved from the container on each
	                // call.
	                return new OrderNotesUpdater(_updaterDeposit, _settingsManager, _logger, App.IoCContainer.Resolve<IOrderNoteManager>());
                
                case UpdateType.ItineraryFavorites:
	                return new SyncableEntitiesUpdater(updateType, _updaterDeposit, _settingsManager, _depositRepository,
		                GlobalConstants.DepositLabel.FavoriteItinerariesLabel,
		                GlobalConstants.Update.FavoriteItinerariesInterval,
		                new SyncableFavoriteItineraries(_itineraryFavoritesManager), _logger);
                
				default:
					return null;
			}
		}
	}
}
