/*
 * Backs the search tab, which shows up to PastSearchesCount recent past searches. The list reloads
 * when the view appears and whenever an UpdateFinished event for past searches arrives through the
 * EventHub. Each reload runs on a background task, replaces PastSearchItems and
 * IsPastSearchesExist, then publishes SearchTabDataPrepared so the view can refresh. Tapping a
 * past search either fills the shared search wizard and navigates to trip dates, or, for
 * multi-city searches, hands the item to the wizard. The subscription made in the constructor is
 * removed in Dispose.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.Contracts;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.MainTabs
{
    public class SearchTabViewModel : BaseScreenViewModel, ISubscriber<UpdateFinishedEventArgs>, IAnalyticsNextViewSource
    {
        /// <summary>
        /// Upper bound passed to GetLastPastSearches on every reload; a new value takes effect at
        /// the next Init.
        /// </summary>
        public int PastSearchesCount = 3;

        private bool _disposed;

        private readonly IPastSearchesManager _pastSearchesManager;
        private readonly ISearchWizard _searchWizard;
        private IAnalyticsTracker _analyticsTracker;


        public string Caller => nameof(SearchTabViewModel);
        private IAnalyticsTracker AnalyticsTracker => _analyticsTracker ?? (_analyticsTracker = App.IoCContainer.Resolve<IAnalyticsTracker>());

        public string SearchFlightsLabelText => AppStrings.SearchFlights;

        public bool IsPastSearchesExist { get; private set; }
        public List<PastSearchItemViewModel> PastSearchItems { get; private set; }
        public string RunYourFirstSearchText => AppStrings.SearchTab_RunYourFirstSearch;

        public ConfidenceViewModel ConfidenceViewModel { get; private set; }

        public string StartMulticitySearchText => AppStrings.StartMulticitySearch;
        public string SearchesDeviderText => AppStrings.Or;
        public string ScreenSourceCode => GlobalConstants.AnalyticsEvents.analytics_screen_source.search_tab.ToString();

        public SearchTabViewModel(IPastSearchesManager pastSearchesManager, ISearchWizard searchWizard)
        {
            _pastSearchesManager = pastSearchesManager;
            _searchWizard = searchWizard;

            // Starts as an empty list, so Init's Count check still works if the first load throws.
            PastSearchItems = new List<PastSearchItemViewModel>();

            EventHub.Subscribe<UpdateFinishedEventArgs>(this);

            ConfidenceViewModel = ConfidenceViewModel.GetConfidenceBanner<ConfidenceViewModel>(GlobalConstants.AnalyticsEvents.Confidence.screen_type.home);
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();

            Init();
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.Open_FlightSearch_Tab);
        }

        public async void OnPastSearchItemClick(PastSearchItemViewModel pastSearchItem)
        {
            if (pastSearchItem == null)
                return;

            // Built for both branches; the multi-city branch passes it to the wizard instead of
            // navigating directly.
            var navigationPoint = new SingleScreen(typeof(TripDatesInputViewModel), new SearchWizardNavigationParameter
            {
                AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.analytics_screen_source.search_tab_past_search.ToString(),
                PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard
            });

            if (pastSearchItem.TripType == BL.Data.Enums.TripType.MultiCity)
            {
                _searchWizard.TryOpenMySearchItem(pastSearchItem, navigationPoint);
            }
            else
            {
                // The wizard is filled first, then the trip-dates screen is opened.
                SetPastSearchToWizard(pastSearchItem);

                await Navigator.NavigateTo(navigationPoint);
            }
        }

        private void SetPastSearchToWizard(PastSearchItemViewModel pastSearchItem)
        {
            // reset the search wizard because Past Searches ViewModels request search wizard 
            // for selected parameters of past search
            _searchWizard.ResetModel();

            // Locations are set first, then SetPastSearchWithoutLocations applies the rest of the
            // past search's data.
            _searchWizard.TrySetOriginDestination(GeoLocationModel.Map(pastSearchItem.Data.DepartureLocation), GeoLocationModel.Map(pastSearchItem.Data.ArrivalLocation), -1);
            _searchWizard.SetPastSearchWithoutLocations(pastSearchItem.Data);
        }

        public void HandleEvent(UpdateFinishedEventArgs message)
        {
            // Only past-search updates trigger a reload; null messages and other update types are
            // ignored.
            if (message == null || message.Type != UpdateType.PastSearches)
                return;

            Init();
        }

        public void OpenMulticityForm()
        {
            // Navigation is not awaited, so the multi-city analytics event is tracked as soon as
            // navigation starts. ResetSearchWizard and the Summary flow open the form from a reset
            // wizard.
            Navigator.NavigateTo(new SingleScreen(typeof(SearchSummaryViewModel), new SearchWizardNavigationParameter
            {
                AnalyticsScreenSource = this.GetAnalyticsScreenSourceCode(),
                ResetSearchWizard = true,
                InputFlow = BL.SearchFlights.Contracts.FlowType.Summary,
                PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard
            }));
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.Multicity.Multicity_open_search);
        }

        protected override void Dispose(bool disposing)
        {
            // Calls after the first Dispose do nothing.
            if (_disposed)
                return;

            if (disposing)
            {
                // The EventHub subscription is removed only on explicit disposal, not on the
                // finalizer path.
                EventHub.Unsubscribe(this);
            }

            _disposed = true;
        }

        private void Init()
        {
            // Runs without being awaited, so ViewAppeared and HandleEvent return before the data
            // arrives; listeners learn that loading finished through SearchTabDataPrepared.
            Task.Run(() =>
            {
                try
                {
                    PastSearchItems = _pastSearchesManager.GetLastPastSearches(PastSearchesCount);
                }
                catch (Exception ex)
                {
                    // On failure the previous PastSearchItems list is kept.
                    Logger.Error(Caller, "Exception during Init() method work: " + ex.Message, ex);
                }
                finally
                {
                    // The finally block always recomputes the flag and publishes the event, so the
                    // view refreshes even after a failed load.
                    IsPastSearchesExist = PastSearchItems.Count > 0;
                    EventHub.Publish(new SearchTabDataPrepared());
                }
            });
        }
    }
}
