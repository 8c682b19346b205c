using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Globalization;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Com.Bugfender.Sdk;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.AL.AccountStorage.Contracts;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Auth;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Droid.AL.Services.Messaging;
using Firebase.Messaging;
using SQLite;
using Xunit;
using CoreApp = Dormevel.Mobile.Core.App;

namespace Dormevel.Tests.Jobs
{
    /// <summary>Background work: the periodic update job and the local notifications it schedules, pushes, watchers, deep links and the diagnostic screen.</summary>
    [Collection("app")]
    public class PushTests
    {
        readonly AppFixture _app;
        public PushTests(AppFixture app) => _app = app;

        static IAuthenticationManager Auth => CoreApp.IoCContainer.Resolve<IAuthenticationManager>();

        void Main() { if (_app.BackToMain(signOut: true).Contains("#btnSkip")) _app.Device.Tap("btnSkip"); }

        async Task SignIn()
        {
            await Auth.Login(new AuthenticationUserModel { AuthType = AuthenticationMethodType.Custom, Username = "traveler@example.com", Password = "Trav3ler!pass" });
            _app.Device.Settle();
        }

        /// <summary>Does on the UI thread what a user does outside the app (the system's broadcasts, a launch from another app).</summary>
        void OnUi(Action a) { Looper.MainLooper.Invoke(a); _app.Device.Settle(); }

        /// <summary>The feed tab's title, long pressed, opens the diagnostic screen.</summary>
        void OpenDiagnostic()
        {
            _app.Device.Tap("toolbarSearchIcon");
            _app.Device.Tap("toolbarFeedIcon");
            _app.Device.LongTap("TabTitle");
        }

        /// <summary>Taps the diagnostic button with this text (made in code, without an id), types the answer into its prompt's field (by its hint) and confirms.</summary>
        void Prompt(string button, string hint, string answer)
        {
            _app.Device.Tap("\"" + button + "\"");
            _app.Device.Type("\"" + hint + "\"", answer);
            _app.Device.Answer("positive");
        }

        [Fact]
        public async Task The_update_job_syncs_the_trips_and_schedules_their_reminders()
        {
            Main();
            Assert.Contains("job: UpdateJob #1 every 00:10:00", _app.Device.Notifications());
            await SignIn();
            var orders = CoreApp.IoCContainer.Resolve<IOrderManager>();
            try
            {
                Assert.NotNull(orders.Get("ORD-5002")); // the sign-in's own sync
                var db = CoreApp.IoCContainer.Resolve<SQLiteConnection>();
                db.Execute("DELETE FROM OrderEntity");
                db.Execute("DELETE FROM DepositEntity WHERE Label = ?", "Global__OrderListEntity"); // the trips list counts as never synced
                Assert.True(_app.Device.RunJobs(all: true) >= 1);
                Assert.NotNull(orders.Get("ORD-5001"));
                Assert.Contains("alarm: NotificationPublisher", _app.Device.Notifications());

                // time passes on to SK 500's departure, the update job syncing on the way: its check-in reminder (3 h before) shows at its time and its 24-hour reminder once
                var departs = orders.Get("ORD-5001").Air.SectorsBest.First().DepartureDateBestUtc;
                object Shown(string text) => NotificationManager.Posted.SingleOrDefault(p => p.Notification.Text == text); // shown again: a new one
                var (dayBefore, checkIn) = (Shown("Flight SK 500 departs soon."), Shown("Check-in for flight SK 500 is open."));
                _app.Device.PassTime(departs.AddHours(-23.5) - _app.Device.Clock);
                var shown = Shown("Flight SK 500 departs soon.");
                _app.Device.PassTime(departs.AddHours(-3.25) - _app.Device.Clock);
                Assert.Same(checkIn, Shown("Check-in for flight SK 500 is open."));
                _app.Device.PassTime(TimeSpan.FromMinutes(30));
                Assert.NotSame(checkIn, Shown("Check-in for flight SK 500 is open."));
                _app.Device.SetNetwork("off"); // then no sync for two weeks: a reminder armed again would show by then
                _app.Device.PassTime(TimeSpan.FromDays(14));
                Assert.NotSame(dayBefore, shown);
                Assert.Same(shown, Shown("Flight SK 500 departs soon."));
                _app.Device.SetNetwork("on");

                _app.Device.RunJobs(all: true);
                var tray = NotificationManager.Posted.Select(p => p.Notification.Title).ToList();
                Assert.Contains("24 hours to departure", tray);
                Assert.Contains("Share your trip", tray);
                await Auth.Logout();
                _app.Device.Settle();
                Assert.Null(orders.Get("ORD-5001")); // signed out: the subscriber's data only
            }
            finally { _app.Device.SetNetwork("on"); _app.Device.SetClock(null); if (Auth.IsLoggedIn) await Auth.Logout(); }
        }

