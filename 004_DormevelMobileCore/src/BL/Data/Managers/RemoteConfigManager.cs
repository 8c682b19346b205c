/*
 * Wraps a platform remote-config backend behind one lazily created shared instance. Init first
 * registers local defaults, then asks the platform to fetch remote values. The defaults are JSON
 * strings built from view-model default models, plus an empty JSON array for the app-version
 * checker. The typed getters only pass keys through to the platform.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class RemoteConfigManager : IRemoteConfigManager
    {
        private readonly IRemoteConfigPlatform _remoteConfigPlatform;
        private static RemoteConfigManager _instance;
        /// <summary>
        /// The first access resolves the platform from App.IoCContainer, so the container must be
        /// ready before Instance is touched. Later accesses reuse the same object unless
        /// SetDependenciesForTests replaces it.
        /// </summary>
        public static RemoteConfigManager Instance => _instance ?? (_instance = new RemoteConfigManager(App.IoCContainer.Resolve<IRemoteConfigPlatform>()));

        private RemoteConfigManager(IRemoteConfigPlatform remoteConfigPlatform)
        {
            _remoteConfigPlatform = remoteConfigPlatform;
        }

        /// <summary>
        /// Defaults are awaited before the fetch starts, so they are registered first. The force
        /// flag goes straight to the platform fetch.
        /// </summary>
        public async Task Init(bool force = false)
        {
            var defaults = new Dictionary<object, object>
            {
                { GlobalConstants.RemoteConfig.ConfidenceBookingBannerModelKey, JsonConvert.SerializeObject(ConfidenceViewModel.GetDefaultModelForRemoteConfig())},
                { GlobalConstants.RemoteConfig.OrderNotesConfigKey, JsonConvert.SerializeObject(OrderNoteConfig.GetDefaultConfig())},
                { GlobalConstants.RemoteConfig.EntryRulesResultsModelKey, JsonConvert.SerializeObject(EntryRulesBannerViewModel.GetDefaultResultsModel())},
                { GlobalConstants.RemoteConfig.EntryRulesOfferModelKey, JsonConvert.SerializeObject(EntryRulesBannerViewModel.GetDefaultOfferModel())},
                { GlobalConstants.RemoteConfig.EntryRulesTripDetailsModelKey, JsonConvert.SerializeObject(TripDetailEntryRulesBannerViewModel.GetDefaultModelForTripDetails())},
                { GlobalConstants.RemoteConfig.AppVersionCheckerConfigKey, "[]"}
            };
            await SetDefaults(defaults);
            await PerformFetchAsync(force);
        }

        public string GetString(string key)
        {
            return _remoteConfigPlatform.GetString(key);
        }

        public bool GetBool(string key)
        {
            return _remoteConfigPlatform.GetBool(key);
        }

        public long GetLong(string key)
        {
            return _remoteConfigPlatform.GetLong(key);
        }

        public double GetDouble(string key)
        {
            return _remoteConfigPlatform.GetDouble(key);
        }

        private async Task SetDefaults(Dictionary<object, object> defaultConfigs)
        {
            // A null or empty map skips the platform call entirely.
            if (defaultConfigs is null || defaultConfigs.Count == 0)
            {
                return;
            }

            await _remoteConfigPlatform.SetDefaults(defaultConfigs);
        }

        private Task PerformFetchAsync(bool force)
        {
            return _remoteConfigPlatform.FetchAsync(force);
        }

        /// <summary>
        /// Replaces the shared instance whether or not one exists, so tests can inject a fake
        /// platform.
        /// </summary>
        internal static void SetDependenciesForTests(IRemoteConfigPlatform remoteConfigPlatform)
        {
            _instance = new RemoteConfigManager(remoteConfigPlatform);
        }
    }
}
