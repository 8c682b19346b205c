/*
 * Fills a TinyIoC container with the core layer's web API services, repositories, view models,
 * update engine, managers, analytics and navigation types, mapping each contract to the class that
 * implements it. The public extension method checks the container first. It then calls the private
 * helpers for services, repositories, view models and the updater, and registers the remaining
 * types itself. Nothing is built here: TinyIoC only records a factory per type and creates objects
 * when they are resolved. Because of that, a type may be registered before the types its
 * constructor needs. TinyIoC's default lifetime is one shared instance for an interface mapped to
 * a class, and a new instance per resolve for a class registered as itself; the AsSingleton and
 * AsMultiInstance calls below switch away from those defaults.
 */
using Dormevel.Mobile.Core.AL.Calendar.Managers;
using Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.Resolvers;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AirlineReview;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.AppleSignIn;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Auth;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.Feed;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.FavoritesTab.Favorites;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs.MySearches;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.MyTripsScreen;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Offline;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.OrderNotes;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.ReservationItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Exchanges;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Filters.FiltersList;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.ItineraryDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.LegDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.SimilarFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SignInLessPrompt;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Subscriber;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithEmail;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SubscriberWithFullProfile;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Tutorial.Onboarding;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.WebView;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.SpinnerControl;
using Dormevel.Mobile.Core.AL.WebView.Managers;
using Dormevel.Mobile.Core.AL.WebView.Models;
using Dormevel.Mobile.Core.BL.ABTesting;
using Dormevel.Mobile.Core.BL.ABTesting.Contracts;
using Dormevel.Mobile.Core.BL.ActionParser.Parsers;
using Dormevel.Mobile.Core.BL.ActionParser.PushActionFactory.Common;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Common;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers.RemoteSynchronizer;
using Dormevel.Mobile.Core.BL.Data.Managers.SearchResults;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers;
using Dormevel.Mobile.Core.BL.Notifications;
using Dormevel.Mobile.Core.BL.Notifications.Contracts;
using Dormevel.Mobile.Core.BL.Offline;
using Dormevel.Mobile.Core.BL.ScheduleChangeRebooking;
using Dormevel.Mobile.Core.BL.SearchFlights;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Services;
using Dormevel.Mobile.Core.BL.Services.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.UpdateOrder;
using Dormevel.Mobile.Core.BL.Updater.Managers;
using Dormevel.Mobile.Core.DAL.Repositories;
using Dormevel.Mobile.Core.DAL.Repositories.Contracts;
using Dormevel.Mobile.Core.SL.Contracts;
using Dormevel.Mobile.Core.SL.Services;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Serialization;
using Dormevel.Mobile.Core.Utils.Serialization.Contracts;
using Dormevel.Mobile.Core.Utils.Threading;
using Dormevel.Mobile.Core.Utils.Time;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.Utils.WebClient.Contracts;
using TinyIoC;