        /// <summary>The tray once it shows this title (the alarms are run until then, for about 5 s at most).</summary>
        string Tray(string title)
        {
            var tray = "";
            for (var i = 0; i < 60 && !tray.Contains("\"" + title + "\""); i++)
            {
                if (i > 0) Thread.Sleep(250);
                _app.Device.RunJobs(all: true);
                tray = _app.Device.Notifications();
            }
            return tray;
        }

        [Fact]
        public async Task A_flight_shared_with_me_and_my_flight_to_review_get_their_landing_and_review_reminders()
        {
            Main();
            var settings = CoreApp.IoCContainer.Resolve<IAppSettingsManager>();
            var before = settings.GetSettings().Clone(); // the friend's profile brings its own currency and units
            await Auth.Login(new AuthenticationUserModel { AuthType = AuthenticationMethodType.Custom, Username = "friend@example.com", Password = "Fr1end!pass" });
            _app.Device.Settle();
            try
            {
                // the reminders the sign-in's sync scheduled, their alarms run
                Assert.Contains("\"Shared flight landing soon\" Flight BF 402 lands at", Tray("Shared flight landing soon")); // traveler's flight shared with the friend

                // review alerts switched off and on again: the reminders are scheduled anew, with the surveys the sync brought
                _app.Device.Tap("toolbarMoreIcon");
                _app.Device.Answer("Settings");
                _app.Device.TapItem("android:List", 8);
                _app.Device.TapItem("android:List", 8);
                _app.Device.Back();
                var tray = Tray("Your flight departs soon");
                Assert.Contains("\"Your flight departs soon\"", tray); // the review invitation of the friend's NW 200
                Assert.Contains("\"Share photos from flight NW 200\"", tray);
                Assert.Contains("\"How was your flight?\"", tray);
            }
            finally
            {
                await Auth.Logout();
                _app.Device.Settle();
                settings.UpdateSettings(before);
                await SignIn(); // the app remembers the traveler again, as the other jobs expect of a signed-out phone
                await Auth.Logout();
                _app.Device.Settle();
            }
        }

