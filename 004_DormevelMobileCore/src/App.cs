/*
 * Runs the app's core startup as a lazily created singleton. Assigning IoCContainer registers core
 * dependencies, and the private constructor forwards login and logout events to the event
 * aggregator and adds standalone subscribers. Init waits until connection checks allow user init,
 * then tracks first launch, migrates the database, starts remote config in the background,
 * initialises the user and publishes CoreAppInitFinished. Services are resolved from the static
 * container on first use and cached, so IoCContainer must be set before Instance is first read.
 * Both a successful Init and EnteringForegroundState warn a signed-in user who has been offline
 * too long.
 */
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.BL.AppLifecycle;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers;
using Dormevel.Mobile.Core.BL.Offline;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.IoC;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.ClearTool;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Dialogs.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.Time;
using System;
using System.Threading.Tasks;
using TinyIoC;

namespace Dormevel.Mobile.Core
{
	/// <summary>
	/// App class is singleton, and there is not and should not be reason to create more then one instance.
	/// it responsibles for:
	/// *resolving main ViewModel  
	/// *IoC container implementation
	/// *basic navigation and hub initiations
	/// </summary>
	public class App
	{
		private static App _applicationInstance;
		/// <summary>
		/// Null until Init first reads the stored flag. It is then forced to false, so a retried
		/// Init neither tracks first launch nor migrates as a first launch again.
		/// </summary>
		private bool? _isFirstLaunch;
		/// <summary>
		/// Set only after the user init succeeds, so later Init calls return at once.
		/// </summary>
		private bool _initialized = false;


		private ILogger Logger
		{
			get
			{
				// Resolved on first use and cached; like the other service getters, this needs
				// IoCContainer to be assigned.
				return _logger ?? (_logger = IoCContainer.Resolve<ILogger>());
			}
		}

		private IAuthenticationManager AuthManager
		{
			get
			{
				return _authManager ?? (_authManager = IoCContainer.Resolve<IAuthenticationManager>());
			}
		}

		private IConnectionCheckUtil Reachability
		{
			get
			{
				return _reachability ?? (_reachability = IoCContainer.Resolve<IConnectionCheckUtil>());
			}
		}

		private IUpdateManager UpdateManager
		{
			get
			{
				return _updateManager ?? (_updateManager = IoCContainer.Resolve<IUpdateManager>());
			}
		}

		private AppInitConnectionHandler ConnectionHandler
		{
			get
			{
				return _connectionHandler ?? (_connectionHandler = IoCContainer.Resolve<AppInitConnectionHandler>());
			}
		}

		private IAlertHelper AlertHelper
		{
			get
			{
				return _alertHelper ?? (_alertHelper = IoCContainer.Resolve<IAlertHelper>());
			}
		}

		public static App Instance
		{
			get
			{
				// The first read runs the constructor, which resolves services from IoCContainer.
				return _applicationInstance ?? (_applicationInstance = new App());
			}
		}

		private string Caller => "Core.App";

		public bool Initialized => _initialized;

		private ILogger _logger;
		private IAuthenticationManager _authManager;
		private IConnectionCheckUtil _reachability;
		private IUpdateManager _updateManager;
		private AppInitConnectionHandler _connectionHandler;
		private IAlertHelper _alertHelper;
		private static TinyIoCContainer _ioCContainer;
		public static TinyIoCContainer IoCContainer
		{
			get
			{
				return _ioCContainer;
			}
			set
			{
				_ioCContainer = value;
				// Each assignment registers core dependencies into the newly assigned container.
				Registrator.RegisterCoreDependncies(_ioCContainer);
			}
		}



		private App()
		{
			AddStatusChangeHandlers();
			AddIndieSubscribers();
		}

