using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.App;
using Android.Content;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using SQLite;
using Xunit;

namespace Dormevel.Tests.Jobs
{
    /// <summary>Issue #12: settings, calendar sync, support, onboarding, offline, confidence banner.</summary>
    [Collection("app")]
    public class SettingsTests
    {
        readonly AppFixture _app;
        public SettingsTests(AppFixture app) => _app = app;

        // rows of the settings' preference list
        const string Prefs = "android:List";
        const int Currency = 2, Units = 4, Push = 6, Reviews = 8, CalendarSync = 10, ResultsLayout = 12;

        static IAuthenticationManager Auth => Dormevel.Mobile.Core.App.IoCContainer.Resolve<IAuthenticationManager>();

        /// <summary>The main screen on its search tab: onboarding skipped, screens shown over the main fragment left with back.</summary>
        string Main()
        {
            var screen = _app.BackToMain(signOut: true);
            if (screen.Contains("OnboardingTutorialFragment")) _app.Device.Tap("btnSkip");
            for (var i = 0; i < 5 && !(screen = _app.BackToMain()).Contains("  MainFragment"); i++) _app.Device.Back();
            _app.Device.TapItem("mainBottomNavigationView", 0);
            return _app.Device.Screen();
        }

        void SignIn(string user = "traveler@example.com", string password = "Trav3ler!pass") => Auth.Login(new AuthenticationUserModel { AuthType = AuthenticationMethodType.Custom, SocialNetwork = AuthenticationSocialNetwork.Undefined, Username = user, Password = password, SocialToken = string.Empty }).Wait();

        void OpenFromMore(string item)
        {
            _app.Device.Tap("toolbarMoreIcon");
            _app.Device.Answer(item);
        }

