/*
 * Collects the warnings for one offer response. The constructor requires the response, and the
 * Append methods each inspect one aspect of its itinerary, adding a warning through
 * AppendIfAbsent. As a result a warning type appears at most once, in the order of the calls that
 * first added it. GetResult hands out the builder's own list.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public class WarningsListBuilder
    {
        public WarningsListBuilder(AirItineraryResponseBase offerDetailsDTO)
        {
            // A null response is rejected with ArgumentException, so every later method can read
            // _offerDetailsDTO without a null check.
            _offerDetailsDTO = offerDetailsDTO ?? throw new System.ArgumentException("You should pass offer details DTO to warning-list Builder!");
        }

        public void AppendAirportChange()
        {
            AppendLayoverState(LayoverTypeNativeApiModel.AirportChangeRequired, Warning.AirportChange);
        }

        public void AppendOvernightRequired()
        {
            AppendLayoverState(LayoverTypeNativeApiModel.OvernightRequired, Warning.OvernightRequired);
        }

        public void AppendLongLayover()
        {
        }

        public void AppendMoreThenTwoStops()
        {
        }

        public void AppendAlternativeDates(bool isAlternativeDates)
        {
            if (isAlternativeDates)
            {
                AppendIfAbsent(Warning.AlternativeDates);
            }
        }

        public void AppendShortStay()
        {
            // The presence of the response's short-stay warning object alone triggers the warning,
            // whatever its contents.
            if (_offerDetailsDTO.ShortStayWarning != null)
            {
                AppendIfAbsent(Warning.ShortStay);
            }
        }

        public void AppendBus()
        {
            AppendTransportType(AircraftTransportType.Bus, Warning.BusTransportation);
        }

        public void AppendTrain()
        {
            AppendTransportType(AircraftTransportType.Train, Warning.TrainTransportation);
        }

        public void AppendMismatchCabins()
        {
            if (_offerDetailsDTO.AirItinerary?.Legs == null || _offerDetailsDTO.AirItinerary.Passengers == null)
            {
                return;
            }

            // Counts distinct cabins across all booking entries of all passengers. Example:
            // economy on one sector and business on another gives 2, which raises the warning.
            var cabinsCount = _offerDetailsDTO.AirItinerary.Passengers.SelectMany(p => p.BookingInfo).Select(bookingInfo => bookingInfo.Cabin).Distinct().Count();

            if (cabinsCount > 1)
            {
                AppendIfAbsent(Warning.MismatchCabins);
            }
        }

        public void AppendNonHomogenousCheckedBaggage()
        {
            // check homogenous  checked baggage (flight sectors have different values on baggage)
            var legs = _offerDetailsDTO.AirItinerary?.Legs;
            // Only the first passenger's booking entries are examined. They are read as one flat
            // list laid out sector by sector across the legs in order.
            var passengersFirstBookingInfo = _offerDetailsDTO.AirItinerary?.Passengers?.FirstOrDefault()?.BookingInfo;
            // Needs at least two legs and booking info, because a single leg has nothing to
            // compare against.
            if (!(legs?.Length > 1 && passengersFirstBookingInfo != null))
            {
                return;
            }

            // passenger's flight sector checked baggage count
            List<int> preSummList = new List<int>();
            // sectorIndex is the offset into the flat booking list where the current leg's entries
            // start. A leg with no sector array counts as zero sectors.
            var sectorIndex = 0;
            for (var legIndex = 0; legIndex < legs.Length; legIndex++)
            {
                var leg = legs[legIndex];
                // Example: legs of 2 and 1 sectors take entries 0 to 1 and then entry 2. A leg
                // past the end of the list gets no entries.
                var bgsForLeg = passengersFirstBookingInfo.Skip(sectorIndex).Take(leg?.Sectors?.Length ?? 0).ToArray();

                if (bgsForLeg is null || bgsForLeg.Length == 0) // when there are no bags, case for  Cheapest Bags
                {
                    // A leg with no booking entries is marked -1, which the check below counts as
                    // having no checked bags.
                    preSummList.Add(-1);
                }
                else
                {
                    // Takes the smallest piece count among entries that have baggage info, so one
                    // sector without bags makes the leg 0. If no entry has baggage info,
                    // DefaultIfEmpty supplies a null and the leg counts as 1.
                    var baggageOfLeg = bgsForLeg.Where(x => x?.BaggageInfo != null).DefaultIfEmpty().Min(bg => bg == null ? 1 : bg.BaggageInfo.Pcs);

                    preSummList.Add(baggageOfLeg);
                }

                sectorIndex += leg?.Sectors?.Length ?? 0;
            }

            if (preSummList.Count > 1)
            {
                // The warning fires only when some leg has no checked bags and another has some.
                // For example, [1, 0] warns, while [0, -1] and [2, 1] do not.
                if (preSummList.Any(x => x <= 0) && preSummList.Any(x => x > 0))
                {
                    AppendIfAbsent(Warning.NonHomogenousCheckedBaggage);
                }
            }
        }

        public List<WarningDetails> GetResult()
        {
            // This is the live list, so Append calls made after this still change what the caller
            // holds.
            return warnings;
        }

        private void AppendLayoverState(LayoverTypeNativeApiModel layoverFlag, Warning warning)
        {
            if (_offerDetailsDTO.AirItinerary?.Legs == null)
            {
                return;
            }

            // The layover type is tested as flags, so a sector carrying several layover kinds
            // still matches the requested one.
            var hasWarning = _offerDetailsDTO.AirItinerary.Legs.SelectMany(leg => leg.Sectors).Any(sector => sector.LayoverType.HasFlag(layoverFlag));

            if (hasWarning)
            {
                AppendIfAbsent(warning);
            }
        }

        private void AppendTransportType(AircraftTransportType transportType, Warning warning)
        {
            if (_offerDetailsDTO.AirItinerary?.Legs == null)
            {
                return;
            }

            var hasWarning = _offerDetailsDTO.AirItinerary.Legs.SelectMany(leg => leg.Sectors).Any(sector => sector.TransportType == transportType);

            if (hasWarning)
            {
                AppendIfAbsent(warning);
            }
        }

        private void AppendIfAbsent(Warning warning)
        {
            // check if warning already exists in our list - do not duplicate in that case

            if (!warnings.Exists(w => w.Type == warning))
            {
                warnings.Add(new WarningDetails
                {
                    Type = warning,
                    OfferDetails = _offerDetailsDTO
                });
            }
        }

        private List<WarningDetails> warnings = new List<WarningDetails>();
        private AirItineraryResponseBase _offerDetailsDTO;
    }
}