namespace Dormevel.Mobile.Core.IoC
{
    /// <summary>
    /// Core's Dependencies registration
    /// </summary>
    internal static class Registrator
    {
        /// <summary>
        /// Dependencies registration
        /// </summary>
        /// <param name="_ioCContainer">IoC container to register dependencies</param>
        public static void RegisterCoreDependncies(this TinyIoCContainer _ioCContainer)
        {
            // A null container makes the method return quietly, with nothing registered and no
            // exception, so the failure only shows later, when a resolve from the caller's
            // container finds no registration.
            if (_ioCContainer == null)
            {
                return;
            }

            //WebApi clients
            RegisterWebApiServices(_ioCContainer);

            // Repositories
            RegisterRepositories(_ioCContainer);

            // View models
            RegisterViewModels(_ioCContainer);

            // Updater engine
            RegisterUpdaterEngine(_ioCContainer);

            // Analytics
            _ioCContainer.Register<IAnalyticsUserPropertiesManager, AnalyticsUserPropertiesManager>();
            // AsMultiInstance overrides TinyIoC's singleton default for interface registrations,
            // so every resolve of these analytics contracts builds a new object; two screens that
            // both resolve ILegDetailsAnalytics get two separate instances.
            // IAnalyticsUserPropertiesManager, on the line above, keeps the default, so all of its
            // consumers share one instance.
            _ioCContainer.Register<ILegDetailsAnalytics, LegDetailsAnalytics>().AsMultiInstance();
            _ioCContainer.Register<IMulticityAnalytics, MulticityAnalytics>().AsMultiInstance();
            _ioCContainer.Register<IBaggageOptionsAnalytics, BaggageOptionsAnalytics>().AsMultiInstance();
            _ioCContainer.Register<IAltDatesCalendarAnalytics, AltDatesCalendarAnalytics>().AsMultiInstance();
            _ioCContainer.Register<IFavoritesAnalytics, FavoritesAnalytics>().AsMultiInstance();
            _ioCContainer.Register<IReservationAnalytics, ReservationAnalytics>().AsMultiInstance();
            _ioCContainer.Register<IExchangeInfoAnalytics, ExchangeInfoAnalytics>().AsMultiInstance();

            // Both are interface registrations with the default lifetime, so the first resolve
            // creates one JsonSerializer and one RestClient, and every service that asks for these
            // contracts receives those same objects.
            _ioCContainer.Register<IJsonSerializer, JsonSerializer>();
            _ioCContainer.Register<IRestClient, RestClient>();

            // Auth
            _ioCContainer.Register<IAuthenticationManager, AuthenticationManager>();

            // Notifications
            _ioCContainer.Register<INotificationManager, NotificationManager>();

            // ItemsViewer
            _ioCContainer.Register<IItemsViewer, ItemsViewer>();

            //TicketingDate provider
            _ioCContainer.Register<ITicketingDateProvider, TicketingDateProvider>();

            //Connectivity
            _ioCContainer.Register<IActualConnectionHelper, ActualConnectionHelper>().AsMultiInstance();
            // AppInitConnectionHandler is registered as itself, so each resolve creates a new
            // handler. ConnectivityTracker is forced to a singleton, so every consumer reads and
            // changes one shared tracker; IActualConnectionHelper, above, is forced to the
            // opposite, a new helper per resolve.
            _ioCContainer.Register<AppInitConnectionHandler>();
            _ioCContainer.Register<ConnectivityTracker>().AsSingleton();

            // Screen Navigation
            _ioCContainer.Register<IPointResolver, AccessPointResolver>();
            // The partly qualified name is resolved against the enclosing Dormevel.Mobile.Core
            // namespace, giving
            // Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationService.
            _ioCContainer.Register<ICoreNavigationService, AL.ViewModels.ScreenNavigation.NavigationService>();
            // Only the pattern holder is a singleton, so any state it keeps is shared by
            // everything that resolves it. The two pattern classes after it are registered as
            // themselves and are rebuilt on each resolve.
            _ioCContainer.Register<AL.ViewModels.ScreenNavigation.NavigationPatterns.PatternHolders.LoginPatternHolder>().AsSingleton();
            _ioCContainer.Register<AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.AuthenticationOnOfferNeeded>();
            _ioCContainer.Register<AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.SourceAuthenticationPattern>();

            // Push action's factories
            _ioCContainer.Register<PushParser>().AsSingleton();
            // Both parsers are concrete classes that are explicitly made singletons, so push
            // handling and onboarding each reuse one parser object.
            _ioCContainer.Register<OnboardingParser>().AsSingleton();
            _ioCContainer.Register<IPushAnalyticsTracker, PushAnalyticsTracker>();

            // Event hub
            _ioCContainer.Register<IEventAggregator, EventAggregator>();
            // IEventAggregator above keeps the interface default of one shared instance, so
            // publishers and subscribers that resolve it from this container meet on the same
            // aggregator. The subscribers registry is made a singleton explicitly.
            _ioCContainer.Register<IndieSubscribersRegistry>().AsSingleton();

            // Suggestions
            _ioCContainer.Register<ISuggestionManager, SuggestionManager>();

            // Search results
            _ioCContainer.Register<ISearchResultsManager, SearchResultsManager>();
            _ioCContainer.Register<IAlternativeDatesManager, AlternativeDatesManager>();
            // The contract is fulfilled by FiltersManagerHelper, so code that resolves
            // ISearchResultsFiltersManager receives that class.
            _ioCContainer.Register<ISearchResultsFiltersManager, FiltersManagerHelper>();
            _ioCContainer.Register<IOfferDetailsManager, OfferDetailsManager>();

            //Search Service
            _ioCContainer.Register<ISearchWizard, SearchWizard>();

            //Upcoming flights searched errors factory hubs
            _ioCContainer.Register<ErrorFactoryHub>();

            //Upcoming flights searched warnings factory hubs
            _ioCContainer.Register<WarningFactoryHub>();

            //Exchange Email error factory hubs
            _ioCContainer.Register<ExchangePrecheckWarningFactoryHub>();

            // Web manager
            _ioCContainer.Register<WebManager>().AsSingleton();

            // Web loading search result model
            _ioCContainer.Register<WebViewLoadingSearchResultModel>();

            //AB Testing
            _ioCContainer.Register<IConfigRegistry, ConfigRegistry>();

            // Default interface lifetime: one OneShotActionManager is shared by every consumer.
            _ioCContainer.Register<IOneShotActionManager, OneShotActionManager>();

            // AsSingleton here gives the same lifetime TinyIoC would already use for an interface
            // registration. IServerDateTimeService, on the next line, also gets one instance by
            // default.
            _ioCContainer.Register<IServerDateTime, ServerDateTime>().AsSingleton();
            _ioCContainer.Register<IServerDateTimeService, ServerDateTimeService>();


            //Background tasks
            _ioCContainer.Register<IBackgroundTask, BackgroundTaskDefault>();
            // AsMultiInstance means each consumer that resolves ITimerService receives its own
            // TimerService rather than a shared one.
            _ioCContainer.Register<ITimerService, TimerService>().AsMultiInstance();

            // Default interface lifetime, so one ConnectionCheckUtil is shared.
            _ioCContainer.Register<IConnectionCheckUtil, ConnectionCheckUtil>();

            //InstaSave
            _ioCContainer.Register<IPlaceCoverManager, PlaceCoverManager>();
            // Each of these managers keeps the interface default, so it is built once, on first
            // resolve. Its constructor arguments are taken from this container at that time, which
            // is why their services and repositories must be registered before anything is
            // resolved, but not before these lines.
            _ioCContainer.Register<IDepositManager, DepositManager>();
            _ioCContainer.Register<IOrderManager, OrderManager>();
            _ioCContainer.Register<IOrderCancellationManager, OrderCancellationManager>();
            _ioCContainer.Register<ISharedTripManager, SharedTripManager>();
            _ioCContainer.Register<IAirlineReviewManager, AirlineReviewManager>();
            _ioCContainer.Register<IAirlineReviewFeedbackManager, AirlineReviewFeedbackManager>();
            _ioCContainer.Register<ITutorialManager, TutorialManager>();
            _ioCContainer.Register<IPhotoManager, PhotoManager>();
            _ioCContainer.Register<IContentManager, ContentManager>();
            _ioCContainer.Register<IWeatherManager, WeatherManager>();
            _ioCContainer.Register<IRateAppManager, RateAppManager>();
            _ioCContainer.Register<IPastSearchesManager, PastSearchesManager>();
            _ioCContainer.Register<IFeedManager, FeedManager>();
            // ILoadingStatusManager is implemented by DataLoadingStatusManager, whose name does
            // not follow the contract's name.
            _ioCContainer.Register<ILoadingStatusManager, DataLoadingStatusManager>();

            // Services factories
            _ioCContainer.Register<IParametersFactory, DefaultParametersFactory>();
            // Both service factories are single shared instances, used wherever these contracts
            // are resolved.
            _ioCContainer.Register<IMethodResultFactory, DefaultMethodResultFactory>();

            //InstaSave-phase-2
            _ioCContainer.Register<ICalendarSyncManager, CalendarSyncManager>();
            _ioCContainer.Register<IAppSettingsManager, AppSettingsManager>();
            _ioCContainer.Register<ICurrencyRatesManager, CurrencyRatesManager>();
            _ioCContainer.Register<ILegDetailsManager, LegDetailsManager>();
            // A delegate registration: TinyIoC calls the lambda on each resolve, and the lambda
            // returns whatever RemoteConfigManager.Instance holds at that moment. The container
            // never constructs this manager itself, and the two lambda parameters are unused.
            _ioCContainer.Register<IRemoteConfigManager>((IoC, overloads) => RemoteConfigManager.Instance);

            // Order notes
            _ioCContainer.Register<IOrderNoteManager, OrderNoteManager>();

            //My DormeVel & Deep Link Related Favoriting
            _ioCContainer.Register<IItineraryFavoritesManager, ItineraryFavoritesManager>();
            // Interface defaults apply here: one shared FavoriteOfferDetailsManager and one shared
            // ReservationItineraryDetailsManager.
            _ioCContainer.Register<IFavoriteOfferDetailsManager, FavoriteOfferDetailsManager>();
            _ioCContainer.Register<IReservationItineraryDetailsManager, ReservationItineraryDetailsManager>();

            // One shared AuxiliarySearchResultDataManager, built on its first resolve.
            _ioCContainer.Register<IAuxiliarySearchResultDataManager, AuxiliarySearchResultDataManager>();

            // Exchanges
            _ioCContainer.Register<IExchangeEligibilityManager, ExchangeEligibilityManager>();

            // remote sync
            _ioCContainer.Register<IRemoteSynchronizerBundle, RemoteSynchronizerBundle>(); // step 1
            // The bundle and the synchronizer are interface registrations and so are shared
            // singletons. The synchronizer and listener classes that follow are registered as
            // themselves, so each resolve creates a new synchronizer or listener.
            _ioCContainer.Register<IRemoteSynchronizer, RemoteSynchronizer>(); // step 2
            // A new PastSearchesSynchronizer is created on each resolve.
            _ioCContainer.Register<PastSearchesSynchronizer>(); // step 3
            _ioCContainer.Register<FeedSynchronizer>(); // step 3
            // Badge listeners are concrete registrations, so each resolve builds a fresh listener.
            _ioCContainer.Register<PastSearchesBadgeListener>(); // step 4
            _ioCContainer.Register<FeedBadgeListener>(); // step 4
            // Analytics listeners are also built anew on each resolve.
            _ioCContainer.Register<PastSearchesAnalyticsListener>(); // step 5
            _ioCContainer.Register<FeedAnalyticsListener>(); // step 5

            //Schedule change
            _ioCContainer.Register<IScheduleChangeRebookingWizard, ScheduleChangeRebookingWizard>();

            // One FavoriteStateSwitcherFactory is shared by all consumers.
            _ioCContainer.Register<IFavoriteStateSwitcherFactory, FavoriteStateSwitcherFactory>();
        }

