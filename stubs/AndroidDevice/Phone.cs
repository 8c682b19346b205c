// The device, continued: what the phone itself does around the app — its network, the system's switches (the app's notifications,
// the language), links tapped in other apps, the app's icon, the values published in the app's Firebase console, and its clock.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.Json;
using System.Text.RegularExpressions;
using Android.App;
using Android.App.Job;
using Android.Content;
using Android.Net;
using Android.OS;

namespace AndroidDevice
{
    public partial class Device
    {
        /// <summary>The library that makes the phone's wall clock the process's own (PhoneClock.c; see SystemClock), beside the device's assembly.</summary>
        public const string PhoneClockLibrary = "libphoneclock.so";
        /// <summary>The file of the data folder that stands for the app's Firebase console: the Remote Config values published there.</summary>
        public const string RemoteConfigFile = "remote-config.json";

        public const string PhoneHelp = "network off|on|nointernet | system notifications on|off | system locale <tag> | link <url> | launch | config [<key> [<value>]] | clock [+<n>m|h|d | <date> <time> | auto]";

        ConnectivityManager Connectivity => (ConnectivityManager)App.GetSystemService(Context.ConnectivityService);

        /// <summary>The phone's network: "off", "on" (Wi-Fi that reaches the internet) or "nointernet" (Wi-Fi that does not: it still looks connected).
        /// The app's network callbacks and CONNECTIVITY_CHANGE receivers are told as Android tells them.</summary>
        public void SetNetwork(string state) => Act(() =>
        {
            bool connected = Connectivity.ActiveNetwork != null;
            switch (state?.Trim().ToLowerInvariant())
            {
                case "off": if (connected) ConnectivityManager.SetNetwork(null); break;
                case "on": ConnectivityManager.SetInternet(true); if (!connected) ConnectivityManager.SetNetwork(TransportType.Wifi); break;
                case "nointernet": ConnectivityManager.SetInternet(false); if (!connected) ConnectivityManager.SetNetwork(TransportType.Wifi); break;
                default: throw new DeviceException("network off | on | nointernet");
            }
        });

        public string NetworkState => Ui(() => Connectivity.ActiveNetwork == null ? "off" : ConnectivityManager.ReachesHosts ? "on (Wi-Fi)" : "Wi-Fi without internet");

        /// <summary>The app's notifications switched on or off in the phone's settings. With the app on screen its settings page opens over it
        /// (the app is stopped, as by the home key) and the user comes back to the app.</summary>
        public void AllowNotifications(bool allowed) => Act(() =>
        {
            bool onScreen = ActivityHost.Current?.HasWindowFocus == true;
            if (onScreen) ActivityHost.Home();
            NotificationManager.Enabled = allowed;
            if (onScreen) ActivityHost.ReturnToApp();
        });

        /// <summary>The phone's language changed in its settings: Java's default locale and the culture of the UI thread become it,
        /// and LOCALE_CHANGED goes to the app's receivers.</summary>
        public void SetLocale(string tag) => Act(() =>
        {
            CultureInfo culture;
            try { culture = CultureInfo.GetCultureInfo(tag); }
            catch (CultureNotFoundException) { throw new DeviceException("no language " + tag); }
            Java.Util.Locale.SetDefault(Java.Util.Locale.ForLanguageTag(tag));
            CultureInfo.CurrentCulture = CultureInfo.CurrentUICulture = culture;
            BroadcastHost.SendSystem(new Intent(Intent.ActionLocaleChanged));
        });

        /// <summary>A link tapped in another app (a mail, a message, a browser): Android hands the VIEW intent to the activity whose intent filter
        /// takes the URL (a Dynamic Link of the app: its SplashActivity), in a new task or over the app's open one; else a browser opens it, outside the app.</summary>
        public void OpenLink(string url)
        {
            var uri = Android.Net.Uri.Parse(url?.Trim() ?? "");
            if (uri.Scheme == null) throw new DeviceException("link <url>");
            Act(() =>
            {
                var target = App.GetType().Assembly.GetTypes().FirstOrDefault(t => t.GetCustomAttributes<IntentFilterAttribute>().Any(f => Takes(f, uri)));
                var intent = target != null ? new Intent(App, target) : new Intent();
                App.StartActivity(intent.SetAction(Intent.ActionView).SetData(uri).AddCategory(Intent.CategoryBrowsable).AddFlags(ActivityFlags.NewTask));
            });
            Settle(StartQuietMillis);
        }

        static bool Takes(IntentFilterAttribute f, Android.Net.Uri uri)
        {
            var schemes = f.DataSchemes ?? (f.DataScheme != null ? new[] { f.DataScheme } : new string[0]);
            var hosts = f.DataHosts ?? (f.DataHost != null ? new[] { f.DataHost } : null);
            return f.Actions.Contains(Intent.ActionView) && (f.Categories?.Contains(Intent.CategoryBrowsable) ?? false)
                && schemes.Contains(uri.Scheme, StringComparer.OrdinalIgnoreCase) && (hosts == null || hosts.Contains(uri.Host, StringComparer.OrdinalIgnoreCase));
        }

        /// <summary>The app's icon tapped in the launcher: with no activity of the app open its MainLauncher activity starts in a new task
        /// (the app's process lives on, as on a phone), else the app comes back as it was.</summary>
        public void Launch()
        {
            Act(() =>
            {
                if (ActivityHost.Stack.Count > 0) { ActivityHost.ReturnToApp(); return; }
                App.StartActivity(ActivityHost.LauncherIntent(App, App.GetType().Assembly));
            });
            Settle(StartQuietMillis);
        }