        [Fact]
        public void Units_and_currency_chosen_in_settings_are_kept_and_read_back_when_settings_open_again()
        {
            Main();
            SignIn();
            var d = _app.Device;
            try
            {
                OpenFromMore("Settings");
                Assert.Contains("App version: 1.0", d.Screen());
                d.TapItem(Prefs, Push); // push on/off is the system's notification settings
                Assert.Contains("outside the app: android.settings.APP_NOTIFICATION_SETTINGS", d.Screen());
                d.AllowNotifications(false); // switched off there: back in the settings, the app's push setting follows
                Assert.False(Dormevel.Mobile.Core.App.IoCContainer.Resolve<IAppSettingsManager>().GetSettings().IsPushNotification);
                d.AllowNotifications(true);
                d.TapItem(Prefs, Units); d.Answer("Metric");
                d.TapItem(Prefs, Currency); d.Answer("EUR");
                d.TapItem(Prefs, ResultsLayout); d.Answer("Package");
                d.TapItem(Prefs, Reviews);
                d.Back();
                OpenFromMore("Settings");
                var screen = d.Screen();
                Assert.Contains("\"Metric\"", screen);
                Assert.Contains("\"EUR\"", screen);
                Assert.Contains("\"Package\"", screen);
                var kept = Dormevel.Mobile.Core.App.IoCContainer.Resolve<IAppSettingsManager>().GetSettings(); // what the other screens read
                Assert.Equal((true, "EUR", SearchResultsType.Package, false), (kept.IsMetricMeasurement, kept.CurrencyId, kept.SearchResultsType, kept.IsReview));
                d.Back(); // the screens read them: fares in euros at the served rate, times on 24 hours, distances in km
                _app.BackToMain();
                _app.OneWayForm("JFK", 1, "MIA", 1, DateTime.Today.AddDays(29)); // a new search: the server keeps its price in euros
                d.Tap("btn_continue");
                d.Tap("button_search_flights");
                var results = WaitFor("#txtDepartureCode");
                Assert.Matches("#txtPrice \"€[0-9,]+\"", results);
                Assert.DoesNotMatch("AmPm \"[AP]M\"", results);
                if (results.Contains("Please rate it.")) d.Answer("Later");
                d.TapItem("recycler_results", AppFixture.ItemWith(results, "recycler_results", "BEST PRICE"));
                Assert.Matches("#txt_flight_total_miles \"[0-9,]+ km\"", WaitFor("#txt_price_per_person \"€")); // the offer's flight length
                _app.BackToMain();
                OpenFromMore("Settings");
                d.TapItem(Prefs, Units); d.Answer("Imperial");
                d.TapItem(Prefs, Currency); d.Answer("USD");
                d.TapItem(Prefs, ResultsLayout); d.Answer("Per leg");
                d.TapItem(Prefs, Reviews);
                d.Back(); // the search kept in euros shows in dollars: the served rates go between any two currencies
                Assert.Matches("#itemSearchCard_PriceFromText \"\\$[0-9,.]+\"\\s+(@\\d+:)?TextView #itemSearchCard_RouteText \"\\s*New York \\(JFK\\) → Miami \\(MIA\\)\"", _app.BackToMain());

                Main(); // the friend (metric by his profile) chooses imperial: his next flight, in 5 days, shows 12 h times and its weather in °F and mph
                SignIn("friend@example.com", "Fr1end!pass");
                d.Settle();
                OpenFromMore("Settings");
                d.TapItem(Prefs, Units); d.Answer("Imperial");
                d.Back();
                d.Tap("toolbarMyTripsIcon");
                d.TapItem("m_tabLayout", 0);
                d.TapItem("orderRecycler", 0);
                var flight = WaitFor("#txtWindSpeed");
                Assert.Matches("#txtTakeoffTimeValue \"\\d\\d:\\d\\d [AP]M\"", flight);
                Assert.Matches("#txtTemperatureMax \"-?\\d+ F\"", flight);
                Assert.Matches("#txtWindSpeed \"\\d+ mph\"", flight);
                Assert.Contains("#btnBaggageInfo \"51 Lb.\"", flight); // NW gives its bag by weight: 23 kg
                _app.BackToMain();
                OpenFromMore("Settings");
                d.TapItem(Prefs, Units); d.Answer("Metric"); // his profile as it was
                d.Back();
                d.Tap("toolbarMyTripsIcon");
                d.TapItem("m_tabLayout", 0);
                d.TapItem("orderRecycler", 0);
                Assert.Contains("#btnBaggageInfo \"23 Kg.\"", WaitFor("#btnBaggageInfo \"23"));
            }
            finally { d.AllowNotifications(true); Auth.Logout().Wait(); UsUnits(); }
        }

        /// <summary>US units and dollars again, as the other tests expect, should a test stop half way.</summary>
        static void UsUnits()
        {
            var settings = Dormevel.Mobile.Core.App.IoCContainer.Resolve<IAppSettingsManager>();
            var s = settings.GetSettings();
            if (s.IsMetricMeasurement || s.CurrencyId != "USD") { s.IsMetricMeasurement = false; s.CurrencyId = "USD"; settings.UpdateSettings(s); }
        }

        [Fact]
        public void Calendar_sync_writes_the_trips_flights_into_the_chosen_calendar_of_the_phone()
        {
            Main();
            SignIn();
            var d = _app.Device;
            try
            {
                OpenFromMore("Settings");
                d.TapItem(Prefs, CalendarSync);
                Assert.Contains("RadioButton \"My calendar\" [x]", d.Screen()); // the phone's own calendar
                d.Answer("OK");
                var titles = ContentStore.Rows("com.android.calendar/events").Select(r => (string)r["title"]).ToList();
                Assert.Contains("Flight SK 500: JFK - LHR", titles);

                d.TapItem(Prefs, CalendarSync); // off again, and the events go with it
                d.Answer("positive");
                Assert.DoesNotContain(ContentStore.Rows("com.android.calendar/events"), r => (string)r["title"] == "Flight SK 500: JFK - LHR");
            }
            finally { Auth.Logout().Wait(); }
        }

