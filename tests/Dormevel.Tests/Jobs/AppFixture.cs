using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using AndroidDevice;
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

        /// <summary>Back to the main screen as a user gets there: dialogs closed and screens above it left with back.</summary>
        public string BackToMain()
        {
            var screen = Device.Screen();
            for (var i = 0; i < 10 && !(screen.StartsWith("activity: MainActivity") && !screen.Contains("\ndialog: ")); i++)
            {
                Device.Back();
                screen = Device.Screen();
            }
            return screen;
        }

        public void Dispose()
        {
            Device.Quit();
            if (!_server.HasExited) _server.Kill(true);
        }
    }

    [CollectionDefinition("app")]
    public class AppCollection : ICollectionFixture<AppFixture> { }
}
