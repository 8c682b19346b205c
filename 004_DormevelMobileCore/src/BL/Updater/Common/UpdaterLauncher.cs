/*
 * Starts update runs from app-level triggers. It gates each run on onboarding status and API
 * reachability, then hands the work to the update manager. Dependencies are resolved from the app
 * container on first access and cached. A single CancellationTokenSource links runs:
 * ProcessUpdates cancels the previous run before creating a new source. RequestStopUpdates cancels
 * and clears the source. After the update sequence, non-subscribers also get post-update
 * processing and a calendar sync, each skipped once the token is cancelled.
 */
using System;
using System.Threading;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.Calendar.Managers.Contracts;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Notifications.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.Updater.Common
{
	//UpdateLauncher is blocked by cancellation token
	public sealed class UpdaterLauncher
	{
		private ILogger _logger;
		private IUpdateManager _updateManager;
		private IAuthenticationManager _authManager;
		private IAppSettingsManager _settingsManager;
		private ILocalNotificationManager _localNotificationManager;
		private ICalendarSyncManager _calendarSyncManager;
		private IConnectionCheckUtil _reachability;
		private CancellationTokenSource _cts;
		
		private string _caller => nameof(UpdaterLauncher);
		private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());
		private IUpdateManager UpdateManager => _updateManager ?? (_updateManager = App.IoCContainer.Resolve<IUpdateManager>());
		private IAuthenticationManager AuthManager => _authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());
		private IAppSettingsManager SettingsManager => _settingsManager ?? (_settingsManager = App.IoCContainer.Resolve<IAppSettingsManager>());
		private ILocalNotificationManager LocalNotificationManager => _localNotificationManager ?? (_localNotificationManager = App.IoCContainer.Resolve<ILocalNotificationManager>());
	
		private ICalendarSyncManager CalendarSyncManager => _calendarSyncManager ?? (_calendarSyncManager = App.IoCContainer.Resolve<ICalendarSyncManager>());
		private IConnectionCheckUtil Reachability => _reachability ?? (_reachability = App.IoCContainer.Resolve<IConnectionCheckUtil>()); 

		/// <summary>
		/// Callers cannot await this method because it returns void. It returns silently when
		/// onboarding has not started or the API is unreachable. Only failures from the update
		/// manager call itself are caught and logged. The current push notification setting is read
		/// at call time and passed on.
		/// </summary>
		public async void ForceUpdate(UpdateType updateType, bool isUpdatingEvents, params object[] args)
		{
			var onboardingStatus = AuthManager.OnboardingStatus;
			if (onboardingStatus.IsNotInitiated())
			{
				return;
			}

			var isReachable = await Reachability.CheckIsApiReachable(LoaderOption.WithoutLoader);
			if (!isReachable)
			{
				return;
			}

			try
			{
				await UpdateManager.ForceUpdate(updateType, RequestPriority.Background, isUpdatingEvents, 
					SettingsManager.GetSettings().IsPushNotification, args).ConfigureAwait(false);
			}
			catch (Exception e)
			{
				Logger.Error(_caller, "Error during ForceUpdate execution :" + e.Message, e);
			}
		}

		/// <summary>
		/// Runs the login sequence: ProcessUpdates is called with isJustLoggedIn true. Exceptions
		/// are logged rather than rethrown.
		/// </summary>
		public async Task LaunchUserInitiatedUpdate()
		{
			try
			{
				await ProcessUpdates(RequestPriority.UserInitiated, isJustLoggedIn: true);
			}
			catch (Exception ex)
			{
				Logger.Error(_caller, ex.Message, ex);
			}
		}

		public Task ProcessUpdates(RequestPriority priority, bool isJustLoggedIn = false)
		{
			// Cancels any run still in progress before deciding whether to start a new one. A call
			// made before onboarding therefore still stops earlier work and leaves no source
			// behind.
			RequestStopUpdates();
			var onboardingStatus = AuthManager.OnboardingStatus;
			if (onboardingStatus.IsNotInitiated())
			{
				return Task.CompletedTask;
			}

			// The new token is captured locally. The lambda keeps observing this run's token even
			// after a later call replaces or clears _cts.
			_cts = new CancellationTokenSource();
			var token = _cts.Token;
			// Passing the token to Task.Run means a cancellation before the delegate starts leaves
			// the returned task cancelled without running it.
			return Task.Run(async () =>
			{
				if (token.IsCancellationRequested) return;
				var isReachable = await Reachability.CheckIsApiReachable(LoaderOption.WithoutLoader);
				if (isReachable)
				{
					var sequenceType = isJustLoggedIn ? UpdateSequenceType.Login : UpdateSequenceType.Undefined;
					// A login run always uses UserInitiated priority and the Login sequence.
					// Otherwise the caller's priority is kept with the Undefined sequence.
					priority = isJustLoggedIn ? RequestPriority.UserInitiated : priority;
					await UpdateManager.Update(token, priority, true, sequenceType).ConfigureAwait(false);
				}

				// When the API is unreachable the update is skipped, but non-subscribers still
				// reach post-processing and calendar sync below. Subscribers stop here in either
				// case.
				var isSubscriber = AuthManager.OnboardingStatus.IsSubscriber();
				if (isSubscriber) return;

				if (token.IsCancellationRequested) return;
				await UpdateManager.PostUpdateProcessing().ConfigureAwait(false);

				if (token.IsCancellationRequested) return;
				CalendarSyncManager.SyncFlightEvents("");
			}, token);
		}

		/// <summary>
		/// Safe to call repeatedly: the first call cancels and clears the source, and later calls
		/// only log and return.
		/// </summary>
		public void RequestStopUpdates()
		{
			Logger.Debug(_caller, "Updater stop requested");
			if (_cts == null)
				return;
			_cts.Cancel();
			_cts = null;
		}
	}
}
