/*
 * Central string keys, request codes and fixed values, grouped in nested static classes so callers
 * write AppConstants.ExtrasId.OrderId and similar. The string keys only work in pairs: whatever
 * puts a value into an Intent or Bundle and whatever reads it back must use the same key text.
 * Changing a literal here therefore moves both sides together.
 */
namespace Dormevel.Mobile.Droid
{
	public static class AppConstants
	{
		#region Shared with UL
	
		/// <summary>
		/// Keys for passing a notification, its id and its intent, plus an id and display name in
		/// the pair form that Android notification channels take.
		/// </summary>
		public static class Notifications
		{
			public static string Notification = "NOTIFICATION";
			public static string NotificationId = "NOTIFICATION-ID";
			public static string NotificationIntent = "NOTIFICATION-INTENT";

			public static string DefaultNotificationChannelId = "DORMEVEL_DEFAULT";
			public static string DefaultNotificationChannelName = "Dormevel channel";
		}

		public static class ExtrasId
		{
			/// <summary>
			/// The key for the trips flight screen that is in backstack
			/// otherwise has to be created.
			/// </summary>
			public static string TripFlightScreenInBackstack = "EXTRAS-TRIPS-FLIGHT-SCREEN-IN-BACKSTACK";

			/// <summary>
			/// Unlike the fields around them, ImagePath and MimeType are get-only properties, so
			/// they cannot be reassigned.
			/// </summary>
			public static string ImagePath => "IMAGE_PATH";

			public static string MimeType => "MIME_TYPE";

			public static string OwnerType = "EXTRAS-OWNER-TYPE";

			public static string OrderId = "EXTRAS-ORDER-ID";

			public static string LegNumber = "EXTRAS-LEG-NUMBER";

			public static string FlightPosition = "EXTRAS-FLIGHT-POSITION";

			public static string SectorId = "EXTRAS-SECTOR-ID";

			public static string SectorVirtualId = "EXTRAS-SECTOR-VIRTUAL-ID";

			public static string WebUrl = "EXTRAS-WEB-URL";

            public static string WaiverInfoData = "EXTRAS-WAIVER-INFO-DATA";
            public static string WaiverInfoType = "EXTRAS-WAIVER-INFO-TYPE";

			public static string WebUrlParams = "EXTRAS-WEB-URL-PARAMS";

			public static string WebAddAuthParam = "EXTRAS-WEB-ADD-AUTH-PARAM";

			public static string WebForceShowTopbar = "EXTRAS-WEB-FORCE-SHOW-TOPBAR";

			public static string WebConfirmBackAction = "EXTRAS-WEB-CONFIRM-BACK-ACTION";

			public static string IsAirlineReviewReminder = "EXTRAS-IS-AIRLINE-REVIEW-REMINDER";

			public static string SurveyId = "EXTRAS-SURVEY-ID";

			public static string IsPostFlightReview = "EXTRAS-IS-PSOT-FLIGHT-REVIEW";

			public static string ARAnalyticsScreenSource = "EXTRAS-AR-ANALYTICS-SCREEN-SOURCE";

			public static string ARScreenTitle = "AT_SCREEN_TITLE";

			public static string UserId = "EXTRAS-USER-ID";

			public static string NotificationType = "EXTRAS-NOTIFICATION-TYPE";

			public static string NotificationData = "EXTRAS-NOTIFICATION-DATA";

			public static string PassengerIndex = "EXTRAS-PASSENGER-INDEX";

			public static string AirlineReviewPhotoEntityId = "EXTRAS-AIRLINE-REVIEW-PHOTO-ID";

			public static string AirlineReviewIsFromPhotoList = "EXTRAS-AIRLINE-REVIEW-IS-FROM-PHOTO_LIST";

			public static string FromNotification = "EXTRAS-FROM-NOTIFICATION";

			public static string TutorialId = "EXTRAS-TUTORIAL-ID";

			public static string IsTutorialLaunchedManually = "EXTRAS-TUTORIAL-MANUALLY";

			public static string SharedTripRemoved = "EXTRAS-SHARED-TRIP-REMOVED";

			public static string OrderRemoved = "EXTRAS-ORDER-REMOVED";

			public static string CabinType = "EXTRAS-CABIN-TYPE";

			// Constants for NotifyMe tutorial
			public static class NotifyMeTutorial
			{
				/// <summary>
				/// These keys carry no EXTRAS- prefix, but they still must not collide with any
				/// other key put into the same Bundle.
				/// </summary>
				public static string NotifyButtonTitleKey = "TutorialNotifyTitleKey";
				public static string IsActiveKey = "TutorialNotifyIsActiveKey";
				public static string TutorialDescriptionKey = "TutorialDescriptionKey";
			}

