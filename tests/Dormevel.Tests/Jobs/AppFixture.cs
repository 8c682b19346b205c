using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using Android.App;
using Looper = Android.OS.Looper;
using AndroidDevice;
using AndroidX.Fragment.App;
using AndroidX.Lifecycle;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Droid.AL.Fragments.Common;
using Xunit;

namespace Dormevel.Tests.Jobs
{
    /// <summary>
    /// The app as a user meets it: the server stand-in (stubs/Backend) started on 127.0.0.1, and the app
    /// started on the device stand-in pointed at it. One per test run: the host keeps its state in statics.
    /// </summary>
    public sealed class AppFixture : IDisposable
    {
        readonly Process _server;
        public string Host { get; }
        public Device Device { get; } = new Device();

        static int _port;

        /// <summary>The lines the server printed, oldest first (it prints the mail it sends, e.g. PINs).</summary>
        public static readonly List<string> ServerOutput = new List<string>();

        /// <summary>
        /// The core reads its API host once per process, so the setting is made before any test touches the core.
        /// </summary>
        [ModuleInitializer]
        internal static void PointTheCoreAtTheServer()
        {
            _port = FreePort();
            Environment.SetEnvironmentVariable(Device.ApiHostVariable, "http://127.0.0.1:" + _port);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        public AppFixture()
        {
            Host = "http://127.0.0.1:" + _port;
            _server = StartServer(_port);
            Device.Start(Host, Path.Combine(Path.GetTempPath(), "dormevel-tests-" + Guid.NewGuid().ToString("N")));
        }

        static Process StartServer(int port)
        {
            var dir = AppContext.BaseDirectory;
            var server = Process.Start(new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(dir, "Dormevel.Backend.dll"), port.ToString(), Path.Combine(dir, "seed.json") },
                RedirectStandardOutput = true,
                UseShellExecute = false,
            });
            server.OutputDataReceived += (s, e) => { if (e.Data != null) lock (ServerOutput) ServerOutput.Add(e.Data); };
            server.BeginOutputReadLine();
            using (var http = new HttpClient())
                for (var tries = 0; ; tries++)
                {
                    try
                    {
                        if (http.GetAsync($"http://127.0.0.1:{port}/api/Svc/ServerTime").Result.IsSuccessStatusCode)
                            return server;
                    }
                    catch (AggregateException) when (tries < 100) { }
                    Thread.Sleep(200);
                }
        }

        /// <summary>
        /// Back to the main screen as a user gets there: activities, dialogs and popup menus left with back, the first-run
        /// tutorial skipped, screens over the main fragment and nested screens inside its tabs left with back, the Search tab
        /// selected; at a test's start (signOut) a user an earlier test left signed in is signed out.
        /// </summary>
        public string BackToMain(bool signOut = false)
        {
            var screen = Device.Screen();
            string last = null;
            for (var i = 0; i < 20; i++)
            {
                if (i > 0 && screen == last && Regex.IsMatch(screen, @"^\s*buttons: .*positive", RegexOptions.Multiline)) Device.Answer("positive"); // a dialog that back does not close
                else if (!screen.StartsWith("activity: MainActivity") || screen.Contains("\ndialog: ") || screen.Contains("\npopup") || screen.Contains("\nwaiting for the answer of another app")) Device.Back();
                else if (screen.Contains("#btnSkip")) Device.Tap("btnSkip");
                else if (Regex.Matches(screen, @"^  (\w+) #fragmentContainer", RegexOptions.Multiline).LastOrDefault()?.Groups[1].Value is string top && top != "MainFragment") Device.Back();
                else if (Looper.MainLooper.Invoke(() => ActivityHost.Current is FragmentActivity a && a.SupportFragmentManager.FindFragmentById(Dormevel.Mobile.Droid.Resource.Id.fragmentContainer) is Fragment m && Nested(m.ChildFragmentManager))) Device.Back();
                else break;
                last = screen;
                screen = Device.Screen();
            }
            if (signOut && Dormevel.Mobile.Core.App.IoCContainer.Resolve<IAuthenticationManager>() is { IsLoggedIn: true } auth)
            {
                auth.Logout().Wait();
                Device.Settle();
            }
            if (!Regex.IsMatch(screen, @"^ *SearchTabFragment #frame_content_holder$", RegexOptions.Multiline) && screen.Contains("#mainBottomNavigationView"))
                Device.TapItem("mainBottomNavigationView", 0);
            return Device.Screen();
        }

        /// <summary>Whether the app told the server (within 10 s) that it received the last push of this kind the server sent (the server prints each push with its id).</summary>
        public static bool LastPushReceived(string kind)
        {
            string id;
            lock (ServerOutput) id = ServerOutput.Select(l => Regex.Match(l, "^push (PN\\d+) " + kind)).LastOrDefault(m => m.Success)?.Groups[1].Value;
            return id != null && SpinWait.SpinUntil(() => { lock (Com.Bugfender.Sdk.Bugfender.Logs) return Com.Bugfender.Sdk.Bugfender.Logs.Any(l => l.Message.Contains("Push with id " + id + " was logged")); }, 10000);
        }