        /// <summary>
        /// Registration of api's
        /// </summary>
        private static void RegisterWebApiServices(TinyIoCContainer _ioCContainer)
        {
            // Every web API client in this helper is an interface registration with the default
            // lifetime, so each service class exists once and is shared by all the managers that
            // depend on it.
            _ioCContainer.Register<IAirlineReviewService, AirlineReviewService>();
            _ioCContainer.Register<IFeedbackReviewService, FeedbackReviewService>();
            _ioCContainer.Register<IContentService, ContentService>();
            _ioCContainer.Register<IWeatherService, WeatherService>();
            _ioCContainer.Register<ISharedTripService, SharedTripService>();
            _ioCContainer.Register<IOrderService, OrderService>();
            _ioCContainer.Register<ITutorialService, TutorialService>();
            _ioCContainer.Register<IUriService, UriService>();
            _ioCContainer.Register<ICurrencyRatesService, CurrencyRatesService>();
            _ioCContainer.Register<IPastSearchService, PastSearchService>();

            // IFeedService resolves to a single shared FeedService.
            _ioCContainer.Register<IFeedService, FeedService>();

            // Auth
            _ioCContainer.Register<IAuthService, AuthService>();

            // PushLogging
            _ioCContainer.Register<IPushLoggingService, PushLoggingService>();

            // Preferences
            _ioCContainer.Register<IPreferencesService, PreferencesService>();

            // UserProfile
            _ioCContainer.Register<IUserProfileService, UserProfileService>();

            // Waiver
            _ioCContainer.Register<IWaiverService, WaiverService>();

            // Order notes
            _ioCContainer.Register<IOrderNotesService, OrderNotesService>();

            //ItineraryFavoritingService
            _ioCContainer.Register<IItineraryFavoritingService, ItineraryFavoritingService>();

            // Search
            _ioCContainer.Register<ISearchService, SearchService>();

            // Offer details
            _ioCContainer.Register<IOfferDetailsService, OfferDetailsService>();
        }