        [Fact]
        public void Support_shows_the_served_contacts_opens_the_faq_the_help_form_the_dialer_and_the_mail_and_leads_to_the_trips()
        {
            Main();
            var d = _app.Device;
            OpenFromMore("Support");
            var screen = d.Screen();
            Assert.Contains("#btn_phone \"+1 555 0100 200\"", screen);
            Assert.Contains("\"Mon-Fri 7am-11pm ET\"", screen);
            Assert.Contains("#manage_trips_container (gone)", screen); // no trips yet
            d.Tap("btn_check_faq");
            screen = d.Screen();
            Assert.Contains("url https://www.dormevel.com/FAQ", screen);
            Assert.DoesNotContain("error:", screen);
            d.Back();
            d.Tap("btn_phone");
            var dial = (Intent)ActivityHost.ExternalIntents.Last().GetParcelableExtra(Intent.ExtraIntent);
            Assert.Equal(Intent.ActionDial, dial.Action);
            d.Tap("btn_quick_help_form");
            Assert.Contains("url https://www.dormevel.com/FAQ/QuickHelp", d.Screen());
            d.Back();
            d.Tap("btn_email_contact");
            var mail = (Intent)ActivityHost.ExternalIntents.Last().GetParcelableExtra(Intent.ExtraIntent);
            Assert.Equal((Intent.ActionSendto, "mailto:support@travel-help.example"), (mail.Action, mail.DataString)); // the served address

            Main();
            SignIn();
            try
            {
                OpenFromMore("Support"); // with upcoming trips the shortcut leads to them
                d.Tap("btn_change_trip");
                Assert.Contains("#pager_content (page 3 of 4)", d.Screen()); // the trips tab

                Main(); // the friend has one trip of his own: the shortcut opens it
                SignIn("friend@example.com", "Fr1end!pass");
                d.Settle();
                OpenFromMore("Support");
                d.Tap("btn_change_trip");
                Assert.Contains("#txtOrderNumberValue \"ORD-6001\"", WaitFor("#txtOrderNumberValue"));
            }
            finally { _app.BackToMain(); Auth.Logout().Wait(); UsUnits(); }
        }

        [Fact]
        public void The_onboarding_tutorial_shows_on_the_first_run_only()
        {
            var data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dormevel-tests-" + Guid.NewGuid().ToString("N"));
            string Start() => AppFixture.FirstScreenOfAnotherDevice(_app.Host, "--data", data); // a second phone with this data folder, started against the same server: its first screen
            try
            {
                Assert.Contains("  OnboardingTutorialFragment #fragmentContainer", Start()); // a fresh data folder
                var again = Start();
                Assert.Contains("  MainFragment #fragmentContainer", again);
                Assert.DoesNotContain("OnboardingTutorialFragment", again);
            }
            finally { System.IO.Directory.Delete(data, true); }
        }

        [Fact]
        public void Losing_the_network_shows_the_indicator_and_getting_it_back_says_back_online()
        {
            Main();
            var d = _app.Device;
            try
            {
                d.SetNetwork("off");
                Assert.Contains("#messageTextView \"No internet connection\"", d.Screen());
            }
            finally { d.SetNetwork("on"); }
            Assert.Contains("#messageTextView \"Back online\"", d.Screen());
        }

        [Fact]
        public void Back_in_the_app_a_day_after_a_sync_failed_on_a_wifi_without_internet_the_user_is_told_so()
        {
            Main();
            SignIn();
            var d = _app.Device;
            try
            {
                d.SetNetwork("nointernet"); // the phone's Wi-Fi no longer reaches the internet
                d.Tap("toolbarMyTripsIcon");
                d.Pull("orderRecycler"); // the trips pulled to refresh: their sync fails
                d.Home();
                d.PassTime(TimeSpan.FromHours(25));
                d.ReturnToApp();
                Assert.Contains("message: You are offline. Please check your internet connection.", d.Screen());
                d.Answer("positive");
            }
            finally
            {
                d.SetNetwork("on");
                d.SetClock(null);
                _app.BackToMain();
                Auth.Logout().Wait();
                d.Settle();
            }
        }