			// Constants for Favorites tutorial
			public static class FavoritesTutorial
			{
				public static string DescriptionKey = "FavoritesTutorialDescriptionKey";
				public static string IsFavoriteKey = "TutorialIsFavoriteKey";
				public static string IsAlternativeDatesKey = "IsAlternativeDatesKey";
				public static string ValueTagExistsKey = "ValueTagExistsKey";
				/// <summary>
				/// The field name FavoriteButtonLocationKey and its text differ; the text is what
				/// writers and readers must match.
				/// </summary>
				public static string FavoriteButtonLocationKey = "FavoriteButtonPositionKey";
				public static string TutorialResultKey = "TutorialResultKey";
			}

			#region Android-specific ExtrasIds

			/// <summary>
			/// Keys below use underscores and no EXTRAS- prefix, unlike most of those above, and
			/// any two keys used in one Bundle must still differ.
			/// </summary>
			public static string CallingActivity = "CALLIING_ACTIVITY";

			public static string PhotoIntent = "PHOTO_INTENT";

			public static string PhotoRequestCode = "PHOTO_REQUEST_CODE";

			public static string WeakSignInBackToCaller = "WEAK_BACK_TO_CALLER";

			public static string AnalyticsScreenSourceCode = "ANALYTICS_SCREEN_SOURCE_CODE";

			public static string TripCanceled = "TRIP_CANCELED";

			public static string SingleScreenFragmentName = "FRAGMENT_NAME";

			public static string NavigationParameter = "NAV_PARAM";

			public static string DialogViewModelArgName = "DIALOG_VM";

			/// <summary>
			/// The key text and the field name differ completely, so a search of the code for one
			/// will not find the other.
			/// </summary>
			public static string BackToScreenRootCantTouchThis = "DontCallOnResumeInRootOnBackNavigation";

			public static string AttacmentId = "AttachmentId";

            public static string FAQKey = "FAQKey";

            public static string HtmlContentRequest = "HtmlContentRequest";

            #endregion
        }

		public static class DataTransferId
		{
			/// <summary>
			/// A single key that follows the same prefix style as ExtrasId.
			/// </summary>
			public static string AuthLink = "DATA-TRANSFER-AUTH-LINK";
		}
		#endregion

		public static class RequestCodes
		{
			/// <summary>
			/// Each code is distinct, so a result callback can tell launches apart. All of them sit
			/// below 65536, inside the lower 16 bits that FragmentActivity allows for request
			/// codes.
			/// </summary>
			public static int SelectedTabIndex = 500;
			public static int TutorialActivity = 501;
			public static int CameraNative = 502;
			public static int GalleryNative = 503;
			public static int FilePicker = 505;
			public static int SystemDocumentPicker = 506;
		}

		public static class UI
		{
			/// <summary>
			/// Padded with one space on each side, so joining two names with it leaves one space on
			/// either side of the arrow.
			/// </summary>
			public static readonly string MultyCityArrow = " ➔ ";

			/// <summary>
			/// A long holding 450, named as milliseconds, so it compares directly with millisecond
			/// clock readings.
			/// </summary>
			public static readonly long MinDoubleClickPreventIntervalMs = 450;
        }

		public static class NavigationExtras
		{
			/// <summary>
			/// Used as IntentExtra code that specifies on what tab to switch,
			/// after start of main activity
			/// </summary>
			public static string IntentMainTabExtraCode = "NAVIGATION_MAIN_TAB";

			/// <summary>
			/// Used as IntentExtra code that specifies on what tab to switch,
			/// inside tabsmenu, after start of main activity
			/// </summary>
			public static string IntentNestedTabExtraCode = "NAVIGATION_NESTED_TAB";

			public static string IntentRequsetBackToRoot = "NAVIGATION_FRAGMENTS_TO_ROOT";
		}

		public static class UpdateService
		{
			/// <summary>
			/// Readonly, unlike most keys here, so it cannot be reassigned at run time.
			/// </summary>
			public static readonly string IsUserJustLoggedIn = "IsUserJustSignedIn";
		}

		public static class PlayStore
		{
			/// <summary>
			/// The https form opens in a browser, while the market scheme is handled by a store app
			/// when one is installed.
			/// </summary>
			public static string DormevelWebLink = "https://play.google.com/store/apps/details?id=com.dormevel.android&amp;hl=en";
			public static string DormevelAppLink = "market://details?id=com.dormevel.android&amp;hl=en";
		}

		public static class ResultCodes
		{
			/// <summary>
			/// Members take the default values Skipped 0, Confirmed 1 and FavoriteAction 2, so an
			/// int result code maps back by casting.
			/// </summary>
			public enum FavoritesTutorial
			{
				Skipped,
				Confirmed,          
				FavoriteAction
			}
		}
	}
}