        /// <summary>
        /// Registration of repositories in the data storage
        /// </summary>
        private static void RegisterRepositories(TinyIoCContainer _ioCContainer)
        {
            // Each entity type gets its own closed generic registration. Resolving
            // IRepository<DepositEntity> yields a Repository<DepositEntity>, and each entity type
            // has its own single repository instance.
            _ioCContainer.Register<IRepository<DAL.Entities.DepositEntity>, Repository<DAL.Entities.DepositEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.OrderEntity>, Repository<DAL.Entities.OrderEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.SharedTripEntity>, Repository<DAL.Entities.SharedTripEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.AirlineReviewEntity>, Repository<DAL.Entities.AirlineReviewEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.AirlineReviewFeedbackEntity>, Repository<DAL.Entities.AirlineReviewFeedbackEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.AirlineReviewPhotoEntity>, Repository<DAL.Entities.AirlineReviewPhotoEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.ContentEntity>, Repository<DAL.Entities.ContentEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.PlaceCoverEntity>, Repository<DAL.Entities.PlaceCoverEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.WeatherEntity>, Repository<DAL.Entities.WeatherEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.TutorialEntity>, Repository<DAL.Entities.TutorialEntity>>();
            // These repositories have their own contracts and classes instead of the generic
            // Repository<T>, so they resolve to the named classes.
            _ioCContainer.Register<ICarrierUriRepository, CarrierUriRepository>();
            _ioCContainer.Register<IAirPastSearchRepository, PastSearchRepository>();
            _ioCContainer.Register<IFeedRepository, FeedRepository>();
            _ioCContainer.Register<IRepository<DAL.Entities.CurrencyConversionRatesEntity>, Repository<DAL.Entities.CurrencyConversionRatesEntity>>();

            // One repository instance is kept for BadgeEntity.
            _ioCContainer.Register<IRepository<DAL.Entities.BadgeEntity>, Repository<DAL.Entities.BadgeEntity>>();

            // One repository instance is kept for CalendarEventFlightEntity.
            _ioCContainer.Register<IRepository<DAL.Entities.CalendarEventFlightEntity>, Repository<DAL.Entities.CalendarEventFlightEntity>>();

            _ioCContainer.Register<IRepository<DAL.Entities.CurrencyConversionRatesEntity>, Repository<DAL.Entities.CurrencyConversionRatesEntity>>();

            // Order notes and their attachments each get a separate generic repository.
            _ioCContainer.Register<IRepository<DAL.Entities.OrderNotes.OrderNoteEntity>, Repository<DAL.Entities.OrderNotes.OrderNoteEntity>>();
            _ioCContainer.Register<IRepository<DAL.Entities.OrderNotes.AttachmentEntity>, Repository<DAL.Entities.OrderNotes.AttachmentEntity>>();

            //FavoriteItineraries
            _ioCContainer.Register<IFavoriteItineraryRepository, FavoriteItineraryRepository>();

            // Supported points
            _ioCContainer.Register<IRepository<DAL.Entities.LocationSuggestionEntity>, Repository<DAL.Entities.LocationSuggestionEntity>>();

            // cache Repositories
            _ioCContainer.Register<ICacheRepository<DAL.Entities.Cache.OfferDetailsCacheEntity, BL.Data.Models.Search.Offer.AirItineraryResponseBase>, CacheRepository<DAL.Entities.Cache.OfferDetailsCacheEntity, BL.Data.Models.Search.Offer.AirItineraryResponseBase>>();
            // The first type argument is the stored cache entity and the second is the payload
            // type it carries. For shown offer warnings the payload is a plain string.
            _ioCContainer.Register<ICacheRepository<DAL.Entities.Cache.OfferShownWarningsEntity, string>, CacheRepository<DAL.Entities.Cache.OfferShownWarningsEntity, string>>();
            // Leg-details responses are cached through LegDetailsCacheEntity.
            _ioCContainer.Register<ICacheRepository<DAL.Entities.Cache.LegDetailsCacheEntity, BL.Data.Models.Search.AirFlightLegDetailsNativeApiResponse>, CacheRepository<DAL.Entities.Cache.LegDetailsCacheEntity, BL.Data.Models.Search.AirFlightLegDetailsNativeApiResponse>>();
            // Favorite itinerary responses are cached through FavoriteItineraryDetailsCacheEntity.
            _ioCContainer.Register<ICacheRepository<DAL.Entities.Cache.FavoriteItineraryDetailsCacheEntity, BL.Data.Models.Search.Offer.FavoriteAirItineraryResponseBase>, CacheRepository<DAL.Entities.Cache.FavoriteItineraryDetailsCacheEntity, BL.Data.Models.Search.Offer.FavoriteAirItineraryResponseBase>>();

            // One generic repository is kept for one-shot action records.
            _ioCContainer.Register<IRepository<DAL.Entities.OneShotActionEntity>, Repository<DAL.Entities.OneShotActionEntity>>();
            // Recent locations use their own repository class.
            _ioCContainer.Register<IRecentLocationRepository, RecentLocationRepository>();

            // One generic repository is kept for LocationCityEntity.
            _ioCContainer.Register<IRepository<DAL.Entities.LocationCityEntity>, Repository<DAL.Entities.LocationCityEntity>>();
        }