		/// <summary>
		/// Because this is async void, callers cannot await it or catch its errors, so every
		/// failure is handled inside.
		/// </summary>
		public async void Init()
		{
			if (_initialized)
				return;

			bool isReady = await ConnectionHandler.IsUserInitFeasible();
			if (!isReady)
				return;

			// Keeps a value read by an earlier attempt instead of reading the holder again.
			_isFirstLaunch = _isFirstLaunch ?? IoCContainer.Resolve<IFirstLaunchHolder>().IsFirstAppLaunch;
			TrackFirstLaunch(_isFirstLaunch.Value);
			DbMigration(_isFirstLaunch.Value);
			_isFirstLaunch = false;

			// Not awaited, so user init runs alongside the remote config fetch.
			InitRemoteConfig();

			try
			{
				await AuthManager.InitUser();
				IoCContainer.Resolve<IServerDateTime>().TryRetrieveServerDateTime();
				IoCContainer.Resolve<IEventAggregator>().Publish(new CoreAppInitFinished());
				// Set after CoreAppInitFinished is published, so subscribers handling that message
				// still see Initialized as false.
				_initialized = true;
				CheckOutdatedItinerary();
			}
			catch (NetworkException ex)
			{
				Logger.Error(nameof(Init), ex.Message);
				// On a network failure, feasibility is checked again, and Init restarts from the
				// top if it passes.
				isReady = await ConnectionHandler.IsUserInitFeasible();
				if (isReady)
					Init();
			}
			catch (Exception ex)
			{
				Logger.Error(nameof(Init), ex.Message, ex);
				// A failure inside the fallback is swallowed so that nothing escapes the async
				// void method.
				try { HandleFailedAppInitSomehow(ex); } catch { }
			}
		}

		public void EnteringForegroundState()
		{
			CheckOutdatedItinerary();
		}

		private async void CheckOutdatedItinerary()
		{
			try
			{
				if (AuthManager.OnboardingStatus != OnboardingStatus.SignedIn)
					return;

				// The reachability check runs only when the app has been offline longer than the
				// update interval. The alert appears only if the API is also unreachable.
				if (UpdateManager.IsOfflineMoreThan(GlobalConstants.Update.IntervalSinceLastUpdate) &&
					!(await Reachability.CheckIsApiReachable(LoaderOption.WithoutLoader)))
				{
					AlertHelper.ShowOkDialog(
							AppStrings.OfflineAlert,
							AppStrings.AppName,
							AppStrings.Message_Ok
					);
				}
			}
			catch (Exception ex)
			{
				Logger.Error(Caller, ex.Message, ex);
			}
		}


		private void InitRemoteConfig()
		{
			// Started on the thread pool and not awaited. Its errors are caught and logged inside
			// the task.
			_ = Task.Run(async () =>
			    {
			    	try
			    	{
			    		await RemoteConfigManager.Instance.Init();
			    	}
			    	catch (Exception ex)
			    	{
			    		Logger.Error(Caller, "An exception was thrown during RemoteConfigManager.Init() work!");
			    		Logger.Error(Caller, ex.Message, ex);
			    	}
			    });
		}

		private void HandleFailedAppInitSomehow(Exception ex)
		{
			// Sends the user to the login screen and wipes account storage before showing the
			// generic error dialog.
			new Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns.Login.DefaultNavigation().ExecutePattern();
			DataClearService.ClearAccountStorage();

			AlertHelper.ShowOkDialog(
						"Sorry :( Something went wrong on the app start. Please try to restart the app",
						AppStrings.Error_SomethingWentWrong,
						AppStrings.Message_Ok
						);
		}


		private void AddStatusChangeHandlers()
		{
			// Login and logout share one handler, so subscribers get the same message and must
			// read the current status themselves.
			AuthManager.OnLoggedIn += RetranslateAuthStatusToEventHub;
			AuthManager.OnLoggedOut += RetranslateAuthStatusToEventHub;
		}

		private void RetranslateAuthStatusToEventHub(object sender, EventArgs args)
		{
			IoCContainer.Resolve<IEventAggregator>().Publish(new UserStatusChangedMessage());
		}

		private void AddIndieSubscribers()
		{
			IndieSubscribersRegistry registry = IoCContainer.Resolve<IndieSubscribersRegistry>();
			registry.AddSubscriber(new OnStatusChangedNavigation());
			registry.AddSubscriber(new OnCoreAppInitFinished());
		}


		private void TrackFirstLaunch(bool isFirstLaunch)
		{
			try
			{
				if (!isFirstLaunch)
					return;

				IAnalyticsTracker analytics = IoCContainer.Resolve<IAnalyticsTracker>();
				// Tracking is skipped without error when the container returns no tracker.
				if (analytics is null)
					return;

				analytics.TrackEvent(GlobalConstants.AnalyticsEvents.FirstTimeLaunch, null);
			}
			catch (Exception ex)
			{
				Logger.Error(Caller, ex.Message);
			}
		}

		private void DbMigration(bool isFirstLaunch)
		{
			MigrationManager migrationManager = new MigrationManager();
			
			migrationManager.Migrate(isFirstLaunch);
		}
	}
}
