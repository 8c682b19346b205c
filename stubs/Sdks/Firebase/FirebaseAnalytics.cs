// Stand-in for Firebase Analytics (Firebase.Analytics): keeps the events and user properties it is given, for tests to read.
using System.Collections.Generic;
using Android.Content;
using Android.OS;

namespace Firebase.Analytics
{
	public sealed class FirebaseAnalytics : Java.Lang.Object
	{
		static readonly FirebaseAnalytics instance = new FirebaseAnalytics();

		public static readonly List<(string Name, Bundle Parameters)> Events = new List<(string, Bundle)>();
		public static readonly Dictionary<string, string> UserProperties = new Dictionary<string, string>();

		public bool CollectionEnabled { get; private set; } = true;
		public long SessionTimeoutDuration { get; private set; }

		public static FirebaseAnalytics GetInstance(Context context) => instance;

		public void LogEvent(string name, Bundle parameters)
		{
			// Events are kept in the static Events list and are not sent to Analytics.
			if (!CollectionEnabled) return;
			lock (Events)
				Events.Add((name, parameters));
		}

		public void SetAnalyticsCollectionEnabled(bool enabled)
		{
			CollectionEnabled = enabled;
		}

		public void SetSessionTimeoutDuration(long milliseconds)
		{
			SessionTimeoutDuration = milliseconds;
		}

		public void SetUserProperty(string name, string value)
		{
			lock (UserProperties)
				UserProperties[name] = value;
		}
	}
}
