/*
 * Holds the app's fixed values in nested static classes: storage and settings keys, refresh and
 * sync intervals, server and web URLs, analytics event and parameter names, validation patterns,
 * colors, symbols and search limits. No member holds logic beyond string concatenation, one Uri
 * lookup and TimeSpan construction, so callers just read the members they need. Most members are
 * get-only properties rebuilt on every read. Many Api and WebSite URLs are static fields computed
 * once when their class is initialized, and a few numbers are const and compile into the calling
 * code. Every Api URL and both Apple redirect values are built from Api.Host, which therefore
 * picks the server those URLs point at.
 */
using System;

namespace Dormevel.Mobile.Core
{
	/// <summary>
	/// Several nested names repeat at different depths, such as Feed, OfferDetails, FAQ, Host and
	/// source, so a reference needs enough of its path to reach the intended one. Inside this class
	/// the simple names Regex and Color bind to the nested classes below, not to framework types of
	/// the same name, which then have to be written with their namespace.
	/// </summary>
	public static class GlobalConstants
	{
		/// <summary>
		/// Keys and fixed names read at runtime. Each returned string is exact text; if a value is
		/// used to store or look something up, editing any character, case included, points at a
		/// different entry than before.
		/// </summary>
		public static class Application
		{
			public static string AccountStorageId
			{
				get { return "DormevelAccountStorage"; }
			}

            public static string WeakSignInAccountStorageId
            {
                get { return "WeakSignInKey527d4aef62ed07683cf944f6441837596e5e9842"; }
            }
		    
            public static string SubscriberStorageId
			{
				get { return "SubcriberKey456s4io8af45484nt78obng346y8i86o9840"; }
			}

            /// <summary>
            /// The four flag keys share an upper-case form wrapped in double underscores. String
            /// equality in .NET is ordinal by default, so a copy that differs in case or in the
            /// number of underscores does not match.
            /// </summary>
            public static string IsPushNotificationKey
            {
                get { return "__IS_PUSH_NOTIFICATION__"; }
            }

            public static string IsReviewKey
            {
                get { return "__IS_REVIEW__"; }
            }

            public static string IsCalendarSyncFlightKey
            {
                get { return "__IS_CALENDAR_SYNC_FLIGHT__"; }
            }

		    public static string IsPackageSearchResultsKey
		    {
		        get { return "__IS_PACKAGE_SEARCH_RESULTS__"; }
		    }

            /// <summary>
            /// Platform names returned as fixed text. A comparison against an operating-system
            /// string matches only on identical characters under default ordinal equality.
            /// </summary>
            public static string AppleDevice
            {
                get { return "iOS"; }
            }

			public static string AndroidDevice
			{
				get { return "Android"; }
			}

			/// <summary>
			/// A custom DateTime format: HH is the 24-hour hour, mm minutes, ss seconds, yyyy the
			/// four-digit year, MM the month and dd the day, while the dots, underscore and hyphens
			/// are copied as written. A time of 14:05:09 gives 14.05.09 before the underscore,
			/// followed by the date as year-month-day. The result contains no colons or slashes,
			/// characters that common file systems refuse in file names.
			/// </summary>
			public static string FileNameDateFormat
			{
				get { return "HH.mm.ss_yyyy-MM-dd"; }
			}
		}

		/// <summary>
		/// Both redirect members below read Api.Host on every call, so they follow a Host set
		/// through the environment variable or reassigned at runtime.
		/// </summary>
		public static class Apple
		{
			public static string SignInRequestClientId
			{
				get { return "YOUR_APPLE_SERVICES_ID"; }
			}

		    public static string RedirectDomainName
		    {
                get { return new Uri(Api.Host).Host; }
		    }

		    /// <summary>
		    /// Plain concatenation: Api.Host must not end in a slash, or the result has two slashes
		    /// before api. As a property it reflects the current Host, not the value seen at class
		    /// initialization.
		    /// </summary>
		    public static string SignInRedirectUri
            {
                get { return Api.Host + "/api/v2/Auth/AppleAuthCallback"; }
            }
        }

		public static class Database
		{
			/// <summary>
			/// A property returning 2. Unlike a const, its value is not copied into calling
			/// assemblies at build time, so a change here reaches callers without rebuilding them.
			/// </summary>
			public static int LastVersion
			{
				get { return 2; }
			}

			public static string Name
			{
				get { return "DormevelMobileDatabase"; }
			}

			public static string UserlessEntityUserID
			{
				get { return "U0"; }
			}
		}

		/// <summary>
		/// Label strings, most with a Global prefix in varying forms (double underscore, single
		/// underscore, lower case) and one with none. Each is returned verbatim, so the prefix
		/// style is part of the value and must be kept exactly wherever the label is matched.
		/// </summary>
		public static class DepositLabel
		{
			public static string OrderListEntityLabel
			{
				get { return "Global__OrderListEntity"; }
			}

			public static string SharedTripListEntityLabel
			{
				get { return "Global__SharedTripListEntity"; }
			}

			public static string SurveyStatsEntityToServerLabel
			{
				get { return "Global__SurveyStatsEntityToServer"; }
			}

			public static string SurveyStatsEntityFromServerLabel
			{
				get { return "Global__SurveyStatsEntityFromServer"; }
			}

			public static string SurveyStatsEntityPhotosToServerLabel
			{
				get { return "Global__SurveyStatsEntityPhotosToServerLabel"; }
			}

			public static string LastSuccessfulUpdateDateLabel
			{
				get { return "Global__LastSuccessfullUpdateDateTime"; }
			}

			public static string RateAppInfoLabel
			{
				get { return "Global__RateAppInfoLabel"; }
			}

			public static string AirlineReviewNoThanksClicksAmountLabel
			{
				get { return "Global_NoThanksClicksAmount"; }
			}

			public static string AirlineReviewInstructionsForPhotoLabel
			{
				get { return "Global_InstructionsForPhoto"; }
			}

			/// <summary>
			/// A composite format template rather than a finished label: string.Format with one
			/// argument fills {0}, so an argument of 7 yields Global_IntroScreenIsShown_7, one
			/// label per distinct argument. Used without formatting, the literal braces stay in the
			/// text.
			/// </summary>
			public static string AirlineReviewIntroScreenIsShownLabel {
				get { return "Global_IntroScreenIsShown_{0}"; }
			}

			public static string AirlineReviewUploadPhotoScreenLastBackground
			{
				get { return "UploadPhotoScreenLastBackground"; }
			}

            public static string UserCalendarLabel
            {
                get { return "Global__UserCalendar"; }
            }

            public static string UserCalendarSyncInfoLabel
            {
                get { return "Global__UserCalendarSyncInfo"; }
            }

            public static string UserCalendarTipsForCalendar
            {
                get { return "Global__UserCalendarInstructions"; }
            }

			/// <summary>
			/// Takes two format arguments: string.Format(label, a, 2) gives
			/// Global_UserTutorialPhotosTutorial_a_2, so each pair of values gets its own label.
			/// </summary>
			public static string UserTutorialPhotosTutorialStateLabel
			{
				get { return "Global_UserTutorialPhotosTutorial_{0}_{1}"; }
			}

			public static string CarrierUrisUpdatingLabel
			{
				get { return "Global_CarrierUrisUpdatingLabel"; }
			}

			public static string PastSearchesUpdaterLabel
			{
				get { return "Global_PastSearchesUpdatedAtLabel"; }
			}

			public static string FeedUpdaterLabel
			{
				get { return "Global_FeedUpdatedAtLabel"; }
			}

			public static string CurrencyRatesLabel
			{
				get { return "Global_CurrencyRatesLabel"; }
			}

			public static string FavoriteItinerariesLabel
			{
				get { return "Global_FavoriteItinerariesLabel"; }
			}

            public static string FavoritesLastSortingKind
            {
                get { return "Global__FavoritesLastSortingKind"; }
            }

            /// <summary>
            /// The trailing character runs in these four labels are part of the values; nothing
            /// else rebuilds them, so they must be copied exactly wherever a label is compared.
            /// </summary>
            public static string UpcomingOrdersOnly
            {
                get { return "Global_UpcomingsOnlyghsegsdfgsdh"; }
            }

            public static string PastOrdersOnly
            {
                get { return "Global_PastOnlyalskepgrmesp"; }
            }
            public static string ShortStayWarning
            {
               get { return "Global_ShortStayWarning_kdsgvoerkmb590"; }
            }

            public static string DoNotShowWaiverAgain
            {
               get { return "global_do_not_show_waiver_gj82357"; }
            }
        }

        /// <summary>
        /// Refresh and sync spans. Each property constructs its TimeSpan on every read; TimeSpan is
        /// an immutable value type, so no reader can alter what another reader gets.
        /// </summary>
        public static class Update
        {	
            /// <summary>
            /// A const, so the value 0 is compiled into every caller; after changing it, each
            /// project that reads it must be rebuilt to see the new value.
            /// </summary>
            public const int FailCount = 0;

            /// <summary>
            /// FailUpdateInterval is 1 minute against UpdateInterval's 10 minutes, a tenth of it.
            /// </summary>
            public static TimeSpan FailUpdateInterval
			{
				get { return TimeSpan.FromMinutes(1); }
			}

			public static TimeSpan UpdateInterval
			{
				get { return TimeSpan.FromMinutes (10); }
			}

			public static TimeSpan OrderListUpdateInterval
			{
				get { return TimeSpan.FromHours (1); }
			}

			public static TimeSpan OrderUpdateInterval
			{
				get { return TimeSpan.FromHours (12); }
			}

			public static TimeSpan SharedTripListUpdateInterval
			{
				get { return TimeSpan.FromHours (2); }
			}

			public static TimeSpan SharedTripUpdateInterval
			{
				get { return TimeSpan.FromHours (12); }
			}

			public static TimeSpan WeatherUpdateInterval
			{
				get { return TimeSpan.FromHours (24); }
			}

			public static TimeSpan ContentUpdateInterval
			{
				get { return TimeSpan.FromHours (24); }
			}

			public static TimeSpan UserProfileUpdateInterval
			{
				get { return TimeSpan.FromHours (24); }
			}


			public static TimeSpan AirlineReviewUpdateInterval
			{
				get { return TimeSpan.FromHours (24); }
			}

			public static TimeSpan AirlineReviewPhotoUpdateInterval
			{
				get { return TimeSpan.FromHours (1); }
			}

			/// <summary>
			/// Given in days, unlike its neighbours: 12 days is 288 hours, twelve times the 24-hour
			/// weather and content intervals.
			/// </summary>
			public static TimeSpan PlaceCoverUpdateInterval
			{
				get { return TimeSpan.FromDays (12); }
			}

			public static TimeSpan CarrierUrisUpdateInterval
			{
				get { return TimeSpan.FromHours (24); }
			}

			public static TimeSpan PastSearchesUpdateInterval
			{
				get { return TimeSpan.FromHours (1); }
			}

			public static TimeSpan FeedUpdateInterval
			{
				get { return TimeSpan.FromHours (1); }
			}

			public static TimeSpan CurrencyRatesInterval
			{
				get { return TimeSpan.FromHours (1); }
			}

			public static TimeSpan FavoriteItinerariesInterval
			{
				get { return TimeSpan.FromHours (3); }
			}

            /// <summary>
            /// FallbackSyncTimeSinceLastUpdate is 30 minutes. FallbackSyncFirstBeforeDepartureSpan
            /// is written as 180 minutes, which equals TimeSpan.FromHours(3); the two forms compare
            /// equal.
            /// </summary>
            public static TimeSpan FallbackSyncTimeSinceLastUpdate
			{
				get { return TimeSpan.FromMinutes (30); }
			}

            public static TimeSpan FallbackSyncFirstBeforeDepartureSpan
            {
                get { return TimeSpan.FromMinutes (180); }
            }

            /// <summary>
            /// The numbered departure values: Span1 is 6 hours and Span2 1 hour, while
            /// SyncIntervalForDeparture1 is 60 minutes and SyncIntervalForDeparture2 10 minutes. In
            /// both pairs the member numbered 1 is the larger.
            /// </summary>
            public static TimeSpan SyncOrderBeforeDepatureSpan1
			{
				get { return TimeSpan.FromHours (6); }
			}

			public static TimeSpan SyncOrderBeforeDepatureSpan2
			{
				get { return TimeSpan.FromHours (1); }
			}

			public static TimeSpan SyncIntervalForDeparture1
			{
				get { return TimeSpan.FromMinutes (60); }
			}

			public static TimeSpan SyncIntervalForDeparture2
			{
				get { return TimeSpan.FromMinutes (10); }
			}


			/// <summary>
			/// SyncOrderBeforeArrival is 30 minutes and SyncOrderAfterArrival 60 minutes;
			/// SyncIntervalForArrival is 10 minutes, the same as SyncIntervalForDeparture2.
			/// </summary>
			public static TimeSpan SyncOrderBeforeArrival
			{
				get { return TimeSpan.FromMinutes (30); }
			}

