using System;
using System.Linq;
using System.Threading;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Xunit;
using Xunit.Abstractions;

namespace Dormevel.Tests.Jobs
{
    /// <summary>Issue #9: favorites, tracked searches (My Searches) and the fare feed of the signed-in traveler.</summary>
    [Collection("app")]
    public class FavoritesTests
    {
        readonly AppFixture _app;
        readonly ITestOutputHelper _out;
        public FavoritesTests(AppFixture app, ITestOutputHelper output) { _app = app; _out = output; }

        string Screen() { var s = _app.Device.Screen(); _out.WriteLine(s); return s; }

        /// <summary>The screen once it shows this text (some screens load behind a timer the device does not see).</summary>
        string WaitFor(string text)
        {
            var screen = Screen();
            for (var i = 0; i < 40 && !screen.Contains(text); i++)
            {
                if (screen.Contains("#backgroundNotify")) _app.Device.Tap("backgroundNotify"); // the results tip, shown once
                else Thread.Sleep(250);
                screen = Screen();
            }
            return screen;
        }

        /// <summary>Signs in as traveler@example.com through the More menu and opens a bottom tab.</summary>
        void SignInAndOpen(string tab, int page)
        {
            if (_app.BackToMain(signOut: true).Contains("#btnSkip")) _app.Device.Tap("btnSkip");
            BackToTabs();
            _app.Device.Tap("toolbarMoreIcon");
            _app.Device.Tap(Screen().Contains("#mainMoreMenuLoginOption") ? "mainMoreMenuLoginOption" : "mainMoreMenuAccountOptionUnauthorized");
            var screen = Until(s => s.Contains("WeakSignInFragment") || s.Contains("#btnSignIn"));
            if (screen.Contains("#FieldEmail \"traveler@example.com\""))
            {
                // once signed out, the app remembers the account: it asks for its password only
                _app.Device.Type("FieldPassword", "Trav3ler!pass");
                _app.Device.Tap("ButtonSignIn");
            }
            else
            {
                if (screen.Contains("WeakSignInFragment")) _app.Device.Tap("TextChange"); // another account is remembered
                WaitFor("#btnSignIn");
                _app.Device.Tap("btnSignIn");
                WaitFor("#fldEmail");
                _app.Device.Type("fldEmail", "traveler@example.com");
                _app.Device.Type("fldPassword", "Trav3ler!pass");
                _app.Device.Tap("btnSignIn");
            }
            WaitFor("#mainBottomNavigationView");
            Tab(tab, page);
        }

        /// <summary>The screen once it meets the condition (or after 10 s).</summary>
        string Until(Func<string, bool> ok)
        {
            var screen = Screen();
            for (var i = 0; i < 40 && !ok(screen); i++) { Thread.Sleep(250); screen = Screen(); }
            return screen;
        }

        /// <summary>Opens a bottom tab; when the tabs came back on another page than the one last chosen, through a third tab.</summary>
        void Tab(string tab, int page)
        {
            _app.Device.Tap(tab);
            if (Screen().Contains("#pager_content (page " + page)) return;
            _app.Device.Tap("toolbarMyTripsIcon");
            _app.Device.Tap(tab);
        }

        /// <summary>Back from a screen over the main tabs (a search form step, a details screen) to the tabs.</summary>
        void BackToTabs()
        {
            for (var i = 0; i < 8; i++)
            {
                var screen = Screen();
                if (screen.Contains("Are you sure you want to go back?")) _app.Device.Answer("Yes"); // leaving the checkout
                else if (screen.Contains("#backgroundNotify") || screen.Contains("#btn_ftut_close")) _app.Device.Tap(screen.Contains("#backgroundNotify") ? "backgroundNotify" : "btn_ftut_close"); // a tip takes no back
                else if (screen.StartsWith("activity: MainActivity") && screen.Contains("MainFragment #fragmentContainer") && !screen.Contains("\ndialog: ")) return;
                else _app.Device.Back();
            }
        }

        /// <summary>How many items a list on screen holds.</summary>
        static int Count(string screen, string listId) => int.Parse(System.Text.RegularExpressions.Regex.Match(screen, "#" + listId + " \\((\\d+) item").Groups[1].Value);

        const string NycLon = "New York (NYC) ⇄ London (LON)";

        /// <summary>Whether My Searches lists the search with this route among the starred (tracked) ones, before the other searches.</summary>
        static bool Starred(string screen, string route)
        {
            var list = screen.Substring(screen.IndexOf("#list_view ("));
            int at = list.IndexOf(route), other = list.IndexOf("\"Other searches\"");
            return at >= 0 && list.Contains("\"Starred searches\"") && (other < 0 || at < other);
        }

