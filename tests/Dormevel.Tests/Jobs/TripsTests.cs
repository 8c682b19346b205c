/*
 * Runs the app's trip screens end to end through the shared AppFixture. Each test signs a user in
 * through the core's authentication manager, steers the device by view ids, list positions or
 * quoted texts, and asserts on the text dump that Device.Screen() returns. The private helpers
 * share the fixture: SignInToMyTrips brings the app to the trips list, OpenTrip and BackToMyTrips
 * move between the list and a trip, and WaitFor polls until a screen has loaded. Every test signs
 * out in a finally block, and tests that move the clock or change the locale restore them there as
 * well. Server request and support-mail lines are counted from AppFixture.ServerOutput under a
 * lock on that list.
 */
using System;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Text.RegularExpressions;
using System.Threading;
using BRIRIBEX.Web.ApiMessaging.Messages;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Auth.Models;
using Android.App;
using Android.OS;
using Xunit;

namespace Dormevel.Tests.Jobs
{
    /// <summary>The trips of the signed-in traveler: lists, trip, flight and passenger details, notes and sharing.</summary>
    [Collection("app")]
    public class TripsTests
    {
        /// <summary>
        /// The fixture shared by the "app" collection: it holds the device, the server output and
        /// navigation helpers such as BackToMain and PickDays.
        /// </summary>
        readonly AppFixture _app;
        /// <summary>
        /// Receives the screen dump from each WaitFor call, so a failed assertion can be read
        /// against the last screen polled.
        /// </summary>
        readonly Xunit.Abstractions.ITestOutputHelper _out;
        public TripsTests(AppFixture app, Xunit.Abstractions.ITestOutputHelper output) { _app = app; _out = output; }

        /// <summary>Signs the traveler (or another user) in as the app does (its updaters then load the trips) and opens My trips.</summary>
        string SignInToMyTrips(string user = "traveler@example.com", string password = "Trav3ler!pass")
        {
            // BackToMain returns the main screen's dump; when that dump offers #btnSkip, the
            // button is tapped before signing in.
            if (_app.BackToMain().Contains("#btnSkip")) _app.Device.Tap("btnSkip");
            // The sign-in goes straight to the core's manager rather than through the sign-in
            // screens. Wait blocks until the login task ends, so the trips have been requested
            // before the device settles.
            App.IoCContainer.Resolve<IAuthenticationManager>().Login(new AuthenticationUserModel
                { AuthType = AuthenticationMethodType.Custom, Username = user, Password = password }).Wait();
            // Settling lets the work started by the sign-in finish before the helper navigates.
            _app.Device.Settle();
            _app.BackToMain(); // a prompt the sign-in's sync brought (rate the app after a landed flight) is left with back
            _app.Device.Tap("toolbarSearchIcon"); // the trips tab appears afresh, as after a sign-in
            // Tab 0 is the tab the first test asserts as "Upcoming"; other tests switch to tab 1
            // for shared trips, 2 for past trips and 3 for cancelled trips.
            _app.Device.Tap("toolbarMyTripsIcon");
            _app.Device.TapItem("m_tabLayout", 0);
            // Callers use this dump of the Upcoming list to assert on it or to find cards in it.
            return _app.Device.Screen();
        }

        /// <summary>
        /// Returns to the main screen, logs out through the core's manager and settles, so the next
        /// test in the collection starts signed out.
        /// </summary>
        void SignOut()
        {
            _app.BackToMain();
            App.IoCContainer.Resolve<IAuthenticationManager>().Logout().Wait();
            _app.Device.Settle();
        }

        /// <summary>The screen once it shows the text (the app loads some screens in steps).</summary>
        string WaitFor(string text)
        {
            // The closure keeps the latest dump, so the last screen seen is returned even when the
            // text never appears.
            string screen = null;
            // Polls for up to 30 seconds. SpinUntil's false result on timeout is ignored: the
            // caller's own assertion on the returned screen is what fails.
            SpinWait.SpinUntil(() => (screen = _app.Device.Screen()).Contains(text), 30000);
            _out.WriteLine(screen);
            return screen;
        }

        /// <summary>Opens a trip from its card, or, when it is the next trip, from its first flight's widget (full reservation).</summary>
        string OpenTrip(string title, string firstFlight)
        {
            // ItemWith gives a negative index when no item of the list contains the text, which is
            // how this helper tells a card apart from a widget.
            var screen = _app.Device.Screen();
            int card = AppFixture.ItemWith(screen, "orderRecycler", "\"" + title + "\"");
            // For example, if no card reads "New York - London - New York", the item containing
            // "SK 500" is tapped instead, which is the next trip's flight widget.
            _app.Device.TapItem("orderRecycler", card >= 0 ? card : AppFixture.ItemWith(screen, "orderRecycler", "\"" + firstFlight + "\""));
            // The widget only opens its flight, so the full reservation button is tapped to reach
            // the trip's details.
            if (card < 0) _app.Device.Tap("btnFullReservation");
            return _app.Device.Screen();
        }

