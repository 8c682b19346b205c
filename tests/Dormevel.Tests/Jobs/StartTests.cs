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
            var output = AppFixture.FirstScreenOfAnotherDevice("http://127.0.0.1:" + closedPort);
            Assert.Contains("activity: OfflineActivity", output);
        }
    }
}
