/*
 * Sends analytics events and user properties to both Amplitude and Firebase Analytics.
 * Construction sets up Firebase at once, enabling collection and setting the session timeout.
 * Amplitude is used through its shared instance, with no setup here. User property writes catch
 * and log failures separately for each provider, while event pushes let exceptions through to the
 * caller.
 */
using Android.App;
using Com.Amplitude.Api;
using Firebase.Analytics;
using Org.Json;
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.Utils.Analytics;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;
using Bundle = Android.OS.Bundle;

namespace Dormevel.Mobile.Droid.AL.Analytics
{
    internal sealed class AnalyticsManager : IUserPropertiesPublisher
    {
        private ILogger _logger;
        /// <summary>
        /// Resolved on first use, which happens as soon as Initialize logs from the constructor.
        /// </summary>
        private ILogger Logger => _logger ?? (_logger = App.IoCContainer.Resolve<ILogger>());

        private readonly string _caller = "AnalyticsManager";
        private FirebaseAnalytics _firebaseAnalyticsManager;

        public AnalyticsManager()
        {
            Initialize();
        }

        public void PublishUserProperty(string name, string value)
        {
            PublishAmplitudeProperty(name, value);
            // Each provider call catches its own errors, so a failed Amplitude write still lets
            // the Firebase write happen.
            PublishFirebaseProperty(name, value);
        }

        public void PushEvent(string eventValue, Dictionary<string, string> eventParams = null)
        {
            // Events without a name are dropped for both providers.
            if (string.IsNullOrEmpty(eventValue)) return;

            if (eventParams == null)
            {
                Amplitude.Instance.LogEvent(eventValue);
            }
            else
            {
                // An empty dictionary gives null here, so Amplitude gets the event without
                // properties while Firebase still gets an empty Bundle.
                var params2 = GetJsonFromDictionary(eventParams);
                Amplitude.Instance.LogEvent(eventValue, params2);
            }

            Bundle bundle = null;
            if (eventParams != null)
            {
                bundle = new Bundle();
                foreach (var pair in eventParams)
                {
                    bundle.PutString(pair.Key, pair.Value);
                }
            }

            // The bundle stays null when there are no parameters.
            _firebaseAnalyticsManager?.LogEvent(eventValue, bundle);
        }

        private void Initialize()
        {
            Logger.Debug(_caller + ".Init()", string.Empty);

            var context = Application.Context;
            _firebaseAnalyticsManager = FirebaseAnalytics.GetInstance(context);
            _firebaseAnalyticsManager.SetAnalyticsCollectionEnabled(true);
            // The Firebase API takes milliseconds, so a new session starts after about 16.7
            // minutes of inactivity.
            _firebaseAnalyticsManager.SetSessionTimeoutDuration(1000000);
        }

        private JSONObject GetJsonFromDictionary(Dictionary<string, string> dictionary)
        {
            if (dictionary == null || dictionary.Count == 0) return null;

            var jsonObject = new JSONObject();
            foreach (var item in dictionary)
            {
                jsonObject.Put(item.Key, item.Value);
            }

            return jsonObject;
        }

        private void PublishAmplitudeProperty(string name, string value)
        {
            try
            {
                var json = new JSONObject();
                json.Put(name, value);
                Amplitude.Instance.SetUserProperties(json, true);
            }
            catch (Exception ex)
            {
                Logger.Error(_caller, ex.Message, ex);
            }
        }

        private void PublishFirebaseProperty(string name, string value)
        {
            try
            {
                _firebaseAnalyticsManager?.SetUserProperty(name, value);
            }
            catch (Exception ex)
            {
                Logger.Error(_caller, ex.Message, ex);
            }
        }
    }
}
