using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Android.OS;
using Resource = Dormevel.Mobile.Droid.Resource;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.AL.Settings.Managers.Contracts;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.SL.Services.Contracts;
using Dormevel.Mobile.Core.Utils.WebClient;
using Xunit;
using Xunit.Abstractions;

namespace Dormevel.Tests.Jobs
{
    /// <summary>Issue #8: search flights from the Search tab, see and refine the results, open an offer and book it.</summary>
    [Collection("app")]
    public class SearchTests
    {
        readonly AppFixture _app;
        readonly ITestOutputHelper _out;
        public SearchTests(AppFixture app, ITestOutputHelper output) { _app = app; _out = output; }

        int _errors;

        void Main()
        {
            _errors = _app.Device.Errors.Count;
            var screen = _app.BackToMain(signOut: true);
            if (screen.Contains("#btnSkip")) { _app.Device.Tap("btnSkip"); screen = _app.Device.Screen(); }
            // the search screens are fragments of the main activity: back leads out of them to the Search tab
            for (var i = 0; i < 8 && !screen.Contains("#searchWidget"); i++) { _app.Device.Back(); screen = _app.Device.Screen(); }
        }

        /// <summary>The screen once it shows this text (the app may load behind a timer the device does not see).</summary>
        string WaitFor(string text)
        {
            var screen = _app.Device.Screen();
            for (var i = 0; i < 40 && !screen.Contains(text); i++)
            {
                if (screen.Contains("#btn_ftut_got_it")) _app.Device.Tap("btn_ftut_got_it"); // the favorites tip over an itinerary
                else if (screen.Contains("#backgroundNotify")) _app.Device.Tap("backgroundNotify"); // the results tip, shown once
                else Thread.Sleep(250);
                screen = _app.Device.Screen();
            }
            _out.WriteLine(screen);
            return screen;
        }

        string Screen() { var s = _app.Device.Screen(); _out.WriteLine(s); return s; }

        /// <summary>The first itinerary card of the results (the entry rules of another country come above those of an international search).</summary>
        int FirstCard() => AppFixture.ItemWith(_app.Device.Screen(), "recycler_results", "#txtPrice ");

        /// <summary>From the Search tab through places, calendar and passengers to the results (the spine of the other jobs).</summary>
        string SearchRoundTrip(Action loading = null)
        {
            Main();
            _app.Device.Tap("searchWidget");
            Thread.Sleep(500);
            _app.PickPlace("editOrigin", "JFK", 1);
            _app.PickPlace("editDestination", "LON", 1);
            _app.PickDays(DateTime.Today.AddDays(30), DateTime.Today.AddDays(37));
            _app.Device.Tap("btn_continue");
            Assert.Contains("#textView_passenger_adults_amount \"1\"", _app.Device.Screen());
            _app.Device.Tap("button_search_flights");
            loading?.Invoke(); // the loading screen, until the server completes the search on its second poll
            return WaitFor("#txtDepartureCode \"JFK\"");
        }