        /// <summary>The app's own sign-out: More, Sign out.</summary>
        void SignOut()
        {
            BackToTabs();
            _app.Device.Tap("toolbarMoreIcon");
            _app.Device.Tap("mainMoreMenuExitOption");
            var auth = App.IoCContainer.Resolve<IAuthenticationManager>();
            for (var i = 0; i < 40 && auth.IsLoggedIn; i++) Thread.Sleep(250);
            _app.Device.Settle();
        }

        [Fact]
        public void The_feed_shows_the_price_change_of_the_tracked_search_runs_it_and_deletes_the_item()
        {
            SignInAndOpen("toolbarFeedIcon", 1);
            try
            {
                var feed = WaitFor("The price for this search ");
                var items = Count(feed, "myFeedListView");
                var item = AppFixture.ItemWith(feed, "myFeedListView", NycLon);
                Assert.Matches("#PricePredictTitleText \"Price advice\"\\s+(@\\d+:)?TextView #PricePredictValueText \"(Buy now|Wait)\"\\s+(@\\d+:)?TextView #RouteDatesText \"[^\"]*\"\\s+(@\\d+:)?TextView #RouteText \"" + System.Text.RegularExpressions.Regex.Escape(NycLon)
                    + "\"\\s+TextView #TitleText \"The price for this search (rose|dropped)\\.", feed); // as the server's fares moved since it was tracked, with the advice of its prediction

                // the item opens its search: the results of the tracked search load
                _app.Device.TapItem("myFeedListView", item);
                Assert.Contains("fragments:\n  SearchResults", WaitFor("fragments:\n  SearchResults"));
                BackToTabs();

                Tab("toolbarFeedIcon", 1);
                item = AppFixture.ItemWith(WaitFor(NycLon), "myFeedListView", NycLon);
                _app.Device.Swipe("myFeedListView", item);
                Assert.Contains("swiped row actions: \"Delete\", \"Untrack\"", Screen());
                _app.Device.Answer("Delete");
                Assert.Contains("Delete this item?", Screen());
                _app.Device.Answer("Yes");
                Assert.Contains("#myFeedListView (" + (items - 1) + " item", WaitFor("#myFeedListView (" + (items - 1) + " item"));
            }
            finally { SignOut(); }
        }

        [Fact]
        public void My_searches_untracks_and_tracks_a_search_and_deletes_one()
        {
            SignInAndOpen("toolbarSearchIcon", 0);
            try
            {
                // a new search is tracked, as its results start, with no change of its price yet
                SearchOneWay("JFK", "MIA", DateTime.Today.AddDays(27));
                BackToTabs();
                Tab("toolbarFavoritesIcon", 2);
                _app.Device.TapItem("tabLayout", 1);
                var list = Until(s => Starred(s, "New York (JFK) → Miami (MIA)"));
                Assert.True(Starred(list, "New York (JFK) → Miami (MIA)"));
                Assert.Matches("#legs \"\\s*New York \\(JFK\\) → Miami \\(MIA\\)\"[^\\[]*#trend_value[^\n]*\\(gone\\)", list);
                list = WaitFor("Chicago (CHI) → San Francisco (SFO)");
                Assert.Matches("#total_price_value \"\\$[0-9,]+\\.[0-9]{2}\"", list); // a price with cents in two decimals, as on a phone
                Assert.True(Starred(list, NycLon));
                Assert.False(Starred(list, "Chicago (CHI)"));

                // the bell of the tracked search untracks it (it joins the other searches), and tracks it again
                _app.TapIn("list_view", AppFixture.ItemWith(list, "list_view", NycLon), Dormevel.Mobile.Droid.Resource.Id.alert_btn);
                list = Until(s => !Starred(s, NycLon));
                Assert.False(Starred(list, NycLon));
                _app.TapIn("list_view", AppFixture.ItemWith(list, "list_view", NycLon), Dormevel.Mobile.Droid.Resource.Id.alert_btn);
                list = Until(s => Starred(s, NycLon));
                Assert.True(Starred(list, NycLon));

                // a remove by mistake: the app asks first, and No keeps the search
                var items = Count(list, "list_view");
                _app.Device.Swipe("list_view", AppFixture.ItemWith(list, "list_view", "Chicago (CHI)"));
                _app.Device.Answer("Remove");
                Assert.Contains("Delete this search?", Screen());
                _app.Device.Answer("No");
                Assert.Contains("Chicago (CHI)", WaitFor("#list_view (" + items + " items)"));

                _app.Device.Swipe("list_view", AppFixture.ItemWith(Screen(), "list_view", "Chicago (CHI)"));
                _app.Device.Answer("Remove");
                _app.Device.Answer("Yes");
                Assert.DoesNotContain("Chicago (CHI)", Until(s => !s.Contains("Chicago (CHI)")));

                // run again: the search form opens on its dates
                _app.Device.TapItem("list_view", AppFixture.ItemWith(Screen(), "list_view", NycLon));
                Assert.Contains("#from_code \"NYC\"", WaitFor("TripDatesInputFragment"));
            }
            finally { SignOut(); }
        }