        /// <summary>Taps the trip's card in the trips list, or the widget of its first flight when it is the next trip.</summary>
        void TapTrip(params string[] texts)
        {
            var items = System.Text.RegularExpressions.Regex.Split(_app.Device.Screen(), @"\n\s*\[(?=\d+\]\n)").Skip(1).ToList();
            _app.Device.TapItem("orderRecycler", int.Parse(items.First(i => texts.Any(i.Contains)).Split(']')[0]));
        }

        [Fact]
        public void The_photo_tutorial_the_server_serves_shows_its_pages_from_the_review_of_a_past_flight()
        {
            Main();
            SignIn();
            var d = _app.Device;
            try
            {
                d.Settle();
                // the traveler's past trips (a sign-in after an earlier one in this run does not sync them again)
                Dormevel.Mobile.Core.App.IoCContainer.Resolve<Dormevel.Mobile.Core.BL.Updater.Common.Contracts.IUpdateManager>()
                    .ForceUpdate(Dormevel.Mobile.Core.BL.Updater.Enums.UpdateType.PastOrdersOnly, Dormevel.Mobile.Core.Utils.WebClient.RequestPriority.UserInitiated, false).Wait();
                d.Tap("toolbarMyTripsIcon");
                d.TapItem("m_tabLayout", 2);
                TapTrip("\"New York - Chicago - New York\"");
                d.Tap("txtFlightTitle");
                d.Tap("btnChangeReview");
                if (d.Screen().Contains("#btnIllHelp")) d.Tap("btnIllHelp"); // the review's intro, shown once
                Assert.StartsWith("activity: AirlineReviewUploadPhotoInviteActivity", d.Screen());
                d.Tap("TutorialOption");
                var screen = d.Screen();
                Assert.Contains("#vpTutorialPager (page 0 of 2)", screen);
                Assert.Contains("#txt_good_example \"SEAT\"", screen);
                Assert.Contains("Show others how much legroom you had.", ((Android.Webkit.WebView)d.Find("web_page_content")).LoadedData); // the served page
                d.Tap("txtNextGotIt");
                Assert.Contains("#txt_good_example \"MEAL\"", d.Screen());
                d.Tap("txtNextGotIt");
                Assert.StartsWith("activity: AirlineReviewUploadPhotoInviteActivity", d.Screen());
            }
            finally
            {
                _app.BackToMain();
                Auth.Logout().Wait();
            }
        }

        [Fact]
        public void A_trip_with_an_airline_that_waives_change_fees_opens_its_waiver_and_its_entry_rules_pages()
        {
            Main();
            SignIn();
            var d = _app.Device;
            try
            {
                d.Settle();
                d.Tap("toolbarMyTripsIcon");
                d.TapItem("m_tabLayout", 0);
                TapTrip("\"New York - London - New York\"", "\"SK 500\""); // the trip on Skyline Atlantic (its waiver)
                if (!d.Screen().StartsWith("activity: TripDetailsActivity")) d.Tap("btnFullReservation");
                Assert.Contains("#txtOrderNumberValue \"ORD-5001\"", d.Screen());

                d.Tap("FreeChange");
                var page = (Android.Webkit.WebView)d.Find("browser_view");
                Assert.Contains("Skyline Atlantic waive change fees", page.LoadedData);
                d.Back();
                d.Tap("entryRulesBanner");
                Assert.Contains("url https://www.dormevel.com/OrderTravelRestrictionsAuth/ORD-5001/False?AuthToken=", d.Screen());
            }
            finally
            {
                _app.BackToMain();
                Auth.Logout().Wait();
            }
        }

