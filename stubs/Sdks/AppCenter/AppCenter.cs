// Stand-in for Visual Studio App Center (Microsoft.AppCenter, .Analytics, .Crashes): keeps the app secret, started services, user id and tracked events, for tests to read.
using System;
using System.Collections.Generic;

namespace Microsoft.AppCenter
{
	public static class AppCenter
	{
		public static string AppSecret { get; private set; }
		public static readonly List<Type> Services = new List<Type>();
		public static string UserId { get; private set; }

		public static void Start(string appSecret, params Type[] services)
		{
			AppSecret = appSecret;
			lock (Services)
				foreach (var service in services)
					if (!Services.Contains(service))
						Services.Add(service);
		}

		public static void SetUserId(string userId)
		{
			UserId = userId;
		}
	}
}

namespace Microsoft.AppCenter.Analytics
{
	public static class Analytics
	{
		public static readonly List<string> Events = new List<string>();

		public static void TrackEvent(string name)
		{
			lock (Events)
				Events.Add(name);
		}
	}
}

namespace Microsoft.AppCenter.Crashes
{
	public static class Crashes
	{
	}
}
