/*
 * Validates a search that exchanges an already booked trip, comparing each check against the
 * booked SearchModel given at construction. ValidateFlights rejects a search whose mutable dates
 * or locations are unchanged from the booking before deferring to the base checks. Date checks are
 * limited to legs whose dates may change. Origin checks also require matching country IDs and
 * forbid turning a domestic booking into an international one. The booked trip is read, never
 * written.
 */
using System;
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Utils.Logger.Contracts;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Validation
{
    public sealed class ExchangeValidator : SearchModelValidator
    {
        private readonly SearchModel _bookedTrip;

        public ExchangeValidator(SearchModel bookedTrip, ITicketingDateProvider ticketingDateProvider)
            : base(ticketingDateProvider)
        {
            _bookedTrip = bookedTrip;
        }

        /// <summary>
        /// Throws when constructed without a booked trip. The three tests cover: only locations may
        /// change and none did; only dates may change and none did; both may change and neither
        /// did. When nothing is mutable, the search goes straight to the base checks.
        /// </summary>
        public override SearchModelValidationResult ValidateFlights(SearchModel model)
        {
            if (_bookedTrip == null)
            {
                throw new ArgumentNullException(nameof(_bookedTrip));
            }

            var areDatesMutable = model.Flights.Legs.Any(l => l.IsDateMutable);
            var areLocationsMutable = model.Flights.Legs.Any(l => l.AreLocationsMutable);
            var areDatesChanged = AreDatesChanged(model);
            var areLocationsChanged = AreLocationsChanged(model);

            if (!areDatesMutable && areLocationsMutable && !areLocationsChanged)
            {
                return SearchModelValidationResult.ExchangeDatesLocationsNotChanged;
            }

            if (!areLocationsMutable && areDatesMutable && !areDatesChanged)
            {
                return SearchModelValidationResult.ExchangeDatesLocationsNotChanged;
            }

            if (areDatesMutable && !areDatesChanged && areLocationsMutable && !areLocationsChanged)
            {
                return SearchModelValidationResult.ExchangeDatesLocationsNotChanged;
            }

            return base.ValidateFlights(model);
        }

        /// <summary>
        /// For multi-city trips, every consecutive pair with a mutable leg is checked, and all
        /// suspects are collected rather than stopping at the first. The date passed is the next
        /// leg's departure. Other trip types use the base logic.
        /// </summary>
        public override bool IsShortStaySuspect(
            SearchModel model,
            out System.Collections.Generic.List<GeoLocationModel> geoLocShortStayList,
            out System.Collections.Generic.List<double> shortStayEstimateHrsList)
        {
            if (model.Flights.TripType == TripType.MultiCity)
            {
                geoLocShortStayList = new System.Collections.Generic.List<GeoLocationModel>();
                shortStayEstimateHrsList = new System.Collections.Generic.List<double>();

                var hasShortStaySuspect = false;

                for (int i = 0; i < model.Flights.Legs.Count - 1; i++)
                {
                    var origin = model.Flights.Legs[i];
                    var destination = model.Flights.Legs[i + 1];

                    if (origin.IsMutable || destination.IsMutable)
                    {
                        var aircraftDepartureDate = destination.DepartureDate;
                        if (IsShortStaySuspect(origin, aircraftDepartureDate, out var geoLoc, out var shortStayEstimateHrs))
                        {
                            geoLocShortStayList.Add(geoLoc);
                            shortStayEstimateHrsList.Add(shortStayEstimateHrs);
                            hasShortStaySuspect = true;
                        }
                    }
                }

                return hasShortStaySuspect;
            }

            return base.IsShortStaySuspect(model, out geoLocShortStayList, out shortStayEstimateHrsList);
        }

        public override SearchModelValidationResult ValidateOriginAndDestination(SearchModel model)
        {
            // The base result and both exchange checks are combined with bitwise OR, so all three
            // checks always run.
            var result = base.ValidateOriginAndDestination(model);

            result |= CheckOriginReturnMismatch(model);
            result |= CheckDomesticToInternational(model);

            return result;
        }

        /// <summary>
        /// Only legs with mutable dates are checked, so a fixed booked leg beyond MaxFutureDate
        /// does not fail. Returns at the first failing leg after clearing isTravelDatesValid.
        /// </summary>
        protected override SearchModelValidationResult CheckDepartureInFuture(SearchModel model,
            ref bool isTravelDatesValid)
        {
            for (int i = 0; i < model.Flights.Legs.Count; i++)
            {
                var leg = model.Flights.Legs[i];

                if (leg.IsDateMutable)
                {
                    if (leg.DepartureDate > MaxFutureDate)
                    {
                        isTravelDatesValid = false;
                        return SearchModelValidationResult.DepartureDateTooFarInFuture;
                    }
                }
            }

            return SearchModelValidationResult.Success;
        }

        protected override SearchModelValidationResult CheckTooEarlyDeparture(SearchModel model,
            ref bool isTravelDatesValid)
        {
            var mutableDateLegs = model.Flights.Legs.Where(x => x.IsDateMutable);

            if (!mutableDateLegs.Any())
            {
                return SearchModelValidationResult.Success;
            }

            var earliestDepartureDate = TicketingDateProvider.GetEarliestDepartureDate();

            foreach (var leg in mutableDateLegs)
            {
                // Compared with the date part of the earliest departure, so any time that day
                // passes. An unset default date always fails here, unlike the non-strict variant,
                // which skips unset dates.
                if (leg.DepartureDate < earliestDepartureDate.Date)
                {
                    isTravelDatesValid = false;
                    return SearchModelValidationResult.DepartureDateTooEarly;
                }
            }

            return SearchModelValidationResult.Success;
        }

        protected override SearchModelValidationResult CheckTooEarlyDepartureNonStrict(SearchModel model,
            ref bool isTravelDatesValid)
        {
            var earliestDepartureDate = TicketingDateProvider.GetEarliestDepartureDate();

            foreach (var leg in model.Flights.Legs)
            {
                if (leg.IsDateMutable)
                {
                    if (leg.DepartureDate != default && leg.DepartureDate < earliestDepartureDate.Date)
                    {
                        isTravelDatesValid = false;
                        return SearchModelValidationResult.DepartureDateTooEarly;
                    }
                }
            }

            return SearchModelValidationResult.Success;
        }

        protected override SearchModelValidationResult ValidateMultiCityDates(SearchModel model,
            bool isTravelDatesValid)
        {
            var result = SearchModelValidationResult.Success;

            for (int i = 0; i < model.Flights.Legs.Count - 1; i++)
            {
                var origin = model.Flights.Legs[i];
                var destination = model.Flights.Legs[i + 1];

                // A pair is checked if either leg's date may change, and the pair results are
                // OR-ed together.
                if (origin.IsDateMutable || destination.IsDateMutable)
                {
                    result |= ValidateMulticityPair(ref isTravelDatesValid, origin, destination);
                }
            }

            return result;
        }

        /// <summary>
        /// Needs at least one leg in both models. Missing origin or destination counts as success.
        /// Once the first test passes, firstLegOriginCountryId, taken from the booked trip, also
        /// equals the new origin's country.
        /// </summary>
        private SearchModelValidationResult CheckOriginReturnMismatch(SearchModel model)
        {
            var firstLeg = model.Flights.Legs.First();
            if (firstLeg.Origin == null)
            {
                return SearchModelValidationResult.Success;
            }

            var firstLegOriginCountryId = _bookedTrip.Flights.Legs.First().Origin.CountryID;
            if (firstLegOriginCountryId != firstLeg.Origin.CountryID)
            {
                return SearchModelValidationResult.ExchangeOriginMismatch;
            }

            var lastLeg = model.Flights.Legs.Last();
            if (lastLeg.Destination == null)
            {
                return SearchModelValidationResult.Success;
            }

            if (model.Flights.TripType == TripType.RoundTrip && firstLegOriginCountryId != lastLeg.Destination.CountryID)
            {
                return SearchModelValidationResult.RtReturnCountryMustMatchOrigin;
            }

            var originalTripLastLegDestination = _bookedTrip.Flights.Legs.Last().Destination;
            // A multi-city end country passes if it matches either the booked final destination's
            // country or the origin country. Example: booked origin country A, booked end country
            // B, new end country C; because A differs from B, the combined message is chosen.
            if (model.Flights.TripType == TripType.MultiCity
                && originalTripLastLegDestination.CountryID != lastLeg.Destination.CountryID
                && firstLegOriginCountryId != lastLeg.Destination.CountryID)
            {
                return firstLegOriginCountryId == originalTripLastLegDestination.CountryID
                    ? SearchModelValidationResult.McReturnCountryMustMatchOrigin
                    : SearchModelValidationResult.McReturnCountryMustMatchOriginalReturnOrCurrentOrigin;
            }

            return SearchModelValidationResult.Success;
        }

        private SearchModelValidationResult CheckDomesticToInternational(SearchModel model)
        {
            // Only a domestic booking is restricted; an international booking may become domestic.
            if (!IsDomesticTrip(_bookedTrip))
            {
                return SearchModelValidationResult.Success;
            }

            if (!IsDomesticTrip(model))
            {
                return SearchModelValidationResult.ExchangeDomesticToInternational;
            }

            return SearchModelValidationResult.Success;
        }

        /// <summary>
        /// A trip is domestic when each leg, and each hop from one leg's destination to the next
        /// leg's origin, passes GeoLocationModel.IsDomestic. No legs gives true.
        /// </summary>
        private bool IsDomesticTrip(SearchModel model)
        {
            GeoLocationModel lastLocation = null;
            for (int i = 0; i < model.Flights.Legs.Count; i++)
            {
                var leg = model.Flights.Legs[i];

                if (!GeoLocationModel.IsDomestic(leg.Origin, leg.Destination))
                {
                    return false;
                }

                if (lastLocation != null && !GeoLocationModel.IsDomestic(lastLocation, leg.Origin))
                {
                    return false;
                }

                lastLocation = leg.Destination;
            }

            return true;
        }

        /// <summary>
        /// A different leg count counts as changed. A date cleared to default is not treated as a
        /// change.
        /// </summary>
        private bool AreDatesChanged(SearchModel model)
        {
            if (_bookedTrip.Flights.Legs.Count != model.Flights.Legs.Count)
            {
                return true;
            }

            for (int i = 0; i < model.Flights.Legs.Count; i++)
            {
                var newDate = model.Flights.Legs[i].DepartureDate;

                if (_bookedTrip.Flights.Legs[i].DepartureDate != newDate)
                {
                    if (newDate != default)
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        private bool AreLocationsChanged(SearchModel model)
        {
            if (_bookedTrip.Flights.Legs.Count != model.Flights.Legs.Count)
            {
                return true;
            }

            // Origins and destinations are compared index by index with LocationComparer; the
            // first differing one ends the check.
            var comparer = new LocationComparer();

            for (int i = 0; i < model.Flights.Legs.Count; i++)
            {
                if (!comparer.Equals(_bookedTrip.Flights.Legs[i].Origin, model.Flights.Legs[i].Origin))
                {
                    return true;
                }

                if (!comparer.Equals(_bookedTrip.Flights.Legs[i].Destination, model.Flights.Legs[i].Destination))
                {
                    return true;
                }
            }

            return false;
        }
    }
}
