/*
 * One-shot subscriber to the core init finished message. On the message it starts a background
 * user profile sync, publishes the search results type as an analytics user property, and then
 * unsubscribes. The sync checks API reachability without a loader and, if the API is reachable,
 * forces a user profile update at background priority. Any exception from the sync is logged.
 */
using System;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.InternetReachability.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.EventsHub.IndieSubscribers;
using Dormevel.Mobile.Core.BL.Updater.Common.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.BL.AppLifecycle
{
	public class OnCoreAppInitFinished : IndieSupscriber<CoreAppInitFinished>
	{
		private readonly string _caller = nameof(OnCoreAppInitFinished);

		/// <summary>
		/// Logger and Updater are resolved from the container on every access, while
		/// ConnectionHelper is resolved once and cached.
		/// </summary>
		private ILogger Logger => App.IoCContainer.Resolve<ILogger>();

		private IUpdateManager Updater => App.IoCContainer.Resolve<IUpdateManager>();

		public IConnectionCheckUtil ConnectionHelper => _connectionHelper ?? (_connectionHelper = App.IoCContainer.Resolve<IConnectionCheckUtil>());
		private IConnectionCheckUtil _connectionHelper;

		public override void HandleEvent(CoreAppInitFinished message)
		{
			// The sync is async void and returns at its first await, so the property publish and
			// Unsubscribe run before the sync finishes.
			SyncUserProfileSettings();
			SetResultTypeUserProperty();
			Unsubscribe();
		}

        private static void SetResultTypeUserProperty()
        {
            var settingsManager = App.IoCContainer.Resolve<IAppSettingsManager>();
            var analyticsUserPropertiesManager = App.IoCContainer.Resolve<AnalyticsUserPropertiesManager>();

            analyticsUserPropertiesManager.PublishSearchResultsABTestingMode(settingsManager.GetSettings().SearchResultsType);
        }

		private async void SyncUserProfileSettings()
		{
			try
			{
				var isApiReachable = await ConnectionHelper.CheckIsApiReachable(LoaderOption.WithoutLoader);
				// If the API is unreachable, the sync is skipped with no log entry and no retry.
				if (!isApiReachable) return;

				await Updater.ForceUpdate(UpdateType.UserProfile,
										  RequestPriority.Background, true).ConfigureAwait(false);
			}
			catch (Exception e)
			{
				Logger.Error(_caller, message: e.Message, exception: e);
			}
		}
	}
}