        /// <summary>From the Search tab: a one-way search through places, calendar and passengers to its results (as SearchTests does it).</summary>
        string SearchOneWay(string from, string to, DateTime day, string title = "BEST PRICE")
        {
            _app.OneWayForm(from, 1, to, 1, day);
            _app.Device.Tap("btn_continue");
            WaitFor("#button_search_flights");
            _app.Device.Tap("button_search_flights");
            var screen = WaitFor("#txtTitle \"" + title + "\"");
            if (screen.Contains("Please rate it.")) { _app.Device.Answer("Later"); screen = Screen(); }
            return screen;
        }

        /// <summary>Opens the offer of the best price from the results; the favorites tip may open over it.</summary>
        string OpenBestOffer(string results)
        {
            _app.Device.TapItem("recycler_results", AppFixture.ItemWith(results, "recycler_results", "#txtPrice ")); // the first card
            Until(s => s.StartsWith("activity: FavoritesTutorialActivity") || s.Contains("#txt_price_per_person \"$"));
            _app.Device.Settle();
            return Screen();
        }

        [Fact]
        public void The_heart_of_an_offer_saves_it_to_favorites_and_removes_it_and_the_favorites_tip_shows_once()
        {
            if (_app.BackToMain(signOut: true).Contains("#btnSkip")) _app.Device.Tap("btnSkip");
            var favorites = App.IoCContainer.Resolve<IItineraryFavoritesManager>();
            int Saved() => favorites.GetAll(FavoritesSortingKind.Departure).Count;
            int SavedWhen(int n) { for (var i = 0; i < 40 && Saved() != n; i++) Thread.Sleep(250); return Saved(); }
            var before = Saved();
            var tipDone = App.IoCContainer.Resolve<IOneShotActionManager>().GetIsDone(OneShotActionType.OfferDetailsFavoritesTutorial) || favorites.TutorialShownAndSkipped;

            var results = SearchOneWay("JFK", "LON", DateTime.Today.AddDays(33), "BOOK WITH CONFIDENCE"); // Skyline Atlantic waives its change fees
            var offer = OpenBestOffer(results);
            // the tip shows over the first offer until it is answered; its heart saves the itinerary as the toolbar's does
            Assert.Equal(!tipDone, offer.StartsWith("activity: FavoritesTutorialActivity"));
            _app.Device.Tap(tipDone ? "favourite" : "btn_ftut_favorite");
            Assert.Contains("OfferDetailsForPackageFragment", Screen());
            Assert.Equal(before + 1, SavedWhen(before + 1));

            // the offer again: no tip, and the heart removes the itinerary
            _app.Device.Back();
            Assert.DoesNotContain("FavoritesTutorialActivity", OpenBestOffer(WaitFor("#recycler_results")));
            _app.Device.Tap("favourite");
            Assert.Equal(before, SavedWhen(before));
            BackToTabs();
        }

        [Fact]
        public void Favorites_are_sorted_a_group_is_deleted_and_one_opens_its_fare_rules_and_checkout()
        {
            SignInAndOpen("toolbarFavoritesIcon", 2);
            try
            {
                var list = WaitFor("Chicago → San Francisco");
                var items = Count(list, "recFavoritesList");
                Assert.Contains("New York ⇄ London", list);

                _app.Device.Tap("imBtnSortList");
                _app.Device.Answer("Departure");
                _app.Device.Tap("imBtnSortList");
                Assert.Contains("[1] Departure (checked)", Screen());
                _app.Device.Answer("Departure");

                _app.Device.Tap("btnRemoveGroup");
                Assert.Contains("Remove all Chicago → San Francisco flights from favorites?", Screen());
                _app.Device.Answer("Yes");
                Assert.DoesNotContain("Chicago → San Francisco", WaitFor("#recFavoritesList (" + (items - 1) + " items)"));

                Assert.Matches("#txtDirections \"New York ⇄ London\"\\s+(@\\d+:)?LinearLayout #boxHeader\\s+(@\\d+:)?TextView #txtTitle \"BOOK WITH CONFIDENCE\"", list);
                _app.Device.TapItem("recFavoritesList", 1);
                var details = WaitFor("#routeText");
                Assert.Contains("#routeText \"New York - London\"", details);
                Assert.Contains("#title \"BOOK WITH CONFIDENCE!\"", details);

                _app.Device.Tap("action_view_fare_rules");
                Assert.Contains("#txt_panel_title \"Cancellation\"", WaitFor("#txt_panel_title"));
                _app.Device.Back();

                // continue: the itinerary is priced again and its checkout opens in the app
                _app.Device.Tap("FavoritesItnyDetails_proceedButton");
                Assert.Contains("/Checkout/Mobile/", WaitFor("WebActivity"));
            }
            finally { SignOut(); }
        }
    }
}