        /// <summary>Publishes a Remote Config value in the app's Firebase console (null: takes it back, the app's default serves again).
        /// The app gets it at its next fetch: its next start with this data folder, or a fetch it forces.</summary>
        public void PublishConfig(string key, string value)
        {
            var published = PublishedConfig.ToDictionary(p => p.Key, p => p.Value);
            if (value == null) published.Remove(key); else published[key] = value;
            File.WriteAllText(Path.Combine(DataDirectory, RemoteConfigFile), JsonSerializer.Serialize(published, new JsonSerializerOptions { WriteIndented = true, Encoder = System.Text.Encodings.Web.JavaScriptEncoder.UnsafeRelaxedJsonEscaping }));
        }

        public IReadOnlyDictionary<string, string> PublishedConfig
        {
            get
            {
                var file = Path.Combine(DataDirectory, RemoteConfigFile);
                return File.Exists(file) ? JsonSerializer.Deserialize<Dictionary<string, string>>(File.ReadAllText(file)) : new Dictionary<string, string>();
            }
        }

        /// <summary>The phone's date and time (UTC).</summary>
        public DateTime Clock => SystemClock.UtcNow;

        /// <summary>Time passes on the phone: its clocks move on by span (the wall clock of the whole process), then the alarms and the jobs due by then run.
        /// Returns how many ran.</summary>
        public int PassTime(TimeSpan span)
        {
            if (span <= TimeSpan.Zero) throw new DeviceException("time only passes forward");
            int n = 0;
            Act(() => { SystemClock.Pass(span); n = JobScheduler.RunDue() + AlarmManager.RunDue(); });
            return n;
        }

        /// <summary>The phone's date and time set by hand in its settings (null: automatic, the network's time again); the time since boot stays.
        /// Alarms and jobs due by then run; returns how many ran.</summary>
        public int SetClock(DateTime? utc)
        {
            int n = 0;
            Act(() => { SystemClock.SetTime(utc); n = JobScheduler.RunDue() + AlarmManager.RunDue(); });
            return n;
        }

        /// <summary>The phone's wall clock is the process's own (DateTime.UtcNow included), so the device runs with libphoneclock.so preloaded:
        /// started without it, the process starts itself again with it (execve: the same process, arguments, input and output).</summary>
        public static void PreloadClock()
        {
            var library = Path.Combine(AppContext.BaseDirectory, PhoneClockLibrary);
            var preload = System.Environment.GetEnvironmentVariable("LD_PRELOAD") ?? "";
            if (SystemClock.WallClockMoves || preload.Contains(library)) return;
            var cmdline = File.ReadAllText("/proc/self/cmdline");
            var environment = System.Environment.GetEnvironmentVariables().Cast<System.Collections.DictionaryEntry>().Where(e => (string)e.Key != "LD_PRELOAD")
                .Select(e => e.Key + "=" + e.Value).Append("LD_PRELOAD=" + library + (preload.Length > 0 ? ":" + preload : ""));
            execve(System.Environment.ProcessPath, cmdline.Substring(0, cmdline.Length - 1).Split('\0').Append(null).ToArray(), environment.Append(null).ToArray());
        }

        [System.Runtime.InteropServices.DllImport("libc")]
        static extern int execve(string path, string[] argv, string[] envp);

        /// <summary>A typed command of the phone's own (see PhoneHelp); returns what it tells, or null.</summary>
        public string PhoneCommand(string verb, string rest)
        {
            var words = rest.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
            switch (verb)
            {
                case "network":
                    SetNetwork(rest);
                    return "network: " + NetworkState;
                case "system":
                    if (words.Length == 2 && words[0] == "notifications" && (words[1] == "on" || words[1] == "off")) AllowNotifications(words[1] == "on");
                    else if (words.Length == 2 && words[0] == "locale") SetLocale(words[1]);
                    else throw new DeviceException("system notifications on|off | system locale <tag>");
                    return null;
                case "link": OpenLink(rest); return null;
                case "launch": Launch(); return null;
                case "config":
                    if (words.Length > 0) PublishConfig(words[0], words.Length > 1 ? words[1] : null);
                    var published = PublishedConfig;
                    return published.Count == 0 ? "remote config: only the app's defaults are published"
                        : "remote config published:\n" + string.Join("\n", published.Select(p => "  " + p.Key + " = " + p.Value));
                case "clock":
                    int ran = 0;
                    var m = Regex.Match(rest, @"^\+(\d+)([mhd])$");
                    if (m.Success) ran = PassTime(int.Parse(m.Groups[1].Value) * (m.Groups[2].Value == "m" ? TimeSpan.FromMinutes(1) : m.Groups[2].Value == "h" ? TimeSpan.FromHours(1) : TimeSpan.FromDays(1)));
                    else if (rest == "auto") ran = SetClock(null);
                    else if (rest.Length > 0 && DateTime.TryParse(rest, CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal, out var at)) ran = SetClock(at);
                    else if (rest.Length > 0) throw new DeviceException("clock [+<n>m|h|d | <date> <time> | auto]");
                    return "phone time: " + Clock.ToLocalTime().ToString("yyyy-MM-dd HH:mm", CultureInfo.InvariantCulture)
                        + (SystemClock.WallOffset == TimeSpan.Zero ? " (automatic)" : "") + (rest.Length > 0 ? "; ran " + ran + " due job(s)/alarm(s)" : "");
            }
            return null;
        }
    }
}
