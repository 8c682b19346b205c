using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Android.App;
using Android.OS;
using Android.Views;
using Android.Widget;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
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

        async Task SignIn()
        {
            await Auth.Login(new AuthenticationUserModel { AuthType = AuthenticationMethodType.Custom, Username = "traveler@example.com", Password = "Trav3ler!pass" });
            _app.Device.Settle();
        }

        static IEnumerable<View> Views(View v) => new[] { v }.Concat(v is ViewGroup g ? Enumerable.Range(0, g.ChildCount).SelectMany(i => Views(g.GetChildAt(i))) : Enumerable.Empty<View>());

        /// <summary>Does on the UI thread what a user does to a view the device cannot name (no id): here a long press or a tap on a button by its text.</summary>
        void OnUi(Action a) { Looper.MainLooper.Invoke(a); _app.Device.Settle(); }

        [Fact]
        public async Task The_update_job_syncs_the_trips_and_schedules_their_reminders()
        {
            _app.BackToMain();
            Assert.Contains("job: UpdateJob #1 every 00:10:00", _app.Device.Notifications());
            await SignIn();
            try
            {
                var db = CoreApp.IoCContainer.Resolve<SQLiteConnection>();
                db.Execute("DELETE FROM OrderEntity");
                db.Execute("DELETE FROM DepositEntity WHERE Label = ?", "Global__OrderListEntity"); // the trips list counts as never synced
                Assert.True(_app.Device.RunJobs(all: true) >= 1);
                Assert.NotNull(CoreApp.IoCContainer.Resolve<IOrderManager>().Get("ORD-5001"));
                Assert.Contains("alarm: NotificationPublisher", _app.Device.Notifications());

                _app.Device.RunJobs(all: true);
                var tray = NotificationManager.Posted.Select(p => p.Notification.Title).ToList();
                Assert.Contains("24 hours to departure", tray);
                Assert.Contains("Share your trip", tray);
            }
            finally { await Auth.Logout(); }
        }

        [Fact]
        public async Task A_flight_status_push_refreshes_the_trip_and_its_gate_change_opens_the_flight()
        {
            _app.BackToMain();
            await SignIn();
            try
            {
                _app.Device.RunJobs(all: true); // the first update job ends the first launch, before which syncs raise no notifications
                var orders = CoreApp.IoCContainer.Resolve<IOrderManager>();
                var order = orders.Get("ORD-5002");
                order.Air.SectorsBest[0].DepartureGate = "Z9";
                orders.Update(order);
                new MessagingService().OnMessageReceived(new RemoteMessage(new Dictionary<string, string>
                    { ["type"] = "ReservationFlightStatusUpdated", ["userId"] = Auth.GetUserId(), ["orderId"] = "ORD-5002" }));
                _app.Device.Settle();
                Assert.Contains("dialog: AlertDialog \"Departure gate changed\"", _app.Device.Screen());
                _app.Device.Answer("Open");
                Assert.StartsWith("activity: FlightDetailsActivity", _app.Device.Screen());
            }
            finally { await Auth.Logout(); }
        }

        [Fact]
        public void A_long_press_on_the_feed_title_opens_the_diagnostic_screen_whose_raw_sql_reports_its_result_or_error()
        {
            _app.BackToMain();
            _app.Device.Tap("toolbarFeedIcon");
            var title = _app.Device.Find("TabTitle");
            OnUi(() => title.PerformLongClick());
            Assert.Contains("DiagnosticFragment", _app.Device.Screen());

            void RunSql(string sql)
            {
                OnUi(() => Views(ActivityHost.Current.Window.DecorView).OfType<Button>().First(b => b.Text == "Execute RAW SQL").PerformClick());
                OnUi(() => Views(DialogHost.Current.Window.DecorView).OfType<EditText>().First().Text = sql);
                _app.Device.Answer("positive");
            }
            RunSql("DELETE FROM LocationSuggestionEntity WHERE 0");
            Assert.Contains("message: Rows affected: 0", _app.Device.Screen());
            _app.Device.Answer("positive");
            RunSql("DELET FROM LocationSuggestionEntity");
            var screen = _app.Device.Screen();
            Assert.Contains("dialog: AlertDialog \"OMG\"", screen);
            Assert.Contains("syntax error", screen);
            _app.Device.Answer("positive");
        }
    }
}
