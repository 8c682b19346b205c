/*
 * Android application class that sets up app-wide services when the process starts and tracks
 * whether any activity is visible. OnCreate runs in a fixed order: DNS caching, the Bugfender and
 * Amplitude SDKs, then the IoC container, and only after that the steps that resolve services from
 * it. As its own activity lifecycle listener, the class counts activities that are started but not
 * yet stopped. When that count rises from zero, it runs foreground work on a thread-pool thread.
 * When MainActivity resumes, it schedules background updates once per App instance and passes on
 * whether a login happened in the meantime.
 */
#region Using Directives

using System;
using System.Diagnostics;
using System.Threading;
using Android.App;
using Android.Content;
using Android.Net;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Widget;
using Com.Amplitude.Api;
using Com.Bugfender.Sdk;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Localization.Contracts;
using Dormevel.Mobile.Core.AL.Localization.Managers;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Notifications;
using Dormevel.Mobile.Core.BL.Updater.Common;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Droid.AL.Analytics;
using Dormevel.Mobile.Droid.AL.Reachability.Contracts;
using Dormevel.Mobile.Droid.AL.Screens;
using Dormevel.Mobile.Droid.AL.Services.Update;
using Dormevel.Mobile.Droid.AL.Services.UpdateJob;
using Dormevel.Mobile.Droid.AL.Settings.Managers;
using Dormevel.Mobile.Droid.AL.Utils;
using Dormevel.Mobile.Droid.IoC;
using Java.Lang;
using Activity = Android.App.Activity;

#endregion

namespace Dormevel.Mobile.Droid
{
	[Application(AllowBackup = false)]
	public class App : Application, Application.IActivityLifecycleCallbacks
	{
		private const string Caller = "App";
		private const string PrefsName = "MyPrefsFile";
		/// <summary>
		/// Count of activities started but not yet stopped. It is static, so one count covers the
		/// whole process, and IsApplicationInForeground reads it.
		/// </summary>
		private static int _startedActivitiesCount;

		private IInternetReachability _reachabiltyListener;
		/// <summary>
		/// Resolved on first access and cached, so it needs IoCContainer to be set already.
		/// </summary>
		private IInternetReachability ReachabiltyListener
			=> _reachabiltyListener ?? (_reachabiltyListener = IoCContainer.Resolve<IInternetReachability>());



		public Activity CurrentActivity { get; set; }

        #region IoC

        /// <summary>
        /// Assigned once in InitIoc. Every lazy resolving property below goes through it, so
        /// touching one before OnCreate reaches InitIoc dereferences null.
        /// </summary>
        public static TinyIoC.TinyIoCContainer IoCContainer { get; private set; }

        #endregion

        /// <summary>
        /// This property is related to logo animation purpose 
        /// Is set to true when the app is running for the first time.
        /// </summary>
        public static bool IsFirstRun = false;

		/// <summary>
		/// For example, two activities started and one stopped leaves the count at 1, which still
		/// counts as foreground.
		/// </summary>
		public static bool IsApplicationInForeground => _startedActivitiesCount > 0;



		internal static AnalyticsManager AnalyticsManager => _analyticsManager ?? (_analyticsManager = new AnalyticsManager());
		private static AnalyticsManager _analyticsManager;

		/// <summary>
		/// Static and cached, so one instance serves the whole process lifetime.
		/// </summary>
		private static IAuthenticationManager AuthManager => _authManager ?? (_authManager = IoCContainer.Resolve<IAuthenticationManager>());
		private static IAuthenticationManager _authManager;

		private UpdaterLauncher UpdaterLauncher => _updaterLauncher ?? (_updaterLauncher = IoCContainer.Resolve<UpdaterLauncher>());
		private UpdaterLauncher _updaterLauncher;

		private ILogger Logger => _logger ?? (_logger = GetInitializedLogger());
		private ILogger _logger;

		public App(IntPtr handle, JniHandleOwnership transfer)
			: base(handle, transfer) { }


		public override void OnCreate()
		{
			base.OnCreate();

			InitHttpClient();

			Bugfender.Init(ApplicationContext, GlobalConstants.Bugfender.AppKeyDroid, true);
			Amplitude.Instance
						.Initialize(this, GlobalConstants.AmplitudeSdk.ApiKey)
						.EnableForegroundTracking(this)
						.TrackSessionEvents(true);

			#region IoC

			// Must come before InitUpdaterLauncher, the AuthManager subscription and localization,
			// because each of those resolves from the container.
			InitIoc();

			#endregion
			
			InitUpdaterLauncher();

			// The handler sets _isUserJustLoggedIn, which InitUpdaterService later forwards to
			// UpdateService.
			AuthManager.OnLoggedIn += AuthManagerOnLoggedIn;

			#region Localization

			InitLocalization();

			#endregion

			// From here on, each activity's lifecycle events arrive in the
			// IActivityLifecycleCallbacks methods below.
			RegisterActivityLifecycleCallbacks(this);

			CheckFirstRun();

			UnsubscribeFromOldPushVersion();

			NotificationUtils.InitNotifications();
        }

		