			public static TimeSpan SyncOrderAfterArrival
			{
				get { return TimeSpan.FromMinutes (60); }
			}

			public static TimeSpan SyncIntervalForArrival
			{
				get { return TimeSpan.FromMinutes (10); }
			}

			/// <summary>
			/// IntervalSinceLastUpdate and UserTutorialUpdateInterval are both 24 hours, equal to
			/// TimeSpan.FromDays(1).
			/// </summary>
			public static TimeSpan IntervalSinceLastUpdate
			{
				get { return TimeSpan.FromHours (24); }
			}

            public static TimeSpan UserTutorialUpdateInterval
            {
                get { return TimeSpan.FromHours (24); }
            }
        }

		/// <summary>
		/// Per-platform app keys plus the name under which a user id is reported. The Touch and
		/// Droid suffixes match those PushNotifications uses for its platform-specific members.
		/// </summary>
		public static class Bugfender
		{
			public static string AppKeyTouch
			{
				get { return "YOUR_BUGFENDER_IOS_APP_KEY"; }
			}

			public static string AppKeyDroid
			{
				get { return "YOUR_BUGFENDER_ANDROID_APP_KEY"; }
			}

			public static string UserIdKey
			{
				get { return "UserId"; }
			}
		}

		/// <summary>
		/// AuthorizeUrl is the OAuth authorization dialog and RedirectUrl the address the dialog
		/// returns the user to. Under OAuth the redirect must match one registered for AppId, so
		/// changing it here alone breaks the round trip.
		/// </summary>
		public static class FacebookApp
		{
			public static string DisplayName
			{
				get { return "Dormevel"; }
			}

			public static string AppId
			{
				get { return "YOUR_FACEBOOK_APP_ID"; }
			}

			public static string AppSecretKey
			{
				get { return "YOUR_FACEBOOK_APP_SECRET"; }
			}

			public static string AuthorizeUrl
			{
				get { return "https://m.facebook.com/dialog/oauth/"; }
			}

			public static string RedirectUrl
			{
				get { return "http://www.dormevel.com"; }
			}
		}

		public static class GoogleApp
		{
			public static string GoogleAuthClientId
			{
				get { return "YOUR_GOOGLE_AUTH_CLIENT_ID"; }
			}
		}

		public static class UserX
		{
			public static string Key
			{
				get { return "YOUR_USERX_KEY"; }
			}
		}

		/// <summary>
		/// Remote configuration keys and, for two of them, the expected values:
		/// SearchResultsCardTypeKey goes with Color and Grey, SearchResultsTypeKey with Package and
		/// PerLeg. Comparing fetched values against these members rather than literals keeps both
		/// sides in step.
		/// </summary>
		public static class RemoteConfig
        {
            public static string SearchResultsCardTypeKey
            {
                get { return "SearchResultsCardType"; }
            }

            public static string SearchResultsCardTypeColorValue
            {
                get { return "Color"; }
            }

		    public static string SearchResultsCardTypeKeyGreyValue
		    {
		        get { return "Grey"; }
		    }

		    public static string SearchResultsTypeKey
		    {
		        get { return "SearchResultsType"; }
		    }

		    public static string SearchResultsTypePackageValue
		    {
		        get { return "Package"; }
		    }

		    public static string SearchResultsTypePerLegValue
		    {
		        get { return "PerLeg"; }
		    }

            /// <summary>
            /// These keys return text identical to their own member names, so a rename through a
            /// refactoring tool changes the member but not the key text.
            /// </summary>
            public static string ConfidenceBookingBannerModelKey {
                get { return "ConfidenceBookingBannerModelKey"; }
            }

            public static string OrderNotesConfigKey {
                get { return "OrderNotesConfigKey"; }
            }

            public static string EntryRulesResultsModelKey {
                get { return "EntryRulesResultsModelKey"; }
            }

            public static string EntryRulesOfferModelKey {
                get { return "EntryRulesOfferModelKey"; }
            }

            public static string EntryRulesTripDetailsModelKey {
                get { return "EntryRulesTripDetailsModelKey"; }
            }

            public static string AppVersionCheckerConfigKey {
                get { return "AppVersionCheckerConfigKey"; }
            }

        }

        public static class Api
		{
			public static string HostName
			{
				get { return "app.dormevel.com"; }
			}

			/// <summary>
			/// This is a static field, not a property. Static fields are initialised in textual
			/// order, so Host must stay above every field that concatenates it. Moved below them,
			/// those fields would be built from null and hold only the relative path. The
			/// DORMEVEL_API_HOST environment variable (scheme included) overrides it.
			/// </summary>
			public static string Host = Environment.GetEnvironmentVariable("DORMEVEL_API_HOST") ?? "https://" + HostName;

			/// <summary>
			/// A property, so Host is read on every call and a later assignment to the public Host
			/// field shows up here. The field-based URLs below captured Host once at class
			/// initialization and keep that value.
			/// </summary>
			public static string UserPreferences
			{
				get { return Host + "/api/v2/User/Preferences"; }
			}

			public static string CityNames
			{
				get { return Host + "/api/Svc/CityName"; }
			}

			public static string AirlineNames
			{
				get { return Host + "/api/Svc/AirlineName"; }
			}

			/// <summary>
			/// From here most URLs are static fields built once, in textual order, from Host as it
			/// stood then. Each joins Host and a path without checking for a separator, so Host
			/// must not end in a slash or the result gets two slashes before api.
			/// </summary>
			public static string OrderList = Host + "/api/v2/Orders/OrderIds";

		    public static string OrderModelList = Host + "/api/v2.4/Orders";

            /// <summary>
            /// Ends in a slash so an order id can be appended directly: Order + 42 gives the host
            /// followed by /api/v2/Orders/Order/42.
            /// </summary>
            public static string Order = Host + "/api/v2/Orders/Order/";

            /// <summary>
            /// Holds a {0} slot meant for string.Format, like several URLs below; appending to it
            /// instead of formatting leaves the literal braces in the URL.
            /// </summary>
            public static string AirPNRVoidEligibility = Host + "/api/v2/Orders/AirPNRVoidEligibility/{0}";

            public static string AirPNRVoidAndCancel = Host + "/api/v2.4/Orders/AirPNRVoidAndCancel";

            public static string CoronavirusBookWithConfidence = Host + "/api/v2/Orders/CoronavirusBookWithConfidenceOptions/{0}";

		    public static string CoronavirusWaiverOptions = Host + "/api/v2/Orders/CoronavirusWaiverOptions/{0}";

		    public static string SendEmail = Host + "/api/Svc/Email";

			public static string HandleScheduleChangeRebookingRequest = Host + "/api/v2/Orders/HandleScheduleChangeRebookingRequest/{0}";

			public static string SharedTrip = Host + "/api/v2/Orders/SharedTrip/{0}";

			/// <summary>
			/// Three format slots filled in argument order: string.Format(Weather, a, b, c) places
			/// a, b and c as consecutive path segments.
			/// </summary>
			public static string Weather = Host + "/api/v2/Svc/Weather/{0}/{1}/{2}";

			public static string Register = Host + "/api/Auth/Register";

			public static string Login = Host + "/api/Auth/SignIn";

			public static string PinEndPoint = Host + "/api/Auth/VerifyEmailByPin";

			public static string Logout = Host + "/api/Auth/SignOut";

			public static string RestorePasswordRequest = Host + "/api/v2/Auth/ResetPasswordRequest";

			public static string RestorePasswordPin = Host + "/api/v2/Auth/CheckPin";

			public static string RestorePasswordSetPassword = Host + "/api/v2/Auth/ResetPassword";

			public static string ShareTrip = Host + "/api/v2/Orders/ShareTrip";

			public static string CancelTrip = Host + "/api/Orders/Cancel";

			public static string UserProfile = Host + "/api/v2/User/UserProfile/{0}";

			public static string UserStatistics = Host + "/api/v2/User/UserStatistics";

			public static string SharedTrips = Host + "/api/v2/Orders/SharedTrips";

			public static string SharedTripsKeys = Host + "/api/v2/Orders/SharedTripKeys";

            public static string AcknowledgeScheduleChange = Host + "/api/Orders/AcknowledgeSectorScheduleChange";

            public static string DynamicContent = Host + "/api/Svc/DynamicContent";

			public static string ServerTime = Host + "/api/Svc/ServerTime";

			public static string CurrencyRates = Host + "/api/Svc/CurrencyRates";

			public static string ContentModelPicture = Host + "/api/v2/Svc/Picture/";

			public static string PushLog = Host + "/api/v2/User/NotificationReceived";

			public static string OrdersSummary = Host + "/api/v2/Orders/Summary";

			public static string CmsPicture = Host + "/api/v2/Svc/CMSPicture/";

			public static string Surveys = Host + "/api/v2/Surveys/";

			/// <summary>
			/// SurveyStatsGet ends with a slash for appending a segment, while SurveyStatsPost
			/// takes its segment through a {0} slot; they share a base path but are filled
			/// differently.
			/// </summary>
			public static string SurveyStatsGet = Host + "/api/v2/Surveys/SurveyStats/";

			public static string SurveyStatsPost = Host + "/api/v2/Surveys/SurveyStats/{0}";

			public static string SurveyPhotos = Host + "/api/v2/Surveys/SurveyPhotos/{0}";

			public static string UserTutorials = Host + "/api/v2/Svc/UserTutorials/";

			public static string UpdatedUserTutorial = Host + "/api/v2/Svc/UpdatedUserTutorial/";

			public static string CarrierUris = Host + "/api/v2/Svc/CarrierURIs";

			public static string PastSearches = Host + "/api/v2/Search/PastSearches/";

			public static string PastSearchDelete = Host + "/api/v2/Search/PastSearch/Remove";

			public static string PastSearchTrack = Host + "/api/v2/Search/PastSearch/Enable";

			public static string PastSearchUnTrack = Host + "/api/v2/Search/PastSearch/Disable";

			/// <summary>
			/// The slash after {0} remains, so the formatted URL always ends with a slash.
			/// </summary>
			public static string FeedItems = Host + "/api/v2/Fare/FareFeedItems/{0}/";

			public static string RemoveFeedItem = Host + "/api/v2/Fare/RemoveFareFeedItem";

			/// <summary>
			/// SubscribeNative ends with a slash for appending; SubscribeExistingUser takes its
			/// segment through string.Format instead.
			/// </summary>
			public static string SubscribeNative = Host + "/api/v2/Auth/SubscribeNative/";

			public static string SubscribeExistingUser = Host + "/api/v2/Auth/LinkedSubscriber/{0}";

            /// <summary>
            /// Two format slots as consecutive segments, with no trailing slash.
            /// </summary>
            public static string SearchLocations = Host + "/api/v2/Search/Locations/{0}/{1}";

            public static string StartAirItinerarySearch = Host + "/api/Search/StartAirItinerarySearch";

            /// <summary>
            /// Some endpoints from here on are properties again; they read Host at each call, while
            /// neighbouring fields such as AirItinerarySearchProgress keep the value captured at
            /// initialization.
            /// </summary>
            public static string StartAirItineraryExchangeSearch
            {
                get { return Host + "/api/Search/StartAirItineraryExchangeSearch"; }
            }

            public static string OfferConfidenceBannerInfo
            {
                get { return Host + "/api/v2/Search/CoronavirusWaiverOptions"; }
            }

            public static string FavoriteItineraryCoronavirusWaiverOptions
            {
                get { return Host + "/api/v2/Search/FavoriteItineraryCoronavirusWaiverOptions"; }
            }

            /// <summary>
            /// AirItinerarySearchProgress, GetLeg, GetAirItineraryAlternativeDatesSearch,
            /// GetOfferDetails, ProceedOffer, RepriceItny and FareRules all end in a slash, ready
            /// for a segment to be appended.
            /// </summary>
            public static string AirItinerarySearchProgress = Host + "/api/Search/AirItinerarySearchProgress/";

			public static string GetLeg = Host + "/api/Search/GetLeg/";

			public static string GetAirItineraryAlternativeDatesSearch = Host + "/api/Search/GetAirItineraryAlternativeDatesSearch/";

			public static string GetOfferDetails = Host + "/api/v2/Search/GetItinerary/";

			public static string ProceedOffer = Host + "/api/v2/Search/SelectItinerary/";

            /// <summary>
            /// Unlike its slash-terminated neighbours, this one is filled with string.Format; the
            /// slash after {0} stays in the result.
            /// </summary>
            public static string ContinueReservation = Host + "/api/v2/Search/ContinueReservation/{0}/";

			public static string RepriceItny = Host + "/api/v2/Search/RepriceItinerary/";