        [Fact]
        public void The_notify_me_tip_over_the_first_results_shows_once()
        {
            Main();
            SignIn();
            var d = _app.Device;
            var db = Dormevel.Mobile.Core.App.IoCContainer.Resolve<SQLiteConnection>();
            var rate = db.Query<Dormevel.Mobile.Core.DAL.Entities.DepositEntity>("SELECT * FROM DepositEntity WHERE Label = ?", "Global__RateAppInfoLabel").Single();
            try
            {
                d.Settle();
                db.Execute("UPDATE DepositEntity SET Data = ? WHERE Label = ?", "{\"RateDialogueResult\":2}", rate.Label); // the rate prompt answered "Never": it stays away from the results
                db.Execute("DELETE FROM OneShotActionEntity WHERE Type = ?", (int)Dormevel.Mobile.Core.BL.Data.Enums.OneShotActionType.SearchResultsWasShownOnce); // no results shown yet on this phone
                var tip = SearchAgain("#btnTutorialNotify", closeTips: false);
                Assert.StartsWith("activity: SearchResultsTutorialActivity", tip);
                d.Tap("btnClose"); // closed: the search stays tracked or not as it was
                Assert.Contains("#txtDepartureCode", WaitFor("#txtDepartureCode", closeTips: false));

                Assert.DoesNotContain("#btnTutorialNotify", SearchAgain(closeTips: false)); // shown once
            }
            finally
            {
                db.Update(rate);
                _app.BackToMain();
                Auth.Logout().Wait();
            }
        }

        [Fact]
        public void The_sort_by_total_tip_shows_once_over_results_with_a_cheaper_total_that_the_best_total_sort_puts_first()
        {
            var d = _app.Device;
            Dormevel.Mobile.Core.App.IoCContainer.Resolve<SQLiteConnection>().Execute("DELETE FROM OneShotActionEntity WHERE Type = ?",
                (int)Dormevel.Mobile.Core.BL.Data.Enums.OneShotActionType.SearchResultsSortTutorialShown); // the tip not shown yet on this phone
            Dormevel.Mobile.Core.App.IoCContainer.Resolve<Dormevel.Mobile.Core.BL.Data.Managers.Contracts.IOneShotActionManager>()
                .SetActionAsDone(Dormevel.Mobile.Core.BL.Data.Enums.OneShotActionType.SearchResultsWasShownOnce); // results seen before: no notify-me tip over them
            string Search() // one way from New York to London (the cities) with a child
            {
                Main();
                _app.OneWayForm("New York", 0, "London", 0, DateTime.Today.AddDays(40));
                d.Tap("btn_continue");
                if (WaitFor("#button_search_flights").Contains("#textView_passenger_children_amount \"0\"")) d.Tap("button_add_child"); // a child's fare differs by flight
                d.Tap("button_search_flights");
                return WaitFor("#txtPriceTotal");
            }
            var screen = Search();
            Assert.Contains("#txt_new \"New: Sort by fare trip total\"", screen);

            d.Tap("buttonSort");
            Assert.Contains("[3] Best total", d.Screen());
            d.Answer("Best total");
            var cards = System.Text.RegularExpressions.Regex.Matches(WaitFor("#txtPriceTotal"), "#txtTitle \"([^\"]*)\"[\\s\\S]*?#txtPriceTotal \"\\$([0-9,]+)\\\\n(\\w+)")
                .Where(m => m.Groups[1].Value != "ALTERNATIVE DATE").ToList(); // the card of another date stays on top
            Assert.Equal("Best", cards[0].Groups[3].Value); // "Best total"
            var totals = cards.Select(m => int.Parse(m.Groups[2].Value.Replace(",", ""))).ToList();
            Assert.Equal(totals.OrderBy(t => t), totals); // the lowest total first
            Assert.DoesNotContain("#txt_new", Search()); // leaving the results marked the tip shown
        }

        [Fact]
        public void The_confidence_banner_opens_the_notice_page()
        {
            Main();
            _app.Device.Tap("confidence");
            var screen = _app.Device.Screen();
            Assert.Contains("coronavirus_general_notice", screen);
            Assert.DoesNotContain("error:", screen);
        }
    
        /// <summary>The screen once it shows this text, or after tries quarter seconds; the tips over the results are closed on the way (unless told not to).</summary>
        string WaitFor(string text, int tries = 40, bool closeTips = true)
        {
            var screen = _app.Device.Screen();
            for (var i = 0; i < tries && !screen.Contains(text); i++)
            {
                if (closeTips && screen.Contains("#btnClose")) _app.Device.Tap("btnClose"); // the notify-me tip over the first results
                else if (closeTips && screen.Contains("#btn_ftut_got_it")) _app.Device.Tap("btn_ftut_got_it"); // the favorites tip
                else Thread.Sleep(250);
                screen = _app.Device.Screen();
            }
            return screen;
        }

