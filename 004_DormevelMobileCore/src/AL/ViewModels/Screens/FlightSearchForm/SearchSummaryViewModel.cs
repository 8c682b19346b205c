/*
 * Drives the search summary screen, which shows the search wizard's shared SearchModel as a list
 * of flight legs. It also manages the add-flight and search buttons, the passengers and cabin
 * summary, and the screen title, and it switches to exchange-specific behaviour when the input
 * flow is ChangeDates. ViewCreated must run before ViewAppeared: it prepares the model, the booked
 * model for exchange, and the items factory that every RefreshContent call depends on. While the
 * screen is visible it listens for SummaryListItemClicked events, which change the model and then
 * open the location or date input screens. The search button validates the model, may show a
 * short-stay warning, and then opens the results loading screen.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.Multicity;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;
using Dormevel.Mobile.Core.Utils.Extentions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using static Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm.SummaryItemsFactory;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    /// <summary>
    /// Implements ISearchItemDataFormatter through GetLocationFormatted and GetDateFormatted, and
    /// passes itself as that formatter to the items factory. HandleEvent is only reached between
    /// Subscribe in ViewAppeared and Unsubscribe in ViewDisappeared.
    /// </summary>
    public sealed class SearchSummaryViewModel :
        BaseFlightSearchFormViewModel,
    ISubscriber<SummaryListItemClicked>,
    ISearchItemDataFormatter
    {
        private readonly IMulticityAnalytics _analytics;
        private ISummaryItemsFactory _itemsFactory;
        /// <summary>
        /// Set by HandleEvent when the return field is clicked, and read once on the next
        /// ViewAppeared by ConvertBackToOwIfNeeded, which clears it. If the return date is still
        /// empty at that point, the trip goes back to one-way.
        /// </summary>
        private bool _removingEmptyDateLegRequested;
        /// <summary>
        /// Assigned only in the exchange flow. Every reader checks IsExchangeFlow first with
        /// short-circuit logic, so it is not dereferenced in the regular flow.
        /// </summary>
        private SearchModel _searchModelOld;
        /// <summary>
        /// Fetches the model from the wizard on every access, so methods copy it into a local when
        /// they use it several times.
        /// </summary>
        private SearchModel SearchModel => SearchWizard.GetSearchModel();
        /// <summary>
        /// False when there is no navigation parameter, because the null-conditional yields null.
        /// </summary>
        private bool IsExchangeFlow => NavigationParameter?.InputFlow == FlowType.ChangeDates;
        /// <summary>
        /// The value is just the property's own name. Raising a change for it asks the view to
        /// scroll down; the property carries no data.
        /// </summary>
        public string ScrollToBottomRequest => nameof(ScrollToBottomRequest);
        public string ScreenTitleText { get; private set; }
        /// <summary>
        /// Works like ScrollToBottomRequest: a single change notification tells the view to re-read
        /// both summary texts together.
        /// </summary>
        public string PassengersCabinSummaryUpdated => nameof(PassengersCabinSummaryUpdated);
        public string PassengersTitleText => AppStrings.SearchSummary_Passengers;
        public string PassengersSummaryText { get; internal set; }
        public string CabinTitleText => AppStrings.SearchSummary_Cabin;
        public string CabinSummaryText { get; internal set; }
        /// <summary>
        /// Both the colour and the enabled flag disable the passengers and cabin block in the
        /// exchange flow only.
        /// </summary>
        public string CabinPassengerBlockTextColor => IsCabinPassengerBlockActive()
            ? GlobalConstants.Color.TintBlue
            : GlobalConstants.Color.GrayText;
        public bool CabinPassengerBlockEnabled => IsCabinPassengerBlockActive();

        public string SearchButtonText { get; internal set; }

        private bool _searchButtonDisabled;
        public bool SearchButtonDisabled
        {
            get => _searchButtonDisabled;
            // Raises the change notification on every assignment, even when the value is the same.
            private set
            {
                _searchButtonDisabled = value;
                RaisePropertyChanged(() => SearchButtonDisabled);
            }
        }

        /// <summary>
        /// Rebuilt in place by ConvertSearchModelToFlights, so the list instance never changes.
        /// Item positions must match leg positions in SearchModel.Flights.Legs, because indexes
        /// found here are used as leg indexes.
        /// </summary>
        public List<FlightSearchItemViewModel> FlightItems { get; }
        public AddFlightButtonViewModel AddFlightButtonViewModel { get; internal set; }
        public InformativeViewModel InformativeViewModel { get; internal set; }

        /// <summary>
        /// A new multicity search starts with two legs. The add button stops at exactly five
        /// multicity legs.
        /// </summary>
        readonly int DefaultMultiCitytFlightsCount = 2;
        readonly int MaxMultiCityFlightCount = 5;

        public SearchSummaryViewModel(IMulticityAnalytics analytics)
        {
            _analytics = analytics;
            // The add button is created here so that it exists before any lifecycle method updates
            // its state.
            InitAddFlightButton();
            FlightItems = new List<FlightSearchItemViewModel>(MaxMultiCityFlightCount);
        }

        public override void NavigateBack()
        {
            // In the Edit flow, leaving discards changes made here by restoring the backup taken
            // in ViewCreated.
            if (NavigationParameter.InputFlow == FlowType.Edit)
            {
                SearchWizard.RestoreSearchModel();
            }
            base.NavigateBack();
        }

        public override void ViewCreated()
        {
            base.ViewCreated();
            // InitFlights runs before the backup so that a reset model is the one backed up.
            InitFlights();
            if (NavigationParameter?.InputFlow == FlowType.Edit)
            {
                SearchWizard.BackupSearchModel();
            }
            if (IsExchangeFlow)
            {
                // The booked model must be loaded before InitItemsFactory and
                // InitInformativeModel, since both read it in the exchange flow.
                _searchModelOld = SearchWizard.GetOldSearchModel();
            }
            if (NavigationParameter != null)
            {
                _analytics.OnOpenSummary(SearchWizard, NavigationParameter.InputFlow, NavigationParameter.PastSearchBased);
            }
            InitItemsFactory();
            InitInformativeModel();
            SetupScreenTitle();
        }

        private void SetupScreenTitle()
        {
            if (IsExchangeFlow)
            {
                ScreenTitleText = AppStrings.SearchSummary_Exchanges_ScreenTitle;
                return;
            }
            ScreenTitleText = AppStrings.SearchSummary_Search;
        }

        public override void ViewAppeared()
        {
            base.ViewAppeared();
            // Subscribes on every appearance, paired with the unsubscribe in ViewDisappeared.
            Subscribe();
            // Runs before RefreshContent so that a trip-type change made after returning from the
            // date screen is already in the rebuilt list and buttons.
            ConvertBackToOwIfNeeded();
            RefreshContent();
            SetupPassengersCabinSummary();
        }

        public override void ViewDisappeared()
        {
            base.ViewDisappeared();
            Unsubscribe();
        }

        public void OnSearchButtonClick()
        {
            try
            {
                // RestartSearch is passed as the callback for the validation step. This method
                // returns early when the model is not valid.
                if (!SearchWizard.IsSearchModelValid(RestartSearch, NavigationParameter.InputFlow))
                {
                    return;
                }

                // When a short stay is suspected, StartSearch becomes the continuation of the
                // warning instead of running directly. Any exception is logged and shown as a
                // generic error.
                if (SearchWizard.IsShortStaySuspected(NavigationParameter.InputFlow, out List<GeoLocationModel> shortStayLocations, out List<double> shortStayRouteDurations))
                    ShowShortStayWarning(shortStayLocations, shortStayRouteDurations, StartSearch);
                else
                    StartSearch();
            }
            catch (Exception ex)
            {
                Logger.Error(GetType().Name, ex.Message, ex);
                ShowSomethingWentWrong(null, ex);
            }
        }

        public void OpenPassengersCabin()
        {
            // The passengers and cabin screen opens with the Summary flow and the SearchWizard
            // helper type, so it edits the same shared model.
            Navigator.NavigateTo(new ScreenNavigation.NavigationPoints.SingleScreen(
                typeof(PassengersCabinSelectionViewModel),
                new SearchWizardNavigationParameter
                {
                    InputFlow = FlowType.Summary,
                    PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard
                }));

            _analytics.OnOpenPassengersCabinFromSummary();
        }

        /// <summary>
        /// Returns the removed position, or -1 when the item is null, not in the list, or the leg
        /// cannot be removed. On success it updates the trip type, rebuilds the items and both
        /// buttons, and logs the new leg count. It raises no FlightItems change itself.
        /// </summary>
        public int RemoveFlightGetIndex(FlightSearchItemViewModel model)
        {
            if (model == null)
            {
                return -1;
            }

            var index = FlightItems.IndexOf(model);
            if (index < 0)
            {
                return -1;
            }

            var searchModel = SearchModel;
            if (!searchModel.Flights.TryRemoveLeg(index))
            {
                return -1;
            }

            searchModel.UpdateTripType();
            ConvertSearchModelToFlights();
            UpdateAddFlightButtonState();
            UpdateSearchButtonState();
            _analytics.OnDeleteFlight(searchModel.Flights.Legs.Count, NavigationParameter.InputFlow);

            return index;
        }

        /// <summary>
        /// Wired as the add button's click callback in InitAddFlightButton. After adding a leg it
        /// rebuilds the content and then asks the view to scroll down.
        /// </summary>
        void OnAddFlightButtonClick()
        {
            AddNewItem();
            RefreshContent();
            RaisePropertyChanged(() => ScrollToBottomRequest);
            _analytics.OnAddFlight(SearchModel.Flights.Legs.Count, NavigationParameter.InputFlow);
        }

        private void AddNewItem()
        {
            var searchModel = SearchModel;
            // The new leg's index equals the current count. For example, with two legs, position 2
            // is used to look up the booked leg.
            var legIndex = searchModel.Flights.Legs.Count;
            searchModel.Flights.TryAddLeg(GetBookedLegByIndex(legIndex));
            searchModel.UpdateTripType();
        }

        /// <summary>
        /// With no navigation parameter, or when a reset is requested, the model becomes a fresh
        /// multicity search. Otherwise the existing model is kept as is.
        /// </summary>
        private void InitFlights()
        {
            if (NavigationParameter == null)
            {
                InitDefaultMulticityState();
                return;
            }

            if (NavigationParameter.ResetSearchWizard)
            {
                SearchWizard.ResetModel();
                InitDefaultMulticityState();
            }
        }

        private void InitDefaultMulticityState()
        {
            var searchModel = SearchModel;
            searchModel.Flights.TripType = TripType.MultiCity;
            searchModel.SetCabinType(BRIRIBEX.Web.Models.Enums.AircraftCabinEnum.EconomyClass);

            // Pads the legs up to the default count and never removes any. One existing leg adds
            // one; three existing legs give a negative count and add nothing.
            var countToAdd = DefaultMultiCitytFlightsCount - searchModel.Flights.Legs.Count;
            if (countToAdd > 0)
            {
                for (int i = 0; i < countToAdd; i++)
                {
                    searchModel.Flights.TryAddLeg();
                }
            }
        }

        private void InitInformativeModel()
        {
            // The notice is shown only in the exchange flow when the booked search does not allow
            // rerouting.
            var isInformationVisible = IsExchangeFlow && !_searchModelOld.IsReroutingAllowed();
            InformativeViewModel = new InformativeViewModel()
            {
                Description = AppStrings.SearchSummary_Informative_NoRouteChange,
                Visible = isInformationVisible,
            };
        }

        private void UpdateAddFlightButtonState()
        {
            if (IsExchangeFlow)
            {
                UpdateAddFlightButtonStateExchange();
                return;
            }

            UpdateAddFlightButtonStateRegular();
        }

        /// <summary>
        /// The checks run in order: the maximum multicity count first, then a filled-in round trip,
        /// otherwise the button is active. For example, a multicity search with five legs becomes
        /// inactive with a reason formatted with 5.
        /// </summary>
        private void UpdateAddFlightButtonStateRegular()
        {
            AddFlightButtonViewModel.Visible = true;
            var searchModel = SearchModel;

            if (McMaxLegCountReached(searchModel))
            {
                SetMcMaxLegCountReachedFlightButtonState();
                return;
            }

            if (IsFilledInRt(searchModel))
            {
                SetFilledInRtAddFlightButtonState();
                return;
            }

            SetActiveAddFlightButtonState();
        }

        private void UpdateAddFlightButtonStateExchange()
        {
            // In the exchange flow the button is hidden when the booked search does not allow
            // rerouting. Only visibility is notified then, and the active state is left unchanged.
            AddFlightButtonViewModel.Visible = _searchModelOld.IsReroutingAllowed();
            if (!AddFlightButtonViewModel.Visible)
            {
                RaisePropertyChanged(() => AddFlightButtonViewModel);
                return;
            }

            var searchModel = SearchModel;

            if (McMaxLegCountReached(searchModel))
            {
                SetMcMaxLegCountReachedFlightButtonState();
                return;
            }

            // When IsJohnSilver is true, the button stays active without the round-trip check
            // below.
            if (searchModel.IsJohnSilver())
            {
                SetActiveAddFlightButtonState();
                return;
            }

            // Unlike the regular flow, any two-leg exchange round trip counts as filled in,
            // whether or not the return date is set.
            if (IsFilledInExchangeRt(searchModel))
            {
                SetFilledInRtAddFlightButtonState();
                return;
            }

            SetActiveAddFlightButtonState();
        }

        private bool McMaxLegCountReached(SearchModel searchModel)
        {
            // Uses equality, so the limit is reached only at exactly MaxMultiCityFlightCount legs.
            return searchModel.Flights.TripType == TripType.MultiCity
                            && searchModel.Flights.Legs.Count == MaxMultiCityFlightCount;
        }

        private bool IsFilledInRt(SearchModel searchModel)
        {
            // default(DateTime) serves as "no date". A round trip counts as filled in only when
            // its second leg has a real departure date.
            return searchModel.Flights.TripType == TripType.RoundTrip
                            && searchModel.Flights.Legs.Count == 2
                            && searchModel.Flights.Legs[1].DepartureDate != default(DateTime);
        }

        private bool IsFilledInExchangeRt(SearchModel searchModel)
        {
            return searchModel.Flights.TripType == TripType.RoundTrip
                            && searchModel.Flights.Legs.Count == 2;
        }

        private void SetMcMaxLegCountReachedFlightButtonState()
        {
            AddFlightButtonViewModel.AddFlightButtonActive = false;
            AddFlightButtonViewModel.InactiveButtonReason = string.Format(AppStrings.SummaryScreen_MaxMcCountReached, MaxMultiCityFlightCount);
            RaisePropertyChanged(() => AddFlightButtonViewModel);
        }

        private void SetFilledInRtAddFlightButtonState()
        {
            AddFlightButtonViewModel.AddFlightButtonActive = false;
            AddFlightButtonViewModel.InactiveButtonReason = AppStrings.SummaryScreen_RemoveReturnForMc;
            RaisePropertyChanged(() => AddFlightButtonViewModel);
        }

        private void SetActiveAddFlightButtonState()
        {
            AddFlightButtonViewModel.InactiveButtonReason = string.Empty;
            AddFlightButtonViewModel.AddFlightButtonActive = true;
            RaisePropertyChanged(() => AddFlightButtonViewModel);
        }

        /// <summary>
        /// When there is no model, only the plain uppercase search text is set and the disabled
        /// state is left unchanged.
        /// </summary>
        private void UpdateSearchButtonState()
        {
            var searchModel = SearchModel;
            if (searchModel == null)
            {
                SearchButtonText = $"{AppStrings.SearchSummary_Search}".ToUpper();
                RaisePropertyChanged(() => SearchButtonText);
                return;
            }

            SearchButtonDisabled = IsSearchButtonDisabled();

            if (IsExchangeFlow)
            {
                SearchButtonText = $"{AppStrings.SearchSummary_SearchExchange}";
            }
            else
            {
                // Builds, for example, the search label followed by the trip type's human naming,
                // all uppercased. The exchange label above is not uppercased.
                SearchButtonText = $"{AppStrings.SearchSummary_Search} {searchModel.Flights.TripType.GetHumanNaming()}".ToUpper();
            }

            RaisePropertyChanged(() => SearchButtonText);
        }

        private void InitAddFlightButton()
        {
            AddFlightButtonViewModel = new AddFlightButtonViewModel()
            {
                AddButtonClickCallback = OnAddFlightButtonClick,
                AddFlightButtonTitle = AppStrings.SearchSummary_AddFlight,
                AddFlightButtonActive = true,
            };
        }

        /// <summary>
        /// Clears both texts when there are no flights, then sends a single combined notification.
        /// </summary>
        private void SetupPassengersCabinSummary()
        {
            var searchModel = SearchModel;
            var flights = searchModel?.Flights;
            if (flights == null)
            {
                PassengersSummaryText = string.Empty;
                CabinSummaryText = string.Empty;
            }
            else
            {
                PassengersSummaryText = BuildPassengersSummary(searchModel);
                CabinSummaryText = flights.CabinType.GetCabinTypeTitle();
            }

            RaisePropertyChanged(() => PassengersCabinSummaryUpdated);
        }

        /// <summary>
        /// Adults are always listed; children and infants appear only when above zero. For example,
        /// 2 adults, 0 children and 1 infant give "2 &lt;adults abbr&gt;, 1 &lt;infants abbr&gt;".
        /// </summary>
        private string BuildPassengersSummary(SearchModel searchModel)
        {
            var sb = new StringBuilder();

            sb.Append($"{searchModel.Adults} {AppStrings.Adults_Abbreviation}");
            if (searchModel.Children > 0)
            {
                sb.Append(", ");
                sb.Append($"{searchModel.Children} {AppStrings.Children_Abbreviation}");
            }
            if (searchModel.Infants > 0)
            {
                sb.Append(", ");
                sb.Append($"{searchModel.Infants} {AppStrings.Infants_Abbreviation}");
            }

            return sb.ToString();
        }

        /// <summary>
        /// Needs the _itemsFactory set in ViewCreated. A null model leaves the current items
        /// untouched.
        /// </summary>
        private void ConvertSearchModelToFlights()
        {
            var model = SearchModel;
            if (model == null)
            {
                return;
            }

            FlightItems.Clear();
            FlightItems.AddRange(_itemsFactory.ConvertSearchModelToFlights(model));
        }

        public void HandleEvent(SummaryListItemClicked message)
        {
            // The item's position may be -1 if it is not in the list. NavigateToSearchForm then
            // finds no leg and does nothing.
            if (message?.ItemViewModel == null)
            {
                return;
            }

            var index = FlightItems.IndexOf(message.ItemViewModel);
            var searchModel = SearchModel;
            // Removing the return only converts a round trip to one-way and refreshes. It does not
            // QuickSave and does not navigate.
            if (message.FieldClicked == FieldClickedType.RemoveReturn)
            {
                if (searchModel.Flights.TripType == TripType.RoundTrip)
                {
                    searchModel.Flights.TripType = TripType.OneWay;
                }

                RefreshContent();
                return;
            }

            // Snapshots the model before any change below and before navigating to an input
            // screen.
            searchModel.QuickSave();

            // Clicking the return field turns a one-way trip into a round trip before the date
            // screen opens. The flag lets the next ViewAppeared undo this if no date is picked.
            if (message.FieldClicked == FieldClickedType.Return)
            {
                if (searchModel.Flights.TripType == TripType.OneWay)
                {
                    searchModel.Flights.TripType = TripType.RoundTrip;
                }

                _removingEmptyDateLegRequested = ShouldRemoveEmptyDateLeg();
                RefreshContent();
            }

            NavigateToSearchForm(index, message.FieldClicked);
        }

        /// <summary>
        /// A leg missing its origin or destination always opens location input, even when a date
        /// was clicked. Otherwise the clicked field decides between the location and date screens.
        /// </summary>
        private async void NavigateToSearchForm(int legIndex, FieldClickedType fieldClickedType)
        {
            var leg = SearchModel.Flights.Legs.ElementAtOrDefault(legIndex);
            if (leg == null)
            {
                return;
            }

            bool isEmptyLocation = IsEmptyLocation(leg);
            bool isMulticity = SearchModel.Flights.TripType == TripType.MultiCity;
            if (isEmptyLocation)
            {
                _analytics.OnOpenEmptyFlight(legIndex, isMulticity, NavigationParameter.InputFlow);
            }

            if (IsLocationField(fieldClickedType) || isEmptyLocation)
            {
                if (!isEmptyLocation)
                {
                    _analytics.OnEditLocation(isMulticity, NavigationParameter.InputFlow);
                }

                // Exchange flow takes precedence over the empty-flight flow, so an empty leg in
                // exchange still opens the ChangeDates flow.
                var navigationFlow = IsExchangeFlow
                    ? FlowType.ChangeDates
                    : isEmptyLocation ? FlowType.EmptyFlight : FlowType.Edit;

                // In SelectedLocationKind, && binds tighter than ||. An empty leg with a date
                // clicked selects Origin, an empty leg with Destination clicked selects
                // Destination, and a complete leg with Origin clicked selects Origin.
                await Navigator.NavigateTo(new ScreenNavigation.NavigationPoints.SingleScreen(
                    typeof(LocationsInputViewModel),
                    new SearchWizardNavigationParameter
                    {
                        LegIndex = LegIndexOrDefault(legIndex),
                        InputFlow = navigationFlow,
                        SelectedLocationKind = isEmptyLocation && fieldClickedType != FieldClickedType.Destination || fieldClickedType == FieldClickedType.Origin
                            ? LocationKind.Origin
                            : LocationKind.Destination,
                        PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard,
                        AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.analytics_screen_source.search_summary.ToString()
                    }));
            }
            else
            {
                _analytics.OnEditDate(isMulticity, NavigationParameter.InputFlow);
                await Navigator.NavigateTo(new ScreenNavigation.NavigationPoints.SingleScreen(
                    typeof(TripDatesInputViewModel),
                    new SearchWizardNavigationParameter
                    {
                        LegIndex = LegIndexOrDefault(legIndex),
                        InputFlow = NavigationParameter.InputFlow,
                        PassengersCabinHelperType = PassengersCabinHelperType.SearchWizard,
                        AnalyticsScreenSource = GlobalConstants.AnalyticsEvents.analytics_screen_source.search_summary.ToString()
                    }));
            }
        }

        private static bool IsEmptyLocation(LegSearchModel leg) => leg.Origin == null || leg.Destination == null;

        private static bool IsLocationField(FieldClickedType fieldClickedType) => fieldClickedType == FieldClickedType.Origin || fieldClickedType == FieldClickedType.Destination;

        /// <summary>
        /// Returns -1 for non-multicity searches unless IsJohnSilver is true; otherwise it passes
        /// the leg's position on.
        /// </summary>
        private int LegIndexOrDefault(int legIndex)
        {
            if (SearchModel.Flights.TripType == TripType.MultiCity)
            {
                return legIndex;
            }

            if (SearchModel.IsJohnSilver())
            {
                return legIndex;
            }

            return -1;
        }

        /// <summary>
        /// Rebuilds the items first so that the button states and the FlightItems notification
        /// reflect the current model.
        /// </summary>
        void RefreshContent()
        {
            ConvertSearchModelToFlights();
            UpdateAddFlightButtonState();
            UpdateSearchButtonState();
            RaisePropertyChanged(() => FlightItems);
        }

        private async void StartSearch()
        {
            // Stops silently when the API is unreachable, leaving any alarm to the connection
            // helper.
            var isApiReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
            if (!isApiReachable)
            {
                return;
            }

            // The analytics source is "edit" for the Edit flow and "summary" for every other flow.
            var source = NavigationParameter.InputFlow == FlowType.Edit ?
                GlobalConstants.AnalyticsEvents.source.edit.ToString() :
                GlobalConstants.AnalyticsEvents.source.summary.ToString();

            await Navigator.NavigateTo(new ScreenNavigation.NavigationPoints.SingleScreen(
                typeof(SearchResultsLoadingViewModel),
                new SearchResultsLoadingNavigationParameter
                {
                    FailedSearchNavigation = FailedSearchNavigation.Summary,
                    InputFlow = NavigationParameter.InputFlow,
                    AnalyticsScreenSource = source
                }));
        }

        /// <summary>
        /// Used as the validation callback: it rebuilds the content and runs the search click
        /// again.
        /// </summary>
        private void RestartSearch()
        {
            RefreshContent();
            OnSearchButtonClick();
        }

        private void ConvertBackToOwIfNeeded()
        {
            if (!_removingEmptyDateLegRequested)
            {
                return;
            }

            _removingEmptyDateLegRequested = false;
            var searchModel = SearchModel;
            if (searchModel.Flights.TripType != TripType.RoundTrip)
            {
                return;
            }

            // Reverts to one-way only for a round trip that still has a leg without a departure
            // date, meaning the return date was never chosen.
            var incompleteLeg = searchModel.Flights.Legs.FirstOrDefault(l => l.DepartureDate == default(DateTime));
            if (incompleteLeg == null)
            {
                return;
            }

            searchModel.Flights.TripType = TripType.OneWay;
        }

        private void Subscribe()
        {
            EventHub.Subscribe<SummaryListItemClicked>(this);
        }

        private void Unsubscribe()
        {
            EventHub.Unsubscribe<SummaryListItemClicked>(this);
        }

        /// <summary>
        /// Both formatter methods forward to the base class helpers. The date variant always passes
        /// true as the third argument.
        /// </summary>
        public string GetLocationFormatted(GeoLocationModel geoLocation)
        {
            return GetLocationText(geoLocation);
        }

        public string GetDateFormatted(DateTime date, bool isflexible)
        {
            return GetFormattedDate(date, isflexible, true);
        }

        /// <summary>
        /// The exchange factory also receives the booked model, so _searchModelOld must be loaded
        /// first.
        /// </summary>
        private void InitItemsFactory()
        {
            if (IsExchangeFlow)
            {
                _itemsFactory = new ExchangeItemsFactory(EventHub, this, _searchModelOld);
                return;
            }

            _itemsFactory = new SummaryItemsFactory(EventHub, this);
        }

        private bool IsCabinPassengerBlockActive() => !IsExchangeFlow;

        /// <summary>
        /// In the exchange flow, the button stays disabled until the search differs from the booked
        /// one. In the regular flow it is disabled when every leg lacks an origin or a destination.
        /// </summary>
        private bool IsSearchButtonDisabled()
        {
            try
            {
                if (IsExchangeFlow)
                {
                    return !SearchWizard.IsSearchChanged();
                }

                var searchModel = SearchModel;

                // The Count guard is needed because All returns true on an empty list; with zero
                // legs the button stays enabled.
                return searchModel.Flights.Legs.Count > 0 && searchModel.Flights.Legs.All(IsEmptyLocation);

            }
            catch (Exception ex)
            {
                Logger.Error(GetType().Name, ex.Message, ex);
                // On failure, the error offers NavigateBack and the button is reported as
                // disabled.
                ShowSomethingWentWrong(NavigateBack, ex);
                return true;
            }

        }

        private LegSearchModel GetBookedLegByIndex(int index)
        {
            // A booked leg is copied only in an exchange of a multicity booking; otherwise null is
            // passed to TryAddLeg.
            if (!IsExchangeFlow || _searchModelOld.Flights.TripType != TripType.MultiCity)
            {
                return null;
            }

            return LegSearchModel.Clone(_searchModelOld.Flights.Legs.ElementAtOrDefault(index));
        }

        /// <summary>
        /// In the regular flow the empty-date return is always flagged for removal. In the exchange
        /// flow it depends on whether the current model allows rerouting.
        /// </summary>
        private bool ShouldRemoveEmptyDateLeg()
        {
            if (!IsExchangeFlow)
            {
                return true;
            }

            var searchModel = SearchModel;
            return searchModel.IsReroutingAllowed();
        }
    }

}