        /// <summary>
        /// Registration of view models
        /// </summary>
        private static void RegisterViewModels(TinyIoCContainer _ioCContainer)
        {
            // Tutorial
            _ioCContainer.Register<OnboardingTutorialContainerViewModel>();
            // View models are registered as themselves and get no lifetime call, so each resolve
            // builds a new view model, with its dependencies injected at that moment.
            _ioCContainer.Register<FlightSearchTabTutorialViewModel>();
            _ioCContainer.Register<FeedTutorialViewModel>();
            _ioCContainer.Register<MySearchesTutorialViewModel>();
            _ioCContainer.Register<MyTripsTutorialViewModel>();
            _ioCContainer.Register<FinalTutorialScreenViewModel>();
            // Settings
            _ioCContainer.Register<SettingsScreenViewModel>();

            //Fare rules
            _ioCContainer.Register<FareRulesViewModel>();
            // Main menu
            _ioCContainer.Register<MainViewModel>();
            // MainViewModel and SearchTabViewModel are each created fresh on every resolve.
            _ioCContainer.Register<SearchTabViewModel>();

            // Feed view models are new per resolve.
            _ioCContainer.Register<FeedViewModel>();
            // IFeedScreenAanalytics keeps the interface default, so one instance serves every
            // FeedViewModel. The analytics contracts in the main method are instead made
            // multi-instance.
            _ioCContainer.Register<IFeedScreenAanalytics, FeedScreenAanalytics>();

            // Each of these tab view models is rebuilt per resolve.
            _ioCContainer.Register<MySearchesViewModel>();
            _ioCContainer.Register<FavoritesScreenViewModel>();
            _ioCContainer.Register<FavoritesTabViewModel>();
            // One shared MySearchesScreenAnalytics serves every view model that resolves this
            // contract.
            _ioCContainer.Register<IMySearchesScreenAnalytics, MySearchesScreenAnalytics>();

            // Search results
            _ioCContainer.Register<PerLegRtSearchResutsViewModel>();
            // Per-leg round-trip and multi-city results, and package results, each have their own
            // view model class.
            _ioCContainer.Register<PerLegMcSearchResutsViewModel>();
            _ioCContainer.Register<PackageSearchResultsViewModel>();

            //Exchange package search results
            _ioCContainer.Register<PackageExchangeResultsViewModel>();

            // A new spinner control view model is created for each resolve.
            _ioCContainer.Register<SearchSpinnerControlViewModel>();
            // A new leg details view model is created for each resolve.
            _ioCContainer.Register<LegDetailsScreenViewModel>();

            // Offer details
            _ioCContainer.Register<OfferDetailsForPackageViewModel>();
            // Package and per-leg offers have separate detail view models.
            _ioCContainer.Register<OfferDetailsForPerLegViewModel>();

            //Analytics
            _ioCContainer.Register<ISearchResultAnalytics, SearchResultAnalytics>();
            // Search result analytics and the web launcher are interface registrations, so each is
            // one shared instance.
            _ioCContainer.Register<ISearchResultWebLauncher, SearchResultWebLauncher>();

            // Authentication
            _ioCContainer.Register<AuthScreenViewModel>();
            // Each sign-in screen view model is created fresh per resolve.
            _ioCContainer.Register<WeakSignInScreenViewModel>();
            _ioCContainer.Register<SignInScreenViewModel>();

            // A new support screen view model is created for each resolve.
            _ioCContainer.Register<SupportScreenViewModel>();

            // My trip
            _ioCContainer.Register<TripDetailsScreenViewModel>();

            // A new MyTripsScreenViewModel is created for each resolve.
            _ioCContainer.Register<MyTripsScreenViewModel>();

            // MyTrips
            _ioCContainer.Register<UpcomingTripsScreenViewModel>();
            // Each trip list screen has its own view model type, rebuilt per resolve.
            _ioCContainer.Register<PastTripsScreenViewModel>();
            _ioCContainer.Register<SharedTripsScreenViewModel>();
            _ioCContainer.Register<CancelledTripsScreenViewModel>();

            //Airline Review:
            _ioCContainer.Register<AirlineReviewIntroScreenViewModel>();
            // The airline review screens each have their own view model, created fresh per
            // resolve.
            _ioCContainer.Register<AirlineReviewExperienceScreenViewModel>();
            _ioCContainer.Register<AirlineReviewEndScreenViewModel>();
            _ioCContainer.Register<AirlineReviewPhotosListScreenViewModel>();
            _ioCContainer.Register<AirlineReviewEditPhotoScreenViewModel>();

            // Trip cancellation
            _ioCContainer.Register<TripCancellationScreenViewModel>();

            // Tutorial
            _ioCContainer.Register<TutorialContainerScreenViewModel>();

            // A new offline screen view model is created for each resolve.
            _ioCContainer.Register<OfflineViewModel>();

            // Search filter
            _ioCContainer.Register<ConnectionsFilterScreenViewModel>();
            // Each filter screen view model is new per resolve.
            _ioCContainer.Register<FiltersListViewModel>();
            _ioCContainer.Register<AirportsFilterScreenViewModel>();
            _ioCContainer.Register<AirlinesFilterScreenViewModel>();
            _ioCContainer.Register<StopsFilterScreenViewModel>();
            _ioCContainer.Register<TimesFilterScreenViewModel>();
            _ioCContainer.Register<ComfortsAndValueFilterScreenViewModel>();

            // A new search summary view model is created for each resolve.
            _ioCContainer.Register<SearchSummaryViewModel>();

            // Itinerary details
            _ioCContainer.Register<ItineraryLegDetailsViewModel>();
            // Itinerary leg and offer detail view models are new per resolve.
            _ioCContainer.Register<ItineraryOfferDetailsViewModel>();

            // Apple sign in
            _ioCContainer.Register<AppleSignInViewModel>();

            // Form Search
            _ioCContainer.Register<LocationsInputViewModel>();

            //Signin-less prompt
            _ioCContainer.Register<TripsSignInLessPromptViewModel>();

            // These three trip view models are registered as themselves and are rebuilt on each
            // resolve.
            _ioCContainer.Register<TripsWithoutEmailViewModel>();
            _ioCContainer.Register<TripsWithEmailViewModel>();
            _ioCContainer.Register<TripsWithFullProfileEmailViewModel>();

            //RestorePassword
            _ioCContainer.Register<RestorePasswordEmailScreenViewModel>();
            // Each step of password restoring has its own view model.
            _ioCContainer.Register<RestorePasswordPinScreenViewModel>();
            _ioCContainer.Register<RestorePasswordSetPasswordScreenViewModel>();

            //Similar flights
            _ioCContainer.Register<SimilarFlightsViewModel>();
            // A new baggage options view model is created for each resolve.
            _ioCContainer.Register<BaggageOptionsScreenViewModel>();

            // Alternate dates
            _ioCContainer.Register<AlternativeDatesViewModel>();

            // WebView
            _ioCContainer.Register<WebViewModel>();

            // Order Notes
            _ioCContainer.Register<OrderNoteListViewModel>();
            // Adding a note and showing a note use separate view models.
            _ioCContainer.Register<AddOrderNoteViewModel>();
            _ioCContainer.Register<OrderNoteScreenViewModel>();

            // Exchange info
            _ioCContainer.Register<ExchangeInfoScreen>();
        }

        /// <summary>
        /// Registration of background update engine with managers
        /// </summary>
        private static void RegisterUpdaterEngine(TinyIoCContainer _ioCContainer)
        {
            // The launcher and the auth-state starter are made singletons, so all callers reach
            // one launcher and one starter.
            _ioCContainer.Register<UpdaterLauncher>().AsSingleton();
            _ioCContainer.Register<AuthStateDataUpdateStarter>().AsSingleton();

            // These updater contracts keep the interface default, so the manager, events hub,
            // deposit, factory and registry are each one shared instance.
            _ioCContainer.Register<IUpdateManager, UpdateManager>();
            _ioCContainer.Register<IUpdaterEventsHub, UpdaterEventsHub>();
            _ioCContainer.Register<IUpdaterDeposit, UpdatersDepositUtils>();
            _ioCContainer.Register<IUpdaterFactory, UpdaterFactory>();
            _ioCContainer.Register<IUpdatersRegistry, UpdatersRegistry>();

            // Resolving IBackgroundUpdateOrder yields ParallelUpdate. Changing the update order
            // strategy means changing this single mapping.
            _ioCContainer.Register<IBackgroundUpdateOrder, ParallelUpdate>();
        }
    }
}