        /// <summary>Back from a trip's screens to My trips (on the main screen).</summary>
        void BackToMyTrips()
        {
            // Presses Back at most five times and stops as soon as the dump starts with the main
            // activity. If that has not happened after five presses, the loop simply ends.
            for (var i = 0; i < 5 && !_app.Device.Screen().StartsWith("activity: MainActivity"); i++) _app.Device.Back();
        }

        [Fact]
        public void My_trips_lists_upcoming_past_and_cancelled_trips()
        {
            // The dump returned by the sign-in helper is the Upcoming tab.
            var upcoming = SignInToMyTrips();
            try
            {
                Assert.Contains("MyTripsFragment", upcoming);
                Assert.Contains("\"Miami - Los Angeles - Miami\"", upcoming);
                // the Upcoming tab's badge counts the trips flagged with a schedule change
                var flagged = Regex.Matches(upcoming, "#schedule_change_label").Count;
                // Expects the badge line right after the Upcoming tab text, with an optional "@n:"
                // index. With no flagged cards the badge is "(invisible)"; with two, for example,
                // its text is "2".
                Assert.Matches("#tabItemText \"Upcoming\"\n\\s*(@\\d+:)?TextView #txtTabBadge " + (flagged == 0 ? "\\(invisible\\)" : "\"" + flagged + "\""), upcoming);
                // Tab 2 lists the past trips.
                _app.Device.TapItem("m_tabLayout", 2);
                Assert.Contains("\"New York - Chicago - New York\"", _app.Device.Screen());
                // Tab 3 lists the cancelled trips.
                _app.Device.TapItem("m_tabLayout", 3);
                Assert.Contains("\"New York - Miami\"", _app.Device.Screen());
                // The device's error list has to stay empty across all three tabs.
                Assert.Empty(_app.Device.Errors);

                // the phone's clock moved on past SK 500's departure, the network on: the sync leaves the app running with the flight en route
                var departs = App.IoCContainer.Resolve<Dormevel.Mobile.Core.BL.Data.Managers.Contracts.IOrderManager>().Get("ORD-5001").Air.SectorsBest.First().DepartureDateBestUtc;
                // Moves the device clock to 30 minutes after the first sector departs. For
                // example, with the clock at 10:00 and a departure at 14:00 UTC, 4 h 30 min pass.
                _app.Device.PassTime(departs.AddMinutes(30) - _app.Device.Clock);
                _app.Device.TapItem("m_tabLayout", 0);
                // Waits for any "EN ROUTE" status, then checks the full text.
                Assert.Contains("#txtStatus \"EN ROUTE EST.\"", WaitFor("#txtStatus \"EN ROUTE"));
            }
            finally { _app.Device.SetClock(null); SignOut(); }
        }

        [Fact]
        public void Trip_details_show_the_trip_and_open_flight_and_passenger_details()
        {
            SignInToMyTrips();
            try
            {
                // The trip is reached either from its card or through its first flight's widget.
                var trip = OpenTrip("New York - London - New York", "SK 500");
                Assert.StartsWith("activity: TripDetailsActivity", trip);
                Assert.Contains("#txtOrderNumberValue \"ORD-5001\"", trip);
                Assert.Contains("#txtRecordLocatorValue \"QX7P2L\"", trip);
                Assert.Contains("#txtPassengersName \"Leo Traveler\"", trip);
                Assert.Contains("#txtFlightTitle \"London (LHR) - New York (JFK)\"", trip);
                Assert.Contains("#txtBaggage \"Rules (SK)\"", trip);
                Assert.Contains("#freebookingDescription \"You can change your trip dates with a penalty of $120.\"", trip); // Skyline Atlantic's waiver, its fare's fee

                // Tapping the flight title opens that flight's details.
                _app.Device.Tap("txtFlightTitle");
                var flight = _app.Device.Screen();
                Assert.StartsWith("activity: FlightDetailsActivity", flight);
                Assert.Contains("#txtFlightTitleValue \"SK 500\"", flight);
                Assert.Contains("#txtOperatedByValue \"Skyline Atlantic\"", flight);
                Assert.Contains("#amenitiesWifiBlock", flight);
                Assert.Contains("#SubtitleTextView \"Seatback Movies (On-Demand, managed by individual passengers)\\nSeatback TV shows (On-Demand, managed by individual passengers)\"", flight); // the entertainment, once
                // Back returns to the trip details so the passenger rows can be tapped.
                _app.Device.Back();

                // Without an index, the first passenger's name row is tapped.
                _app.Device.Tap("txtPassengersName");
                var passenger = _app.Device.Screen();
                Assert.StartsWith("activity: PassengerDetailsActivity", passenger);
                Assert.Contains("#txt_full_name \"Ann Traveler\"", passenger);
                Assert.Contains("#txt_birthday \"April 12 1986\"", passenger);
                Assert.Contains("#box_speedy_check_in_info (gone)", passenger); // no passport given: its rows go with their box
                Assert.DoesNotContain("#txt_passport_number", passenger);
                _app.Device.Back();
                _app.Device.Tap("txtPassengersName@1"); // the second passenger
                Assert.Contains("#txt_full_name \"Leo Traveler\"", _app.Device.Screen());
                Assert.Empty(_app.Device.Errors);
            }
            finally { SignOut(); }
        }