		    public static string FareRules = Host + "/api/v2/Search/GetFareRulesInformation/";

            public static string OrderNoteSave {
				get { return Host + "/api/v2/Orders/SaveOrderNote"; }
			}

			public static string OrderNoteGetNotes {
				get { return Host + "/api/v2/Orders/GetOrderNotes/{0}"; }
			}

			/// <summary>
			/// Two slots: the first argument fills the segment after GetOrderNoteAttachment, the
			/// second the final segment.
			/// </summary>
			public static string OrderNoteGetNoteAttachment {
            	get { return Host + "/api/v2/Orders/GetOrderNoteAttachment/{0}/{1}"; }
            }

            /// <summary>
            /// FavoriteItinerary and DeleteFavoriteItinerary return identical URLs, as do
            /// DeleteFavoriteItineries and GetFavoriteItineraries. Each is a separate property, so
            /// editing one leaves its twin unchanged.
            /// </summary>
            public static string FavoriteItinerary
            {
                get { return Host + "/api/v2/Search/FavoriteItinerary"; }
            }

            public static string DeleteFavoriteItinerary
            {
                get { return Host + "/api/v2/Search/FavoriteItinerary"; }
            }

            public static string DeleteFavoriteItineries
            {
                get { return Host + "/api/v2/Search/FavoriteItineraries"; }
            }

            public static string GetFavoriteItineraries
            {
                get { return Host + "/api/v2/Search/FavoriteItineraries"; }
            }

            public static string GetFavoriteItinerary
            {
                get { return Host + "/api/v2/Search/GetFavoriteItinerary"; }
            }

            public static string SelectFavoriteItinerary
            {
                get { return Host + "/api/v2/Search/SelectFavoriteItinerary"; }
            }

            public static string GetFavoriteItineraryFareRulesInformation
            {
                get { return Host + "/api/v2/Search/GetFavoriteItineraryFareRulesInformation"; }
            }


            public static string PrecheckExchangePNR
            {
                get { return Host + "/api/v2/Orders/PrecheckExchangePNR/{0}"; }
            }

            public static string GetOrderFareRulesInformation
            {
                get { return Host + "/api/v2/Orders/GetFareRulesInformation/{0}"; }
            }
            /// <summary>
            /// A nested key class inside Api. Its value is a dash-separated path of the same shape
            /// as the path= values in WebSite.TermsOfUse and PrivacyPolicy, not a URL.
            /// </summary>
            public static class FAQKeys
			{
				public static string Exchanges
				{
					get { return "faq_air-faq_penalties-faq_changes"; }
				}
			}

            /// <summary>
            /// Api.FAQ takes two format arguments and is distinct from WebSite.FAQ, a page URL with
            /// no slots; the class prefix decides which one a reference means.
            /// </summary>
            public static string FAQ
            {
                get { return Host + "/api/Svc/FAQ/{0}/{1}"; }
            }


            /// <summary>
            /// Negative eight hours: adding it to 12:00 UTC gives 04:00. Like the values below, it
            /// is a public static field without readonly, so any code can reassign it and every
            /// later reader sees the change.
            /// </summary>
            public static TimeSpan DefaultServerTimeOffset = TimeSpan.FromHours(-8);
			/// <summary>
			/// UserActionsTimeout is 30 seconds; BackgroundActionsTimeout is 3 minutes, six times
			/// longer.
			/// </summary>
			public static TimeSpan UserActionsTimeout = TimeSpan.FromSeconds(30);
			public static TimeSpan BackgroundActionsTimeout = TimeSpan.FromMinutes(3);

			public static int RetryCountOnBadConnection = 3;
			/// <summary>
			/// ApiReachableCheckTimeout is 4 seconds, well under UserActionsTimeout's 30.
			/// </summary>
			public static TimeSpan ApiReachableCheckTimeout = TimeSpan.FromSeconds(4);

            /// <summary>
            /// Header names only; the values sent under them come from the caller.
            /// </summary>
            public static string HeaderOS
            {
                get { return "OS"; }
            }

            public static string HeaderDeviceName
            {
                get { return "DeviceName"; }
            }

            public static string HeaderAppVersion
            {
                get { return "AppVersion"; }
            }
        }

		/// <summary>
		/// All URL members here are rooted at this class's own Host property, not Api.Host, so the
		/// environment variable and any change to Api.Host leave them untouched.
		/// </summary>
		public static class WebSite
		{
			/// <summary>
			/// A property, so the field initializers at the end of the class call it directly and
			/// do not depend on where it sits; fields that read other fields are another matter.
			/// </summary>
			public static string Host
			{
				get { return "https://www.dormevel.com"; }
			}

			public static string Domain
			{
				get { return "dormevel.com"; }
			}

            public static string TargetRequestHeader
			{
				get { return "TargetUrl"; }
			}

			public static string SearchClientKey
			{
				get { return "U-2B745007"; }
			}

			public static string OrderDetails
			{
				get { return Host + "/Profile/Trip"; }
			}

			/// <summary>
			/// Builds on OrderDetails: the result is Host, then /Profile/Trip, then
			/// /{0}/BaggageInfo, and formatting with 5 puts 5 in the middle segment.
			/// </summary>
			public static string OrderBaggageDetails
			{
				get { return OrderDetails + "/{0}/BaggageInfo"; }
			}

			/// <summary>
			/// Repeats the /Profile/Trip prefix as literal text instead of reading OrderDetails, so
			/// a change to OrderDetails does not carry over here.
			/// </summary>
			public static string CancellationLink
			{
				get { return Host + "/Profile/Trip/{0}/Cancel"; }
			}

			public static string FAQ
			{
				get { return Host + "/FAQ"; }
			}

			/// <summary>
			/// QuickHelpForm, TermsOfUse, PrivacyPolicy and CoronavirusNotice all extend the FAQ
			/// property, so changing FAQ moves all four.
			/// </summary>
			public static string QuickHelpForm
			{
				get { return FAQ + "/QuickHelp"; }
			}

			/// <summary>
			/// The query string is part of the fixed text; any further parameter must be joined
			/// with an ampersand, not a second question mark.
			/// </summary>
			public static string TermsOfUse
			{
				get { return FAQ + "/Item?path=faq_briribex-faq_legal-faq_terms_and_conditions_of_use&lang=en"; }
			}

			public static string PrivacyPolicy
			{
				get { return FAQ + "/Item?path=faq_briribex-faq_legal-faq_privacy_policy&lang=en"; }
			}

			/// <summary>
			/// The #! fragment follows FAQ directly with no slash; the part after # stays on the
			/// client and is not sent in the HTTP request.
			/// </summary>
			public static string CoronavirusNotice
			{
				get { return FAQ + "#!/faq_air-faq_reservations-coronavirus_general_notice"; }
			}

			/// <summary>
			/// Two format slots with a trailing slash; EntryRulesTripDetailsUrl below also has two
			/// slots but no trailing slash.
			/// </summary>
			public static string EntryRulesUrl
			{
				get { return Host + "/ItineraryTravelRestrictions/{0}/{1}/"; }
			}

			public static string EntryRulesTripDetailsUrl
			{
				get { return Host + "/OrderTravelRestrictionsAuth/{0}/{1}"; }
			}

			/// <summary>
			/// These four are static fields initialized once in textual order.
			/// ItineraryReservationUrl reads SearchFlightsUrl, so SearchFlightsUrl must stay above
			/// it; moved below, it would still be null then, and concatenation with null would
			/// leave the result starting at {0}/itinerary.
			/// </summary>
			public static string SearchFlightsUrl = Host + "/flights/";
			public static string CheckoutUrlFormat = Host + "/Checkout/Mobile/{0}";
			/// <summary>
			/// Three format slots after SearchFlightsUrl: string.Format(url, a, b, c) yields the
			/// flights URL followed by a/itinerary/b/c/.
			/// </summary>
			public static string ItineraryReservationUrl = SearchFlightsUrl + "{0}/itinerary/{1}/{2}/";
			/// <summary>
			/// Ends in a question mark so name=value pairs joined by ampersands can follow
			/// directly.
			/// </summary>
			public static string LandOnMobile = Host + "/Auth/LandOnMobile?";
        }

		/// <summary>
		/// CurrencyRatesTTL is 12 hours and independent of Update.CurrencyRatesInterval at 1 hour;
		/// changing one does not change the other.
		/// </summary>
		public static class MultiCulture
		{
			public static TimeSpan CurrencyRatesTTL
			{
				get { return TimeSpan.FromHours (12); }
			}
		}

		/// <summary>
		/// GoToGateTimePeriod is 50 minutes, AllowedDelayPeriod 10 minutes and
		/// DelayedFlightTriggerForReview 1 hour; the last three are 2, 2 and 12 hours.
		/// </summary>
		public static class FlightSpecific
		{
			public static TimeSpan GoToGateTimePeriod
			{
				get { return TimeSpan.FromMinutes (50); }
			}

			public static TimeSpan AllowedDelayPeriod
			{
				get { return TimeSpan.FromMinutes (10); }
			}

			public static TimeSpan DelayedFlightTriggerForReview
			{
				get { return TimeSpan.FromHours (1); }
			}

			public static TimeSpan TimeToClearStatuses
			{
				get { return TimeSpan.FromHours (2); }
			}

			public static TimeSpan ForbidNotificationAfterLandingSpan
			{
				get { return TimeSpan.FromHours (2); }
			}

			public static TimeSpan FlightOnTimeStatusPeriod
			{
				get { return TimeSpan.FromHours (12); }
			}

			/// <summary>
			/// Plain float constants with no unit, unlike the TimeSpan members above, so the caller
			/// picks the unit when converting; as consts they compile into each caller.
			/// </summary>
			public const float DomesticFlightCheckinPeriod = 2;
			public const float InternationalFlightCheckinPeriod = 3;
		}



		/// <summary>
		/// Mixes double constants, whose unit is written in the member name, with TimeSpan
		/// properties.
		/// </summary>
		public static class SystemNotifications
		{
			/// <summary>
			/// Convert each with the factory matching its name: TimeSpan.FromMinutes(120) is 2
			/// hours, TimeSpan.FromHours(24) one day and TimeSpan.FromHours(48) two days.
			/// </summary>
			public const double SharedFlightArriveReminderMinutes = 120;
			public const double TripDepartureReminderHours = 24;
			public const double ShareTripReminderHours = 48;

			/// <summary>
			/// 15 minutes, the same length as AirlineReview.OpenReviewBeforeDeparture, though the
			/// two are independent members.
			/// </summary>
			public static TimeSpan BeforeDepartureReviewReminder
			{
				get { return TimeSpan.FromMinutes(15); }
			}

			public static TimeSpan EnRouteReviewReminder
			{
				get { return TimeSpan.FromMinutes(30); }
			}

			/// <summary>
			/// 60 minutes, twice EnRouteReviewReminder; LongFlightDuration below is 2 hours.
			/// </summary>
			public static TimeSpan EnRouteLongFlightReviewReminder
			{
				get { return TimeSpan.FromMinutes(60); }
			}

			public static TimeSpan LongFlightDuration
			{
				get { return TimeSpan.FromHours(2); }
			}

			public static TimeSpan PostFlightReviewReminder
			{
				get { return TimeSpan.FromHours(12); }
			}

			public static string OpenFromNotificationKey
			{
				get { return "opened_from_notification"; }
			}
		}

		/// <summary>
		/// Pattern text only; no compiled matcher is kept here, so each caller builds its own from
		/// these strings.
		/// </summary>
		public static class Regex
		{
			/// <summary>
			/// The local part is one or more runs of characters other than angle brackets,
			/// parentheses, square brackets, backslash, dot, comma, semicolon, colon, whitespace, @
			/// and quote, joined by single dots. The domain is either four dot-separated groups of
			/// one to three digits in square brackets, or labels of letters, digits and hyphens
			/// each followed by a dot and ending in at least two letters. Two dots in a row in the
			/// local part fail, as does a one-letter final label.
			/// </summary>
			public static string Email
			{
				get { return @"^(([^<>()\[\]\\.,;:\s@""""]+(\.[^<>()\[\]\\.,;:\s@""""]+)*)|("""".+""""))@((\[[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}\.[0-9]{1,3}])|(([a-zA-Z\-0-9]+\.)+[a-zA-Z]{2,}))$"; }
			}

			/// <summary>
			/// Ranges are by code point: a through ž and A through Ž reach past ASCII, so Latin
			/// letters with diacritics up to Ž pass. Space, period, apostrophe and hyphen are
			/// added; digits fall outside every range. So a-b c'd matches, R2 fails on the digit,
			/// and an empty string fails because at least one character is required.
			/// </summary>
			public static string Name
			{
				get { return @"^[a-žA-Ž .'\-]{1,}$"; }
			}

