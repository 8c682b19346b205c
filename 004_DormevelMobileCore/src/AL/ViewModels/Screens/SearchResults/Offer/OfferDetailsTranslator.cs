/*
 * Turns itinerary responses into leg view models and derives the data the offer details screen
 * reads: flat rows, cabin name, value tag, waiver flag, price breakdown and warnings. One
 * constructor takes a single response. The other takes per-leg responses, builds legs from each
 * and synthesizes a response from the last. TranslateFromDto reruns the single-response path on a
 * new itinerary. An expired, unavailable or sold-out state sets Legs to null, and
 * GetFlatDetailsRows then returns null. A missing itinerary, leg array or passenger list throws
 * DormevelException.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Details;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.ValueTags;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.Extentions;
using static Dormevel.Mobile.Core.GlobalConstants;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public class OfferDetailsTranslator
    {
        internal AirItineraryResponseBase OfferDetailsDTO;
        /// <summary>
        /// Null signals an empty-state response. An empty list means the list constructor received
        /// no responses.
        /// </summary>
        internal List<LegDetailsViewModel> Legs;
        internal string Signature { get; private set; }
        private FlowType _flowType;
        private AnalyticsEvents.ItineraryDetailsType _detailsType;
        public bool IsRepriced { get; private set; }

        public bool ShowCovidRestrictionsBanner { get; set; }

        private bool _isAlternativeDates;

        /// <summary>
        /// Set only by the list constructor and forwarded to each LegDetailsViewModel through
        /// DetailsExtraParameters.
        /// </summary>
        private bool _isLegDetailsScreen;

        /// <summary>
        /// A null DTO gets past the null-conditional assignments, but InitLegs then throws, because
        /// CheckAirItinerary receives null.
        /// </summary>
        public OfferDetailsTranslator(AirItineraryResponseBase offerDetailsDTO, bool isRepriced,
            FlowType flowType, AnalyticsEvents.ItineraryDetailsType detailsType)
        {
            _flowType = flowType;
            OfferDetailsDTO = offerDetailsDTO;
            IsRepriced = isRepriced;
            Signature = offerDetailsDTO?.ItinerarySignature;
            ShowCovidRestrictionsBanner = offerDetailsDTO?.ShowCovidRestrictionsBanner ?? false;
            _detailsType = detailsType;
            InitLegs();
        }

        /// <summary>
        /// Signature stays null on this path. Legs are built before OfferDetailsDTO is synthesized,
        /// since InitLegsFromItnies doesn't read it.
        /// </summary>
        public OfferDetailsTranslator(List<AirFlightLegDetailsNativeApiResponse> itnies, FlowType flowType, AnalyticsEvents.ItineraryDetailsType detailsType)
        {
            _flowType = flowType;
            IsRepriced = true;
            _detailsType = detailsType;

            _isLegDetailsScreen = true;

            InitLegsFromItnies(itnies);
            InitOfferDetailsDto(itnies);
        }

        public virtual void TranslateFromDto(AirItineraryResponseBase itinerary, FlowType flowType, AnalyticsEvents.ItineraryDetailsType detailsType)
        {
            _flowType = flowType;
            IsRepriced = true;
            _detailsType = detailsType;

            // With a null itinerary, the previous DTO and Signature are kept and InitLegs reruns
            // under the new flags. A response without a signature also keeps the old one.
            if (itinerary != null)
            {
                OfferDetailsDTO = itinerary;
                Signature = itinerary.ItinerarySignature ?? Signature;
                ShowCovidRestrictionsBanner = itinerary.ShowCovidRestrictionsBanner;
            }

            InitLegs();
        }

        public void SetIsAlternativeDates(bool isAlternativeDates)
        {
            _isAlternativeDates = isAlternativeDates;
        }

        public string GetCabinName()
        {
            if (OfferDetailsDTO?.AirItinerary?.Passengers == null)
                return string.Empty;

            // Picks the cabin that occurs most often across all passengers' booking info. GroupBy
            // keeps first-seen order and OrderByDescending is stable, so a tie goes to the cabin
            // seen first. For Economy, Business, Economy the result is Economy.
            var cabin = OfferDetailsDTO.AirItinerary.Passengers
                .SelectMany(x => x.BookingInfo)
                .GroupBy(item => item.Cabin)
                .OrderByDescending(g => g.Count())
                .Select(g => g.Key)
                .First();

            return cabin.GetCabinTypeTitle();
        }

        private void InitLegs()
        {
            if (OfferDetailsDTO != null && IsEmptyResponse(OfferDetailsDTO.State))
            {
                Legs = null;
                return;
            }

            Legs = new List<LegDetailsViewModel>();
            CheckAirItinerary(OfferDetailsDTO?.AirItinerary);
            FillLegsFromItny(OfferDetailsDTO.AirItinerary);
        }

        private void CheckAirItinerary(AirItineraryNativeApiModel airItinerary)
        {
            if (airItinerary?.Legs == null)
            {
                throw new DormevelException("Itinerary DTO has no legs to init leg viewmodel!");
            }

            if (airItinerary.Passengers == null || airItinerary.Passengers.Length == 0)
            {
                throw new DormevelException("Itinerary DTO has no passengers info to init leg viewmodel!");
            }
        }


        private void InitOfferDetailsDto(List<AirFlightLegDetailsNativeApiResponse> itnies)
        {
            // An empty list leaves OfferDetailsDTO null. The state is taken from the last response
            // through ConvertState.
            var lastLeg = itnies.LastOrDefault();
            if (lastLeg != null)
            {
                OfferDetailsDTO = new AirItineraryResponseBase
                {
                    AirItinerary = lastLeg.AirItinerary,
                    State = ConvertState(lastLeg.State)
                };
            }
        }

        private void InitLegsFromItnies(List<AirFlightLegDetailsNativeApiResponse> itnies)
        {
            var firstItny = itnies?.FirstOrDefault();

            // Emptiness is judged from the first response's state alone.
            if (firstItny != null &&  IsEmptyResponse(ConvertState(firstItny.State)))
            {
                Legs = null;
                return;
            }

            Legs = new List<LegDetailsViewModel>();

            foreach (var itny in itnies)
            {
                CheckAirItinerary(itny?.AirItinerary);
                FillLegsFromItny(itny.AirItinerary);
            }
        }

        private void FillLegsFromItny(AirItineraryNativeApiModel airItinerary)
        {
            // The first passenger's booking info is one flat per-sector list across all legs, and
            // the running sector total slices it per leg. With legs of 2 and 1 sectors, leg 0
            // takes entries 0–1 and leg 1 takes entry 2. The total restarts for each itinerary in
            // the list path.
            var totalNumberOfSectors = 0;

            for (var legNumber = 0; legNumber < airItinerary.Legs.Length; legNumber++)
            {
                var leg = airItinerary.Legs[legNumber];
                if (leg == null)
                {
                    throw new DormevelException("Leg DTO is null! Leg viewmodel initialization failed!");
                }

                var sectorsCount = leg.Sectors?.Length ?? 0;
                var bookingInfo = airItinerary.Passengers[0].BookingInfo
                    .Skip(totalNumberOfSectors).Take(sectorsCount).ToArray();

                if (bookingInfo == null)
                {
                    throw new DormevelException(
                        "There is no per-sector booking info inside passenger DTO! Leg viewmodel initialization failed!");
                }

                var legViewModel = new LegDetailsViewModel(leg, bookingInfo, new DetailsExtraParameters { IsRepriced = IsRepriced, IsLegDetailsScreen = _isLegDetailsScreen}, _flowType, _detailsType);
                Legs.Add(legViewModel);

                totalNumberOfSectors += leg.Sectors?.Length ?? 0;
            }
        }

        /// <summary>
        /// These three states mean there is nothing to show, and both init paths then set Legs to
        /// null.
        /// </summary>
        private bool IsEmptyResponse(AirItineraryState state)
        {
            return state == AirItineraryState.CacheKeyExpired || state == AirItineraryState.ItnyNotAvailable ||
                   state == AirItineraryState.SoldOut;
        }

        /// <summary>
        /// Any leg state other than the three listed maps to OK, so it never counts as empty.
        /// </summary>
        private AirItineraryState ConvertState(AirFlightLegState legState)
        {
            switch (legState)
            {
                case AirFlightLegState.OK: return AirItineraryState.OK;
                case AirFlightLegState.CacheKeyExpired: return AirItineraryState.CacheKeyExpired;
                case AirFlightLegState.ItnyNotAvailable: return AirItineraryState.ItnyNotAvailable;
            }

            return AirItineraryState.OK;
        }

        public IOfferValueTag GetValueTag()
        {
            var tags = OfferDetailsDTO?.AirItinerary?.Tags;
            if (tags == null)
                return null;

            // Null when the itinerary has no tag array. Otherwise the builder receives this
            // translator and the alternative-dates flag.
            return ValueTagViewModelBuilder.Create(tags, this, _isAlternativeDates);
        }
        public bool IsWaiverApplicable()
        {
            var tags = OfferDetailsDTO?.AirItinerary?.Tags;
            if (tags == null)
                return false;

            return tags.Any(t => t.OrigKey == ItineraryTagKeyNativeApiModel.CoronavirusWaiver);
        }

        /// <summary>
        /// Each leg row is followed directly by its sector rows, in leg order, which is the layout
        /// AddChangeLegBlocks and GetHighlightLength rely on.
        /// </summary>
        public List<IOfferDetailsRow> GetFlatDetailsRows()
        {
            if (Legs == null)
            {
                return null;
            }

            var result = new List<IOfferDetailsRow>();

            foreach (var leg in Legs)
            {
                result.Add(leg);
                foreach (var sector in leg.Sectors)
                {
                    result.Add(sector);
                }
            }

            return result;
        }

        public string GetItineraryHash()
        {
            return OfferDetailsDTO?.ItnyHash;
        }

        /// <summary>
        /// Unlike the tag accessors, this dereferences OfferDetailsDTO and its itinerary without
        /// null checks, so both must be set.
        /// </summary>
        public PriceBreakdownViewModel GetPricebreakdown()
        {
            var displayMode = _flowType.ToDisplayMode();

            return PriceBreakdownViewModel.Create(OfferDetailsDTO.AirItinerary.Passengers, displayMode);
        }

        public List<WarningDetails> GetOfferWarnings()
        {
            // The builder reads the DTO itself. The alternative-dates flag is the only translator
            // state passed to it.
            var factory = new WarningsListBuilder(OfferDetailsDTO);
            factory.AppendAlternativeDates(_isAlternativeDates);
            factory.AppendShortStay();
            factory.AppendBus();
            factory.AppendTrain();
            factory.AppendMismatchCabins();
            factory.AppendNonHomogenousCheckedBaggage();

            return factory.GetResult();
        }
    }
}