        [Fact]
        public void A_pulled_list_reloads_the_trips_and_trip_details_open_the_entry_rules_and_the_airline_baggage_rules()
        {
            SignInToMyTrips();
            try
            {
                // Counts the order-list requests the server logged. The count is read under the
                // lock that every reader of ServerOutput takes.
                int Loads() { lock (AppFixture.ServerOutput) return AppFixture.ServerOutput.Count(l => l.StartsWith("POST /api/v2.4/Orders ")); }
                // Baseline taken before the pull, so only requests made by the pull raise the
                // count.
                var loads = Loads();
                _app.Device.Pull("orderRecycler");
                // Both conditions must hold within 10 seconds: a new Orders request was logged and
                // the refresh spinner is gone. Otherwise the assertion fails.
                Assert.True(SpinWait.SpinUntil(() => Loads() > loads && !_app.Device.Screen().Contains("#orderSwipeContainer (refreshing)"), 10000));

                OpenTrip("New York - London - New York", "SK 500");
                _app.Device.Tap("learnMoreTextView");
                // The entry-rules link opens an in-app browser whose URL carries the order number.
                Assert.Matches(@"#browser_view url \S+/OrderTravelRestrictionsAuth/ORD-5001/", _app.Device.Screen());
                _app.Device.Back();
                _app.Device.Tap("txtBaggage");
                // The baggage row opens the operating airline's baggage page in the same browser
                // view.
                Assert.Contains("#browser_view url https://skyline-atlantic.example:443/bags", _app.Device.Screen());
            }
            finally { SignOut(); }
        }

        [Fact]
        public void A_major_schedule_change_opens_the_rebooking_wizard_whose_cancel_starts_the_trips_cancellation_and_the_flight_acknowledges_it()
        {
            SignInToMyTrips();
            try
            {
                // ORD-5004's flight moved by eight hours: the trip opens on the rebooking wizard; "Cancel" starts the trip's cancellation
                var mails = SupportMails("Rebooking request ORD-5004");
                // Opening this trip lands on the rebooking wizard rather than the trip details.
                OpenTrip("Los Angeles - San Francisco", "BF 404");
                // The third choice of the wizard is the cancel option described above.
                _app.Device.Tap("radioButton@2");
                _app.Device.Tap("btnContinue");
                // The cancellation screen loads in steps, so the test waits for its cancel link
                // before checking the activity.
                Assert.StartsWith("activity: TripCancellationActivity", WaitFor("#txt_cancel_trip_link"));
                _app.Device.Back();
                // Choosing cancel must not have filed a rebooking request.
                Assert.DoesNotContain("Rebooking Requested", _app.Device.Screen());
                _app.Device.Back();
                _app.Device.PassTime(TimeSpan.FromMinutes(16)); // the wizard shows again once its 15 minutes have passed

                // Reopened after the 16 minutes have passed, the trip shows the wizard again.
                OpenTrip("Los Angeles - San Francisco", "BF 404");
                Assert.Contains("#tvTitle \"Itinerary disruption\"", _app.Device.Screen());
                _app.Device.Tap("radioButton"); // the first choice: request rebooking
                _app.Device.Tap("btnContinue");
                var flexibility = _app.Device.Screen();
                Assert.Contains("#tvTitle \"Flexibility\"", flexibility);
                // Keeps the title of the third flexibility option, so it can be found later in the
                // support mail's server line.
                var days = System.Text.RegularExpressions.Regex.Match(flexibility, "@2:TextView #title \"([^\"]+)\"").Groups[1].Value;
                _app.Device.Tap("radioButton@2"); // the third choice
                _app.Device.Tap("arrowImage");
                _app.Device.Type("editText", "A morning flight please");
                _app.Device.Tap("btnContinue");
                // Sending the request sets the trip's status to rebooking requested.
                Assert.Contains("#txtStatusValue \"Schedule Change - Rebooking Requested\"", _app.Device.Screen());
                // Exactly one new support mail about this order, compared with the count taken
                // before the wizard.
                Assert.Equal(mails + 1, SupportMails("Rebooking request ORD-5004"));
                // The logged mail has to carry the flexibility text that was chosen.
                lock (AppFixture.ServerOutput) Assert.Contains(AppFixture.ServerOutput, l => l.Contains("Rebooking request ORD-5004") && l.Contains(days));

                // the moved flight's own screen acknowledges its change with the server: the trip drops it
                _app.Device.Tap("txtFlightTitle");
                // The moved flight's details open with a schedule-change alert.
                Assert.Contains("#screenScheduleChangeAlert_txt_Message \"The schedule of flight LAX - SFO has changed.\"", _app.Device.Screen());
                _app.Device.Tap("screenScheduleChangeAlert_btn_GotIt");
                _app.Device.Back();
                var trip = _app.Device.Screen();
                // Back on the trip, the alert box is gone and the status no longer reads "SCHEDULE
                // CHANGE".
                Assert.Contains("#screenScheduleChangeAlert_rootBox (gone)", trip);
                Assert.DoesNotContain("#tvStatus \"SCHEDULE CHANGE\"", trip);
                _app.Device.Back();
                var list = _app.Device.Screen();
                // Searches only from this trip's title onward, so a flag on a trip listed earlier
                // does not count.
                Assert.DoesNotContain("#schedule_change_label", list.Substring(list.IndexOf("\"Los Angeles - San Francisco\"", StringComparison.Ordinal)));
            }
            finally { _app.Device.SetClock(null); SignOut(); } // the network's time again for the other tests
        }

