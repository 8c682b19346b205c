// Stand-in for the Bugfender remote logging SDK (Com.Bugfender.Sdk): keeps the log lines and device strings it is given, for tests to read.
using System.Collections.Generic;
using Android.Content;

namespace Com.Bugfender.Sdk
{
	public static class Bugfender
	{
		public static readonly List<(string Level, string Tag, string Message)> Logs = new List<(string, string, string)>();
		public static readonly Dictionary<string, string> DeviceStrings = new Dictionary<string, string>();

		public static string AppKey { get; private set; }
		static bool _printToLogcat;

		public static void Init(Context context, string appKey, bool printToLogcat)
		{
			AppKey = appKey;
			_printToLogcat = printToLogcat;
		}

		public static void D(string tag, string message) => Log("D", tag, message);

		public static void W(string tag, string message) => Log("W", tag, message);

		public static void E(string tag, string message) => Log("E", tag, message);

		public static void SetDeviceString(string key, string value)
		{
			lock (DeviceStrings)
				DeviceStrings[key] = value;
		}

		/// <summary>
		/// Lines are only kept in memory and optionally echoed to logcat; the real Bugfender SDK
		/// uploads logs to its remote service.
		/// </summary>
		static void Log(string level, string tag, string message)
		{
			lock (Logs)
				Logs.Add((level, tag, message));
			if (_printToLogcat)
				Android.Util.Log.Info(tag, level + " " + message);
		}
	}
}