			/// <summary>
			/// The class is negated and its commas are literal members, so the banned characters
			/// are &lt;, &gt;, *, %, :, &amp;, backslash and the comma itself; everything else,
			/// spaces included, is allowed. The + requires at least one character, so an empty
			/// password fails.
			/// </summary>
			public static string Password
			{
				get { return @"^[^<,>,*,%,:,&,\\]+$"; }
			}

			/// <summary>
			/// Exactly four ASCII digits: 0123 matches, while 123, 12345 and digits with spaces
			/// fail. Leading zeros count as digits.
			/// </summary>
			public static string Pin
			{
				get { return @"^[0-9]{4}$"; }
			}

		    /// <summary>
		    /// An optional lead of +, #, *, parentheses or square brackets, then 6 to 45 groups,
		    /// each one digit followed by any run of space, the letters e, x, t, p or w, plus,
		    /// minus, #, *, parentheses or brackets. The digit count sets the length: +1 (2) 34-56
		    /// has 6 digits and matches, 12345 has 5 and fails, and any other letter fails.
		    /// </summary>
		    public static string Phone
		    {
                get {return @"^[+#*\(\)\[\]]*([0-9][ ext\+\-pw#*\(\)\[\]]*){6,45}$"; }
		    }
        }

		/// <summary>
		/// Hex color strings. Black, PositiveGreen and NegativeRed are const and so usable where a
		/// compile-time constant is needed, such as switch case labels or attribute arguments; the
		/// rest are properties.
		/// </summary>
		public static class Color
		{
			public const string Black = "#333333";
		    public const string PositiveGreen = "#7ED321";
		    public const string NegativeRed = "#FA6C7D";

			public static string White
			{
				get { return "#FFFFFF"; }
			}

			/// <summary>
			/// Transparent and Orange05Trans carry eight hex digits instead of six; Orange05Trans
			/// repeats Orange's six digits with two more in front. Which pair is read as alpha
			/// depends on the parser that consumes the string.
			/// </summary>
			public static string Transparent
			{
				get { return "#00000000"; }
			}

			public static string Green
			{
				get { return "#35C050"; }
			}

			public static string GreenPredictionChart
			{
				get { return "#99C767"; }
			}

			public static string Red
			{
				get { return "#FF3636"; }
			}

			public static string Blue
			{
				get { return "#4E9DD1"; }
			}

			public static string WebViewBlue
			{
				get { return "#4D9DD0"; }
			}

            public static string BlueLight
            {
                get { return "#B4E2FF"; }
            }

            public static string Orange
			{
				get { return "#FF982A"; }
			}

			public static string Orange05Trans
			{
				get { return "#80FF982A"; }
			}

            public static string DormevelOrange
            {
                get { return "#F69723"; }
            }

            public static string Yellow
			{
				get { return "#FDFAE3"; }
			}

			public static string DarkYellow
			{
				get { return "#FFD800"; }
			}

			public static string GrayText
			{
				get { return "#929292"; }
			}

            public static string DarkGrayText
            {
                get { return "#4A4A4A"; }
            }

            public static string GrayLine
			{
				get { return "#C3C3C3"; }
			}

			public static string GrayBackground
			{
				get { return "#F4F4F4"; }
			}

			public static string GrayNavbar
			{
				get { return "#FAFAFB"; }
			}

			public static string GrayShadow
			{
				get { return "#D6D6D6"; }
			}

			public static string GrayProgressBar
			{
				get { return "#E5E5E5"; }
			}

			public static string GrayBorder
			{
				get { return "#DADADA"; }
			}

			public static string ConfidenceGreenBorder
			{
				get { return "#6FBD1A"; }
			}

			public static string FacebookButtonBackground
			{
				get { return "#2D4486"; }
			}

			public static string TintBlue
			{
				get { return "#3DAADF"; }
			}

			public static string EmptyStateBackgroundGray
			{
				get { return "#EEEEEE"; }
			}

			public static string LightYelow
			{
				get { return "#FFF7E7"; }
			}

			public static string SoftGrey
			{
				get { return "#F8FAFB"; }
			}
		}

		public static class Symbol
		{
			/// <summary>
			/// RoundTripArrows and LegArrow include a space on each side, so A + LegArrow + B gives
			/// A → B without extra spacing; Interpunct and Bullet carry no spaces.
			/// </summary>
			public static string RoundTripArrows
			{
				get { return " ⇄ "; }
			}

			public static string LegArrow
			{
				get { return " → "; }
			}

			public static string Interpunct
			{
				get { return "●"; }
			}

			public static string Bullet
			{
				get { return "•"; }
			}
		}

		public static class UtmTags
		{
			/// <summary>
			/// The three tag names match the standard utm_ query parameter names.
			/// </summary>
			public static string UtmCampaignTagName
			{
				get { return "utm_campaign"; }
			}

			public static string UtmContentTagName
			{
				get { return "utm_content"; }
			}

			public static string UtmTermTagName
			{
				get { return "utm_term"; }
			}
			/// <summary>
			/// PriceNoChange, PriceDrop and PriceRaise sit beside the tag names but are plain
			/// values, not names of the utm_ form.
			/// </summary>
			public static string PastSearchesFindDealPriceNoChange
			{
				get { return "PriceNoChange"; }
			}

			public static string PastSearchesFindDealPriceDrop
			{
				get { return "PriceDrop"; }
			}

			public static string PastSearchesFindDealPriceRaise
			{
				get { return "PriceRaise"; }
			}

			/// <summary>
			/// Finished query strings without a leading ? or &amp;, so the caller adds the
			/// separator. As public static fields without readonly, an assignment anywhere changes
			/// them for all later readers.
			/// </summary>
			public static string MyTripsBookNow = "utm_source=NativeApp&utm_medium=nativeapp&utm_content=tripslist&utm_campaign=BookNowLink";
			public static string HomeLetsFly = "utm_source=NativeApp&utm_medium=nativeapp&utm_content=homescreen&utm_campaign=BookNowLink";

			/// <summary>
			/// One format slot for utm_content: formatting with bigwidget yields
			/// ...utm_content=bigwidget&amp;utm_campaign=searchForm. The argument is inserted as
			/// is, so a value containing &amp; or = must be URL-encoded first.
			/// </summary>
			public static string SearchFormUtm = "utm_source=searchForm&utm_medium=nativeapp&utm_content={0}&utm_campaign=searchForm";

			/// <summary>
			/// Member names are lower case; ToString yields the name exactly, so renaming a member
			/// changes that text. The first member, none, is value 0 and the default of an
			/// unassigned field of this type.
			/// </summary>
			public enum PredictionTypeUtmTag
			{
				none,
				buy,
				wait
			}

			/// <summary>
			/// Undefined is value 0 and so the default. Members are PascalCase, while
			/// AnalyticsEvents.FullResults.itny_type spells similar cases in snake_case; the two
			/// are separate types.
			/// </summary>
			public enum SearchItineraryTypeUtmTag
			{
				Undefined,
				BestPrice,
				BestValue,
				BestQuality,
				Moredeals,
				GoodChoice,
				GreatValue,
				UltimateValue,
				GreatQuality,
				AlternativeDates
			}

			/// <summary>
			/// Two slots, content first and campaign second: formatting with x and y gives
			/// utm_content=x and utm_campaign=y, with the source fixed to LightSearchResults.
			/// </summary>
			public static string LightSearchResultUtm = "utm_source=LightSearchResults&utm_medium=nativeapp&utm_content={0}&utm_campaign={1}";
			/// <summary>
			/// A single slot, which fills utm_campaign; this string has no utm_content.
			/// </summary>
			public static string OpenBookingUtm = "utm_source=LightSearchResults&utm_medium=nativeapp&utm_campaign={0}";
		}

		public static class UtmContentValues
		{
        	public static string UtmContentSmallWidgetValue
			{
				get { return "smallwidget"; }
			}

			public static string UtmContentBigWidgetValue
			{
				get { return "bigwidget"; }
			}
		}

		/// <summary>
		/// Declared directly under GlobalConstants, not inside UtmTags. ToString yields the names
		/// verbatim, underscores included; unknown is value 0 and the default.
		/// </summary>
		public enum UtmSourceAlias
		{
			unknown,
			orderComplete_popup,
			app_email_appinvite,
			app_sms_invite,
			shared_trip_page,
			dormevel_web_home_small,
			dormevel_web_home_big,
			dormevel_web_searchresults_prompt,
            deals_email
		}

		/// <summary>
		/// Const strings, usable as switch case labels when matching an incoming campaign value;
		/// like every const they are compiled into callers.
		/// </summary>
		public static class UtmCampaignValues
        {
            public const string WebOrderCompleteInvite = "webordercompleteinvite";
            public const string NativeAppInviteEmail = "nativeappinviteemail";
            public const string NativeAppInviteSmsAfterEticket = "nativeappinvitesmsaftereticket";
            public const string SharedTripDetailsPage = "sharedtripdetailspage";
            public const string HomePageWidget = "homepagewidget";
			public const string SearchResultsPrompt = "searchresultsprompt";
            public const string DealEmail = "dealemail";
		}

		public static class AmplitudeSdk
		{
			public static string ApiKey
			{
				get { return "YOUR_AMPLITUDE_API_KEY"; }
			}
		}
		/// <summary>
		/// Event and parameter names plus enums of choices. The strings mix cases and separators
		/// (open_app, Open_settings, ARSurvey_FinishSurvey), and each must be copied exactly, since
		/// the same spelling in a different case is a different string.
		/// </summary>
		public static class AnalyticsEvents
		{
			public static string OpenApplication
			{
				get { return "open_app"; }
			}

			public static string OpenSettingsScreen
			{
				get { return "Open_settings"; }
			}

			/// <summary>
			/// SettingsToggleSearchResultsType and the key after it form an event and parameter
			/// pair by name only; nothing in this class ties one to the other.
			/// </summary>
			public static string SettingsToggleSearchResultsType
			{
				get { return "settings_toggle_search_mode"; }
			}

			public static string SettingsSearchResultsTypeModeKey
			{
				get { return "switch_to_mode"; }
			}

			public static string AirlineReviewPhotoAdded
			{
				get { return "AddedARPhoto"; }
			}

			public static string AirlineReviewInviteUploadPhotoClicked
			{
				get { return "UploadPhotoFromInvite"; }
			}

			public static string AirlienReviewExperienceAddPhotoClickedNoPhotos
			{
				get { return "AddPhotoButtonFromARQuestions_0addedbefore"; }
			}

			public static string AirlienReviewExperienceAddPhotoClickedWithPhotos
			{
				get { return "AddPhotoButtonFromARQuestions_NaddedBefore"; }
			}

			public static string TutorialAirlineReviewPhotosShownAutomatically
			{
				get { return "ARPhotosTutorialViewed_auto"; }
			}

			public static string TutorialAirlineReviewPhotosOpenedManuallyOnInviteScreen
			{
				get { return "ARPhotosTutorialViewed_fromInvite"; }
			}

			public static string TutorialAirlineReviewPhotosOpenedManuallyOnPhotosList
			{
				get { return "ARPhotosTutorialViewed_fromPhotosList"; }
			}

			public static string AR_NotificationDisplay
			{
				get { return "AR_Invite_NotificationDisplay"; }
			}

			/// <summary>
			/// Returns notification_type, the same text as Notification.NotificationTypeParam
			/// further down.
			/// </summary>
			public static string AR_NotificationDisplay_TypeKey
			{
				get { return "notification_type"; }
			}

			public static string ARSurvey_FinishSurvey
			{
				get { return "ARSurvey_FinishSurvey"; }
			}

			public static string ARSurvey_FinishSurvey_PortionKey
			{
				get { return "portion_finished"; }
			}

			public static string ARSurvey_AnswerQuestion
			{
				get { return "ARSurvey_AnswerQuestion"; }
			}

			public static string ARSurvey_AnswerQuestion_NumberKey
			{
				get { return "question_number"; }
			}

			public static string ARSurvey_OpenSurvey
			{
				get { return "ARSurvey_OpenSurvey"; }
			}

			public static string ARSurvey_OpenSurvey_SourceKey
			{
				get { return "start_source"; }
			}

			public static string ARSurvey_OpenSurvey_TimeKey
			{
				get { return "start_time"; }
			}

			public static string ARSurvey_OpenSurvey_QuestionKey
			{
				get { return "start_question_number"; }
			}

			public static string CalendarEnabledFromPopUp
			{
				get { return "CalendarSyncEnable_popup"; }
			}

			public static string CalendarEnabledFromSettings
			{
				get { return "CalendarSyncEnable_settings"; }
			}

			public static string CalendarDisabled
			{
				get { return "CalendarSyncDisable"; }
			}

		    public static string CancelTripLastPageTripCancelled
		    {
		        get { return "CancelTrip"; }
		    }

            public static string CancelTripFirstScreenOpen
            {
                get { return "CancelTrip_Start"; }
            }

