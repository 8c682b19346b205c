/*
 * Reports user actions and errors on the itinerary offer details screen to an analytics tracker,
 * as named events with string parameters. A lazily created singleton subclass adds the
 * offer-specific events on top of a base class. The base class holds the tracker, the favorite and
 * warning events, and the static helpers that append flow type, screen type and
 * buy-with-confidence values. Each public method builds a new dictionary, fills it through those
 * helpers or GetParams, and ends in one TrackEvent call, or returns early without an event when
 * its main input is null or empty. Repricing and continue errors go through one private switch on
 * the itinerary state.
 */
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Auth.Contracts;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics;
using FlowTypeModel = Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Analytics.FlowTypeAnalyticsHelper;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ExtraDetails.Layovers;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;

using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Analytics
{
    public class OfferDetailsAnalytics : BaseItineraryOfferDetailsAnaytics
    {
        /// <summary>
        /// Backing field for Instance; it is set on the first read of Instance and reused from then
        /// on.
        /// </summary>
        private static OfferDetailsAnalytics _instance;

        private IAuthenticationManager _authManager;

        /// <summary>
        /// Resolved from the container only on first use, so creating the singleton does not
        /// require an authentication manager; OnSigninRequired is its only reader.
        /// </summary>
        private IAuthenticationManager AuthManager => _authManager ?? (_authManager = App.IoCContainer.Resolve<IAuthenticationManager>());

        public static OfferDetailsAnalytics Instance => _instance ?? (_instance = new OfferDetailsAnalytics());

        /// <summary>
        /// Private, so Instance is the only way to get an object; the tracker is resolved once,
        /// when the singleton is first created, and serves every later event.
        /// </summary>
        private OfferDetailsAnalytics() : base(App.IoCContainer.Resolve<IAnalyticsTracker>())
        {
        }

        #region intereactions
        public void OnFavoriteTutorialGotIt()
        {
            // Tutorial events carry no parameters, so null is passed in place of a dictionary.
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.FavoritesTutorialGotIt, null);
        }

        public void OnFavoriteTutorialDismissed()
        {
            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.FavoritesTutorialDismissed, null);
        }


        public void OnOpenOfferDetails(SearchResultDetailsNavigationParameters navigationParameter, IOfferValueTag valueTag, 
            bool confidenceApplicable, TripType tripType, FlowType flowType)
        {
            // Results type is requested here, so this event carries one more parameter than the
            // continue event when navigation parameters are present.
            var eventParams = GetParams(navigationParameter, valueTag, tripType, addResultsType: true);
            InsertConfidence(confidenceApplicable, eventParams);
            InsertFlowType(flowType, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.OpenOfferDetails, eventParams);
        }

        public void OnContinueSelected(SearchResultDetailsNavigationParameters navigationParameter, 
            IOfferValueTag valueTag, bool confidenceApplicable, TripType tripType, FlowType flowType)
        {
            // Same parameters as OnOpenOfferDetails, but the search results type is left out.
            var eventParams = GetParams(navigationParameter, valueTag, tripType, addResultsType: false);
            InsertConfidence(confidenceApplicable, eventParams);
            InsertFlowType(flowType, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.ContinueSelected, eventParams);
        }

        public void OnHighlightsSelected(List<Highlight> highlights, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // An empty or null list sends nothing, so a highlights event always has at least one
            // code.
            if (highlights == null || highlights.Count == 0)
            {
                return;
            }

            // Each highlight's analytics code is joined with underscores; three highlights with
            // codes a, b and c give "a_b_c".
            var highlightValue = string.Join("_",
                highlights.Select(h => h.GetAnalyticsCode()).ToArray());

            var eventParams = new Dictionary<string, string>()
            {
                {GlobalConstants.AnalyticsEvents.OfferDetails.HighlightTypeParam, highlightValue }
            };

            // Both helpers use Dictionary.Add, so calling either one twice on the same dictionary
            // throws ArgumentException.
            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.HighlightsSelected, eventParams);
        }

      
        #region Amenities

        /// <summary>
        /// Triggered once user select/tap on Amenities tile
        /// </summary>
        public void OnAmenitiesExpanded(FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // Only flow type and screen type are sent with this event.
            var eventParams = new Dictionary<string, string>();

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.AmenitiesExpanded, eventParams);
        }

        /// <summary>
        /// Triggered once user select/tap on Baggage rules button
        /// </summary>
        public void OnAmenitiesBaggageRulesSelected(FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            var eventParams = new Dictionary<string, string>();

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.AmenitiesBaggageRulesSelected, eventParams);
        }
        #endregion

        public void OnLayoverTapped(List<LayoverViewModel> layovers, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // No layovers means nothing to report, so no event is sent.
            if (layovers == null || layovers.Count == 0)
            {
                return;
            }

            // The layover counts as negative if any layover is of a type other than Normal.
            // Every layover's code is still joined into the factors, including the good ones; for
            // example two layovers give "codeA_codeB".
            var isNegative = layovers.Any(l => l.LayoverType != SectorLayover.Normal);
            var badFactors = string.Join("_",
                layovers.Select(l => l.LayoverType.GetAnalyiticsCode()).ToArray());

            // The yes/no flag is sent as the enum member's name produced by ToString.
            var eventParams = new Dictionary<string, string>()
            {
                { GlobalConstants.AnalyticsEvents.OfferDetails.LayoverIsNegativeParam, isNegative? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString() },
                { GlobalConstants.AnalyticsEvents.OfferDetails.LayoversNegativeFactorsParam, badFactors }
            };

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.LayoverTapped, eventParams);
        }

        /// <summary>
        /// Triggered once user select/tap on Fare Rules tile
        /// </summary>
        public void OnFareRulesOpened(FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            var eventParams = new Dictionary<string, string>();

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.FareRulesOpened, eventParams);
        }

        /// <summary>
        /// Triggered once user select/tap to open Price breakdown
        /// </summary>
        public void OnPriceBreakdownOpened(PriceBreakdownViewModel priceBreakdownViewModel, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // Without a price breakdown no event is sent.
            if (priceBreakdownViewModel == null)
            {
                return;
            }

            // Whether the price is an instant rebate is the only detail of the breakdown that is
            // reported.
            var isRebate = priceBreakdownViewModel.IsInstantRebate;
            var eventParams = new Dictionary<string, string>()
            {
               { GlobalConstants.AnalyticsEvents.OfferDetails.PriceBrakedownIsRebateParam, isRebate? GlobalConstants.AnalyticsCommonValues.YesNo.yes.ToString() : GlobalConstants.AnalyticsCommonValues.YesNo.no.ToString() }
            };

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.PriceBrakedownOpened, eventParams);
        }

        public void OnSigninRequired(FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // The landing value is weak when a weak sign-in account exists and full otherwise.
            var weakSignIn = AuthManager.WeakSignInAccount != null;
            var eventParams = new Dictionary<string, string>()
            {
                {GlobalConstants.AnalyticsEvents.OfferDetails.SignInRequiredLandingParam, weakSignIn ? GlobalConstants.AnalyticsEvents.OfferDetails.signin_landing.weak.ToString() : GlobalConstants.AnalyticsEvents.OfferDetails.signin_landing.full.ToString()}
            };

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.SignInRequiredOfferDetails, eventParams);
        }

        /// <summary>
        /// Track that user has successfully signed-in
        /// </summary>
        public void OnSigninCompleted(FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            var eventParams = new Dictionary<string, string>();

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.SignInCompletedOfferDetails, eventParams);
        }
        #endregion

        #region Errors
        public void OnRepricingError(AirItineraryResponseBase itnyDto, FlowType flowType)
        {
            // Repricing errors are always reported for the offer screen; passing true makes a
            // price drop report the landing location.
            OnError(itnyDto, true, flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        public void OnContinueError(AirItineraryResponseBase itnyDto, FlowType flowType)
        {
            // Same path as repricing with false, which only switches a price drop's location to
            // continue.
            OnError(itnyDto, false, flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType.offer);
        }

        /// <summary>
        /// Null responses send nothing; otherwise the state chooses which error event, if any, is
        /// sent.
        /// </summary>
        private void OnError(AirItineraryResponseBase itnyDto, bool onRepricing, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            if (itnyDto == null)
            {
                return;
            }

            var state = itnyDto.State;
            var eventParams = new Dictionary<string, string>();

            // Flow type and screen type are added before the switch, so every error event carries
            // them.
            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            switch (state)
            {
                case AirItineraryState.PriceDrop:
                    // Price drops are the only state that also records where the error happened,
                    // alongside the amount.
                    eventParams.Add(GlobalConstants.AnalyticsEvents.OfferDetails.PriceDropErrorLocationParam, onRepricing ? GlobalConstants.AnalyticsEvents.OfferDetails.PriceDropErrorLocations.landing.ToString() : GlobalConstants.AnalyticsEvents.OfferDetails.PriceDropErrorLocations.@continue.ToString());
                    eventParams.Add(GlobalConstants.AnalyticsEvents.OfferDetails.PriceDropAmountParam, GetAmount(itnyDto));
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.PriceDropError, eventParams);
                    break;
                case AirItineraryState.PriceRise:
                    eventParams.Add(GlobalConstants.AnalyticsEvents.OfferDetails.PriceRiseAmountParam, GetAmount(itnyDto));
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.PriceRiseError, eventParams);
                    break;
                // All three alternative-itinerary states share one event and carry no amount.
                case AirItineraryState.SamePriceAlternative:
                case AirItineraryState.LowerPriceAlternative:
                case AirItineraryState.HigherPriceAlternative:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.AltItineraryError, eventParams);
                    break;
                case AirItineraryState.SoldOut:
                    AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.ItinerarySoldOutError, eventParams);
                    break;
                // Any other state sends no event, and the prepared dictionary is discarded.
                default:
                    break;
            }
        }

        /// <summary>
        /// Gives the fare difference as a whole positive number, or an empty string when there is
        /// none.
        /// </summary>
        private string GetAmount(AirItineraryResponseBase itnyDto)
        {
            // Only proceed responses carry a fare difference; any other response type, or a
            // missing difference, gives an empty string.
            if (!(itnyDto is AirItineraryProceedResponseBase dto) || dto.FareDifference == null)
            {
                return string.Empty;
            }

            var diff = dto.FareDifference.AmountValue;

            // Zero and the two decimal extremes count as no amount and also give an empty string.
            if (diff == decimal.Zero || diff == decimal.MinValue || diff == decimal.MaxValue)
            {
                return string.Empty;
            }

            // The cast truncates toward zero before the sign is dropped: -12.75 becomes -12, then
            // "12"; 40.9 becomes "40". Values outside the int range make the cast throw
            // OverflowException.
            return Math.Abs((int)diff).ToString();
        }
        #endregion

        #region Helpers
        /// <summary>
        /// Builds the parameters shared by the open and continue events: itinerary type, deal tag
        /// and trip type.
        /// </summary>
        private static Dictionary<string, string> GetParams(SearchResultDetailsNavigationParameters navigationParameter, 
            IOfferValueTag valueTag, TripType tripType, bool addResultsType)
        {
            // The itinerary type comes from a holder built from the navigation parameters, which
            // are wrapped here even when null.
            var type = ItineraryAnalyticsHelper.GetItineraryAnalyticType(new ItineraryTypeHolder(navigationParameter));
            var tag = ItineraryAnalyticsHelper.GetItineraryAnalyticTagValue(valueTag);
            var eventParams = new Dictionary<string, string>
            {
                { GlobalConstants.AnalyticsEvents.FullResults.ItnyTypeParam, type },
                { GlobalConstants.AnalyticsEvents.FullResults.DealTag, tag },
                { GlobalConstants.AnalyticsEvents.OfferDetails.search_typeKey, tripType.GetAnalyticsCode().ToString() }
            };

            // The results type needs the navigation parameters, so it is skipped when they are
            // null even if requested.
            if (addResultsType && navigationParameter != null)
            {
                eventParams.Add(GlobalConstants.AnalyticsEvents.FullResultsTypeKey,
                    navigationParameter.SearchResultsType.GetAnalyticsResultsType());
            }

            return eventParams;
        }
        #endregion 
    }

    #region Base class
    /// <summary>
    /// Holds the tracker and the events and helpers shared by itinerary details analytics;
    /// subclasses must pass in a tracker.
    /// </summary>
    public class BaseItineraryOfferDetailsAnaytics
    {
        /// <summary>
        /// Set once in the constructor; every Track call in both classes goes through it.
        /// </summary>
        protected readonly IAnalyticsTracker AnalyticsTracker;

        protected BaseItineraryOfferDetailsAnaytics(IAnalyticsTracker analyticsTracker)
        {
            AnalyticsTracker = analyticsTracker;
        }

        /// <summary>
        /// The flag chooses between the favorite and unfavorite events; only the source is sent,
        /// without flow or screen type.
        /// </summary>
        public void OnFavoriteButtonClicked(bool isFavorite, GlobalConstants.AnalyticsEvents.Favorites.source source)
        {
            var eventParams = new Dictionary<string, string>()
            {
                { GlobalConstants.AnalyticsCommonValues.SourceParamKey, source.ToString() }
            };

            AnalyticsTracker.TrackEvent(isFavorite ? GlobalConstants.AnalyticsEvents.Favorites.MarkIntyAsFavorite : GlobalConstants.AnalyticsEvents.Favorites.UnfavoriteItny, eventParams);
        }

        public void OnWarning(WarningDialogContent warningContent, FlowType flowType, GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen)
        {
            // A null warning sends no event.
            if (warningContent == null)
            {
                return;
            }

            var group = warningContent.Group;
            var groupCode = group.GetWarningGroupAnalyticsCode();
            // The low-quality factors stay as the None value unless the warning is a low-quality
            // itinerary with inner warnings.
            var lowQualityFactors = GlobalConstants.AnalyticsCommonValues.None;

            if (group == WarningGroup.LowQualityItinerary && warningContent.InnerWarnings != null)
            {
                // Inner warning codes are joined with underscores, so an empty inner list gives an
                // empty string rather than None.
                lowQualityFactors = string.Join("_",
                    warningContent.InnerWarnings.Select(w => w.Type.GetLowQualityAnalyticsCode()).ToArray());
            }

            var eventParams = new Dictionary<string, string>()
            {
                { GlobalConstants.AnalyticsEvents.OfferDetails.WarningTypeParam, groupCode},
                { GlobalConstants.AnalyticsEvents.OfferDetails.WarningLowQualityFactorsParam, lowQualityFactors}
            };

            InsertFlowType(flowType, eventParams);
            InsertDetailsType(screen, eventParams);

            AnalyticsTracker.TrackEvent(GlobalConstants.AnalyticsEvents.OfferDetails.Warning, eventParams);
        }

        /// <summary>
        /// The screen value is sent as its enum member name.
        /// </summary>
        protected static void InsertDetailsType(GlobalConstants.AnalyticsEvents.ItineraryDetailsType screen, Dictionary<string, string> eventParams)
        {
            eventParams.Add(GlobalConstants.AnalyticsEvents.ItineraryDetailsTypeKey, screen.ToString());
        }

        protected static void InsertConfidence(bool confidenceApplicable, Dictionary<string, string> eventParams)
        {
            // Confidence is sent as the yes or no member name.
            var confidenceState = confidenceApplicable ? GlobalConstants.AnalyticsCommonValues.YesNo.yes : GlobalConstants.AnalyticsCommonValues.YesNo.no;
            eventParams.Add(GlobalConstants.AnalyticsEvents.Confidence.IsBuyWithConfidenceKey, confidenceState.ToString());
        }

        protected static void InsertFlowType(FlowType flowType, Dictionary<string, string> eventParams)
        {
            // The flow type is first mapped through the flow type helper, and the mapped value's
            // string form is stored.
            eventParams.Add(GlobalConstants.AnalyticsEvents.FlowTypeParamKey, FlowTypeModel.GetAnalyticsFlowType(flowType).ToString());
        }
    }
    #endregion
}
