/*
 * Shows one leg of a per-leg flight search. On first appearance it checks that the API is
 * reachable, then loads the leg details through the leg-details manager, using the search cache
 * key and the step holder. It exposes the resulting rows and the per-adult price. An itinerary
 * that has expired or is unavailable triggers a result-update message, an error dialog and
 * search-state navigation, and then an exception that ViewAppeared only logs. The bottom button
 * either opens the next leg's per-leg results or goes back. Titles depend on the selection
 * direction and on the bottom action taken from the navigation parameter.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages.SearchFlights;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPatterns.Patterns;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationPoints;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.LegDetails
{
    public class LegDetailsScreenViewModel : BaseScreenViewModel<LegDetailsScreenNavigationParameter>
    {
        private readonly ILegDetailsManager _legDetailsManager;
        private readonly ISearchResultsManager _searchResultsManager;

        /// <summary>
        /// Resolved from App.IoCContainer the first time the Analytics property is read, then
        /// cached.
        /// </summary>
        private ILegDetailsAnalytics _analytics;
        private ErrorFactoryHub _errorsFactory;
        /// <summary>
        /// Created on the first ShowItnyErrors call with that call's input flow and state, then
        /// reused by later calls.
        /// </summary>
        private SearchStateNavigation _searchStateNavigation;

        protected ISearchWizard _searchWizard;

        /// <summary>
        /// Set only after a successful load, so a failed or abandoned load is tried again on the
        /// next appearance.
        /// </summary>
        private bool _isLoaded;

        protected StepHolder StepHolder;
        protected PriceBreakdownViewModel PriceBreakdown;
        protected OfferDetailsTranslator DetailsTranslator;
        /// <summary>
        /// Copied from the navigation parameter in OnNavigationParameterHandled; it chooses the
        /// bottom button title and what a click does.
        /// </summary>
        protected LegDetailsBottomButtonAction _bottomButtonAction;

        public List<IOfferDetailsRow> LegDetails { get; protected set; }

        private ILegDetailsAnalytics Analytics
            => _analytics ?? (_analytics = App.IoCContainer.Resolve<ILegDetailsAnalytics>());

        private ErrorFactoryHub ErrorsFactory
            => _errorsFactory ?? (_errorsFactory = App.IoCContainer.Resolve<ErrorFactoryHub>());

        private bool _isLoading;
        /// <summary>
        /// The setter raises PropertyChanged on every assignment, including when the value is
        /// unchanged.
        /// </summary>
        public bool IsLoading
        {
            get => _isLoading;
            set
            {
                _isLoading = value;
                RaisePropertyChanged(() => IsLoading);
            }
        }

        public string LoaderText => AppStrings.LegDetailsScreen_LoadingOfferText;
        /// <summary>
        /// Recomputed on every read from the current StepHolder direction.
        /// </summary>
        public string ScreenTitle => GetScreenTitle();
        public string BottomButtonTitle => GetBottomButtonTitle();
        public string FromText => string.Empty;
        public string FormattedPrice => GetFormattedPrice();
        public string PriceDescription => string.Empty;

        public LegDetailsScreenViewModel(ILegDetailsManager legDetailsManager, ISearchResultsManager searchResultsManager, ISearchWizard searchWizard)
        {
            _legDetailsManager = legDetailsManager;
            _searchResultsManager = searchResultsManager;
            _searchWizard = searchWizard;
        }

        /// <summary>
        /// Being async void, the method catches every exception itself because no caller can await
        /// it. Flow: reachability check, loader on, ObtainLegDetails, then a notification that
        /// LegDetails changed.
        /// </summary>
        public override async void ViewAppeared()
        {
            base.ViewAppeared();

            try
            {
                // Later appearances only re-notify the bound rows. Returning inside the try still
                // runs finally but skips TrackViewAppeared below.
                if (_isLoaded)
                {
                    RaisePropertyChanged(() => LegDetails);
                    return;
                }

                var isReachable = await ConnectionHelper.CheckIsApiReachableWithAlarm();

                // When the API is unreachable, the screen closes before the loader is shown and
                // without tracking.
                if (!isReachable)
                {
                    NavigateBack();
                    return;
                }

                IsLoading = true;

                await ObtainLegDetails();

                RaisePropertyChanged(() => LegDetails);

                _isLoaded = true;
            }
            catch (DormevelSearchExpiredException ex)
            {
                // ShowItnyErrors has already handled the dialog, so this exception is only logged.
                // Tracking below still runs.
                Logger.Error("ObtainLegDetails", ex.Message, ex);
            }
            catch (NetworkException ex)
            {
                Logger.Error("ObtainLegDetails", ex.Message, ex);
                AlertHelper.ShowSnackBar(AppStrings.Error_App_Api_IsNotReachable);
            }
            catch (System.Exception ex)
            {
                Logger.Error(nameof(LegDetailsScreenViewModel), ex.Message, ex);
                // Any other failure shows the generic error dialog, which navigates back when
                // dismissed.
                ShowSomethingWentWrong(NavigateBack, ex);
            }
            finally
            {
                // Runs on every path, including early returns, so the loader never stays visible.
                if (IsLoading) IsLoading = false;
            }

            // Reached after a successful load or a caught exception, but not after either early
            // return.
            TrackViewAppeared();
        }

        public virtual void OnContinueButtonClick()
        {
            // Any action other than Continue only goes back.
            if (_bottomButtonAction == LegDetailsBottomButtonAction.Continue)
            {
                var tripType = _searchWizard.GetSearchModel().Flights.TripType;

                // Every trip type except MultiCity continues to the round-trip per-leg results.
                var screenType = tripType == TripType.MultiCity
                    ? typeof(PerLegMcSearchResutsViewModel)
                    : typeof(PerLegRtSearchResutsViewModel);

                // The next screen receives a new StepHolder constructed from the current one, not
                // the same instance.
                SearchResultsPerLegNavigationParameter searchParam = new SearchResultsPerLegNavigationParameter(NavigationParameter)
                {
                    StepHolder = new StepHolder(StepHolder)
                };

                Navigator.NavigateTo(new SingleScreen(screenType, searchParam));

                // The second-leg event is sent only for round trips.
                if (tripType == TripType.RoundTrip)
                {
                    Analytics.OnSecondLegOpen();
                }
            }
            else
            {
                NavigateBack();
            }
        }

        protected virtual void TrackViewAppeared()
        {
            var searchModel = _searchWizard.GetSearchModel();
            // Screen-open tracking is done only for round trips, keyed by the selection direction.
            if (searchModel.Flights.TripType == TripType.RoundTrip)
            {
                Analytics.TrackScreenOpenIfNeeded(StepHolder.SelectionDirection);
            }
        }

        protected override void OnNavigationParameterHandled()
        {
            base.OnNavigationParameterHandled();

            // A null parameter leaves the bottom action at its default and StepHolder unset.
            if (NavigationParameter == null) return;

            _bottomButtonAction = NavigationParameter.BottomButtonAction;
            StepHolder = NavigationParameter.StepHolder;
        }

        protected virtual async Task ObtainLegDetails()
        {
            // The step holder is read straight from the navigation parameter, together with the
            // search results cache key and the input flow.
            DetailsTranslator = await _legDetailsManager.GetLegDetails(_searchResultsManager.CacheKey, NavigationParameter.StepHolder, NavigationParameter.InputFlow);

            // The order matters: publish the update request, show the errors, then throw. The
            // throw skips the assignments below, so LegDetails and PriceBreakdown keep their
            // previous values, which are null on a first load.
            if (IsInvalidState(DetailsTranslator.OfferDetailsDTO.State))
            {
                EventHub.Publish(new RequestSearchResultUpdate(DetailsTranslator.OfferDetailsDTO, DetailsTranslator.OfferDetailsDTO.ItineraryId));

                ShowItnyErrors(DetailsTranslator.OfferDetailsDTO);

                throw new DormevelSearchExpiredException("Search expired or itinerary is not available");
            }

            LegDetails = DetailsTranslator.GetFlatDetailsRows();
            PriceBreakdown = DetailsTranslator.GetPricebreakdown();
        }

        /// <summary>
        /// Only CacheKeyExpired and ItnyNotAvailable count as invalid; every other state is shown
        /// normally.
        /// </summary>
        private bool IsInvalidState(AirItineraryState state)
            => state == AirItineraryState.CacheKeyExpired || state == AirItineraryState.ItnyNotAvailable;

        private void ShowItnyErrors(AirItineraryResponseBase itnyDto)
        {
            var dialogViewModel = ErrorsFactory.GetDialogViewModel(new ErrorCreationParams()
            {
                ProceedResultDTO = itnyDto,
                OfferType = OfferType.SearchResults
            });

            // Without a dialog, no search-state navigation runs either.
            if (dialogViewModel == null) return;

            if (_searchStateNavigation == null)
            {
                _searchStateNavigation = new SearchStateNavigation(NavigationParameter.InputFlow, itnyDto.State, SearchResultsType.PerLeg, _searchWizard);
            }

            // The search-state pattern runs before the error dialog is pushed.
            _searchStateNavigation.ExecutePattern();

            Navigator.NavigateTo(new DialogNavigationPoint(dialogViewModel));
        }

        protected virtual string GetScreenTitle()
        {
            // Every direction other than Forward gets the return-flight title.
            switch (StepHolder.SelectionDirection)
            {
                case Direction.Forward:
                    return AppStrings.LegDetails_OutboundFlightTitle.ToUpper();
                default:
                    return AppStrings.LegDetails_ReturnFlightTitle.ToUpper();
            }
        }

        protected virtual string GetBottomButtonTitle()
        {
            // A Close action always shows the OK title, whatever the direction.
            if (_bottomButtonAction == LegDetailsBottomButtonAction.Close) return AppStrings.Message_Ok.ToUpper();

            switch (StepHolder.SelectionDirection)
            {
                case Direction.Forward:
                    return AppStrings.LegDetails_OutboundFlightContinueButton.ToUpper();
                default:
                    return AppStrings.LegDetails_ReturnFlightContinueButton.ToUpper();
            }
        }

        private string GetFormattedPrice()
        {
            // Stays empty until a load has set PriceBreakdown.
            if (PriceBreakdown == null) return string.Empty;

            // Formats the per-adult amount in the breakdown's ISO currency.
            return PriceBreakdown.PerAdultAmount.ToMoneyString(PriceBreakdown.CurrencyISOCode, true, true);
        }
    }
}