		private void InitHttpClient()
		{
			// Cached DNS entries are refreshed after 120000 ms.
			System.Net.ServicePointManager.DnsRefreshTimeout = 120000; // 120 seconds

		}

		private ILogger GetInitializedLogger()
		{
			var res = IoCContainer.Resolve<ILogger>();
			return res;
		}

		#region IoC

		private void InitIoc()
		{
			IoCContainer = Registrator.RegisterDependncies();
		}

        private void InitUpdaterLauncher()
        {
            var updaterLauncher = IoCContainer.Resolve<UpdaterLauncher>();
        }
        #endregion

        #region Localization

        private void InitLocalization()
		{
			var locazer = IoCContainer.Resolve<ILocalize>();
			LocalizationManager.SetResourcesLocalization(locazer);

			//Set for on change
			RegisterReceiver(locazer as BroadcastReceiver, new IntentFilter("android.intent.action.LOCALE_CHANGED"));
		}

		#endregion


		/// <summary>
		/// Checks whether the app is runing for the first time
		/// </summary>
		private void CheckFirstRun()
		{
			string fName = "App.CheckFirstRun()";
			try
			{
				var prefs = GetSharedPreferences(PrefsName, FileCreationMode.Private);
				string hasLaunchedOnceKey = "HasLaunchedOnce";
				// A missing key reads as true, which marks a first run. The branch then stores
				// false, so every later launch takes the else branch.
				bool hasRunBefore = prefs.GetBoolean(hasLaunchedOnceKey, true);
				if (hasRunBefore)
				{
					Logger.Debug(fName, "The app is running for the first time");
					//Inicjujemy flagę o pierwszym uruchomieniu aplikacji
					var editor = prefs.Edit();
					editor.PutBoolean(hasLaunchedOnceKey, false);
					// Commit writes synchronously, so the flag is saved before startup continues.
					editor.Commit();
				   IsFirstRun = true;
				}
				else
				{
					IsFirstRun = false;
					Logger.Debug(Caller, "The app is not runing for the first time.");
				}
			}
			catch (System.Exception ex)
			{
				Logger.Error(fName, "Something went wrong while cheking the first run...", ex);
			}
		}

		private void UnsubscribeFromOldPushVersion()
		{
			try
			{
				var prefs = GetSharedPreferences(PrefsName, FileCreationMode.Private);
				var key = GlobalConstants.PushNotifications.OldPushPreferencesKeyDroid;
				// A true value means the old push unsubscription already ran. The value is written
				// only after the unsubscribe call returns, so if that call throws, the flag stays
				// false and the next launch tries again.
				if (prefs.GetBoolean(key, false))
					return;
				var subscriber = IoCContainer.Resolve<INotificationSubscriber>();
				subscriber.UnsubscribeOldVersionPushes();
				var editor = prefs.Edit();
				editor.PutBoolean(key, true);
				editor.Commit();
			}
			catch (System.Exception ex)
			{
				Logger.Error(nameof(UnsubscribeFromOldPushVersion), ex.Message, ex);
			}
		}

		private static void IncreaseActivitiesCount()
		{
			_startedActivitiesCount++;
		}

		private static void DecreaseActivitiesCount()
		{
			// Keeps the count from going below zero if a stop arrives without a matching start.
			if (_startedActivitiesCount > 0)
				_startedActivitiesCount--;
		}

		#region IActivityLifecycleCallbacks

		public void OnActivityCreated(Activity activity, Bundle savedInstanceState)
		{
			RegisterBroadcastReceiver();
		}

		public void OnActivityDestroyed(Activity activity)
		{
		}

		public void OnActivityPaused(Activity activity)
		{
		}

		public void OnActivityResumed(Activity activity)
		{
			// Only MainActivity triggers scheduling. After one successful run, InitUpdaterService
			// returns immediately.
			if (!(activity is MainActivity))
				return;
			
			//This is one shot action
			InitUpdaterService();
		}

		public void OnActivitySaveInstanceState(Activity activity, Bundle outState)
		{
		}

		public void OnActivityStarted(Activity activity)
		{
			// Checked before the increment. A count of 0 means no activity was visible, so this
			// start is either a return from the background or the first launch.
			var appCameBackFromBackground = _startedActivitiesCount == 0;
			
			if(appCameBackFromBackground)
				OnAppBroughtToForeground(activity);

			IncreaseActivitiesCount();
		}