        /// <summary>Runs the first search listed on the Search tab again, through its dates and passengers, to its results (or until the screen shows that text).</summary>
        string SearchAgain(string until = "#txtDepartureCode", bool closeTips = true)
        {
            for (var i = 0; i < 5 && !_app.BackToMain().Contains("#rv_actual_search"); i++) _app.Device.Back();
            _app.Device.TapItem("rv_actual_search", 0);
            _app.Device.Tap("btn_continue");
            _app.Device.Tap("button_search_flights");
            return WaitFor(until, closeTips: closeTips);
        }

        /// <summary>Main resumed again, on return from the settings (the rate prompt is decided on the main screen's resume).</summary>
        string Resume()
        {
            _app.BackToMain();
            OpenFromMore("Settings");
            _app.Device.Back();
            return WaitFor("\ndialog: ", 8);
        }

        [Fact]
        public void The_rate_prompt_shows_on_start_after_a_flight_landed_since_it_was_last_asked_and_after_the_second_search()
        {
            Main();
            SignIn();
            var d = _app.Device;
            var db = Dormevel.Mobile.Core.App.IoCContainer.Resolve<SQLiteConnection>();
            const string label = "Global__RateAppInfoLabel";
            var kept = db.Query<Dormevel.Mobile.Core.DAL.Entities.DepositEntity>("SELECT * FROM DepositEntity WHERE Label = ?", label).Single();
            // the traveler's past trips (a sign-in after an earlier one in this run does not sync them again)
            Dormevel.Mobile.Core.App.IoCContainer.Resolve<Dormevel.Mobile.Core.BL.Updater.Common.Contracts.IUpdateManager>()
                .ForceUpdate(Dormevel.Mobile.Core.BL.Updater.Enums.UpdateType.PastOrdersOnly, Dormevel.Mobile.Core.Utils.WebClient.RequestPriority.UserInitiated, false).Wait();
            try
            {
                // the app was first asked (the user said "Later") before the traveler's last trip landed
                db.Execute("UPDATE DepositEntity SET Data = ?, CreateDateUtc = ?, UpdateDateUtc = 0 WHERE Label = ?",
                    "{\"RateDialogueResult\":0,\"Id\":\"\",\"SectorVirtualId\":\"\"}", DateTime.UtcNow.AddDays(-60).Ticks, label);
                var screen = Resume();
                Assert.Contains("message: Do you like the app? Please rate it.", screen);
                Assert.Contains("buttons: positive \"Rate now\", neutral \"Later\", negative \"Never\"", screen);
                d.Answer("Later");
                Assert.DoesNotContain("\ndialog: ", Resume()); // no flight landed since

                db.Execute("UPDATE DepositEntity SET UpdateDateUtc = ? WHERE Label = ?", DateTime.UtcNow.AddDays(-8).Ticks, label); // asked a week ago
                SearchAgain();
                screen = SearchAgain();
                screen = WaitFor("\ndialog: ");
                Assert.Contains("message: Do you like the app? Please rate it.", screen);
                d.Answer("Never");
                Assert.DoesNotContain("\ndialog: ", Resume());
            }
            finally
            {
                db.Update(kept);
                Auth.Logout().Wait();
            }
        }