        [Fact]
        public void A_note_with_a_file_attached_is_sent_to_the_agent_and_listed()
        {
            // A unique temp file name for each run, so repeated runs do not collide.
            var file = Path.Combine(Path.GetTempPath(), "boarding-pass-" + Guid.NewGuid().ToString("N") + ".pdf");
            File.WriteAllBytes(file, new byte[] { 37, 80, 68, 70, 45, 49 });
            SignInToMyTrips();
            try
            {
                OpenTrip("New York - London - New York", "SK 500");
                // The manage-trip menu's "Get assistance" entry opens the trip's notes.
                _app.Device.Tap("btnManageTrip");
                _app.Device.Answer("Get assistance");
                // A note already on this order from the server's data.
                Assert.Contains("\"Seats 23A and 23B are confirmed for both flights.\"", _app.Device.Screen());
                _app.Device.Tap("OrderNotes_btnAddOrderNote");
                _app.Device.Tap("addAttachmentButton");
                _app.Device.Answer("Files");
                // The attachment menu's "Files" entry leaves the app through a system chooser
                // intent.
                Assert.Contains("outside the app: android.intent.action.CHOOSER", _app.Device.Screen());
                _app.Device.Choose(file); // the system's document picker returns the chosen file
                _app.Device.Type("messageEditText", "My boarding pass, please check it.");
                _app.Device.Tap("sendNoteButton");
                // The confirmation dialog is dismissed with OK before the notes list is read.
                Assert.Contains("Your note was sent.", _app.Device.Screen());
                _app.Device.Answer("OK");
                var notes = _app.Device.Screen();
                Assert.Contains("#txtContent \"My boarding pass, please check it.\"", notes);
                Assert.Matches(@"#attachmentIcon\n", notes); // the new note shows its attachment
            }
            finally { SignOut(); }
        }