		public void OnActivityStopped(Activity activity)
		{
			DecreaseActivitiesCount();
		}

		private void OnAppBroughtToForeground(Activity activity)
		{
			// SplashActivity is the launch entry point and is tracked as an app open. Any other
			// activity tells the core app it is entering the foreground.
			if(activity is SplashActivity)
				AnalyticsHelper.TrackApplicationOpen();
			else
				Core.App.Instance.EnteringForegroundState();

			var isOnboardingInitiated = !AuthManager.OnboardingStatus.IsNotInitiated();
			var isSettingsActivity = activity is SettingsActivity;
			// The background sync is skipped when onboarding has not been initiated, or when the
			// app returns straight into the settings screen.
			if (!isOnboardingInitiated || isSettingsActivity)
				return;

			// Settings sync and the staleness check run off the UI thread.
			System.Threading.ThreadPool.QueueUserWorkItem(delegate
			{
			    Logger.Debug("OnActivityStarted()", "Running sync system settings");
			    if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O)
			        IoCContainer.Resolve<SystemSettingsSyncer>().SyncSettingsToAppSettings();

                Logger.Debug("OnActivityStarted()", "Check whether we need to launch background update");
			    var updater = IoCContainer.Resolve<IUpdateManager>();
			    // If the last update is older than five minutes, a user-initiated update is
			    // launched. A fresh update within that window skips it.
			    if (updater.IsDataOutdated(TimeSpan.FromMinutes(5)))
			    {
			        Logger.Debug("OnActivityStarted()", "Last update occured more than 5 min ago. Going to LaunchBackgroundUpdate");
					UpdaterLauncher.LaunchUserInitiatedUpdate();
			    }
			});
		}
		#endregion

		/// <summary>
		/// Set only when scheduling succeeds, so a failed attempt is retried on the next
		/// MainActivity resume.
		/// </summary>
		private bool _isUpdaterJobScheduled;
		private bool _isUserJustLoggedIn;

		private void InitUpdaterService()
		{
			if (_isUpdaterJobScheduled)
				return;

			try
			{
				if (Android.OS.Build.VERSION.SdkInt >= BuildVersionCodes.O)
					InitUpdaterJob();
				else
					InitUpdateService();

				_isUpdaterJobScheduled = true;
			}
			catch (System.Exception ex)
			{
				Logger.Error(nameof(InitUpdaterService), ex.Message, ex);
			}

			// Cleared whether or not scheduling succeeded.
			_isUserJustLoggedIn = false;
		}

		private void InitUpdateService()
		{
			var intent = new Intent(Application.Context, typeof(UpdateService));
			// UpdateService receives the login flag as an intent extra. On Android 8.0 and later,
			// the job path is used and this extra is not sent.
			intent.PutExtra(AppConstants.UpdateService.IsUserJustLoggedIn, _isUserJustLoggedIn);
			Application.Context.StartService(intent);
		}

		private void InitUpdaterJob()
		{
			IoCContainer.Resolve<UpdateJobLauncher>()?.Start();
		}


		#region BroadcastReceiver

		private void RegisterBroadcastReceiver()
		{
			ReachabiltyListener.NetworkConnectionChanged += OnNetworkConnectionChanged;
			// Up to Android 9, a listener that is a BroadcastReceiver is registered for the
			// connectivity-change broadcast. On later versions, or for other listener types, the
			// Droid listener starts its own reception instead.
			if (Android.OS.Build.VERSION.SdkInt <= BuildVersionCodes.P &&
				ReachabiltyListener is BroadcastReceiver broadcastReceiver)
			{
				var filter = new IntentFilter(ConnectivityManager.ConnectivityAction);
				RegisterReceiver(broadcastReceiver, filter);
			}
			else
			{
				if (ReachabiltyListener is IInternetReachabilityDroid receiverListener)
				{
					receiverListener.StartBroadcastReceiving();
				}
			}
		}

		private void UnregisterBroadcastReceiver()
		{
			// Mirrors RegisterBroadcastReceiver with the same version and type checks, so each
			// registration path is undone the same way.
			ReachabiltyListener.NetworkConnectionChanged -= OnNetworkConnectionChanged;
			if (Android.OS.Build.VERSION.SdkInt <= BuildVersionCodes.P &&
				ReachabiltyListener is BroadcastReceiver broadcastReceiver)
			{
				UnregisterReceiver(broadcastReceiver);
			}
			else
			{
				if (ReachabiltyListener is IInternetReachabilityDroid receiverListener)
				{
					receiverListener.StopBroadcastReceiving();
				}
			}
		}

		private void OnNetworkConnectionChanged(bool connected)
		{

		}

		#endregion

		private void AuthManagerOnLoggedIn(object sender, EventArgs e)
		{
			_isUserJustLoggedIn = true;
		}
	}
}