        [Fact]
        public void Round_trip_search_from_the_form_lists_the_results_under_the_price_prediction()
        {
            var screen = SearchRoundTrip();
            Assert.Contains("SearchResultsRtPerLegFragment", screen);
            Assert.Contains("#txtRoute \"New York - London\"", screen);
            // Skyline Atlantic waives its change fees: its cards and the banner say so; London's entry rules are a tap away
            Assert.Contains("#txtTitle \"BOOK WITH CONFIDENCE\"", screen);
            Assert.Contains("#title \"BOOK WITH CONFIDENCE!\"", screen);
            Assert.Contains("#subtitleTextView \"Check latest destination entry rules\"", screen);
            Assert.Contains("#txtDepartureCode \"JFK\"", screen);
            // the price prediction the server made from its fares over the days around today, drawn by the chart builder
            screen = WaitFor("#txtPredictMinPrice \"$");
            Assert.Matches("#txtPredictAdvice \"(BUY NOW|WAIT)\"", screen);
            var chart = System.Text.RegularExpressions.Regex.Matches(screen.Substring(screen.IndexOf("#results_chart_view_brief")), "series [01]: (.*)")
                .Select(m => m.Groups[1].Value.Split(", ").Select(p => (Day: p.Split(' ')[0], Price: double.Parse(p.Split(' ')[1], System.Globalization.CultureInfo.InvariantCulture))).ToList()).ToList();
            var today = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Equal(8, chart[0].Count); // the week before, up to today
            Assert.Equal(today, chart[0].Last().Day);
            Assert.Equal(8, chart[1].Count); // from today, the week ahead
            Assert.Equal(today, chart[1].First().Day);
            var low = chart.SelectMany(c => c).Min(p => p.Price);
            Assert.Contains("#txtPredictMinPrice \"$" + low.ToString("N0", System.Globalization.CultureInfo.InvariantCulture) + "\"", screen);
            // the outbound chosen, back from the return flights to choose again
            _app.Device.TapItem("recycler_results", FirstCard());
            WaitFor("#btn_booking");
            _app.Device.Tap("btn_booking");
            WaitFor("#txtDepartureCode \"LHR\"");
            _app.Device.Back();
            Screen();
            _app.Device.Back();
            Assert.Contains("#txt_title_selected_leg \"SELECT AN OUTBOUND FLIGHT\"", WaitFor("#txtDepartureCode \"JFK\""));
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        [Fact]
        public void Offer_details_and_booking_open_the_checkout_in_the_web_view_and_a_purchase_reminder_resumes_it()
        {
            var price = System.Text.RegularExpressions.Regex.Match(SearchRoundTrip(), "#txtPrice \"(\\$[0-9,]+)\"").Groups[1].Value; // the best price, the store's fares of the day
            _app.Device.TapItem("recycler_results", FirstCard());
            WaitFor("#btn_booking");
            _app.Device.Tap("btn_booking");
            WaitFor("#txtPrice \"+ $0\""); // the return flights, priced on top of the outbound
            _app.Device.TapItem("recycler_results", FirstCard());
            WaitFor("#btn_booking");
            _app.Device.Tap("btn_booking");
            var offer = WaitFor("#routeText \"London - New York\"");
            Assert.Contains("OfferDetailsForPerLegFragment", offer);
            Assert.Contains("#title \"BOOK WITH CONFIDENCE!\"", offer);
            Assert.Contains("#subtitleTextView \"Check latest entry and transit rules\"", offer);
            Assert.Contains("#txt_price_per_person \"" + price + "\"", offer);
            _app.Device.Tap("action_view_breakdown_screen");
            Assert.Contains("#txtTitle \"Price breakdown\"", WaitFor("#txtTotal \"" + price));
            _app.Device.Back();
            WaitFor("OfferDetailsForPerLegFragment");

            _app.Device.Tap("btn_continue");
            // one who signed in before on this device is offered the weak sign-in first (its saved email may be empty): "change" leads to every way in
            var asked = Screen();
            for (var i = 0; i < 40 && !asked.Contains("#btnSignIn") && !asked.Contains("WeakSignInFragment"); i++) { Thread.Sleep(250); asked = Screen(); }
            if (asked.Contains("WeakSignInFragment")) _app.Device.Tap("TextChange");
            WaitFor("#btnSignIn");
            _app.Device.Tap("btnSignIn");
            WaitFor("#fldEmail");
            _app.Device.Type("fldEmail", "traveler@example.com");
            _app.Device.Type("fldPassword", "Trav3ler!pass");
            _app.Device.Tap("btnSignIn");
            var web = WaitFor("activity: WebActivity");
            var reservation = System.Text.RegularExpressions.Regex.Match(web, "/Checkout/Mobile/(R[0-9a-f]+)").Groups[1].Value;
            _app.Device.Back();
            _app.Device.Answer("Yes"); // leaves the checkout
            // the booking left unfinished: the server's purchase reminder (10 s after the reservation) brings its itinerary back
            Assert.True(SpinWait.SpinUntil(() => _app.Device.Screen().Contains("dialog: AlertDialog \"Book early\""), 20000));
            string Day(int d) => DateTime.Today.AddDays(d).ToString("MMM d", System.Globalization.CultureInfo.InvariantCulture);
            lock (AppFixture.ServerOutput) Assert.Contains(AppFixture.ServerOutput, l => l.Contains("PurchaseReminder to U1001_V3-7") && l.Contains("New York - London, " + Day(30) + " - " + Day(37) + ": $"));
            _app.Device.Answer("positive");
            var resumed = WaitFor("#routeText \"London - New York\"");
            App.IoCContainer.Resolve<IAuthenticationManager>().Logout().Wait();
            Assert.Matches("WebView #browser_view url https://[^ ]+/Checkout/Mobile/R[0-9a-f]+\\?[^ ]*AuthToken=", web);
            Assert.Contains(Android.Webkit.WebView.LoadedUrls, u => u.Contains("/Checkout/Mobile/"));
            Assert.Contains("ReservationItineraryDetailsFragment", resumed);
            lock (AppFixture.ServerOutput) Assert.Contains("GET /api/v2/Search/ContinueReservation/" + reservation + "/ -> 200", AppFixture.ServerOutput); // the reminder's reservation
            Assert.Contains("#txt_toolbar_title \"YOUR ITINERARY\"", resumed);
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        /// <summary>A one-way search from New York to the city typed, the given days from today, to its results.</summary>
        string SearchOneWay(string to, int days, string cabin = null)
        {
            Main();
            _app.OneWayForm("JFK", 1, to, 1, DateTime.Today.AddDays(days));
            _app.Device.Tap("btn_continue");
            WaitFor("#button_search_flights");
            if (cabin != null) _app.Device.Tap(cabin);
            _app.Device.Tap("button_search_flights");
            return WaitFor("#txtDepartureCode \"JFK\"");
        }

        [Fact]
        public void One_way_search_lists_its_flights_sorted_and_filtered_on_the_device()
        {
            var screen = SearchOneWay("LON", 20);
            Assert.Contains("#txtRoute \"New York - London\"", screen);
            Assert.Contains("#txtStopsCount \"1 stop\"", WaitFor("#txtStopsCount \"1 stop\"")); // the legs of each card are bound as it lays out

            _app.Device.Tap("buttonSort");
            Assert.Contains("items: [0] Best price (checked), [1] Best value, [2] Duration", Screen());
            _app.Device.Answer("Duration");
            _app.Device.Tap("buttonSort");
            Assert.Contains("[2] Duration (checked)", Screen());
            _app.Device.Back();
            _app.Device.Tap("buttonFilters");
            var filters = WaitFor("TAILOR YOUR SEARCH");
            Assert.Contains("#tv_filter_description \"All stop options are shown\"", filters);
            _app.Device.TapItem("content_view", 2); // STOPS (the filter lists are made in code, without an id)
            _app.Device.TapItem("content_view", 0); // Non-Stop only
            _app.Device.Tap("btn_done");
            Assert.Contains("#tv_filter_description \"Non-Stop\"", WaitFor("TAILOR YOUR SEARCH"));
            _app.Device.Tap("btn_done");
            var filtered = WaitFor("#buttonFilters \"1 FILTER\"");
            Assert.Contains("#txtStopsCount \"Nonstop\"", filtered);
            Assert.DoesNotContain("\"1 stop\"", filtered);
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        [Fact]
        public void Multi_city_search_from_the_form_lists_the_flights_of_each_leg_in_turn()
        {
            Main();
            _app.Device.Tap("multicityButton");
            _app.Device.Tap("item_flight_search_mc_flight_departure_value");
            _app.PickPlace("editOrigin", "JFK", 1);
            _app.PickPlace("editDestination", "LON", 1);
            _app.PickDays(DateTime.Today.AddDays(25));
            _app.Device.Tap("btn_continue");
            _app.Device.Tap("item_flight_search_mc_flight_departure_value@1"); // the second flight's card
            _app.PickPlace("editOrigin", "LHR", 0);
            _app.PickPlace("editDestination", "PAR", 1);
            _app.PickDays(DateTime.Today.AddDays(32));
            _app.Device.Tap("btn_continue");
            Assert.Contains("#item_flight_search_mc_flight_collapsed_title \"London (LON) - Paris (CDG)\"", Screen());
            _app.Device.Tap("btnSearchFlights");
            var first = WaitFor("#txtDepartureCode \"JFK\"");
            Assert.Contains("SearchResultsMcPerLegFragment", first);
            var price = System.Text.RegularExpressions.Regex.Match(first, "#txtPrice \"(\\$[0-9,]+)\"").Groups[1].Value;
            Assert.Contains("#txtRoute \"JFK - LHR, LON - CDG\"", first);
            Assert.Contains("#txt_current_step \"1\"", first);
            _app.Device.TapItem("recycler_results", FirstCard());
            WaitFor("#btn_booking");
            _app.Device.Tap("btn_booking");
            var second = WaitFor("#txtDepartureCode \"LHR\"");
            Assert.Contains("#txt_current_step \"2\"", second);
            Assert.Contains("#txtArrivalCode \"CDG\"", second);
            _app.Device.TapItem("recycler_results", FirstCard());
            WaitFor("#btn_booking");
            _app.Device.Tap("btn_booking");
            var offer = WaitFor("#routeText \"London - Paris\"");
            Assert.Contains("ItineraryOfferDetailsFragment", offer);
            Assert.Contains("#txt_selected_steps \"2 of 2 flights selected\"", offer);
            Assert.Contains("#txt_price_per_person \"" + price + "\"", offer);
            // the leg chosen last flashes: its rows (under the confidence and entry rules banners) end on the cell colour
            Assert.True(SpinWait.SpinUntil(() => Looper.MainLooper.Invoke(() => ((AndroidX.RecyclerView.Widget.RecyclerView)_app.Device.Find("recycler_view"))
                .FindViewHolderForAdapterPosition(5).ItemView.FindViewById(Resource.Id.backgroundContainer).Background is Android.Graphics.Drawables.ColorDrawable), 5000));
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        [Fact]
        public void The_alternative_dates_calendar_shows_the_prices_around_the_date_and_searches_the_day_chosen()
        {
            SearchOneWay("LON", 20);
            _app.Device.Tap("btnBottom"); // "View More" of the alternative-date card
            var calendar = WaitFor("#labelPriceValue");
            Assert.Contains("#txtTitle \"Alternative dates\"", calendar);
            Assert.Equal(7, System.Text.RegularExpressions.Regex.Matches(calendar, "#labelPriceValue \"\\$[0-9,]+\"").Count);
            var day = DateTime.Today.AddDays(22); // the week runs from three days before the date to three after
            _app.TapIn("flexWeekContainer", 5, Resource.Id.root);
            _app.Device.Tap("btnDone");
            var results = WaitFor("#txtDates \"" + day.ToString("MMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture) + "\"");
            Assert.Contains("#txtDepartureAlt \"" + day.ToString("ddd, MMM d", System.Globalization.CultureInfo.InvariantCulture) + "\"", results);

            // choices that the day chosen no longer offers are let go: from Newark to San Francisco flies a weekday non-stop alone
            Main();
            var wednesday = FirstFrom20DaysOn(DayOfWeek.Wednesday);
            _app.OneWayForm("NYC", 0, "SFO", 1, wednesday);
            _app.Device.Tap("btn_continue");
            WaitFor("#button_search_flights");
            _app.Device.Tap("button_search_flights");
            WaitFor("#txtDepartureCode \"EWR\"");
            foreach (var (kind, row) in new[] { (2, "1 Stop"), (3, "Overnights"), (1, "New York (EWR)") })
            {
                _app.Device.TapItem("content_view", AppFixture.ItemWith(OpenFilter(kind), "content_view\n", "#tv_title \"" + row + "\""));
                _app.Device.Tap("btn_done");
                WaitFor("TAILOR YOUR SEARCH");
                _app.Device.Tap("btn_done");
            }
            WaitFor("#buttonFilters \"3 FILTERS\"");
            _app.Device.Tap("btnBottom");
            WaitFor("#labelPriceValue");
            _app.TapIn("flexWeekContainer", 4, Resource.Id.root); // Thursday
            _app.Device.Tap("btnDone");
            var thursday = WaitFor("#buttonFilters \"1 FILTER\""); // the airport alone
            Assert.Contains("#buttonFilters \"1 FILTER\"", thursday);
            Assert.Contains("#txtDates \"" + wednesday.AddDays(1).ToString("MMM d, yyyy", System.Globalization.CultureInfo.InvariantCulture) + "\"", thursday);
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        [Fact]
        public void An_offer_opens_its_fare_rules_and_the_standard_baggage_rules_of_a_carrier_without_its_own_page()
        {
            SearchOneWay("MIA", 20);
            _app.Device.TapItem("recycler_results", 0);
            var offer = WaitFor("#txt_fare_basis"); // the booking details come with the repriced itinerary
            Assert.Contains("#txt_flight_number \"BF401\"", offer);
            _app.Device.Tap("action_view_fare_rules");
            var rules = WaitFor("#txt_item_airline_name");
            Assert.Contains("#txt_item_airline_name \"Bluefin Air\"", rules);
            // a search carries no exchange: the blocks are the fare's own and its penalties rule reads as the airline gives it
            Assert.Matches("#txt_panel_title \"Cancellation\"\\s+(@\\d+:)?TextView #txt_panel_value \"Non-refundable\"", rules);
            Assert.Matches("#txt_panel_title \"Changes\"\\s+(@\\d+:)?TextView #txt_panel_value \"Free\"", rules);
            _app.Device.Tap("btn_item_expand");
            Assert.Contains("#txt_item_rule_details \"Non-refundable. Taxes are refunded on cancellation.\"", Screen());
            _app.Device.Back();
            WaitFor("#img_expand");
            _app.Device.Tap("img_expand");
            _app.Device.Tap("chevronButton"); // the checked baggage's rules
            var baggage = WaitFor("BaggageRulesFragment");
            Assert.Contains("#txt_pageTitle \"Standard Baggage Rules\"", baggage);
            Assert.Contains("WebView #web_page_html_content url file:///android_asset/baggage-rules.html", baggage);
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        /// <summary>The prices and checked bags (none when the label is gone) of the cards of a list, in order.</summary>
        static List<(int Price, int Bags)> Cards(string screen, string list) => System.Text.RegularExpressions.Regex
            .Matches(screen.Substring(screen.IndexOf("#" + list + " ")), "#txtPrice \"\\$([0-9,]+)\"[\\s\\S]*?#txtCheckedBaggage (?:\"([0-9]+)|\\(gone\\))")
            .Select(m => (int.Parse(m.Groups[1].Value.Replace(",", "")), m.Groups[2].Success ? int.Parse(m.Groups[2].Value) : 0)).ToList();

        [Fact]
        public void A_round_trip_offers_its_bag_bundle_as_baggage_options_per_leg_and_as_a_similar_flight_in_the_package_layout()
        {
            // per leg: the cheapest outbound offers the same flights with one more bag on each, for the bag fees on top
            SearchRoundTrip();
            var button = System.Text.RegularExpressions.Regex.Match(WaitFor("#btnBottom \""), "#btnBottom \"(Add more baggage later|Baggage options) \\$([0-9]+)\"");
            Assert.True(button.Success);
            _app.TapIn("recycler_results", FirstCard(), Resource.Id.btnBottom);
            var options = Cards(WaitFor("#txt_title \"Baggage options\""), "recycler_view");
            var bundle = options.Single(o => o.Bags == options[0].Bags + 1); // the selected outbound first, then the fares with more bags
            Assert.Equal(int.Parse(button.Groups[2].Value), bundle.Price - options[0].Price);

            // in the package layout the bundle is a similar flight of its fare
            var settings = App.IoCContainer.Resolve<IAppSettingsManager>();
            var kept = settings.GetSettings();
            try
            {
                kept.IsPackageSearchResults = true;
                settings.UpdateSettings(kept);
                SearchRoundTrip();
                WaitFor("#btnBottom \"Similar flights\"");
                var card = Looper.MainLooper.Invoke(() =>
                {
                    var list = (AndroidX.RecyclerView.Widget.RecyclerView)_app.Device.Find("recycler_results");
                    return Enumerable.Range(0, list.GetAdapter().ItemCount).First(n => list.FindViewHolderForAdapterPosition(n).ItemView
                        .FindViewById<Android.Widget.TextView>(Resource.Id.btnBottom)?.Text == "Similar flights");
                });
                _app.TapIn("recycler_results", card, Resource.Id.btnBottom);
                var similar = WaitFor("SimilarFlightsFragment");
                var fares = Cards(similar, "recycler_view");
                Assert.Contains(fares.Skip(1), f => f.Bags == fares[0].Bags + 1 && f.Price > fares[0].Price);
            }
            finally
            {
                kept.IsPackageSearchResults = false;
                settings.UpdateSettings(kept);
            }
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        [Fact]
        public void The_form_refuses_the_same_origin_and_destination()
        {
            Main();
            _app.Device.Tap("searchWidget");
            Thread.Sleep(500);
            _app.PickPlace("editOrigin", "JFK", 1);
            _app.PickPlace("editDestination", "JFK", 1);
            var screen = _app.Device.Screen();
            Assert.Contains("dialog: AlertDialog \"Please check your search\"", screen);
            Assert.Contains("message: Origin and destination cannot be the same.", screen);
            _app.Device.Answer("OK");
            Assert.Contains("LocationInputFragment", _app.Device.Screen());
        }

        [Fact]
        public void Passengers_edited_on_the_loading_screen_rerun_the_search_for_them()
        {
            string progress = null, cancelled = null, saved = null;
            // the server completes a search two seconds after its first poll: the editor is driven at once, on the UI thread
            SearchRoundTrip(() => Looper.MainLooper.Invoke(() =>
            {
                string Text(string id) => ((Android.Widget.TextView)_app.Device.Find(id)).Text;
                string Tap(params string[] ids)
                {
                    foreach (var id in ids) _app.Device.Find(id).PerformClick();
                    return Text("txtPassengersSummary") + " " + Text("txtPassengers");
                }
                progress = Text("txtProgress");
                cancelled = Tap("btnPassengersEdit", "btnPassengersAdultsAdd", "btnPassengersCancel");
                saved = Tap("btnPassengersEdit", "btnPassengersAdultsAdd", "btnPassengersChange");
            }));
            Assert.Equal("50%", progress); // the first poll's
            Assert.Equal("1 adults, 0 children, 0 infants x 1", cancelled);
            Assert.Equal("2 adults, 0 children, 0 infants x 2", saved);
            Assert.Contains("#txtPassengers \"x 2\"", WaitFor("SearchResultsRtPerLegFragment"));
            // the search the results come from was made on the server for two
            var key = App.IoCContainer.Resolve<ISearchResultsManager>().CacheKey;
            var prices = App.IoCContainer.Resolve<ISearchService>().AirItinerarySearchProgress(key, SearchResultsType.PerLeg, RequestPriority.UserInitiated).Result.Result.Itineraries[0].Prices;
            decimal Price(PriceApplicabilityNativeApiModel a) => prices.Single(p => p.Applicability == a).Amount;
            Assert.Equal(2 * Price(PriceApplicabilityNativeApiModel.PerFirstADTPax), Price(PriceApplicabilityNativeApiModel.TotalAllPax));
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        [Fact]
        public void An_offer_shows_the_tooltips_of_its_overnight_layover_and_of_its_departure_airport()
        {
            // the evening flight to Chicago connects to Los Angeles the next morning (a connection through London brings the entry rules banner over the cards)
            SearchOneWay("LAX", 20);
            WaitFor("#imgOvernight\n");
            _app.Device.TapItem("recycler_results", Looper.MainLooper.Invoke(() =>
            {
                var list = (AndroidX.RecyclerView.Widget.RecyclerView)_app.Device.Find("recycler_results");
                return Enumerable.Range(0, list.GetAdapter().ItemCount).First(n => list.FindViewHolderForAdapterPosition(n).ItemView
                    .FindViewById(Resource.Id.imgOvernight)?.Visibility == Android.Views.ViewStates.Visible);
            }));
            var layover = System.Text.RegularExpressions.Regex.Match(WaitFor("#txtLayoverDesc"), "#txtLayoverDesc \"(.+)\"\\s+TextView #txtLayoverLocation \"(.+)\"");
            Assert.EndsWith("overnight layover", layover.Groups[1].Value);
            _app.Device.Tap("txtLayoverDesc");
            var tip = Screen();
            Assert.Contains("popup:\n  TextView #headerText \"" + layover.Groups[1].Value + " " + layover.Groups[2].Value + "\"\n  TextView #contentText \"This layover is overnight.\"", tip);
            _app.Device.Back();
            Assert.DoesNotContain("popup:", Screen());
            _app.Device.Tap("txt_location_flight_source"); // the first flight's departure
            Assert.Contains("popup:\n  TextView #headerText \"John F. Kennedy International (JFK)\"\n  TextView #contentText \"New York, NY, United States", Screen());
            Assert.Empty(_app.Device.Errors.Skip(_errors));
            Main();
        }

        [Fact]
        public void A_business_offer_on_another_date_shows_its_highlights_and_amenities_and_warns_of_the_date_before_it_goes_on()
        {
            var results = SearchOneWay("LON", 20, "checkbox_business"); // the server gives more legroom in business and first
            var alt = AppFixture.ItemWith(results, "recycler_results", "\"ALTERNATIVE DATE\"");
            _app.Device.TapItem("recycler_results", alt);
            var offer = WaitFor("#txt_fare_basis");
            Assert.Contains("#txt_toolbar_title \"ALTERNATIVE DATE\"", offer);
            Assert.Matches("#hightLightsContainer\\s+(@\\d+:)?TextView \"LEGSPACE\"", offer);
            _app.Device.Tap("hightLightsContainer");
            var highlights = Screen();
            Assert.Contains("HighlightsInfoFragment", highlights);
            Assert.Contains("#txtHeaderTitle \"Legspace\"", highlights);
            _app.Device.Tap("buttonOk");
            _app.Device.Tap("img_expand");
            var amenities = Screen();
            Assert.DoesNotContain("HighlightsInfoFragment", amenities);
            Assert.Matches("#expandedAmenityTitle \"Checked baggage\"\\s+(@\\d+:)?WrapWidthTextView #expandedAmenityLabel \"Included for one passenger.\"", amenities);
            Assert.Matches("#expandedAmenityTitle \"Seats\"\\s+(@\\d+:)?WrapWidthTextView #expandedAmenityLabel \"Seat type is undefined \\(60″\\)", amenities); // the business pitch
            // the itinerary is on other dates than searched: a warning first, whose cancel leads back to the results
            _app.Device.Tap("btn_continue");
            Assert.Contains("#txtHeaderTitle \"Different dates\"", Screen());
            _app.Device.Tap("buttonLeft");
            _app.Device.TapItem("recycler_results", AppFixture.ItemWith(WaitFor("SearchResultsPackageFragment"), "recycler_results", "\"ALTERNATIVE DATE\""));
            WaitFor("#txt_fare_basis");
            _app.Device.Tap("btn_continue");
            Assert.Contains("#txtHeaderTitle \"Different dates\"", Screen());
            _app.Device.Tap("buttonRight");
            var asked = Screen();
            for (var i = 0; i < 40 && !asked.Contains("#btnSignIn") && !asked.Contains("WeakSignInFragment"); i++) { Thread.Sleep(250); asked = Screen(); }
            Assert.Matches("#btnSignIn|WeakSignInFragment", asked); // booking asks to sign in
            Assert.Empty(_app.Device.Errors.Skip(_errors));
            Main();
        }

        /// <summary>The itinerary cards of the results (not the alternative date's): departure, airline, overnight; price; minutes.</summary>
        static List<(string Card, int Price, int Minutes)> Flights(string screen) => System.Text.RegularExpressions.Regex.Matches(screen.Substring(screen.IndexOf("#recycler_results")),
            "#txtTitle \"([^\"]*)\"[\\s\\S]*?#txtPrice \"\\$([0-9,]+)\"[\\s\\S]*?#txtDepartureCode \"(\\w+)\"[\\s\\S]*?#txtDepartureTime \"([^\"]+)\"\\s+\\S+ #txtDepartureAmPm \"(\\w+)\"" +
            "[\\s\\S]*?#txtFlightDuration \"(\\d+)h(?: (\\d+)m)?\"[\\s\\S]*?#txtAirlineCode \"(\\w+)\"[\\s\\S]*?#imgOvernight( \\(gone\\))?\n")
            .Where(m => m.Groups[1].Value != "ALTERNATIVE DATE")
            .Select(m => ($"{m.Groups[3]} {m.Groups[4]} {m.Groups[5]} {m.Groups[8]}" + (m.Groups[9].Success ? "" : " overnight"),
                int.Parse(m.Groups[2].Value.Replace(",", "")), int.Parse(m.Groups[6].Value) * 60 + (m.Groups[7].Success ? int.Parse(m.Groups[7].Value) : 0))).ToList();

        /// <summary>The filters list from the results, and the screen of one filter kind from it.</summary>
        string OpenFilter(int kind = -1)
        {
            _app.Device.Tap("buttonFilters");
            var screen = WaitFor("TAILOR YOUR SEARCH");
            if (kind < 0) return screen;
            _app.Device.TapItem("content_view", kind);
            return Screen();
        }

        /// <summary>A row of a filter kind checked (its list, made in code, reached through its holder), done to the list, done to the results.</summary>
        (string List, List<string> Cards) Filter(int kind, string row)
        {
            var screen = OpenFilter(kind);
            _app.Device.TapItem("content_view", AppFixture.ItemWith(screen, "content_view\n", "#tv_title \"" + row + "\""));
            Assert.Contains("ImageView #iv_check\n", Screen());
            _app.Device.Tap("btn_done");
            var list = WaitFor("TAILOR YOUR SEARCH");
            _app.Device.Tap("btn_done");
            return (list, Shown("1 FILTER"));
        }

        /// <summary>The cards once the filters button shows the text.</summary>
        List<string> Shown(string filters) => Flights(WaitFor("#buttonFilters \"" + filters + "\"")).Select(f => f.Card).ToList();

        [Fact]
        public void Each_filter_kind_leaves_the_cards_it_keeps_and_the_sort_orders_them()
        {
            // New York (all airports) to Los Angeles: three carriers, two departure airports, stopovers, overnight connections;
            // on a Sunday, when the weekday-only EWR-SFO flight doesn't run
            Main();
            _app.OneWayForm("NYC", 0, "LAX", 0, FirstFrom20DaysOn(DayOfWeek.Sunday));
            _app.Device.Tap("btn_continue");
            WaitFor("#button_search_flights");
            _app.Device.Tap("button_search_flights");
            WaitFor("#txtAirlineCode \"SK\"");
            _app.Device.Tap("buttonSort");
            _app.Device.Answer("Duration");
            var fastest = Flights(Screen());
            Assert.Equal(fastest.OrderBy(f => f.Minutes), fastest);
            _app.Device.Tap("buttonSort");
            _app.Device.Answer("Best price");
            var flights = Flights(Screen());
            Assert.Equal(flights.OrderBy(f => f.Price), flights);
            Assert.NotEqual(fastest, flights);
            var all = flights.Select(f => f.Card).ToList();
            Assert.Equal(5, all.Count);

            // an airline checked keeps its cards only; the cross of its row in the list clears it
            var (list, cards) = Filter(0, "Bluefin Air");
            Assert.Contains("#tv_filter_description \"Bluefin Air\"", list);
            Assert.Equal(all.Where(c => c.Contains(" BF")), cards);
            OpenFilter();
            _app.TapIn("content_view", 0, Resource.Id.cell_model_details_close_btn);
            Assert.Contains("#tv_filter_description \"All airlines are shown\"", Screen());
            _app.Device.Tap("btn_done");
            Assert.Equal(all, Shown("FILTERS"));

            // a departure airport; the reset of the airports screen
            (list, cards) = Filter(1, "New York (EWR)");
            Assert.Contains("#tv_filter_description \"EWR\"", list);
            Assert.Equal(all.Where(c => c.StartsWith("EWR")), cards);
            OpenFilter(1);
            _app.Device.Tap("btn_reset");
            Assert.DoesNotContain("ImageView #iv_check\n", Screen());
            _app.Device.Tap("btn_done");
            Assert.Contains("#tv_filter_description \"All airports are shown\"", WaitFor("TAILOR YOUR SEARCH"));
            _app.Device.Tap("btn_done");
            Assert.Equal(all, Shown("FILTERS"));

            // overnights left out; the clear button of the results
            (list, cards) = Filter(3, "Overnights");
            Assert.Contains("#tv_filter_description \"Overnights\"", list);
            Assert.Equal(all.Where(c => !c.EndsWith(" overnight")), cards);
            _app.Device.Tap("buttonClearFilters");
            Assert.Equal(all, Shown("FILTERS"));

            // a stopover; "Reset all" of the filters list
            (list, cards) = Filter(4, "Chicago (ORD)");
            Assert.Contains("#tv_filter_description \"ORD\"", list);
            Assert.Equal(new[] { "JFK 05:30 PM NW overnight", "JFK 07:00 AM NW" }, cards.OrderBy(c => c)); // the fares of the day order them
            OpenFilter();
            _app.Device.Tap("btn_reset");
            Assert.Contains("#tv_filter_description \"All connections are shown\"", Screen());
            _app.Device.Tap("btn_done");
            Assert.Equal(all, Shown("FILTERS"));

            // the morning's departures
            (list, cards) = Filter(5, "Morning");
            Assert.Contains("#tv_filter_description \"Takeoff: Morning\"", list);
            Assert.Equal(all.Where(c => c.Contains(" AM ")), cards);
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        [Fact]
        public void Cabin_passengers_and_flexible_dates_reach_the_results_header_and_the_server_and_the_form_then_offers_the_recent_places()
        {
            Main();
            _app.OneWayForm("JFK", 1, "LON", 1, DateTime.Today.AddDays(30));
            _app.Device.Tap("switch_flexible_dates");
            Assert.Matches("#departure_date \"[A-Z][a-z]+, [A-Z][a-z]+ [0-9]+ ±3\"", Screen());
            _app.Device.Tap("btn_continue");
            foreach (var id in new[] { "button_add_adult", "button_add_child", "checkbox_business", "button_search_flights" }) _app.Device.Tap(id);
            var results = WaitFor("#txtDepartureCode \"JFK\"");
            Assert.Contains("#txtCabin \"Business class\"", results);
            Assert.Contains("#txtPassengers \"x 3\"", results);
            Assert.Matches("#txtDates \"[A-Z][a-z]+ [0-9]+ \\| ±3(, [0-9]{4})?\"", results); // the day of the cheapest fare within the days around
            // the search as the server keeps it (synced after the results) is offered in the form with the places picked for it
            var form = "";
            for (var i = 0; i < 20 && !form.Contains("#cabinLabel \"Business class\""); i++)
            {
                Main();
                _app.Device.Tap("searchWidget");
                Thread.Sleep(500);
                _app.Device.Settle();
                form = Screen();
            }
            Assert.Matches("±3(, [0-9]{4})?\"\\s+(@\\d+:)?TextView #cabinLabel \"Business class\"\\s+(@\\d+:)?TextView #passangersCountLabel \"x3\"", form);
            Assert.Contains("#textLocationSuggestionsHeader \"Recent locations\"", form);
            _app.Device.TapItem("suggestionsLocationsList", AppFixture.ItemWith(form, "suggestionsLocationsList", "Heathrow (LHR)"));
            Thread.Sleep(500);
            _app.Device.Settle();
            Assert.Contains("#editOrigin \"London (LHR)\"", Screen());
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }

        /// <summary>The first given weekday from twenty days on, for flights of the seed that fly on some weekdays only.</summary>
        static DateTime FirstFrom20DaysOn(DayOfWeek weekday)
        {
            var day = DateTime.Today.AddDays(20);
            return day.AddDays(((int)weekday - (int)day.DayOfWeek + 7) % 7);
        }

        /// <summary>A day, from ten days on, whose one-way fares from New York to San Francisco the server tags with a best value besides the best price (its fares swing every six hours).</summary>
        static int BestValueDay()
        {
            var service = App.IoCContainer.Resolve<ISearchService>();
            for (var day = 10; day < 60; day++)
            {
                var key = service.StartAirItinerarySearch(new AirItinerarySearchNativeApiRequest
                {
                    Cabin = 1, Passengers = new PassengerNativeApiRequest { Adults = 1 },
                    Legs = new List<LegNativeApiRequest> { new LegNativeApiRequest { DepartureLocID = "JFK", ArrivalLocID = "SFO", DepartureDate = DateTime.Today.AddDays(day) } }
                }, RequestPriority.UserInitiated, CancellationToken.None).Result.CacheKey;
                service.AirItinerarySearchProgress(key, SearchResultsType.Package, RequestPriority.UserInitiated).Wait(); // done on the second poll
                var result = service.AirItinerarySearchProgress(key, SearchResultsType.Package, RequestPriority.UserInitiated).Result.Result;
                if (result.Itineraries.Any(i => i.Tags?.Any(t => t.OrigKey == ItineraryTagKeyNativeApiModel.GoodValue) == true)) return day;
            }
            Assert.Fail("The server tagged no best value in 50 days");
            return 0;
        }

        [Fact]
        public void Multi_city_with_empty_flights_is_refused_or_searched_without_them_and_its_results_tag_the_best_value()
        {
            var day = BestValueDay();
            Main();
            _app.Device.Tap("multicityButton");
            _app.Device.Tap("btnSearchFlights");
            Assert.Contains("dialog: AlertDialog \"Empty flight\"\n  message: All flights are empty.", Screen());
            _app.Device.Answer("OK");
            _app.Device.Tap("item_flight_search_mc_flight_departure_value");
            _app.PickPlace("editOrigin", "JFK", 1);
            _app.PickPlace("editDestination", "SFO", 1);
            _app.PickDays(DateTime.Today.AddDays(day));
            _app.Device.Tap("btn_continue");
            _app.Device.Tap("btnSearchFlights");
            Assert.Contains("message: One of the flights is empty.\n  buttons: neutral \"I'll fix it\", positive \"Start search\"", Screen());
            _app.Device.Answer("I'll fix it");
            Assert.DoesNotContain("\ndialog: ", Screen());
            _app.Device.Tap("btnSearchFlights");
            _app.Device.Answer("Start search"); // without the empty flight: a one-way search
            var results = WaitFor("#txtTitle \"BEST VALUE\"");
            Assert.Contains("SearchResultsPackageFragment", results);
            Assert.Contains("#txtRoute \"New York - San Francisco\"", results);
            Assert.Contains("#txtTitle \"BEST VALUE\"", results);
            Assert.Empty(_app.Device.Errors.Skip(_errors));
        }
    }
}