            public static string CancelTripSecondScreenOpen
            {
                get { return "CancelTrip_SecondScreen"; }
            }

            public static string CancelTripSuccess
            {
                get { return "CancelTrip_success"; }
            }

		    public static string CancelTripFailed
		    {
		        get { return "CancelTrip_error"; }
		    }

		    public static string CancellationErrorParam
		    {
		        get { return "error_type"; }
		    }

            public static string CancellationTypeParam
			{
				get { return "cancellation_type"; }
			}

			public static string PastSearchesFindDealClicked
			{
				get { return "PastSearches_FindDeal"; }
			}

			public static string MyDealsFindDealsClicked
			{
				get { return "MyDeals_FindDeals"; }
			}

			public static string MyDealsRecommendationExpanded
			{
				get { return "MyDeals_ExpandDeal"; }
			}

			public static string MyDealsRecommendationSeeDetailsClicked
			{
				get { return "MyDeals_Deal_SeeDetails"; }
			}

		    public static string DealsNavbarClickNoBadge
		    {
                get { return "myDeals_NavBarClick_no_Badge"; }
		    }

		    public static string DealsNavbarClickRedBadge
		    {
                get { return "myDeals_NavBarClick_red_Badge"; }
            }

		    public static string DealsOpenedFromNitification
		    {
                get { return "myDeals_NotificationOpen"; }
            }

		    public static string PastSearchesOpenedFromNitification
		    {
                get { return "pastSearches_NotificationOpen"; }
            }

		    public static string NotificationDisplayed_PS_PriceChange
			{
				get { return "NotificationDisplayed_PastSearchPriceChange"; }
			}

			public static string ScheduleChangePanelTripDetailsScheduleChangeGotItClicked
			{
				get { return "Acknowledgement_TripDetails_SC_GotIt"; }
			}

			public static string ScheduleChangePanelTripDetailsDelayAdvanceGotItClicked
			{
				get { return "Acknowledgement_TripDetails_DelayAdvance_GotIt"; }
			}

			public static string ScheduleChangePanelFlightDetailsDelayAdvanceGotItClicked
			{
				get { return "Acknowledgement_FlightDetails_DelayAdvance_GotIt"; }
			}

			public static string ScheduleChangePanelContactUsClicked
			{
				get { return "Acknowledgement_TripDetails_SC_ContactUs"; }
			}

			public static string FeedPushRecieved
			{
				get { return "PushReceived_Feed"; }
			}

			public static string FeedPushDisplayed
			{
				get { return "NotificationDisplayed_Feed"; }
			}

			public static string FavoriteItinerariesPushRecieved
			{
				get { return "PushReceived_FavoriteItineraries"; }
			}

			public static string FavoriteItinerariesPushDisplayed
			{
				get { return "NotificationDisplayed_FavoriteItineraries"; }
			}

			public static string SignUp
			{
				get { return "sign_up"; }
			}

			public static string SignUp_ScreenSource
			{
				get { return "sign_up_screen_source"; }
			}

			public static string SignUp_Method
			{
				get { return "sign_up_method"; }
			}

			public static string SignIn
			{
				get { return "sign_in"; }
			}

			public static string SignIn_ScreenSource
			{
				get { return "sign_in_screen_source"; }
			}

			public static string SignIn_Method
			{
				get { return "sign_in_method"; }
			}

			/// <summary>
			/// The members email, facebook and google spell the same text as the
			/// AnalyticsUserProperties.SignInMethods values, so ToString on those members yields
			/// matching strings.
			/// </summary>
			public enum sign_in_up_method
			{
				email,
				facebook,
				google,
                apple
			}

			public static string FinishTutorial
			{
				get { return "finish_tutorial"; }
			}

			public static string FinishTutorialMethod
			{
				get { return "finish_method"; }
			}

			public static string FinishTutorialPage
			{
				get { return "finish_page"; }
			}

			public enum finish_method
			{
				cross,
				finish
			}

			public static string PricePredictShownParam
			{
				get { return "price_predict_shown"; }
			}

			public static string PricePredictAdviseParam
			{
				get { return "price_predict_advise"; }
			}

			/// <summary>
			/// Same members in the same order as UtmTags.PredictionTypeUtmTag, so the numbers line
			/// up too (none 0, buy 1, wait 2), but they are distinct types and need an explicit
			/// cast to move between them.
			/// </summary>
			public enum price_predict_advise
			{
				none,
				buy,
				wait
			}

			public static string PriceTrendParam
			{
				get { return "price_trend"; }
			}
			public enum price_trend
			{
				none,
				up,
				down
			}

			public static string PriceChangeParam
			{
				get { return "price_change"; }
			}

			public static string UntrackSearch
			{
				get { return "Untrack_Search"; }
			}

			public static string TrackSearch
			{
				get { return "Track_Search"; }
			}

			/// <summary>
			/// Returns screen, the same text as Confidence.ScreenParamkey.
			/// </summary>
			public static string ScreenParam
			{
				get
				{
					return "screen";
				}
			}

			public static string StartSearch
			{
				get { return "start_search"; }
			}

			public static string OriginDestination
			{
				get { return "origin_destination"; }
			}

			public static string OriginDestinationMulticityVal
			{
				get { return "multicity"; }
			}

			/// <summary>
			/// A two-slot template: string.Format(OriginDestinationParam, a, b) gives a_b.
			/// OriginDestinationMulticityVal above is a fixed value, not a template.
			/// </summary>
			public static string OriginDestinationParam
			{
				get { return "{0}_{1}"; }
			}

			public static string TripDurationParam
			{
				get { return "trip_duration"; }
			}

			public static string AdvanceDays
			{
				get { return "advance_days"; }
			}

			public static string AdultsCountParam
			{
				get { return "adults_count"; }
			}

			public static string ChildrenCountParam
			{
				get { return "children_count"; }
			}

			public static string InfantsCountParam
			{
				get { return "infants_count"; }
			}

			public static string SearchProgressChangePassengersOpen
			{
				get { return "SearchProgress_Change_Passengers_Open"; }
			}

			public static string SearchProgressChangePassengersApply
			{
				get { return "SearchProgress_Change_Passengers_Apply"; }
			}

			public static string MyTrips_Open
			{
				get { return "MyTrips_Open"; }
			}

			public static string MyTrips_TripDetails
			{
				get { return "MyTrips_TripDetails"; }
			}

			public static string MyTrips_FlightDetails
			{
				get { return "MyTrips_FlightDetails"; }
			}

			public static string MyTrips_SelectedBagsLink_Open
			{
				get { return "MyTrips_SelectedBagsLink_open"; }
			}

			public static string MyTrips_SelectedBaggageLinkPresent
			{
				get { return "selectedbags_link"; }
			}

			public static string MyTrips_OrderIdParam
			{
				get { return "orderID"; }
			}

		    public static string FlowTypeParamKey
		    {
		        get { return "flowType"; }
		    }

            /// <summary>
            /// Returns its own member name as text.
            /// </summary>
            public static string ItineraryDetailsTypeKey
			{
				get { return "ItineraryDetailsTypeKey"; }
            }

            /// <summary>
            /// offer is value 0, so an unassigned field of this type reads as offer.
            /// </summary>
            public enum ItineraryDetailsType
			{
				offer,
				reservation,
                favorite
			}

		    public static string ChangeTrip
		    {
		        get { return "Change_trip"; }
		    }

		    public static string ChangeTripHasWaiverBannerKey
		    {
		        get { return "hasWaiverBanner"; }
		    }

			public static string TripDetailsLoadWaiverInfo
			{
				get { return "TripDetailsLoadWaiverInfo"; }
			}

			public static string FullResults_PricePredict_Open
			{
				get { return "FullResults_PricePredict_Open"; }
			}

			public static string FullResults_PricePredict_Close
			{
				get { return "FullResults_PricePredict_Close"; }
			}

			public static string FullResults_PricePredict_Tap_Price
			{
				get { return "FullResults_PricePredict_Tap_Price"; }
			}

			public static string WebviewCheckout
			{
				get { return "Webview_checkout"; }
			}

			public static string WebviewCheckoutSigninParam
			{
				get { return "was_signin"; }
			}

			public static string WebviewCheckoutSourceParam
			{
				get { return "checkout_source"; }
			}

			public static string Webview_complete_order
			{
				get { return "webview_complete_order"; }
			}

			public static string Webview_checkout_contacts
			{
				get { return "Webview_checkout_contacts"; }
			}

			public static string Webview_checkout_passengers
			{
				get { return "Webview_checkout_passengers"; }
			}

			public static string Webview_checkout_optionals
			{
				get { return "Webview_checkout_optionals"; }
			}

			public static string Webview_checkout_payment
			{
				get { return "Webview_checkout_payment"; }
			}

			public static string Webview_checkout_confirmation
			{
				get { return "Webview_checkout_confirmation"; }
			}

			public static string Webview_checkout_seatmap
			{
				get { return "Webview_checkout_seatmap"; }
			}

			public static string Webview_checkout_bags
			{
				get { return "Webview_checkout_bags"; }
			}

			public static string Webview_checkout_fareupgrades
			{
				get { return "Webview_checkout_fareupgrades"; }
			}

			public static string Webview_checkout_isFavorited
			{
				get { return "isFavorited"; }
			}

			public static string FirstTimeLaunch
			{
				get { return "launch_first_time"; }
			}

			/// <summary>
			/// These return PerLeg and Package, the same text as the RemoteConfig search-results
			/// values, and FullResultsTypeKey returns the same text as Filters.FullresultsType.
			/// </summary>
			public static string FullResultsTypePerleg
			{
				get { return "PerLeg"; }
			}

			public static string FullResultsTypePackage
			{
				get { return "Package"; }
			}

			public static string FullResultsTypeKey
			{
				get { return "fullresults_type"; }
			}

			public static string OpenLegDetails
			{
				get { return "open_legdetails"; }
			}

			public static string LegTypeKey
			{
				get { return "leg_type"; }
			}

		    public static class Confidence
			{
				public static string TapBanner
				{
					get { return "tap_bookwithconfidence_banner"; }
				}

				public static string ScreenParamkey
				{
					get { return "screen"; }
				}

				/// <summary>
				/// The comma after the last member is allowed in a C# enum declaration and changes
				/// nothing.
				/// </summary>
				public enum screen_type
				{
					home,
					searchresults_perleg,
					searchresults_package,
					offer_details,
					tracked_itny,
					reservation_details,
				}

				public static string IsBuyWithConfidenceKey
				{
					get { return "is_buywithconfidence"; }
				}
			}

			public static class FlightSearch
			{
				public static string Open_FlightSearch_Tab
				{
					get { return "open_FlightSearch_Tab"; }
				}

				public static string OpenSearchForm
				{
					get { return "open_searchForm"; }
				}

				public static string OpenSearchFormSourceKey
				{
					get { return "search_form_open_screen"; }
				}

				public static string OriginSelected
				{
					get { return "input_origin_location_searchForm"; }
				}

				public static string DestinationSelected
				{
					get { return "input_destination_location_searchForm"; }
				}

				public static string SymbolsCountKey
				{
					get { return "symbols_count"; }
				}

				public static string LocationTypeKey
				{
					get { return "location_type"; }
				}

				/// <summary>
				/// none is value 0 and the default; airport and metroarea follow as 1 and 2.
				/// </summary>
				public enum location_type
				{
					none,
					airport,
					metroarea
				}

				public static string LocationCodeKey
				{
					get { return "location_code"; }
				}

				public static string PS_Selected
				{
					get { return "pick_past_search_searchForm"; }
				}

				public static string RT_Selected
				{
					get { return "switch_trip_type_RT_searchForm"; }
				}

				public static string OW_Selected
				{
					get { return "switch_trip_type_OW_searchForm"; }
				}

				public static string DepartureSelected
				{
					get { return "pick_departure_date_searchForm"; }
				}

				public static string ReturnSelected
				{
					get { return "pick_return_date_searchForm"; }
				}

				public static string FlexibleDates
				{
					get { return "flexible_dates_searchForm"; }
				}

				public static string ConfirmDates
				{
					get { return "confirm_dates_searchForm"; }
				}

				public static string CabinSelected
				{
					get { return "select_cabin_searchForm"; }
				}

				public static string CabinTypeKey
				{
					get { return "selected_cabin"; }
				}

				public static string FlexibleKey
				{
					get { return "flex_dates"; }
				}

				public static string TripTypeKey
				{
					get { return "trip_type"; }
				}

				public static string FlightsCount
				{
					get { return "flights_count"; }
				}

				public static string CabinKey
				{
					get { return "cabin"; }
				}
			}

		    public static class MySearches
			{
				public static string OpenMySearchesScreen
				{
					get { return "MySearches_Open"; }
				}

				public static string MySearchesDelete
				{
					get { return "MySearches_Delete"; }
				}

