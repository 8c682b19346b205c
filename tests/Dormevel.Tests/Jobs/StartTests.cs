using System.Diagnostics;
using System.IO;
using Xunit;

namespace Dormevel.Tests.Jobs
{
    /// <summary>The start: App.OnCreate, the splash and the core's init, then the main screen or, offline, the offline screen.</summary>
    [Collection("app")]
    public class StartTests
    {
        readonly AppFixture _app;
        public StartTests(AppFixture app) => _app = app;

        [Fact]
        public void With_the_server_the_app_opens_its_main_screen_on_the_search_tab()
        {
            var screen = _app.Device.Screen();
            Assert.Contains("activity: MainActivity", screen);
            Assert.DoesNotContain("OfflineActivity", screen);
        }

        [Fact]
        public void Without_the_server_the_typed_screen_command_shows_the_offline_screen()
        {
            var closedPort = AppFixture.FreePort();
            var device = Process.Start(new ProcessStartInfo("dotnet")
            {
                ArgumentList = { Path.Combine(System.AppContext.BaseDirectory, "AndroidDevice.dll"), "http://127.0.0.1:" + closedPort },
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
                RedirectStandardError = true,
                UseShellExecute = false,
            });
            device.ErrorDataReceived += (s, e) => { };
            device.BeginErrorReadLine();
            device.StandardInput.WriteLine("screen");
            device.StandardInput.WriteLine("quit");
            var output = device.StandardOutput.ReadToEnd();
            device.WaitForExit();
            Assert.Contains("activity: OfflineActivity", output);
        }
    }
}