        [Fact]
        public async Task A_flight_status_push_refreshes_the_trip_and_its_gate_change_opens_the_flight()
        {
            Main();
            await SignIn();
            try
            {
                _app.Device.RunJobs(all: true); // the first update job ends the first launch, before which syncs raise no notifications
                var orders = CoreApp.IoCContainer.Resolve<IOrderManager>();
                var order = orders.Get("ORD-5001");
                order.Air.SectorsBest[0].DepartureGate = "Z9";
                orders.Update(order);
                void Push(string userId) => new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
                    { ["type"] = "ReservationFlightStatusUpdated", ["userId"] = userId, ["orderId"] = "ORD-5001" }));
                Push("U1002"); // another user's push: nothing refreshed
                _app.Device.Settle();
                Assert.Equal("Z9", orders.Get("ORD-5001").Air.SectorsBest[0].DepartureGate);
                Push(Auth.GetUserId());
                _app.Device.Settle();
                Assert.Contains("dialog: AlertDialog \"Departure gate changed\"", _app.Device.Screen());
                _app.Device.Answer("Open");
                Assert.StartsWith("activity: FlightDetailsActivity", _app.Device.Screen());
            }
            finally { await Auth.Logout(); }
        }

        [Fact]
        public async Task A_moved_flight_tells_its_schedule_change_and_its_new_seats()
        {
            Main();
            await SignIn();
            try
            {
                _app.Device.RunJobs(all: true);
                var orders = CoreApp.IoCContainer.Resolve<IOrderManager>();
                var order = orders.Get("ORD-5003");
                var moved = order.Air.SectorsBest[1]; // BF 403, moved by the airline by 95 minutes
                moved.DepartureDate = moved.DepartureDate.AddMinutes(-95); // as the phone knew it before, without seats
                moved.Seats = null;
                orders.Update(order);
                new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
                    { ["type"] = "ReservationFlightStatusUpdated", ["userId"] = Auth.GetUserId(), ["orderId"] = "ORD-5003" }));
                _app.Device.Settle();
                Assert.Contains("dialog: AlertDialog \"Seats assigned\"", _app.Device.Screen());
                _app.Device.Answer("Cancel");
                Assert.Contains("dialog: AlertDialog \"Schedule change\"", _app.Device.Screen());
                _app.Device.Answer("Cancel");
            }
            finally { await Auth.Logout(); }
        }

        [Fact]
        public void A_long_press_on_the_feed_title_opens_the_diagnostic_screen_whose_raw_sql_reports_its_result_or_error()
        {
            Main();
            OpenDiagnostic();
            Assert.Contains("DiagnosticFragment", _app.Device.Screen());

            void RunSql(string sql) => Prompt("Execute RAW SQL", "ex DELETE FROM", sql);
            RunSql("DELETE FROM LocationSuggestionEntity WHERE 0");
            Assert.Contains("message: Rows affected: 0", _app.Device.Screen());
            _app.Device.Answer("positive");
            RunSql("DELET FROM LocationSuggestionEntity");
            var screen = _app.Device.Screen();
            Assert.Contains("dialog: AlertDialog \"OMG\"", screen);
            Assert.Contains("syntax error", screen);
            _app.Device.Answer("positive");
            _app.Device.Tap("\"Select PrecheckExchangeWarningState\"");
            _app.Device.Answer("NoShow");
            Assert.Equal(Dormevel.Mobile.Core.BL.Data.Managers.PrecheckExchangeWarningState.NoShow, Dormevel.Mobile.Core.AL.ViewModels.Screens.Diagnostic.DiagnosticViewModel.PrecheckExchangeWarningState);
        }

        [Fact]
        public async Task A_price_drop_push_is_shown_logged_as_received_and_opens_the_alerts_tab()
        {
            Main();
            await SignIn();
            try
            {
                new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
                {
                    ["type"] = "PastSearchPriceDropFeed", ["uniqueIdentifier"] = "push-drop-1",
                    ["changeAmount"] = "$42", ["dep"] = "JFK", ["arr"] = "LHR", ["price"] = "$512",
                }));
                _app.Device.Settle();
                var screen = _app.Device.Screen();
                Assert.Contains("dialog: AlertDialog \"Price dropped by $42\"", screen);
                Assert.Contains("message: JFK - LHR from $512", screen);
                lock (Bugfender.Logs) Assert.Contains(Bugfender.Logs, l => l.Message.Contains("Push with id push-drop-1 was logged")); // the server took the receipt
                _app.Device.Answer("positive");
                Assert.Contains("  MyFeedFragment #frame_content_holder\n", _app.Device.Screen());

                new MessagingService().OnMessageReceived(new RemoteMessage(null, "Trip tips", "Pack light")); // a notification message: shown, opens the app
                Assert.Contains("dialog: AlertDialog \"Trip tips\"", _app.Device.Screen());
                _app.Device.Answer("Open");
                screen = _app.Device.Screen();
                Assert.StartsWith("activity: MainActivity", screen);
                Assert.DoesNotContain("error:", screen);
            }
            finally { await Auth.Logout(); }
        }

        [Fact]
        public async Task The_diagnostic_push_simulation_has_the_server_push_the_chosen_favorites_price_change_which_opens_it()
        {
            Main();
            await SignIn();
            try
            {
                var search = CoreApp.IoCContainer.Resolve<ISearchService>();
                var started = await search.StartAirItinerarySearch(new AirItinerarySearchNativeApiRequest
                {
                    ClientKey = GlobalConstants.WebSite.SearchClientKey, Cabin = 1, Passengers = new PassengerNativeApiRequest { Adults = 1 },
                    Legs = new List<LegNativeApiRequest> { new LegNativeApiRequest { DepartureLocID = "C-NYC", ArrivalLocID = "C-LON", DepartureDate = DateTime.UtcNow.Date.AddDays(30) } },
                }, RequestPriority.UserInitiated, CancellationToken.None);
                AirItinerarySearchProgressNativeApiResponse progress;
                do progress = await search.AirItinerarySearchProgress(started.CacheKey, SearchResultsType.Package, RequestPriority.UserInitiated);
                while (progress.State != AirItinerarySearchState.Completed);
                var itny = progress.Result.Itineraries[0];
                var favorites = CoreApp.IoCContainer.Resolve<IItineraryFavoritesManager>();
                Assert.True(await favorites.MarkAsFavorite(started.CacheKey, itny.Id, itny.ItinerarySignature));
                await favorites.RetrieveAll(RequestPriority.UserInitiated);

                OpenDiagnostic();
                Prompt("Favorite itny price change simulation with push", "Position of multi pax fav itny: e.g 1", "1");
                lock (Bugfender.Logs) Assert.Contains(Bugfender.Logs, l => l.Message.Contains("Response: 200 - POST " + _app.Host + "/api/v2/Simulator/Notification"));
                // the server pushes the favorite's price change to the phone: shown, its receipt sent back, and opened to the favorite
                var screen = "";
                Assert.True(SpinWait.SpinUntil(() => (screen = _app.Device.Screen()).Contains("dialog: AlertDialog \"Price "), 10000));
                Assert.Matches("dialog: AlertDialog \"Price (dropped|rose)[^\"]*\"\n  message: New York → London, ", screen);
                Assert.True(AppFixture.LastPushReceived("FavoriteItnyPrice"));
                _app.Device.Answer("positive");
                Assert.True(SpinWait.SpinUntil(() => _app.Device.Screen().Contains("FavoriteItineraryDetailsFragment"), 10000));
                await favorites.MarkAsUnfavorite(itny.ItinerarySignature);
            }
            finally { await Auth.Logout(); }
        }

        [Fact]
        public async Task A_trip_shared_with_me_while_the_app_is_away_comes_to_the_tray_and_opens_the_app()
        {
            Main();
            await Auth.Login(new AuthenticationUserModel { AuthType = AuthenticationMethodType.Custom, Username = "friend@example.com", Password = "Fr1end!pass" });
            _app.Device.Settle();
            try
            {
                _app.Device.Tap("toolbarMyTripsIcon");
                _app.Device.TapItem("m_tabLayout", 1);
                int Shared() => int.Parse(Regex.Match(_app.Device.Screen(), @"#orderRecycler \((\d+) items\)").Groups[1].Value);
                var shared = Shared();
                _app.Device.Home();
                // the traveler shares a trip with the friend from another phone: the server pushes it to the friend's topic
                _app.ShareFromAnotherPhone("traveler@example.com", "Trav3ler!pass", "ORD-5004", null, "friend@example.com");
                var tray = "";
                Assert.True(SpinWait.SpinUntil(() => (tray = _app.Device.Notifications()).Contains("\"Ann Traveler shared a trip with you\" Los Angeles - San Francisco"), 10000));
                _app.Device.OpenNotification(tray.Split('\n').Where(l => l.StartsWith("  [")).ToList().FindIndex(l => l.Contains("shared a trip with you")));
                Assert.StartsWith("activity: MainActivity", _app.Device.Screen());
                Assert.Equal(shared + 1, Shared()); // the app took the trip the push named
            }
            finally { _app.Device.ReturnToApp(); await Auth.Logout(); _app.Device.Settle(); }
        }

        [Fact]
        public void The_watchers_take_the_system_notification_switch_and_the_locale_change()
        {
            Main();
            // the app's notifications turned off in the system while it is closed, its data synced 6 minutes before (the update job not due yet):
            // launched again, the app's push setting follows and the data is synced again
            var settings = CoreApp.IoCContainer.Resolve<IAppSettingsManager>();
            int Relaunches() { lock (Bugfender.Logs) return Bugfender.Logs.Count(l => l.Message.Contains("UpdateManager.Update(UserInitiated, True, Login)")); }
            var d = _app.Device;
            try
            {
                d.RunJobs(all: true);
                var relaunches = Relaunches();
                for (var i = 0; i < 5 && !d.Screen().StartsWith("activity: (none"); i++) d.Back(); // leave the app
                Assert.StartsWith("activity: (none", d.Screen());
                d.PassTime(TimeSpan.FromMinutes(6));
                d.AllowNotifications(false);
                d.Launch();
                Assert.StartsWith("activity: MainActivity", d.Screen());
                Assert.False(settings.GetSettings().IsPushNotification);
                Assert.Equal(relaunches + 1, Relaunches());
            }
            finally { d.SetClock(null); d.AllowNotifications(true); }
            Assert.True(settings.GetSettings().IsPushNotification); // switched on with the app on screen: it follows at once

            try
            {
                d.SetLocale("fr-FR"); // the phone's language changed: the app's receiver keeps its own English
                Assert.Equal("fr", Java.Util.Locale.Default.Language);
                Assert.Equal("en", Looper.MainLooper.Invoke(() => CultureInfo.CurrentCulture.Name));
                Assert.Equal("en", AppStrings.Culture.Name);
            }
            finally { d.SetLocale("en-US"); }
        }

        [Fact]
        public void A_dynamic_link_tapped_outside_the_app_onboards_the_linked_subscriber()
        {
            Main();
            // a signed-out user's full profile stays on the device (after another test's sign-in): the link then onboards no one
            var fullProfile = Auth.OnboardingStatus == OnboardingStatus.SubscriberFullProfile;
            var hash = Guid.NewGuid().ToString();
            var link = "https://dormevel.page.link/?link=" + System.Uri.EscapeDataString("https://dormevel.example/onboard?hash=" + hash);
            _app.Device.OpenLink(link); // tapped in a mail: the app's intent filter takes it
            var subscriber = CoreApp.IoCContainer.Resolve<IAccountStorage>().Get<SubscriberModel>(GlobalConstants.Application.SubscriberStorageId);
            Assert.Equal(!fullProfile, subscriber.IsDeepLinked && subscriber.Cookie.ToString() == hash);
            Assert.True(Auth.OnboardingStatus.IsSubscriber());
            Assert.StartsWith("activity: MainActivity", _app.Device.Screen());
        }
    }
}