				public static string MySearchTapCard
				{
					get { return "MySearch_Tap_card"; }
				}

				public static string IsTrackedParam
				{
					get { return "is_tracked"; }
				}
			}

			public static class Feed
			{
				public static string OpenFeedScreen
				{
					get { return "MyFeed_Open"; }
				}

				public static string FeedDelete
				{
					get { return "MyFeed_Delete"; }
				}

				public static string FeedTapCard
				{
					get { return "MyFeed_Tap_card"; }
				}

				public static string FeedCardTypeParam
				{
					get { return "feed_card_type"; }
				}

				/// <summary>
				/// search_price_rise is value 0, so an unassigned field of this type reads as a
				/// price rise rather than as an empty value.
				/// </summary>
				public enum feed_card_type
				{
					search_price_rise,
					search_price_drop,
					search_new_price_predict
				}
			}

			public static class Notification
			{
				public static string Open_notification
				{
					get { return "Open_notification"; }
				}

				public static string NotificationTypeParam
				{
					get { return "notification_type"; }
				}
			}

			public static class FullResults
			{
				public static string Open
				{
					get { return "FullResults_Open"; }
				}

				public static string Notify_Tutorial_Show
				{
					get { return "FullResults_Notify_Tutorial_show"; }
				}

				public static string Tap_Itny
				{
					get { return "FullResults_Tap_Itny"; }
				}

				public static string Edit_Search
				{
					get { return "FullResults_Edit_Search"; }
				}

				public static string Notify_Tutorial_Close
				{
					get { return "FullResults_Notify_Tutorial_close"; }
				}

				public static string FlexDates_calendarOpen
				{
					get { return "FlexDates_calendar_open"; }
				}

				public static string FlexDates_calendarChangeDates
				{
					get { return "FlexDates_calendar_change_dates"; }
				}

				public static string PricePredictTypeParam
				{
					get { return "price_predict_type"; }
				}

				public static string PricePredictAdviceParam
				{
					get { return "price_predict_advice"; }
				}

				public static string ItnyTypeParam
				{
					get { return "itny_type"; }
				}

				/// <summary>
				/// best_price is value 0. UtmTags.SearchItineraryTypeUtmTag starts with Undefined
				/// and puts Moredeals fifth, so the numbers differ: a cast of itny_type.best_price
				/// to that type gives Undefined.
				/// </summary>
				public enum itny_type
				{
					best_price,
					best_value,
					best_quality,
					good_choice,
					great_value,
					ultimate_value,
					great_quality,
					alternative_dates,
                    more_deals
				}

				public static string CloseTypeParam
				{
					get { return "close_method";  }
				}

				public enum close_type
				{
					notify_button,
					close
				}

				public static string DealTag
				{
					get { return "deal_tag"; }
				}

				public enum tag_type
				{
					awesome_price,
					awesome_deal_of_month,
					awesome_deal_of_week,
					great_value,
					norwegian_exclusive,
					sale_item,
					fare_drop,
					custom
				}

				public static string FlexSearchKey
				{
					get { return "flex_search"; }
				}

				public static string AltDatesKey
				{
					get { return "alt_dates"; }
				}

				/// <summary>
				/// Alt_itny is value 0 and none is last at 4, so an unassigned field reads as
				/// Alt_itny, not none.
				/// </summary>
				public enum alt_dates
				{
					Alt_itny,
					Alerting_button,
					nonAleting_button,
					nonAlertingButton_flexSearch,
					none
				}


				public static string SwitchLeg
				{
					get { return "FullResults_SwitchLeg"; }
				}

				public static string SwitchTypeKey
				{
					get { return "Switch_type"; }
				}

				public enum Switch_type
				{
					return_first,
					outbound_first,
					back,
					forward
				}

				public static string OpenGroup
				{
					get { return "FullResults_Open_Group"; }
				}

				public static string GroupPositionKey
				{
					get { return "group_position"; }
				}

				public static string ItnyCountInGroup
				{
					get { return "itny_count_in_group"; }
				}

				public static string IsAltDatesKey
				{
					get { return "is_alternative_dates"; }
				}

				public static string ItnyPositionKey
				{
					get { return "itny_position"; }
				}

				public static string ItnyPositionInGroupKey
				{
					get { return "itny_position_in_group"; }
				}

				public static string LegTap
				{
					get { return "FullResults_Tap_Leg"; }
				}

				/// <summary>
				/// Returns Leg_number with a capital L, whereas Multicity.leg_number returns
				/// leg_number; under ordinal comparison these are two different strings.
				/// </summary>
				public static string LegNumberKey
				{
					get { return "Leg_number"; }
				}

				public static string LegPositionKey
				{
					get { return "leg_position"; }
				}

				public static string LegPositionInGroupKey
				{
					get { return "leg_position_in_group"; }
				}

				public static string SecongLegOpen
				{
					get { return "FullResults_SecondLeg_Open"; }
				}

				public static string MoreBaggageOptions
				{
					get { return "FullResults_MoreBaggage_Open"; }
				}

				public static string AmenityOrHighlightKey
				{
					get { return "amenities_highlights"; }
				}

				public enum AmenityVsHighLight
				{
					none,
					amenities,
					highlights
				}

				public static string HighlightTypeKey
				{
					get { return "highlights_type"; }
				}
			}

			public static class OfferDetails
			{
				public static string OpenOfferDetails
				{
					get { return "open_offerDetails"; }
                }

                public static string FavoritesTutorialGotIt
                {
                    get { return "FavoritesTutorial_GotIt"; }
                }

                public static string FavoritesTutorialDismissed
                {
                    get { return "FavoritesTutorial_Dismissed"; }
                }

                public static string HighlightsSelected
				{
					get { return "tap_highlight_offerDetails"; }
				}

				public static string HighlightTypeParam
				{
					get { return "highlight_types"; }
				}
                public enum highlight_types
                {
	                highcomfort,
	                extralegroom,
	                poorlegroom
                }

                public static string AmenitiesExpanded
				{
					get { return "open_amenities_offerDetails"; }
				}

				public static string AmenitiesBaggageRulesSelected
				{
					get { return "baggageInfo_amenities_offerDetails"; }
				}

				public static string LayoverTapped
				{
					get { return "tap_layover_offerDetails"; }
				}

				public static string LayoverIsNegativeParam
				{
					get { return "is_negative_layover"; }
				}

				public enum LayoversNegativeFactors
				{
					none,
					tightconnection,
					airportchange,
					overnight
				}

				public static string LayoversNegativeFactorsParam
				{
					get { return "negative_layover_factor"; }
				}

				public static string FareRulesOpened
				{
					get { return "open_rules_offerDetails"; }
				}

				public static string PriceBrakedownOpened
				{
					get { return "open_priceBreakdown_offerDetails"; }
				}

				public static string PriceBrakedownIsRebateParam
				{
					get { return "is_rebate"; }
				}

				public static string ContinueSelected
				{
					get { return "continue_offerDetails"; }
				}

				public static string search_typeKey
				{
					get { return "search_type"; }
				}
                public static string Warning
				{
					get { return "warning_offerDetails"; }
				}

                /// <summary>
                /// weak is value 0 and so the default.
                /// </summary>
                public enum signin_landing
                {
                    weak,
                    full
	            }

                public static string SignInRequiredOfferDetails
	            {
                    get { return "signInRequired_offerDetails"; }
                }

                public static string SignInRequiredLandingParam
	            {
                    get { return "signin_landing"; }
                }

                public static string SignInCompletedOfferDetails
	            {
                    get { return "signInCompleted_offerDetails"; }
                }

				public static string WarningTypeParam
				{
					get { return "warning_type"; }
				}
				/// <summary>
				/// low_quality is value 0, so an unassigned field reads as low_quality; there is no
				/// none member.
				/// </summary>
				public enum WarningTypes
				{
					low_quality,
					alt_dates,
					bus_transportation,
					train_transportation,
					mixed_cabin,
					short_stay,
                    different_baggage
				}

				public static string WarningLowQualityFactorsParam
				{
					get { return "low_quality_factors"; }
				}
				public enum WarningLowQualityFactors
				{
					none,
					overnight,
					longlayover,
					airportchange,
					morethantwostops
				}

				public static string PriceDropError
				{
					get { return "priceDrop_offerDetails"; }
				}

				public static string PriceDropErrorLocationParam
				{
					get { return "priceDrop_location"; }
				}
				public enum PriceDropErrorLocations
				{
					landing,
					@continue
				}

				public static string PriceDropAmountParam
				{
					get { return "priceDrop_amount"; }
				}

				public static string PriceRiseError
				{
					get { return "priceRise_offerDetails"; }
				}

				public static string PriceRiseAmountParam
				{
					get { return "priceRise_amount"; }
				}

				public static string AltItineraryError
				{
					get { return "alternativeItny_offerDetails"; }
				}

				public static string ItinerarySoldOutError
				{
					get { return "itnySoldOut_offerDetails"; }
				}
			}

            public static class Favorites
            {
                public static string MarkIntyAsFavorite
                {
                    get { return "mark_itny_as_favorite"; }
                }

                public static string UnfavoriteItny
                {
                    get { return "unfavorite_itny"; }
                }

				public static string OpenFavoriteDetails
				{
					get { return "open_favorite_details"; }
				}

				public static string OpenFavoritesTab
				{
					get { return "open_favorites_tab"; }
				}

				public static string RemoveFavoriteGroup
				{
					get { return "remove_favorite_group"; }
				}

				public static string FavoriteChangePassengers
				{
					get { return "favorite_change_passengers"; }
				}

				public static string FavoriteCheckPrice
				{
					get { return "favorite_check_price"; }
				}

				public static string ContinueFavoriteDetails
				{
					get { return "continue_favorite_details"; }
				}

				public static string NewSearchFavoriteDetails
				{
					get { return "new_search_favorite_details"; }
				}

				/// <summary>
				/// Three enums named source exist: this one, Multicity.source and
				/// AnalyticsEvents.source. Within each nested class the simple name binds to the
				/// nearest, so code elsewhere has to qualify it.
				/// </summary>
				public enum source
				{
					favorites_tab,
					favorite_details,
                    offer_details,
                    reservation_details
				}
			}

            public static class OrderReservation
            {
                public static string OpenReservationDetails
                {
                    get { return "open_reservation_details"; }
                }
            }

		    public static class Multicity
		    {
                public static string Multicity_open_search
                {
                    get { return "Multicity_open_search"; }
                }               

                public enum MC_category
		        {
                    MC,
                    open_jaw
                }

                public static string MC_categoryKey
                {
                    get { return "MC_category"; }
                }

                public enum source
		        {
		            MC_new_search,
		            Edit_search,
		            MC_past_search,
                    Change_trip
		        }

		        public static string search_summary_screen
		        {
		            get { return "search_summary_screen"; }
		        }

		        public enum mode
		        {
		            MC,
		            RT_OW
		        }
                
		        public static string modeKey
		        {
		            get { return "mode"; }
		        }

                public static string legs_number
		        {
		            get { return "legs_number"; }
		        }

                public static string leg_index
                {
                    get { return "leg_index"; }
                }

                public static string Multicity_open_flight
                {
                    get { return "Multicity_open_flight"; }
                }

                public static string Multicity_add_flight
                {
                    get { return "Multicity_add_flight"; }
                }

                public static string Multicity_delete_flight
                {
                    get { return "Multicity_delete_flight"; }
                }

		        public static string new_leg_count
		        {
		            get { return "new_leg_count"; }
		        }

                public static string SearchSummary_open_passengers_cabin
                {
                    get { return "SearchSummary_open_passengers_cabin"; }
                }

                public static string Multicity_edit_location
                {
                    get { return "Multicity_edit_location"; }
                }

                public static string Multicity_edit_locations_select_new
                {
                    get { return "Multicity_edit_locations_select_new"; }
                }

                public static string Multicity_edit_date
                {
                    get { return "Multicity_edit_date"; }
                }

                public static string Multicity_edit_dates_set_new
                {
                    get { return "Multicity_edit_dates_set_new"; }
                }

                public static string Multicity_start_search
                {
                    get { return "Multicity_start_search"; }
                }

                public static string Multicity_results_open
                {
                    get { return "Multicity_results_open"; }
                }

                public static string MulticityResults_select_flight
                {
                    get { return "MulticityResults_select_flight"; }
                }

                public enum leg_details_source
                {
                    select_leg,
                    tap_selected_leg
                }

                public static string MulticityResults_open_legdetails
                {
                    get { return "MulticityResults_open_legdetails"; }
                }

                public static string MulticityResults_change_flight
                {
                    get { return "MulticityResults_change_flight"; }
                }

                public static string MulticityResults_change_flight_resetall
                {
                    get { return "MulticityResults_change_flight_resetall"; }
                }

