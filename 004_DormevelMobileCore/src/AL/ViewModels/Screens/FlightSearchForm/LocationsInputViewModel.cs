/*
 * Backs the screen where the user picks the origin and destination for one flight leg of the
 * search wizard, identified by NavigationParameter.LegIndex. On creation it loads that leg's
 * locations from SearchWizard and decides which fields may be edited. Typing into a field stores
 * the text and starts a request to the suggestion manager, whose result fills the suggestion lists
 * and header flags. Picking a suggestion fills a location, and once both are set it either writes
 * them to the wizard and moves to the dates screen, or, in the Edit and ChangeDates flows, waits
 * for the Done button. Switching the active field caches the cleared location so it can be
 * restored if the user leaves without choosing. Past-search update events, received after
 * SubscribeEvents, re-run the current field's request.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.EventsHub;
using Dormevel.Mobile.Core.BL.SearchFlights;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.BL.Updater.Enums;
using Dormevel.Mobile.Core.BL.Updater.Updaters.EventArgs;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Dialogs;
using static Dormevel.Mobile.Core.GlobalConstants;
using Dormevel.Mobile.Core.DAL.Entities.Enums;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.FlightSearchForm
{
    public sealed class LocationsInputViewModel : BaseFlightSearchFormViewModel, ISubscriber<UpdateFinishedEventArgs>
    {
        /// <summary>
        /// Shared empty array that the suggestion properties return while no result has been
        /// stored, so bindings never get null.
        /// </summary>
        private static ISearchSuggestion[] EmptySuggestions = Array.Empty<ISearchSuggestion>();
        private bool _isOriginActive;
        private bool _isDestinationActive;
        private GeoLocationModel _originGeoLocation;
        private string _originText;
        private GeoLocationModel _destinationGeoLocation;
        private string _destinationText;
        private ISearchSuggestion[] _pastSearchSuggestions;
        private ISearchSuggestion[] _locationSuggestions;
        private bool _disposed;
        private readonly ISuggestionManager _suggestionManager;
        private readonly IMulticityAnalytics _summaryMulticityAnalytics;
        /// <summary>
        /// Number of GetSuggestions calls still running. It is raised before the await and lowered
        /// in a finally block, so overlapping requests keep the loading flag on until the last one
        /// ends.
        /// </summary>
        private int _suggetstionsRequestsCount;

        public string OriginHint => Resources.AppStrings.SearchWizard_OriginHint;
        public string DestinationHint => Resources.AppStrings.SearchWizard_DestinationHint;
        
        public string OriginLongHint => Resources.AppStrings.SearchWizard_OriginLongHint;
        public string DestinationLongHint => Resources.AppStrings.SearchWizard_DestinationLongHint;
        public string OriginText
        {
            get => _originText;
            set =>  // Using a set method instead of a setter, because MvvmCross invokes the setter twice on each Enter key pressed.
                    // There is a delay between origin text field edit and origin suggestions request, so the delay calculation is corrupted. 
                SetOriginText(value);
        }

        /// <summary>
        /// Origin that was set before the origin field was activated. RestoreOriginIfNeeded puts it
        /// back if the user switches fields without choosing a new one.
        /// </summary>
        public GeoLocationModel CachedOriginGeoLocation { get; set; }
        public bool IsClearOriginVisible { get; private set;}
        public bool IsOriginSuggestionsLoading { get; private set; } 
        
        public string DestinationText
        {
            get => _destinationText;
            set =>  
                SetDestinationText(value);
        }
        public GeoLocationModel CachedDestinationGeoLocation { get; set; }
        public bool IsClearDestinationVisible { get; private set; }
        public bool IsDestinationSuggestionsLoading { get; private set; } 
        public bool ShowLocationsHeader { get; private set; }
        public string LocationSuggestionsHeaderText { get; private set; }
        public string PastSearchSuggestionsHeaderText => Resources.AppStrings.PastSearches_Title;
        public bool IsPastSearchesSuggestions { get; private set; }
        public bool IsNoMatchingSuggestions { get; private set; }
        public string NoSuggestionsFoundText { get; private set; }
        public string DoneButtonText => Resources.AppStrings.DoneButton;
        public bool IsDoneButtonVisible { get; private set; }
        public bool IsEditFlow => CurrentInputFlow == FlowType.Edit;
        public FlowType CurrentInputFlow { get; private set; }
        public ISearchSuggestion[] PastSearchSuggestions => _pastSearchSuggestions ?? EmptySuggestions;
        public ISearchSuggestion[] LocationSuggestions => _locationSuggestions ?? EmptySuggestions;
        public LocationKind SelectedLocationKind { get; private set; }
        public bool IsOriginEditable { get; private set; }
        public bool IsDestinationEditable{ get; private set; }
        
        public string OriginFieldTextColor => GetFieldTextColor(IsOriginEditable);
        public string DestinationFieldTextColor => GetFieldTextColor(IsDestinationEditable);
        
        /// <summary>
        /// Tag passed to every Logger call in this class.
        /// </summary>
        private string _caller => "LocationsInputViewModel";
    
        
        public LocationsInputViewModel(ISuggestionManager suggestionManager, IMulticityAnalytics summaryAnalytics)
        {
            _suggestionManager = suggestionManager;
            _summaryMulticityAnalytics = summaryAnalytics;
        }

        /// <summary>
        /// CurrentInputFlow must be set before SetupEditability, which only restricts fields in the
        /// ChangeDates flow.
        /// </summary>
        public override void ViewCreated()
        {
            base.ViewCreated();
            CurrentInputFlow = NavigationParameter.InputFlow;
            GetLocationsFromWizard();
            SetupEditability();
            OnScreenOpenedAnalytics();
        }

        /// <summary>
        /// The reset flag is cleared after use so that coming back to this screen later does not
        /// wipe the wizard again. GoBackIfNoConnection is async void and is not awaited.
        /// </summary>
        public override void ViewAppeared()
        {
            base.ViewAppeared();
            if (NavigationParameter.ResetSearchWizard)
            {
                ResetSearchWizard();
                NavigationParameter.ResetSearchWizard = false;
            }

            SetupSelectedLocationKind();
            GoBackIfNoConnection();
        }

        private void SetupSelectedLocationKind()
        {
            SelectedLocationKind = NavigationParameter.SelectedLocationKind;
        }
        
        /// <summary>
        /// Must be paired with UnsubscribeEvents; Dispose also unsubscribes.
        /// </summary>
        public void SubscribeEvents()
        {
            EventHub.Subscribe<UpdateFinishedEventArgs>(this);
        }

        public void UnsubscribeEvents()
        {
            EventHub.Unsubscribe(this);
        }

        private void ResetSearchWizard()
        {
            SearchWizard.ResetModel();
            GetLocationsFromWizard();
        }

        /// <summary>
        /// Returns early if origin is already active. Otherwise it first restores a destination the
        /// user cleared but did not replace, then caches and clears the origin. Setting OriginText
        /// goes through SetOriginText, so suggestions for an empty term are requested. Destination
        /// text with no chosen location is cleared through the backing field, so no request is made
        /// for it. Example: the destination field holds typed "Ber" and no location was cached, so
        /// the text becomes empty.
        /// </summary>
        public void SetOriginAsActiveField()
        {
            Logger.Debug(_caller, nameof(SetOriginAsActiveField));
            if (_isOriginActive)
                return;
            
            RestoreDestinationIfNeeded();
            CachedOriginGeoLocation = _originGeoLocation;
            OriginText = string.Empty;
            _originGeoLocation = null;
            IsDoneButtonVisible = false;
            if (!string.IsNullOrEmpty(DestinationText) && _destinationGeoLocation == null)
                _destinationText = string.Empty;
            
            _isOriginActive = true;
            _isDestinationActive = false;
            SelectedLocationKind = LocationKind.Origin;
        }
        
        /// <summary>
        /// Mirror of SetOriginAsActiveField with the roles swapped. It restores the origin, caches
        /// and clears the destination, and clears origin text that has no chosen location.
        /// </summary>
        public void SetDestinationAsActiveField()
        {
            Logger.Debug(_caller, nameof(SetDestinationAsActiveField));
            if (_isDestinationActive)
                return;
            
            RestoreOriginIfNeeded();
            CachedDestinationGeoLocation = _destinationGeoLocation;
            DestinationText = string.Empty;
            _destinationGeoLocation = null;
            IsDoneButtonVisible = false;
            if (!string.IsNullOrEmpty(OriginText) && _originGeoLocation == null)
                _originText = string.Empty;
            
            _isOriginActive = false;
            _isDestinationActive = true;
            SelectedLocationKind = LocationKind.Destination;
        }

        /// <summary>
        /// Analytics run first because TrackSuggestSelection reads the typed text length, which the
        /// selection handlers then overwrite with the location's text. If the cast to the concrete
        /// type fails, the handler gets null and does nothing, but the suggestion manager is still
        /// told about the selection.
        /// </summary>
        public void SelectSuggestion(ISearchSuggestion searchSuggestion)
        {
            TrackSuggestSelection(searchSuggestion);
            if (searchSuggestion.SuggestionType == SuggestionType.PastSearch)
                PastSearchSuggestionSelected(searchSuggestion as PastSearchItemViewModel);
            else
                GeoLocationSuggestionSelected(searchSuggestion as GeoLocationModel);
            
            _suggestionManager.LocationSuggestionSelected(searchSuggestion);
        }

        /// <summary>
        /// Only LocationSuggestions are checked, never past searches. Returns false when that list
        /// is empty.
        /// </summary>
        public bool TrySelectTopSuggestion()
        {
            var suggestion = LocationSuggestions.FirstOrDefault();
            if (suggestion == null)
                return false;
            SelectSuggestion(suggestion);
            return true;
        }
        
        /// <summary>
        /// Runs only while past searches are shown and the finished update is for past searches. It
        /// repeats the request for the field in SelectedLocationKind. A null message fails the type
        /// check.
        /// </summary>
        public void HandleEvent(UpdateFinishedEventArgs message) 
        {
            if (IsPastSearchesSuggestions && message?.Type == UpdateType.PastSearches)
            {
                if (SelectedLocationKind == LocationKind.Destination)
                    DestinationTextChanged();
                else
                    OriginTextChanged();
            }
        }

        /// <summary>
        /// The Regular flow returns to the root screen. The other flows pop one screen.
        /// </summary>
        public override void NavigateBack()
        {
            SearchWizard.GetSearchModel().QuickLoad();
            if (CurrentInputFlow == FlowType.Regular)
                Navigator.BackToRoot();
            else
                Navigator.Back(1);
        }

        /// <summary>
        /// The _disposed flag makes repeated calls do nothing. The event hub is left only when
        /// disposing is true.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (_disposed)
                return;

            if (disposing)
            {
                EventHub.Unsubscribe(this);
            }

            _disposed = true;
        }
        
        public void OnDoneButtonClick()
        {
            // The wizard may refuse the pair, in which case the screen stays open.
            var locationsSelected = SearchWizard.TrySetOriginDestination(_originGeoLocation,
                _destinationGeoLocation, NavigationParameter.LegIndex);
            if (locationsSelected)
                Navigator.Back(1);
        }
        
        private void TrackSuggestSelection(ISearchSuggestion suggestion)
        {
            if (suggestion.SuggestionType == SuggestionType.PastSearch)
            {
                AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.FlightSearch.PS_Selected, null);
            }
            else
            {
                // Number of characters typed in the active field at the moment of selection.
                var symbCnt = SelectedLocationKind == LocationKind.Origin ? OriginText.Length : DestinationText.Length;
                AnalyticsTracker?.TrackEvent(SelectedLocationKind == LocationKind.Origin
                            ? GlobalConstants.AnalyticsEvents.FlightSearch.OriginSelected
                            : GlobalConstants.AnalyticsEvents.FlightSearch.DestinationSelected,
                    LocationSelectedParams(symbCnt, suggestion as GeoLocationModel));
            }
        }
        
        /// <summary>
        /// Returns an empty dictionary for a null model. Otherwise it has three entries: the typed
        /// character count, the location type (metroarea for cities, airport otherwise) and the id
        /// from GetLocationId.
        /// </summary>
        private Dictionary<string, string> LocationSelectedParams(int symbCnt, GeoLocationModel model)
        {
            if (model == null)
                return new Dictionary<string, string>();

            return new Dictionary<string, string>
            {
                {
                    GlobalConstants.AnalyticsEvents.FlightSearch.SymbolsCountKey,
                    symbCnt.ToString()
                },
                {
                    GlobalConstants.AnalyticsEvents.FlightSearch.LocationTypeKey,
                    model.IsCity
                        ? GlobalConstants.AnalyticsEvents.FlightSearch.location_type.metroarea.ToString()
                        : GlobalConstants.AnalyticsEvents.FlightSearch.location_type.airport.ToString()
                },
                {
                    GlobalConstants.AnalyticsEvents.FlightSearch.LocationCodeKey,
                    GetLocationId(model)
                }
            };
        }

        /// <summary>
        /// Cities are identified by MetroID, and every other location by LocationID.
        /// </summary>
        private string GetLocationId(GeoLocationModel model)
            => model.IsCity ? model.MetroID : model.LocationID;
        
        /// <summary>
        /// Used by the OriginText setter, so each assignment to OriginText also starts a suggestion
        /// request.
        /// </summary>
        private void SetOriginText(string value)
        {
            _originText = value;
            OriginTextChanged();
        }
        
        private void SetDestinationText(string value)
        {
            _destinationText = value;
            DestinationTextChanged();
        }

        /// <summary>
        /// Marks origin as the selected kind before the request, because GetSuggestions and
        /// RefreshSuggestionsLoadingStatus branch on it. The task is discarded because
        /// GetSuggestions catches its own exceptions.
        /// </summary>
        private void OriginTextChanged()
        {
            Logger.Debug(_caller, nameof(OriginTextChanged));
            SelectedLocationKind = LocationKind.Origin;
            IsClearOriginVisible = !string.IsNullOrEmpty(OriginText);
            _ = GetSuggestions(_suggestionManager.GetOriginSuggestions);
        }

        private void DestinationTextChanged()
        {
            Logger.Debug(_caller, nameof(DestinationTextChanged));
            SelectedLocationKind = LocationKind.Destination;
            IsClearDestinationVisible = !string.IsNullOrEmpty(DestinationText);
            _ = GetSuggestions(_suggestionManager.GetDestinationSuggestions);
        }
        
        /// <summary>
        /// Builds the arguments from the wizard's trip type and the current flow. The search term
        /// is the active field's text, and OppositeLocationKey is the other field's chosen location
        /// key, or null if none is chosen. A DormevelException is swallowed, while cancellation,
        /// network and other failures show an alert, and only the last kind is logged. Every
        /// exception is caught, so the loading refresh and the SuggestionsObtainedEventMessage
        /// publish always run. The refresh uses SelectedLocationKind at completion, which may
        /// differ from the kind at the start.
        /// </summary>
        private async Task GetSuggestions(Func<SuggestionArguments, Task<LocationSearchResult>> getSuggestionMethod)
        {
            try
            {
                _suggetstionsRequestsCount++;
                RefreshSuggestionsLoadingStatus();
                var args = new SuggestionArguments
                {
                    TripType = SearchWizard.GetSearchModel().Flights.TripType,
                    FlowType = CurrentInputFlow
                };
                LocationSearchResult suggestionsResult;
                if (SelectedLocationKind == LocationKind.Origin)
                {
                    args.SearchTerm = _originText;
                    args.OppositeLocationKey = _destinationGeoLocation?.LocationKey;
                    suggestionsResult = await getSuggestionMethod(args);  
                }
                else 
                {
                    args.SearchTerm = _destinationText;
                    args.OppositeLocationKey = _originGeoLocation?.LocationKey;
                    suggestionsResult = await getSuggestionMethod(args);
                }
                TranslateSuggestionsResult(suggestionsResult);
            }
            catch (DormevelException)
            {
            }
            catch (OperationCanceledException)
            {
                ShowAlert(Resources.AppStrings.SearchWizard_SuggestionRetrieval, Resources.AppStrings.SearchWizard_CouldNotLoadAirports);
            }
            catch (NetworkException)
            {
                ShowAlert(Resources.AppStrings.SearchWizard_SuggestionRetrieval, Resources.AppStrings.Error_Network_ConnectionIsTooSlow);
            }
            catch (Exception e)
            {
                Logger.Error(_caller, $"GetSuggestions() failed. Exception message: {e.Message}", e);
                ShowAlert(Resources.AppStrings.SearchWizard_SuggestionRetrieval, Resources.AppStrings.Error_SomethingWentWrong);
            }
            finally
            {
                _suggetstionsRequestsCount--;
            }
            RefreshSuggestionsLoadingStatus();
            EventHub.Publish(new SuggestionsObtainedEventMessage());
        }

        /// <summary>
        /// Replaces both lists with the new result. Null arrays read back as empty through the
        /// public properties. The header and no-match texts are empty strings when their flags are
        /// false.
        /// </summary>
        private void TranslateSuggestionsResult(LocationSearchResult suggestionsResult)
        {
            Logger.Debug(_caller, suggestionsResult.ToString());
            _locationSuggestions = suggestionsResult.Locations;
            _pastSearchSuggestions = suggestionsResult.PastSearches;
            IsPastSearchesSuggestions = suggestionsResult.HasPastSearches;
            IsNoMatchingSuggestions = suggestionsResult.IsNoMatchingSuggestions;
            ShowLocationsHeader = suggestionsResult.HasRecentLocations;
            NoSuggestionsFoundText = IsNoMatchingSuggestions ? Resources.AppStrings.SearchWizard_Suggestions_NoMatchFound : string.Empty;
            LocationSuggestionsHeaderText = suggestionsResult.HasRecentLocations ? Resources.AppStrings.RecentLocations_Title : string.Empty;
        }

        /// <summary>
        /// Only the flag of the currently selected field changes. Example: with two requests
        /// running the count is 2, so the flag stays true after the first finishes (1) and turns
        /// false after the second (0).
        /// </summary>
        private void RefreshSuggestionsLoadingStatus()
        {
            var isLoadingSuggestions = _suggetstionsRequestsCount > 0;
            if (SelectedLocationKind == LocationKind.Origin)
                IsOriginSuggestionsLoading = isLoadingSuggestions;
            else
                IsDestinationSuggestionsLoading = isLoadingSuggestions;
        }

        /// <summary>
        /// Fills both fields from the past search and proceeds. The rest of the past search is
        /// written to the wizard after TrySetLocationsAndProceed, whose reset in the Regular flow
        /// would otherwise wipe it.
        /// </summary>
        private void PastSearchSuggestionSelected(PastSearchItemViewModel pastSearch)
        {
            if (pastSearch == null)
                return;

            _originGeoLocation = GeoLocationModel.Map(pastSearch.Data.DepartureLocation);
            _originText = GetLocationText(_originGeoLocation);
            _destinationGeoLocation = GeoLocationModel.Map(pastSearch.Data.ArrivalLocation);
            _destinationText = GetLocationText(_destinationGeoLocation);
            TrySetLocationsAndProceed();
            SearchWizard.SetPastSearchWithoutLocations(pastSearch.Data);
        }
        
        /// <summary>
        /// isLocationModified is true only when the wizard already held a location for this leg and
        /// its id differs from the pick, so a first-time choice is not counted. Nothing proceeds
        /// until both locations are set.
        /// </summary>
        private void GeoLocationSuggestionSelected(GeoLocationModel geoModel)
        {
            if (geoModel == null)
                return;

            bool isLocationModified;
            if (SelectedLocationKind == LocationKind.Origin)
            {
                isLocationModified = SearchWizard.GetOrigin(NavigationParameter.LegIndex)?.GetLocationId() !=
                                     geoModel?.GetLocationId()
                                     && SearchWizard.GetOrigin(NavigationParameter.LegIndex) != null;
                _originGeoLocation = geoModel;
                _originText = GetLocationText(_originGeoLocation);
            }
            else
            {
                isLocationModified = SearchWizard.GetDestination(NavigationParameter.LegIndex)?.GetLocationId() !=
                                     geoModel?.GetLocationId()
                                     && SearchWizard.GetDestination(NavigationParameter.LegIndex) != null;
                _destinationGeoLocation = geoModel;
                _destinationText = GetLocationText(_destinationGeoLocation);
            }
            
            // The multicity analytics hook runs only for multi-city trips.
            if (isLocationModified && SearchWizard.GetSearchModel().Flights.TripType == TripType.MultiCity)
                _summaryMulticityAnalytics.OnSelectNewLocation(CurrentInputFlow);

            if (_originGeoLocation == null || _destinationGeoLocation == null)
                return;
            
            // If we're modifying current search, wait until user taps Done button
            if (CurrentInputFlow == FlowType.Edit || CurrentInputFlow == FlowType.ChangeDates)
            {
                IsDoneButtonVisible = true;
                return;
            }
            
            TrySetLocationsAndProceed();
        }

        /// <summary>
        /// In the Regular flow the wizard model is reset before both locations are written. Both
        /// active flags are cleared whatever the outcome, so the next SetOriginAsActiveField or
        /// SetDestinationAsActiveField call does not return early.
        /// </summary>
        private void TrySetLocationsAndProceed()
        {
            if (NavigationParameter.InputFlow == FlowType.Regular)
                SearchWizard.ResetModel();

            var locationsSelected = SearchWizard.TrySetOriginDestination(_originGeoLocation, _destinationGeoLocation, NavigationParameter.LegIndex);

            if (locationsSelected)
                Navigator.NavigateTo(new SingleScreen(typeof(TripDatesInputViewModel), NavigationParameter));
            // The else case can likely only happen if there is a bug and one of ViewModel methods were called
            // in wrong order. They should be called only in that screen chain:
            // LocationsInputViewModel -> TripDatesInputViewModel->PassengersViewModel

            _isOriginActive = false;
            // Without clearing these flags, tapping the same field again would be ignored.
            _isDestinationActive = false;
        }

        /// <summary>
        /// Writes the backing fields directly, so loading locations from the wizard starts no
        /// suggestion request.
        /// </summary>
        private void GetLocationsFromWizard()
        {
            _originGeoLocation = SearchWizard.GetOrigin(NavigationParameter.LegIndex);
            _originText = GetLocationText(_originGeoLocation);
            _destinationGeoLocation = SearchWizard.GetDestination(NavigationParameter.LegIndex);
            _destinationText = GetLocationText(_destinationGeoLocation);
        }

        /// <summary>
        /// Both fields are editable in every flow except ChangeDates. In that flow the wizard
        /// decides per leg: Item1 controls the origin and Item2 the destination.
        /// </summary>
        private void SetupEditability()
        {
            if (CurrentInputFlow != FlowType.ChangeDates)
            {
                IsOriginEditable = true;
                IsDestinationEditable = true;
                return;
            }
            
            var editability = SearchWizard.CanModifyLegLocations(NavigationParameter.LegIndex);
            IsOriginEditable = editability.Item1;
            IsDestinationEditable = editability.Item2;
        }
        
        /// <summary>
        /// Leaves the screen through NavigateBack when the API cannot be reached.
        /// </summary>
        private async void GoBackIfNoConnection()
        {
            var isReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm(LoaderOption.WithoutLoader);
            if (!isReachable)
                NavigateBack();
        }
        
        /// <summary>
        /// Restores only when no location is chosen and a cached one exists. The text is rebuilt
        /// from the cached location, which replaces any partial text the user typed.
        /// </summary>
        private void RestoreOriginIfNeeded()
        {
            if (_originGeoLocation == null && CachedOriginGeoLocation != null)
            {
                _originGeoLocation = CachedOriginGeoLocation;
                _originText = GetLocationText(_originGeoLocation);
            }
        }
        
        private void RestoreDestinationIfNeeded()
        {
            if (_destinationGeoLocation == null && CachedDestinationGeoLocation != null)
            {
                _destinationGeoLocation = CachedDestinationGeoLocation;
                _destinationText = GetLocationText(_destinationGeoLocation);
            }
        }

        /// <summary>
        /// Fields that cannot be edited use the shared gray constant, and editable ones use a fixed
        /// dark color.
        /// </summary>
        private static string GetFieldTextColor(bool editable)
        {
            if (!editable)
                return GlobalConstants.Color.GrayText;
            
            return "#333333";
        }
    }
}