        [Fact]
        public void Opening_the_landed_notification_of_a_flight_shows_the_rate_prompt_over_that_flight_a_few_seconds_later()
        {
            Main();
            SignIn();
            var d = _app.Device;
            var db = Dormevel.Mobile.Core.App.IoCContainer.Resolve<SQLiteConnection>();
            const string label = "Global__RateAppInfoLabel";
            var kept = db.Query<Dormevel.Mobile.Core.DAL.Entities.DepositEntity>("SELECT * FROM DepositEntity WHERE Label = ?", label).Single();
            var orders = Dormevel.Mobile.Core.App.IoCContainer.Resolve<Dormevel.Mobile.Core.BL.Data.Managers.Contracts.IOrderManager>();
            try
            {
                d.RunJobs(all: true); // the first update job ends the first launch, before which syncs raise no notifications
                Dormevel.Mobile.Core.App.IoCContainer.Resolve<Dormevel.Mobile.Core.BL.Updater.Common.Contracts.IUpdateManager>()
                    .ForceUpdate(Dormevel.Mobile.Core.BL.Updater.Enums.UpdateType.PastOrdersOnly, Dormevel.Mobile.Core.Utils.WebClient.RequestPriority.UserInitiated, false).Wait();
                db.Execute("UPDATE DepositEntity SET Data = ?, CreateDateUtc = ?, UpdateDateUtc = 0 WHERE Label = ?", // last asked before the trip
                    "{\"RateDialogueResult\":0,\"Id\":\"\",\"SectorVirtualId\":\"\"}", DateTime.UtcNow.AddDays(-60).Ticks, label);
                var order = orders.Get("ORD-4001");
                var times = order.Air.SectorsBest.Last().OperationalTimes; // NW 103 home, as the phone last saw it: not landed yet
                var landed = times.ActualArrivalUtc.Value;
                times.ActualArrival = times.ActualArrivalUtc = null;
                orders.Update(order);
                d.SetClock(landed.AddHours(1)); // the phone's clock at an hour after it landed, when the server tells so
                try
                {
                    new Dormevel.Mobile.Droid.AL.Services.Messaging.MessagingService().OnMessageReceived(new Firebase.Messaging.RemoteMessage(new Dictionary<string, string>
                        { ["type"] = "ReservationFlightStatusUpdated", ["userId"] = Auth.GetUserId(), ["orderId"] = "ORD-4001" }));
                    Assert.Contains("Flight NW 103", WaitFor("\ndialog: ", 40)); // the landed notification, in the app: a dialog
                }
                finally { d.SetClock(null); }
                d.Answer("positive");
                var screen = d.Screen();
                Assert.StartsWith("activity: FlightDetailsActivity", screen);
                Assert.DoesNotContain("\ndialog: ", screen); // not at once
                screen = WaitFor("\ndialog: ", 40);
                Assert.StartsWith("activity: FlightDetailsActivity", screen);
                Assert.Contains("message: Do you like the app? Please rate it.", screen);
                d.Answer("Later");
            }
            finally
            {
                db.Update(kept);
                _app.BackToMain();
                Auth.Logout().Wait();
            }
        }

        [Fact]
        public void A_newer_version_published_in_remote_config_offers_a_soft_or_forced_update_that_opens_the_store_and_a_published_banner_shows()
        {
            var data = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "dormevel-tests-" + Guid.NewGuid().ToString("N"));
            string Start(params string[] commands) => AppFixture.AnotherDevice(new[] { _app.Host, "--data", data }, commands); // a second phone with this data folder: all it printed
            string Versions(bool forced) => "config AppVersionCheckerConfigKey [{\"Version\":\"99.0\",\"ForceUpdate\":" + (forced ? "true" : "false") + ",\"MinimumOsVersion\":\"1.0\",\"Platform\":\"Android\"}]";
            try
            {
                // published while the app runs: it gets the values at its next start
                Start(Versions(false), "config ConfidenceBookingBannerModelKey {\"Title\":\"FLEXIBLE FARES\",\"Visible\":true,\"Enabled\":true}");
                var screen = Start("answer Update", Versions(true));
                Assert.Contains("buttons: neutral \"Later\", positive \"Update\"\n", screen);
                Assert.Contains("#title \"FLEXIBLE FARES\"", screen);
                Assert.Contains("outside the app: android.intent.action.VIEW market://", screen);
                Assert.Contains("buttons: positive \"Update\"\n", Start()); // forced: no "Later"
            }
            finally { System.IO.Directory.Delete(data, true); }
        }
    }
}