        /// <summary>Another user's phone, over the server's API: signs in and shares an order (a leg of it when leg is given) with the e-mail.</summary>
        public void ShareFromAnotherPhone(string email, string password, string orderId, int? leg, string with)
        {
            using var http = new HttpClient();
            string Post(string path, object body) => http.PostAsync(Host + path, new StringContent(Newtonsoft.Json.JsonConvert.SerializeObject(body), System.Text.Encoding.UTF8, "application/json"))
                .Result.EnsureSuccessStatusCode().Content.ReadAsStringAsync().Result;
            var token = (string)Newtonsoft.Json.Linq.JObject.Parse(Post("/api/Auth/SignIn", new { Username = email, Password = password }))["AuthToken"];
            Post("/api/v2/Orders/ShareTrip?AuthToken=" + token, new { OrderId = orderId, LegNumber = leg, Emails = new[] { with } });
        }

        /// <summary>The index of the first item of the list on screen whose lines hold the text.</summary>
        public static int ItemWith(string screen, string list, string text)
        {
            var lines = screen.Substring(screen.IndexOf("#" + list + " ", StringComparison.Ordinal)).Split('\n');
            int item = -1;
            foreach (var line in lines.Skip(1))
            {
                var m = Regex.Match(line, @"^\s*\[(\d+)\]$");
                if (m.Success) item = int.Parse(m.Groups[1].Value);
                else if (line.Contains(text)) return item;
            }
            return -1;
        }

        /// <summary>Taps a view inside item n of a list (a button of that row), or of a layout's n-th child: the copy of its id that the screen marks there.</summary>
        public void TapIn(string list, int n, int id)
        {
            var name = Android.Content.Res.ResourceTable.IdName(id);
            var lines = Device.Screen().Split('\n');
            var at = Array.FindIndex(lines, l => l.Contains("#" + list + " ") || l.EndsWith("#" + list));
            int Indent(string l) => l.Length - l.TrimStart().Length;
            var inside = lines.Skip(at + 1).TakeWhile(l => Indent(l) > Indent(lines[at])).ToList();
            var items = inside.Select((l, i) => (l, i)).Where(x => Indent(x.l) == inside.Min(Indent)).Select(x => x.i).Append(inside.Count).ToList();
            var line = inside.Skip(items[n]).Take(items[n + 1] - items[n]).First(l => Regex.IsMatch(l, "#" + name + "( |$)"));
            var copy = Regex.Match(line, @"^\s*@(\d+):");
            Device.Tap(name + (copy.Success ? "@" + copy.Groups[1].Value : ""));
        }

        /// <summary>A second phone (the device program) started with these arguments: the screen it shows first, after which it quits.</summary>
        public static string FirstScreenOfAnotherDevice(params string[] args) => AnotherDevice(args, "screen");

        /// <summary>A second phone (the device program) started with these arguments and given these typed commands, then quit: all it printed.</summary>
        public static string AnotherDevice(string[] args, params string[] commands)
        {
            var info = new ProcessStartInfo("dotnet")
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            };
            info.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidDevice.dll"));
            foreach (var a in args) info.ArgumentList.Add(a);
            var device = Process.Start(info);
            device.ErrorDataReceived += (s, e) => { };
            device.BeginErrorReadLine();
            foreach (var c in commands) device.StandardInput.WriteLine(c);
            device.StandardInput.WriteLine("quit");
            var output = device.StandardOutput.ReadToEnd();
            device.WaitForExit();
            return output;
        }

        /// <summary>Types into a location field of the search form, waits out its typing pause before the suggestions load and picks suggestion item.</summary>
        public void PickPlace(string field, string text, int item)
        {
            Device.Type(field, text);
            Thread.Sleep(500);
            Device.Settle();
            Device.TapItem("suggestionsLocationsList", item);
            Thread.Sleep(500);
            Device.Settle();
        }

        /// <summary>Taps days on the trip-dates calendar in turn: one day, or the first and last of a round trip.</summary>
        public void PickDays(params DateTime[] days) => Device.TapDays("cv_trip_dates", days);

        /// <summary>From the Search tab, the one-way form: its places (the suggestion items given) and its day, left on the calendar.</summary>
        public void OneWayForm(string from, int fromItem, string to, int toItem, DateTime day)
        {
            Device.Tap("searchWidget");
            Thread.Sleep(500);
            PickPlace("editOrigin", from, fromItem);
            PickPlace("editDestination", to, toItem);
            Device.Tap("btn_one_way");
            PickDays(day);
        }

        /// <summary>Whether back pops a nested screen inside a visible tab (as BackStackFragment.HandleBackPressed finds it).</summary>
        static bool Nested(FragmentManager fm) => fm.Fragments.OfType<BackStackFragment>().Any(f => f.IsVisible
            && (Nested(f.ChildFragmentManager) || f.Lifecycle.CurrentState.IsAtLeast(Lifecycle.State.Resumed) && f.ChildFragmentManager.BackStackEntryCount > 0));

        public void Dispose()
        {
            Device.Quit();
            if (!_server.HasExited) _server.Kill(true);
        }
    }

    /// <summary>Run apart from the other tests, after them: a test that moves the phone's clock moves this process's wall clock (DateTime.UtcNow).</summary>
    [CollectionDefinition("app", DisableParallelization = true)]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