                public static string leg_position
                {
                    get { return "leg_position"; }
                }

                public static string leg_number
                {
                    get { return "leg_number"; }
                }

                public static string MulticityResults_open_offerDetails
		        {
		            get { return "MulticityResults_open_offerDetails"; }
		        }
		    }

		    public static class Pushes
		    {
		        public enum PushSource
		        {
		            appStart,
		            settings
		        }

		        public static string PushPermissionRequested
		        {
		            get { return "Push_permissions_requested"; }
		        }

		        public static string PushPermissionAllowed
		        {
		            get { return "Push_permissions_allowed"; }
		        }

		        public static string PushPermissionDeclined
		        {
		            get { return "Push_permissions_declined"; }
		        }
		    }

		    /// <summary>
		    /// Filter names (airlines, airports, stops, connections, comfort_value, time) with
		    /// parameter names ending in _filter. Times returns the singular time, and
		    /// TimesFilterParam returns time_filter.
		    /// </summary>
		    public static class Filters
		    {
		        public static string OpenFiltersMain
		        {
		            get { return "Open_filters_main"; }
		        }

		        public static string OpenFilter
		        {
		            get { return "Open_filter"; }
		        }

		        public static string ApplyFilter
		        {
		            get { return "Apply_filter"; }
		        }

		        public static string ResetFilter
		        {
		            get { return "reset_filter"; }
		        }

		        public static string ResetAllFilters
		        {
		            get { return "reset_all_filters"; }
		        }

		        public static string FullresultsType
		        {
		            get { return "fullresults_type"; }
		        }

		        public static string ResetFiltersSource
		        {
		            get { return "reset_filters_source"; }
		        }

		        public static string SearchResultsSource
		        {
		            get { return "search_results"; }
		        }

		        public static string FiltersMainScreenSource
		        {
		            get { return "filters_main_screen"; }
		        }

		        public static string FiterScreenSource
		        {
		            get { return "filter_screen"; }
		        }

		        public static string FilterParam
		        {
		            get { return "filter"; }
		        }

		        public static string Airlines
		        {
		            get { return "airlines"; }
		        }

		        public static string Airports
		        {
		            get { return "airports"; }
		        }

		        public static string Stops
		        {
		            get { return "stops"; }
		        }

		        public static string Connections
		        {
		            get { return "connections"; }
		        }

		        public static string ComfortValue
		        {
		            get { return "comfort_value"; }
		        }

		        public static string Times
                {
                    get { return "time"; }
                }

                public static string AirlinesFilterParam
		        {
		            get { return "airlines_filter"; }
		        }

		        public static string AirportsFilterParam
		        {
		            get { return "airports_filter"; }
		        }

		        public static string StopsFilterParam
		        {
		            get { return "stops_filter"; }
		        }

		        public static string ComfortValueFilterParam
		        {
		            get { return "comfort_value_filter"; }
		        }

                public static string ConnectionsFilterParam
		        {
		            get { return "connections_filter"; }
		        }

                public static string TimesFilterParam
		        {
		            get { return "time_filter"; }
		        }
            }

            public static class ExchangeInfo
            {
                public static string OpenExchangeInfoScreen
                {
                    get { return "open_exchange_info_screen"; }
                }

                public static string ContinueExchangeInfo
                {
                    get { return "continue_exchangeInfo"; }
                }

                public static string WaiverInfoOpened
                {
                    get { return "open_waiverInfo_exchangeInfo"; }
                }

                public static string FareRulesOpened
                {
                    get { return "open_fareRules_exchangeInfo"; }
                }

                public static string ExchangeFaqOpened
                {
                    get { return "open_exchangeFAQ_exchangeInfo"; }
                }

                public static string OpenContactUs
                {
                    get { return "open_contact_us_exchangeInfo"; }
                }

                public static string EligibilityWarningTypeKey
                {
                    get { return "eligibility_warning_type"; }
                }

                public static string EligibilityWarningShown
                {
                    get { return "eligibility_warning_exchangeInfo"; }
                }

                public static string EligibilityWarningOptionSelected
                {
                    get { return "eligibility_warning_option_selected"; }
                }

                /// <summary>
                /// PascalCase members, unlike most enums here, so ToString yields text such as
                /// PurgedPNR; PurgedPNR is value 0 and the default.
                /// </summary>
                public enum EligibilityWarningName
                {
                    PurgedPNR,
                    ReservationAlreadyRefunded,
                    AirlineSupportRequired,
                    NonBlockingAgentSupportRequired,
                    BlockingAgentSupportRequired,
                    TicketFareDecreaseIncreaseUpdateAccounting,
                    NoShow,
                    SynchronizationRequirement
                }

                public static string SynchronizationRequirementKey
                {
                    get { return "synchronization_requirement"; }
                }

                /// <summary>
                /// PassengerCountMismatch is value 0 and the default.
                /// </summary>
                public enum SynchronizationRequirementOutcomeName
                {
                    PassengerCountMismatch,
                    NewTicketsWereIssued,
                    GeometryMismatch
                }

                public static string IsStopOptionKey
                {
                    get { return "is_stop_option"; }
                }

                public static string WarningShownKey
                {
                    get { return "warningShown"; }
                }

                public static string HasWaiverKey
                {
                    get { return "hasWaiver"; }
                }

                public static string IsZeroPenaltyKey
                {
                    get { return "isZeroPenalty"; }
                }

                public static string IsWaiverActiveKey
                {
                    get { return "isWaiverActive"; }
                }

                public static string SeasonalityInBookingRangeKey
                {
                    get { return "seasonalityDatesInBookingRange"; }
                }

                public static string OpenAddOrderNote
                {
                    get  { return "open_add_order_note_exchangeInfo"; }
                }

                public enum WaiverInfoSource
                {
                    waiver_banner,
                    menu_item
                }

                public static string DatesEditableKey
                {
                    get { return "datesEditable"; }
                }

                public static string LocationsEditableKey
                {
                    get { return "locationsEditable"; }
                }
            }

			public enum AnalyticsFlowType
			{
				regular,
				exchange
			}

			/// <summary>
			/// none is value 0 and the default; the members run through reservation_details at 13.
			/// </summary>
			public enum analytics_screen_source
			{
				none,
				tutorial,
				my_searches,
				empty_searches,
				sign_in,
				search_tab,
				search_tab_past_search,
				menu,
				trips,
				my_feed,
				offer_details,
				search_summary,
				tracked_itny,
				reservation_details
			}

			public enum ar_portion
			{
				main_portion_only,
				post_flight
			}

			public enum ar_start_source
			{
				undefined,
				notification,
				flight_details_page
			}

			public enum ar_start_time
			{
				undefined,
				before_flight,
				in_flight,
				after_flight
			}

			/// <summary>
			/// offer_details is value 0, so an unassigned field reads as offer details; this enum
			/// has no none member.
			/// </summary>
			public enum checkout_source
			{
				offer_details,
				purchase_reminder,
				favorite_itny
			}

			public enum cancellation_type
			{
				undefined,
				refundable,
				non_refundable,
				void_eligible
			}

            /// <summary>
            /// exception is value 0 and so the default of an unassigned field.
            /// </summary>
            public enum error_type
		    {
		        exception,
                could_not_cancel,
                not_cancellable_from_the_start,
                password_invalid,
		        account_locked,
		        account_error
		    }

			public enum source
			{
				none,
				edit,
				summary,
				my_feed,
				my_searches,
				full_results,
				favorite_itny
			}

			/// <summary>
			/// none, OW, RT and MC take the values 0 through 3 in that order.
			/// </summary>
			public enum trip_type
			{
				none,
				OW,
				RT,
				MC
			}

			/// <summary>
			/// Member names differ from CabinType's one-letter codes, and this class holds no
			/// mapping between them; none is value 0.
			/// </summary>
			public enum cabin
			{
				none,
				economy,
				prem_econonmy,
				business,
				first
			}
		}

		public static class AnalyticsUserProperties
		{
			public static string OnboardingStatus
			{
				get { return "onboarding_status"; }
			}

			/// <summary>
			/// Returns sign_in_method, the same text as AnalyticsEvents.SignIn_Method.
			/// </summary>
			public static string SignInMethod
			{
				get { return "sign_in_method"; }
			}

			public static class OnboardingStatuses
			{
				public static string SignedIn
				{
					get { return "signed_in"; }
				}

				public static string NotDeeplinked
				{
					get { return "not_deeplinked"; }
				}

				public static string DeeplinkedNoEmail
				{
					get { return "deeplinked_no_email"; }
				}

				public static string DeeplinkedSubscriber
				{
					get { return "deeplinked_subscriber"; }
				}

				public static string DeeplinkedFullProfile
				{
					get { return "deeplinked_full_profile"; }
				}
			}

			/// <summary>
			/// None here returns none, the same text as AnalyticsCommonValues.None.
			/// </summary>
			public static class SignInMethods
			{
				public static string Email
				{
					get { return "email"; }
				}

				public static string Facebook
				{
					get { return "facebook"; }
				}

				public static string Google
				{
					get { return "google"; }
				}

				public static string None
				{
					get { return "none"; }
				}
			}

			public static string RefferalSource
			{
				get { return "referral_source"; }
			}

			public static string UpcomingTripsCount
			{
				get { return "upcoming_trips_count"; }
			}

			public static string TotalTripsCount
			{
				get { return "total_trips_count"; }
			}

			public static string PastSearchesTotalCount
			{
				get { return "Past_searches_count_total"; }
			}

			public static string TrackedPastSearchesCount
			{
				get { return "Past_searches_count_tracked"; }
			}

			public static string FeedItemsCount
			{
				get { return "feed_items_count"; }
			}

			/// <summary>
			/// allowed is value 0, so an unassigned field reads as allowed.
			/// </summary>
			public enum PushStatus
			{
				allowed,
				not_allowed
			}

			public static string PushStatusParam
			{
				get { return "push_status"; }
			}

		    public static string SearchResultsABTestingMode
		    {
		        get { return "AB_search_results_mode"; }
		    }
		}

		public static class AnalyticsCommonValues
		{
			public static string None
			{
				get { return "none"; }
			}

			public static string SourceParamKey
			{
				get { return "source"; }
			}

			/// <summary>
			/// yes is value 0, so an unassigned field of this type reads as yes.
			/// </summary>
			public enum YesNo
			{
				yes,
				no
			}
		}

		public static class AirlineReview
		{
			/// <summary>
			/// A double holding hours, not a TimeSpan: TimeSpan.FromHours of it is 4 hours. As a
			/// const it compiles into callers.
			/// </summary>
			public const double FlightDurationHoursToDisplayForInSeatQuestion = 4;

			public static TimeSpan OpenReviewBeforeDeparture
			{
				get { return TimeSpan.FromMinutes (15); }
			}

			/// <summary>
			/// 30 days, written with FromDays.
			/// </summary>
			public static TimeSpan MaxSpanForPostFlightReview
			{
				get { return TimeSpan.FromDays (30); }
			}

			/// <summary>
			/// Mutable static ints, not consts. MaximumPhotoPerReview is 10, the same as the const
			/// Photo.PhotoMaxCountPerReview, but the two are separate and editing one does not
			/// reach the other.
			/// </summary>
			public static int MaximumPhotoPerReview = 10;
			public static int OveralExpresionAnswerMaxLength = 1024;
		}

		public static class PushNotifications
		{
			public static string AppPushPayloadTypeKey
			{
				get { return "type"; }
			}

			/// <summary>
			/// A one-slot template: string.Format(LastPushSubscriberVersion, k) gives k_V3-7, the
			/// same shape as the suffixes in OldPushVersionSuffixes below.
			/// </summary>
			public static string LastPushSubscriberVersion
			{
				get { return "{0}_V3-7"; }
			}

			/// <summary>
			/// An array in a public static field: every reader gets the same array object, so
			/// replacing an element anywhere changes it for all readers.
			/// </summary>
			public static string[] OldPushVersionSuffixes = new string[] { "_V3-3-6", "_V3-6-7" };

			/// <summary>
			/// The Touch and Droid keys return the same text.
			/// </summary>
			public static string OldPushUserDefaultsKeyTouch = "v3-7-PushesUnsubscribed";
			public static string OldPushPreferencesKeyDroid = "v3-7-PushesUnsubscribed";
		}

		/// <summary>
		/// static readonly rather than const: 15 is read at runtime, so callers in other assemblies
		/// see a change without being rebuilt, but it cannot serve as a case label or attribute
		/// argument.
		/// </summary>
		public static class Feed
		{
			public static readonly int itemsOnPage = 15;
		}

		/// <summary>
		/// Seven days, held in a mutable static field.
		/// </summary>
		public static class RateApp
		{
			public static TimeSpan TimeSinceLastRequestPriceNotIncreased = TimeSpan.FromDays(7);
		}