        [Fact]
        public void A_photo_from_the_library_goes_with_a_note_and_opens_from_it()
        {
            var photo = Path.Combine(Path.GetTempPath(), "bag-tag-" + Guid.NewGuid().ToString("N") + ".png");
            File.WriteAllBytes(photo, Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC"));
            // Six hex characters of a GUID make the note's text unique, so its row can be found
            // again after sending.
            var text = "My bag tag " + Guid.NewGuid().ToString("N").Substring(0, 6);
            SignInToMyTrips();
            try
            {
                OpenTrip("New York - London - New York", "SK 500");
                _app.Device.Tap("btnManageTrip");
                _app.Device.Answer("Get assistance");
                _app.Device.Tap("OrderNotes_btnAddOrderNote");
                _app.Device.Tap("addAttachmentButton");
                _app.Device.Answer("Photo library");
                _app.Device.Back(); // the photo picker left without a photo: the note stays open, not busy
                var left = _app.Device.Screen();
                Assert.Contains("#messageEditText", left);
                Assert.DoesNotContain("Processing...", left);
                _app.Device.Tap("addAttachmentButton");
                _app.Device.Back(); // the menu closed without a choice: the note is not left busy when it comes back
                // Home and back into the app take the note screen through a pause and resume; it
                // must not come back busy.
                _app.Device.Home();
                _app.Device.ReturnToApp();
                Assert.DoesNotContain("Processing...", _app.Device.Screen());
                _app.Device.Tap("addAttachmentButton");
                _app.Device.Answer("Photo library");
                // The second "Photo library" choice goes out to the system chooser, like the file
                // picker above.
                Assert.Contains("outside the app: android.intent.action.CHOOSER", _app.Device.Screen());
                _app.Device.Choose(photo); // the system's photo picker returns the chosen photo
                _app.Device.Type("messageEditText", text);
                _app.Device.Tap("sendNoteButton");
                // Sending with a photo can take longer, so the test waits for the confirmation.
                WaitFor("Your note was sent.");
                _app.Device.Answer("OK");
                var notes = _app.Device.Screen();
                // Opens the sent note by finding the row that holds the unique text.
                _app.Device.TapItem("OrderNotes_recyclerView", AppFixture.ItemWith(notes, "OrderNotes_recyclerView", text));
                // The note shows the attachment under the photo's file name.
                Assert.Contains("\"" + Path.GetFileName(photo) + "\"", _app.Device.Screen());
                _app.Device.Tap("previewImage");
                // Answering "Open" on the preview's dialog shows the image viewer.
                _app.Device.Answer("Open");
                Assert.StartsWith("activity: ImageViewerActivity", _app.Device.Screen());
                Assert.Contains("#photoImage", _app.Device.Screen());
            }
            finally { SignOut(); }
        }

        [Fact]
        public void Sharing_a_trip_refuses_a_wrong_email_then_shares_it()
        {
            SignInToMyTrips();
            try
            {
                OpenTrip("New York - London - New York", "SK 500");
                _app.Device.Tap("btnManageTrip");
                _app.Device.Answer("Share your trip");
                // An address with no "@" in it.
                _app.Device.Type("fld_emails", "mom-at-example.com");
                _app.Device.Tap("btn_share");
                var refused = _app.Device.Screen();
                // The field box shows an error text and no dialog opens.
                Assert.Matches("#box_emails error \"[^\"]+\"", refused);
                Assert.DoesNotContain("dialog:", refused);

                // Two addresses separated by a comma are accepted together.
                _app.Device.Type("fld_emails", "mom@example.com, dad@example.com");
                _app.Device.Tap("btn_share");
                Assert.Contains("The trip has been successfully shared!", _app.Device.Screen());
                _app.Device.Answer("OK");
                // After OK, the app is back on the trip details.
                Assert.StartsWith("activity: TripDetailsActivity", _app.Device.Screen());
            }
            finally { SignOut(); }
        }
    

        [Fact]
        public void A_booking_of_today_is_voided_after_the_password_is_entered_again()
        {
            SignInToMyTrips();
            try
            {
                // OpenTrip returns the trip's screen, checked here to be the booking of today.
                Assert.Contains("#txtOrderNumberValue \"ORD-5002\"", OpenTrip("New York - Chicago", "NW 110"));
                _app.Device.Tap("btnManageTrip");
                _app.Device.Answer("Reservation Are Cancelled!");
                Assert.Contains("#txt_flight_cancellation_message \"Your booking can be voided.\"", _app.Device.Screen());
                _app.Device.Tap("txt_cancel_trip_link");
                // A wrong password first: the app must refuse it with a dialog.
                _app.Device.Type("edit_password", "Trav3ler!wrong");
                _app.Device.Tap("btn_cancel_trip");
                Assert.Contains("Password is not valid.", _app.Device.Screen());
                _app.Device.Answer("OK");
                _app.Device.Type("edit_password", "Trav3ler!pass");
                _app.Device.Tap("btn_cancel_trip");
                // the server pushes the cancellation to the owner's phone: the app shows it over the confirmation and tells the server it came
                Assert.Contains("buttons: positive \"Open\"", WaitFor("dialog: AlertDialog \"Your booking has been cancelled\""));
                // The fixture confirms that the last push the device received was the cancellation
                // push.
                Assert.True(AppFixture.LastPushReceived("OrderReservationCancelled"));
                // Cancel dismisses the push dialog and uncovers the void confirmation under it.
                _app.Device.Answer("Cancel");
                Assert.Contains("Your reservation has been successfully voided", _app.Device.Screen());
                _app.Device.Answer("Ok");

                // Goes from the main screen through the search tab to My trips, so the list is
                // built again.
                _app.BackToMain();
                _app.Device.Tap("toolbarSearchIcon");
                _app.Device.Tap("toolbarMyTripsIcon");
                _app.Device.TapItem("m_tabLayout", 3);
                // The voided booking now appears on the cancelled tab.
                Assert.Contains("\"New York - Chicago\"", _app.Device.Screen());
            }
            finally { SignOut(); }
        }
    

        /// <summary>
        /// Counts support mails whose server line has the subject. The log builds up across tests,
        /// so each test compares against a count it took first.
        /// </summary>
        static int SupportMails(string about) { lock (AppFixture.ServerOutput) return AppFixture.ServerOutput.Count(l => l.StartsWith("mail to support:") && l.Contains(about)); }

        [Fact]
        public void Cancelling_opens_the_waiver_page_of_a_waived_trip_and_mails_support_when_a_fare_cannot_be_cancelled()
        {
            SignInToMyTrips();
            try
            {
                // Baseline for the failure mail that this test expects to cause.
                var mails = SupportMails("OrderCancellationFailAlert for ORD-5003");
                OpenTrip("Miami - Los Angeles - Miami", "BF 402");
                _app.Device.Tap("btnManageTrip");
                _app.Device.Answer("Reservation Are Cancelled!");
                _app.Device.Tap("txt_cancel_trip_link");
                _app.Device.Type("edit_password", "Trav3ler!pass");
                _app.Device.Tap("btn_cancel_trip");
                // The cancellation of this fare fails with a generic error dialog.
                Assert.Contains("message: Something went wrong. Please try again.", _app.Device.Screen());
                _app.Device.Answer("Ok");
                Assert.True(SpinWait.SpinUntil(() => SupportMails("OrderCancellationFailAlert for ORD-5003") > mails, 5000)); // the non-refundable fare stays booked
                // Returns to My trips to open the other trip.
                BackToMyTrips();

                OpenTrip("New York - London - New York", "SK 500");
                _app.Device.Tap("btnManageTrip");
                _app.Device.Answer("Reservation Are Cancelled!");
                Assert.Matches(@"#browser_view url \S+/Profile/Trip/ORD-5001/Cancel", _app.Device.Screen()); // the waiver page
            }
            finally { SignOut(); }
        }

        [Fact]
        public void Changing_dates_shows_the_fare_rules_refuses_the_booked_dates_and_checks_out_new_flights()
        {
            SignInToMyTrips();
            try
            {
                // The change-dates flow opens with its requirements screen.
                OpenTrip("Miami - Los Angeles - Miami", "BF 402");
                _app.Device.Tap("btnChangeDates");
                Assert.Contains("#tv_title \"Change Requirements\"", _app.Device.Screen());
                // The overflow menu leads to the order's fare rules.
                _app.Device.Tap("ib_more"); // the order's fare rules
                _app.Device.Answer("Rules");
                Assert.Contains("#txt_item_airline_name \"Bluefin Air\"", _app.Device.Screen());
                _app.Device.Back();
                // Continues to the flight search, filled in with the booked route and dates.
                _app.Device.Tap("btn_continue");
                var search = _app.Device.Screen();
                Assert.Contains("#item_flight_search_mc_flight_departure_value \"Miami (MIA)\"", search);
                _app.Device.Tap("btnSearchFlights");
                // Searching the unchanged dates is refused with a dialog.
                Assert.Contains("The new dates are the same as the booked dates.", _app.Device.Screen());
                _app.Device.Answer("OK");

                _app.Device.Tap("item_flight_search_mc_flight_date_return_value");
                // New dates 31 and 38 days from today, picked as a range from the return field.
                var days = new[] { DateTime.Today.AddDays(31), DateTime.Today.AddDays(38) };
                _app.PickDays(days);
                _app.Device.Tap("btn_continue");
                _app.Device.Tap("btnSearchFlights");
                // The per-leg results screen starts with the outbound leg.
                Assert.Contains("ExchangeResultsRtPerLegFragment", WaitFor("#txt_title_selected_leg \"SELECT AN OUTBOUND FLIGHT\""));
                _app.Device.TapItem("recycler_results", 0);
                // The first outbound result is the booked flight number.
                Assert.Contains("#txt_flight_number \"BF402\"", _app.Device.Screen());
                _app.Device.Tap("btn_booking"); // continue with the outbound flight to the return flights
                _app.Device.TapItem("recycler_results", 0);
                var offer = WaitFor("ExchangeItineraryOfferDetailsFragment");
                Assert.Contains("#txt_selected_steps \"2 of 2 flights selected\"", offer);
                // The return day in "MMM d" with the invariant culture; for a return on 9 March,
                // for example, the text is "Mar 9".
                Assert.Contains("#txt_flight_source_day \"" + days[1].ToString("MMM d", System.Globalization.CultureInfo.InvariantCulture) + "\"", offer);
                _app.Device.Tap("btn_continue");
                Assert.Matches(@"#browser_view url \S+/Checkout/Mobile/", _app.Device.Screen()); // the exchange is paid on the web checkout
                _app.Device.Back();
                _app.Device.Answer("Yes"); // leave the checkout

                BackToMyTrips();
                OpenTrip("New York - London - New York", "SK 500"); // an adult and a child, who has a fare of its own
                _app.Device.Tap("btnChangeDates");
                _app.Device.Tap("btn_continue");
                _app.Device.Tap("item_flight_search_mc_flight_date_return_value");
                // The same day picking, passing the two days as separate arguments, here 15 and 22
                // days ahead.
                _app.PickDays(DateTime.Today.AddDays(15), DateTime.Today.AddDays(22));
                _app.Device.Tap("btn_continue");
                _app.Device.Tap("btnSearchFlights");
                // Waits for results showing a price total, then taps the first result whose dump
                // has one.
                _app.Device.TapItem("recycler_results", AppFixture.ItemWith(WaitFor("#txtPriceTotal \""), "recycler_results", "#txtPriceTotal \"")); // a flight that costs more
                _app.Device.Tap("btn_booking");
                var returns = _app.Device.Screen();
                // Takes the dollar amount before the escaped newline of the first return's total;
                // for a dump holding "$1,234\n…" the capture is "$1,234".
                var total = Regex.Match(returns, @"#txtPriceTotal ""(\$[0-9,]+)\\n").Groups[1].Value;
                // Taps the return result with exactly that total, so the offer can be compared
                // with it.
                _app.Device.TapItem("recycler_results", AppFixture.ItemWith(returns, "recycler_results", "#txtPriceTotal \"" + total + "\\n"));
                Assert.Contains("#txt_price_total \"Total amount " + total + "\"", WaitFor("ExchangeItineraryOfferDetailsFragment")); // the results' total is the offer's
            }
            finally { SignOut(); }
        }
    

        [Fact]
        public void The_exchange_faq_comes_in_english_on_a_phone_in_english_with_a_german_region()
        {
            SignInToMyTrips();
            try
            {
                // English language with a German region; the finally block sets the locale back to
                // en-US.
                _app.Device.SetLocale("en-DE");
                OpenTrip("Miami - Los Angeles - Miami", "BF 402");
                _app.Device.Tap("btnChangeDates");
                _app.Device.Tap("ib_more");
                _app.Device.Answer("Exchange FAQ");
                // Waits for the FAQ text to load, then checks the whole sentence.
                Assert.Contains("Most tickets can be changed before departure.", WaitFor("Most tickets"));
            }
            finally { _app.Device.SetLocale("en-US"); SignOut(); }
        }

        [Fact]
        public void A_flight_ahead_reminds_of_its_review_and_a_flown_ones_review_takes_camera_and_gallery_photos_and_edits_one()
        {
            SignInToMyTrips();
            try
            {
                OpenTrip("New York - London - New York", "SK 500");
                _app.Device.Tap("txtFlightTitle");
                _app.Device.Tap("btnChangeReview");
                Assert.Matches("dialog: AlertDialog \"Dormevel\"\n  message: .+", _app.Device.Screen()); // the review reminder
                // From the main screen, the past tab holds a trip whose flight has been flown.
                _app.BackToMain();
                _app.Device.Tap("toolbarMyTripsIcon");
                _app.Device.TapItem("m_tabLayout", 2);
                _app.Device.TapItem("orderRecycler", AppFixture.ItemWith(_app.Device.Screen(), "orderRecycler", "\"New York - Chicago - New York\""));
                _app.Device.Tap("txtFlightTitle");
                _app.Device.Tap("btnChangeReview");
                // An intro step with #btnIllHelp is passed when it shows.
                if (_app.Device.Screen().Contains("#btnIllHelp")) _app.Device.Tap("btnIllHelp");
                _app.Device.Tap("lblLater"); // the questions first: they make the review the photo editor reads
                _app.Device.Tap("AirlineReviewExperienceActivity_Menu_AddPhoto");
                for (var i = 0; i < 3 && _app.Device.Screen().Contains("#txtNextGotIt"); i++) _app.Device.Tap("txtNextGotIt"); // the photo tips
                _app.Device.Answer("Take with camera");
                var file = Path.Combine(Path.GetTempPath(), "review-" + Guid.NewGuid().ToString("N") + ".png");
                // The fixed Photo bytes are written as the camera's output file.
                File.WriteAllBytes(file, Photo);
                _app.Device.Choose(file); // the camera app writes its photo where the app asked
                var photos = _app.Device.Screen();
                Assert.StartsWith("activity: AirlineReviewPhotosListActivity", photos);
                // One photo in the list, still without a category.
                Assert.Contains("#rv_photos (1 items)", photos);
                Assert.Contains("#txt_category \"No category\"", photos);

                _app.Device.Tap("box_root"); // the photo's card opens its editor
                _app.Device.Type("editComment", "Roomy seat");
                _app.Device.Tap("btnDone");
                // The list shows the comment that was entered in the editor.
                Assert.Contains("#txt_comment \"Roomy seat\"", _app.Device.Screen());

                // The same file is picked from the gallery as a second photo.
                _app.Device.Tap("btn_upload_from_gallery");
                _app.Device.Choose(file);
                Assert.StartsWith("activity: AirlineReviewEditPhotoActivity", WaitFor("#editComment")); // one picked photo opens in the editor
                _app.Device.Tap("btnDone");
                // Waits until the list holds the second photo.
                Assert.Contains("#rv_photos (2 items)", WaitFor("#rv_photos (2"));

                _app.Device.Back(); // to the questions: their answers are buttons made without an id name
                // Answers are tapped by their quoted text, since these buttons have no id names.
                _app.Device.Tap("\"Very comfortable\"");
                _app.Device.Tap("CartelClub_AirlineReviewExperienceActivity_Box_Bottom_TxtNext");
                _app.Device.Tap("\"Good\"");
                _app.Device.Tap("CartelClub_AirlineReviewExperienceActivity_Box_Bottom_TxtNext");
                var thanks = _app.Device.Screen();
                Assert.StartsWith("activity: AirlineReviewThankYouActivity", thanks);
                // The last answer leads to the thank-you screen for a flown flight.
                Assert.Contains("#CartelClub_AirlineReviewThankYouActivity_TxtMessage \"Thank you for reviewing your flight! Your review helps other travelers.\"", thanks); // the flown flight's thank-you
            }
            finally { SignOut(); }
        }

        [Fact]
        public void Shared_trips_whose_flights_are_all_flown_are_each_listed_once()
        {
            // the traveler shares a second trip with the friend from her phone, besides the flight of ORD-5003 shared with him
            _app.ShareFromAnotherPhone("traveler@example.com", "Trav3ler!pass", "ORD-5001", null, "friend@example.com");
            // The friend's account, which other users have shared trips with.
            SignInToMyTrips("friend@example.com", "Fr1end!pass");
            try
            {
                // two months on all have been flown: no flight or trip widget on top, a row for each
                _app.Device.PassTime(TimeSpan.FromDays(60));
                _app.BackToMain(); // a prompt the landed flights brought is left with back
                _app.Device.Tap("toolbarSearchIcon");
                _app.Device.Tap("toolbarMyTripsIcon");
                // Tab 1 lists the trips shared with this user.
                _app.Device.TapItem("m_tabLayout", 1);
                var shared = _app.Device.Screen();
                // Collects every row title on the shared tab to check for repeats.
                var titles = Regex.Matches(shared, "#business_name \"([^\"]+)\"").Select(m => m.Groups[1].Value).ToList();
                Assert.Contains("New York - London - New York", titles);
                Assert.Contains("Miami (MIA) - Los Angeles (LAX)", titles);
                Assert.Equal(titles.Count, titles.Distinct().Count()); // the last row is the last trip, not the first one again
            }
            finally
            {
                new NotificationManager().CancelAll(); // the flown flights' reminders leave the tray, as the tests after this one expect
                // Null puts the device back on the network's time.
                _app.Device.SetClock(null);
                SignOut();
            }
        }

        /// <summary>
        /// A fixed image payload that the review test writes to a temp file for both the camera and
        /// the gallery.
        /// </summary>
        static readonly byte[] Photo = Convert.FromBase64String("iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAIAAACQd1PeAAAADElEQVR4nGP4z8AAAAMBAQDJ/pLvAAAAAElFTkSuQmCC");

        [Fact]
        public void A_trip_shared_with_me_is_viewed_muted_and_removed()
        {
            // the friend shares the flight of ORD-6001 on its own too ("Share your trip" on a flight shares its leg)
            SignInToMyTrips("friend@example.com", "Fr1end!pass");
            // The details link on the top flight widget opens that flight's details.
            _app.Device.Tap("txtSeeDetailsLink");
            // Sharing from a flight's menu shares that leg on its own, with the other account.
            _app.Device.Tap("button_main_menu");
            _app.Device.Answer("Share your trip");
            _app.Device.Type("fld_emails", "traveler@example.com");
            _app.Device.Tap("btn_share");
            _app.Device.Answer("OK");
            // The friend signs out before the other account signs in, outside the try block.
            SignOut();

            SignInToMyTrips();
            try
            {
                _app.Device.TapItem("m_tabLayout", 1);
                var shared = _app.Device.Screen();
                Assert.Contains("#txtArrivalAirportCode \"LAX\"", shared); // friend's NW 200 to Los Angeles on top, the whole ORD-6001 in a row
                // The [^\[]* gaps keep each match from crossing a "[" in the dump, so all of the
                // parts must appear within one stretch.
                Assert.Matches("#flightWidget_wrapper[^\\[]*#freeChangeView \\(gone\\)[^\\[]*#txt_maker_name \"shared by\"", shared); // the shared flight's card shows no blank waiver box
                Assert.Matches("#txtSharedByLabel \"shared by\"[^\\[]*#freeChangeView \\(gone\\)[^\\[]*#viewScheduleChange \\(gone\\)", shared); // nor does the trip's row, nor a blank schedule-change box
                // Opens the row carrying the "shared by" label, which is the whole order.
                _app.Device.TapItem("orderRecycler", AppFixture.ItemWith(shared, "orderRecycler", "#txtSharedByLabel"));
                Assert.Contains("#txtOrderNumberValue \"ORD-6001\"", _app.Device.Screen());
                // Muting from the menu turns that menu entry into "Unmute notifications".
                _app.Device.Tap("imgBtnMenu");
                _app.Device.Answer("Mute notifications");
                _app.Device.Tap("imgBtnMenu");
                Assert.Contains("\"Unmute notifications\"", _app.Device.Screen());
                _app.Device.Answer("Remove trip");
                // The confirmation answer removes the trip from the shared list.
                _app.Device.Answer("REMOVE TRIP");

                // the flight shared on its own, from its details (once the screen's first refresh, 1 s in, has made its page anew)
                _app.Device.TapItem("orderRecycler", 0);
                // Sleeps past the first refresh at about 1 s, so the menu is tapped on the page
                // that refresh made anew.
                Thread.Sleep(1500);
                _app.Device.Tap("button_main_menu");
                _app.Device.Answer("Mute notifications");
                _app.Device.Tap("button_main_menu");
                Assert.Contains("\"Unmute notifications\"", _app.Device.Screen());
                _app.Device.Answer("Remove flight");
                _app.Device.Answer("REMOVE TRIP");
                // Removing the flight returns the app to the main screen.
                Assert.StartsWith("activity: MainActivity", _app.Device.Screen());

                _app.BackToMain();
                _app.Device.Tap("toolbarSearchIcon");
                _app.Device.Tap("toolbarMyTripsIcon");
                _app.Device.TapItem("m_tabLayout", 1);
                // Neither the flight nor the trip is left on the shared tab.
                Assert.DoesNotContain("\"LAX\"", _app.Device.Screen());

                // the friend shares his flight from his phone: the server's push of the new share names him
                _app.Device.RunJobs(all: true); // the first update job ends the first launch, before which syncs raise no notifications
                // Shares the order's first flight (index 0) from another phone back with this
                // user.
                _app.ShareFromAnotherPhone("friend@example.com", "Fr1end!pass", "ORD-6001", 0, "traveler@example.com");
                // With the app in front, the push shows as a dialog that names the sharer and the
                // route.
                Assert.Contains("dialog: AlertDialog \"New shared flight\"\n  message: Max Friend shared a flight with you: ORD - LAX.", WaitFor("New shared flight")); // the app in front
            }
            finally { SignOut(); }
        }
    }
}