		/// <summary>
		/// One-letter cabin codes in the airline booking-class style: Y economy, W premium economy,
		/// J business, F first, as the member names say.
		/// </summary>
		public static class CabinType
		{
			public static string CabinTypeEconomy
			{
				get { return "Y"; }
			}

            public static string CabinTypePremEconomy
			{
				get { return "W"; }
			}

            public static string CabinTypeBussines
			{
				get { return "J"; }
			}

            public static string CabinTypeFirst
			{
				get { return "F"; }
			}
		}

		/// <summary>
		/// CacheTimeToLive is 2 hours and ShownWarningsTimeToLive 7 days. The class shares its name
		/// with AnalyticsEvents.OfferDetails, which holds event names instead.
		/// </summary>
		public static class OfferDetails
		{
			public static TimeSpan CacheTimeToLive
			{
				get { return TimeSpan.FromHours(2); }
			}

			public static TimeSpan ShownWarningsTimeToLive
			{
				get { return TimeSpan.FromDays(7); }
			}
		}

		public static class Search
		{
			/// <summary>
			/// FlightSearchMaxRecentLocations is 3. FlightSearchNoLegIndex is -1, a value no C#
			/// array or list index can take, so it cannot be mistaken for a real leg position.
			/// </summary>
			public const int FlightSearchMaxRecentLocations = 3;
			public const int FlightSearchNoLegIndex = -1;
            /// <summary>
            /// 331 days; Exchanges.MaxFutureCalendarDays below is 325 and is a separate value.
            /// </summary>
            public const int FlightsSearchFutureDaysMax = 331;
            /// <summary>
            /// Passenger bounds: adults 1 to 8, children 0 to 4, infants 0 to 4. At the maxima, 8
            /// adults and 4 children make 12, above the limit of 9 in the last rule of
            /// PassengerTypeRestrictions, so the per-type bounds alone do not keep a search valid.
            /// </summary>
            public const int FlightsSearchAdultsMax = 8;
            public const int FlightsSearchChildrenMax = 4;
			public const int FlightsSearchInfantsMax = 4;
			public const int FlightsSearchAdultsMin = 1;
			public const int FlightsSearchChildrenMin = 0;
			public const int FlightsSearchInfantsMin = 0;
			/// <summary>
			/// DefaultFlexibleDatesOffset and DefaultDateDisplayLimit are both 3 but are unrelated
			/// members.
			/// </summary>
			public const int DefaultFlexibleDatesOffset = 3;
			/// <summary>
			/// At most 5 flights for a multi-city search, with 2 as the default count.
			/// </summary>
			public const int FlightSearchMulticityMaxFlights = 5;
			public const int DefaultMultiCitytFlightsCount = 2;
		    public const int DefaultDateDisplayLimit = 3;

            /// <summary>
            /// An XML rule set whose own comments name the counts cnt_infant, cnt_child and
            /// cnt_adult and the allowed functions. Five PassengerTypeRestriction rules each return
            /// an errMsg code when their condition holds and null otherwise: infants with no
            /// adults; children with no adults; more infants than adults while adults are nonzero;
            /// more children than twice the adults while adults are nonzero; adults plus children
            /// above 9. Infants are left out of that final sum.
            /// </summary>
            public static string PassengerTypeRestrictions
            {
                // Traced: 2 adults with 3 infants trip the third rule, since 3 is greater than 2;
                // 1 adult with 3 children trips the fourth, since the calculated adults value is
                // 2; 8 adults with 2 children trip the last, since 10 exceeds 9; 0 adults with 1
                // child trips the second. In this verbatim literal each doubled quote stands for
                // one quote character in the XML.
                get { return
@"<PassengerTypeRestrictions asOne=""true""><!-- Predefined quantities: cnt_infant, cnt_child, cnt_adult --><!-- Use only predefined quantities in formulae --><!-- All predefined quantities are of type int32 --><!-- Allowed functions: and, or, not, gt, lt, eq, plus, minus, multiply, divide, divreminder --><!-- And, not, or functions do not have attributes --><!-- Gt, lt, eq, plus, minus, multiply, divide, divreminder functions have two attributes(first and second) which stands for operands --><PassengerTypeRestriction><LogicalExpression><ImportedQuantity name = ""cnt_infant"" /><ImportedQuantity name=""cnt_adult""/><if><condition><and><gt first = ""cnt_infant"" second=""0""/><eq first = ""cnt_adult"" second=""0""/></and></condition><then><return>errMsg:OneAdultPerOneInfant</return></then><else><return>null</return></else></if></LogicalExpression></PassengerTypeRestriction><PassengerTypeRestriction><LogicalExpression><ImportedQuantity name = ""cnt_child"" /><ImportedQuantity name=""cnt_adult""/><if><condition><and><gt first = ""cnt_child"" second=""0""/><eq first = ""cnt_adult"" second=""0""/></and></condition><then><return>errMsg:OneAdultPerOneChild</return></then><else><return>null</return></else></if></LogicalExpression></PassengerTypeRestriction><PassengerTypeRestriction><LogicalExpression><ImportedQuantity name = ""cnt_infant"" /><ImportedQuantity name=""cnt_adult""/><if><condition><and><gt first = ""cnt_infant"" second=""cnt_adult""/><not><eq first = ""cnt_adult"" second=""0""/></not></and></condition><then><return>errMsg:OneInfantPerOneAdult</return></then><else><return>null</return></else></if></LogicalExpression></PassengerTypeRestriction><PassengerTypeRestriction><LogicalExpression><ImportedQuantity name = ""cnt_child"" /><ImportedQuantity name=""cnt_adult""/><CalculatedQuantity name = ""adults"" ><Multiply first=""cnt_adult"" second=""2"" /></CalculatedQuantity><if><condition><and><gt first = ""cnt_child"" second=""adults""/><not><eq first = ""cnt_adult"" second=""0""/></not></and></condition><then><return>errMsg:TwoChildrenPerOneAdult</return></then><else><return>null</return></else></if></LogicalExpression></PassengerTypeRestriction><PassengerTypeRestriction><LogicalExpression><ImportedQuantity name = ""cnt_child"" /><ImportedQuantity name=""cnt_adult""/><CalculatedQuantity name = ""adult_child_passengers"" ><Plus first=""cnt_adult"" second=""cnt_child"" /></CalculatedQuantity><if><condition><and><gt first = ""adult_child_passengers"" second=""9"" /></and></condition><then><return>errMsg:TooManyPassengersPerOneItinerary</return></then><else><return>null</return></else></if></LogicalExpression></PassengerTypeRestriction></PassengerTypeRestrictions>";
                }
            }

		    /// <summary>
		    /// A verbatim XML literal with two BusinessServices blocks. Each gives service types
		    /// and a location, lists business hour entries with start, end, day-of-week mask,
		    /// ticketing cutoff and latency, then two ticketing latency entries that differ in
		    /// their ETicket flag, and an ETicketImmediate flag. Only the first block has a
		    /// Holidays list.
		    /// </summary>
		    public static string BusinessHoursAndServices
		    {
                get { return
@"<BusinessHoursAndServices><Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessServices><ServiceTypes>28673</ServiceTypes><Dormevel.Mobile.Core.ATPCOCommon.GeoLocation><LocationMatch>1</LocationMatch><LocationID>LAX</LocationID></Dormevel.Mobile.Core.ATPCOCommon.GeoLocation><BusinessHrs><Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><HourMinuteStart>600</HourMinuteStart><HourMinuteEnd>1700</HourMinuteEnd><DayOfWeekMask>31</DayOfWeekMask></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><TicketingCutoffBeforeClosingHrs>1</TicketingCutoffBeforeClosingHrs><TicketingLatencyHrs>4</TicketingLatencyHrs></Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><HourMinuteStart>0800</HourMinuteStart><HourMinuteEnd>1300</HourMinuteEnd><DayOfWeekMask>32</DayOfWeekMask></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><TicketingCutoffBeforeClosingHrs>1</TicketingCutoffBeforeClosingHrs><TicketingLatencyHrs>2</TicketingLatencyHrs></Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours></BusinessHrs><Holidays><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><MonthDayStart>1224</MonthDayStart><MonthDayEnd>1224</MonthDayEnd><HourMinuteStart>1400</HourMinuteStart></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><MonthDayStart>1225</MonthDayStart><MonthDayEnd>1225</MonthDayEnd></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><MonthDayStart>1231</MonthDayStart><MonthDayEnd>101</MonthDayEnd><HourMinuteStart>1400</HourMinuteStart></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><MonthDayStart>704</MonthDayStart><MonthDayEnd>704</MonthDayEnd></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay></Holidays><TicketingLatencies><Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency><UserID>U-2B236004</UserID><TimeLatencyHrs>1</TimeLatencyHrs><ETicket>True</ETicket></Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency><Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency><UserID>U-2B236004</UserID><TimeLatencyHrs>4</TimeLatencyHrs><ETicket>False</ETicket></Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency></TicketingLatencies><ETicketImmediate>False</ETicketImmediate></Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessServices><Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessServices><ServiceTypes>16385</ServiceTypes><Dormevel.Mobile.Core.ATPCOCommon.GeoLocation><LocationMatch>1</LocationMatch><LocationID>LAX</LocationID></Dormevel.Mobile.Core.ATPCOCommon.GeoLocation><BusinessHrs><Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><HourMinuteStart>1800</HourMinuteStart><HourMinuteEnd>2300</HourMinuteEnd><DayOfWeekMask>31</DayOfWeekMask></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><TicketingCutoffBeforeClosingHrs>1</TicketingCutoffBeforeClosingHrs><TicketingLatencyHrs>1</TicketingLatencyHrs></Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><HourMinuteStart>1300</HourMinuteStart><HourMinuteEnd>2300</HourMinuteEnd><DayOfWeekMask>32</DayOfWeekMask></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><TicketingCutoffBeforeClosingHrs>1</TicketingCutoffBeforeClosingHrs><TicketingLatencyHrs>1</TicketingLatencyHrs></Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours><Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><HourMinuteStart>1300</HourMinuteStart><HourMinuteEnd>2300</HourMinuteEnd><DayOfWeekMask>64</DayOfWeekMask></Dormevel.Mobile.Core.ATPCOCommon.DateTimeDay><TicketingCutoffBeforeClosingHrs>1</TicketingCutoffBeforeClosingHrs><TicketingLatencyHrs>1</TicketingLatencyHrs></Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessHours></BusinessHrs><TicketingLatencies><Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency><UserID>U-2B236004</UserID><TimeLatencyHrs>1</TimeLatencyHrs><ETicket>True</ETicket></Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency><Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency><UserID>U-2B236004</UserID><TimeLatencyHrs>4</TimeLatencyHrs><ETicket>False</ETicket></Dormevel.Mobile.Core.BRIRIBEXOrders.TicketingLatency></TicketingLatencies><ETicketImmediate>False</ETicketImmediate></Dormevel.Mobile.Core.BRIRIBEXOrders.BusinessServices></BusinessHoursAndServices>";
                }
		    }

            /// <summary>
            /// A decimal literal, so 0.05 is stored exactly in base ten, without the rounding a
            /// double would carry.
            /// </summary>
            public const decimal DefaultPriceDifferenceOffset = 0.05m;
		}

		/// <summary>
		/// A const of 3, compiled into each caller.
		/// </summary>
		public static class Calendar
		{
			public const int SyncDialogMaxShows = 3;
		}

        public static class Exchanges
	    {
		    public const int MaxFutureCalendarDays = 325;
	    }

        /// <summary>
        /// Units are in the names: hours for LandedFlightShouldBeShownHours (3) and
        /// DepartureInHoursInAdvance (8), days for DepartureInDaysInAdvance (7).
        /// </summary>
        public static class HomePage
		{
			public const int LandedFlightShouldBeShownHours = 3;
			public const int DepartureInDaysInAdvance = 7;
			public const int DepartureInHoursInAdvance = 8;
        }
        /// <summary>
        /// OptimalImageSizePx is 3264 pixels, CompressionQuality the double 0.7, and
        /// PhotoCommentMaxLength 256; all are consts compiled into callers.
        /// </summary>
        public static class Photo
		{
			public const int OptimalImageSizePx = 3264;
			public const double CompressionQuality = 0.7;
			public const int PhotoMaxCountPerReview = 10;
			public const int PhotoCommentMaxLength = 256;
		}

		/// <summary>
		/// A const of 3, separate from Regex.Pin, which fixes the PIN length at four digits.
		/// </summary>
		public static class Pin
		{
			public const int AccountLinkingMaxTries = 3;
		}

		/// <summary>
		/// Two unitless consts, 30 and 600; the second is twenty times the first.
		/// </summary>
		public static class RenderParameters
	    {
		    public const int FrequencyOfInitRenderEvent = 30;
		    public const int FetchNewData = 600;
	    }
    }
}
