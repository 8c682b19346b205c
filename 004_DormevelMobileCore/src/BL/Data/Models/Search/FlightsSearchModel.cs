/*
 * Builds the ordered flight legs of a search, at most five, and keeps them consistent with the
 * trip type and cabin. Setting TripType runs SetTripType, which creates leg 0 if it is missing,
 * mirrors it into leg 1 for a round trip and trims surplus legs. The location, date and
 * flexible-date setters grow the list on demand through AddLegsUntilIndex and TryAddLeg, which
 * refuse or throw once five legs exist.
 */
using System;
using System.Collections.Generic;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class FlightsSearchModel
    {
        private readonly ITicketingDateProvider _ticketingDateProvider;
        private TripType _tripType;

        public TripType TripType
        {
            get { return _tripType; }
            set { SetTripType(value); }
        }

        public List<LegSearchModel> Legs { get; }

        public AircraftCabinEnum CabinType { get; private set; }

        /// <summary>
        /// If tripType equals the field's default value, SetTripType returns at once and Legs stays
        /// empty until a setter adds leg 0.
        /// </summary>
        public FlightsSearchModel(TripType tripType, ITicketingDateProvider ticketingDateProvider)
        {
            Legs = new List<LegSearchModel>(5);
            // The date provider is set first: for RoundTrip, SetTripType adds the second leg
            // through AddLegsUntilIndex and TryAddLeg, which reads it.
            _ticketingDateProvider = ticketingDateProvider;
            TripType = tripType;
        }

        /// <summary>
        /// Appends either the given leg or a new fully mutable one, returning false and changing
        /// nothing when five legs already exist.
        /// </summary>
        public bool TryAddLeg(LegSearchModel oldLeg = null)
        {
            const int MAX_LEGS = 5;
            if (Legs.Count == MAX_LEGS)
            {
                return false;
            }

            // We need to accommodate the new unwritten rule which requires us to allow users to set past dates for a new, just added leg.
            if (oldLeg?.DepartureDate != default(DateTime) && oldLeg?.DepartureDate < _ticketingDateProvider.GetEarliestDepartureDate().Date)
            {
                // Reached only for a non-null leg whose date is set and falls before the
                // provider's earliest date with its time part dropped; default(DateTime) marks the
                // date as unset.
                oldLeg.DepartureDate = default(DateTime);
            }

            // For a null oldLeg the first lifted comparison is true but the second is false, so no
            // reset runs and a blank leg is added.
            Legs.Add(oldLeg ?? new LegSearchModel {IsDateMutable = true, IsDestinationMutable = true, IsOriginMutable = true});
            return true;
        }

        /// <summary>
        /// Keeps at least one leg: with a single leg, or an index at or past Count, it returns
        /// false without removing anything.
        /// </summary>
        public bool TryRemoveLeg(int atIndex)
        {
            if (Legs.Count <= 1 || atIndex >= Legs.Count)
            {
                return false;
            }

            Legs.RemoveAt(atIndex);
            return true;
        }

        /// <summary>
        /// A non-negative legIndex writes only that leg, growing the list to reach it; the default
        /// -1 writes leg 0 and, for a round trip, the reversed pair into leg 1.
        /// </summary>
        public void SetOriginDestination(GeoLocationModel origin, GeoLocationModel destination, int legIndex = -1)
        {
            AddFirstLegIfNeeded();
            if (legIndex >= 0)
            {
                SetLocations(origin, destination, legIndex);
                return;
            }

            SetOwRtLocations(origin, destination);
        }

        /// <summary>
        /// Date i goes to leg i, and legs are appended as needed; legs past the array's length keep
        /// their dates, and a sixth date throws InvalidOperationException after the first five are
        /// stored.
        /// </summary>
        public void SetDepartureDates(DateTime[] departureDates)
        {
            for (var index = 0; index < departureDates.Length; index++)
            {
                AddLegsUntilIndex(index);
                Legs[index].DepartureDate = departureDates[index];
            }
        }

        public void SetDepartureDate(DateTime departureDate, int legIndex)
        {
            ThrowIfLessThanZero(legIndex);
            AddLegsUntilIndex(legIndex);
            Legs[legIndex].DepartureDate = departureDate;
        }

        /// <summary>
        /// The offset fills both sides of the window; for multi-city only legIndex's leg changes
        /// and the default -1 throws, otherwise every existing leg changes and an empty list
        /// changes nothing.
        /// </summary>
        public void SetFlexibleDates(byte offset, int legIndex = -1)
        {
            if (TripType == TripType.MultiCity)
            {
                ThrowIfLessThanZero(legIndex);
                AddLegsUntilIndex(legIndex);
                var multiCityLeg = Legs[legIndex];
                SetLegOffsets(multiCityLeg, offset, offset);
                return;
            }

            foreach (var leg in Legs)
            {
                SetLegOffsets(leg, offset, offset);
            }
        }

        public void SetCabinType(AircraftCabinEnum cabinType)
        {
            CabinType = cabinType;
        }

        public override string ToString()
        {
            return $"Legs: [{string.Join(", ", Legs)}]; CabinType: {CabinType}; TripType: {TripType}";
        }

        /// <summary>
        /// Example: one-way to round trip with leg 0 from A to B and offsets 2 and 3 gives leg 1
        /// from B to A with offsets 2 and 3; four multi-city legs going to one-way lose legs 1 to
        /// 3; multi-city keeps the list unchanged.
        /// </summary>
        private void SetTripType(TripType tripType)
        {
            if (tripType == _tripType)
            {
                return;
            }

            AddFirstLegIfNeeded();

            if (tripType == TripType.RoundTrip)
            {
                var leg0 = Legs[0];
                SetLocations(leg0.Destination, leg0.Origin, 1);
                var leg1 = Legs[1];
                SetLegOffsets(leg1, (byte) leg0.DepartDateOffsetNegative, (byte) leg0.DepartDateOffsetPositive);
                RemoveLegsFromIndex(2);
            }
            else if (tripType == TripType.OneWay)
            {
                RemoveLegsFromIndex(1);
            }

            _tripType = tripType;
        }

        private void ThrowIfLessThanZero(int legIndex)
        {
            if (legIndex < 0)
            {
                throw new IndexOutOfRangeException("legIndex is less than 0");
            }
        }

        private void AddFirstLegIfNeeded()
        {
            if (Legs.Count == 0)
            {
                Legs.Add(new LegSearchModel());
            }
        }

        private void SetOwRtLocations(GeoLocationModel origin, GeoLocationModel destination)
        {
            SetLocations(origin, destination, 0);

            if (TripType == TripType.RoundTrip)
            {
                SetLocations(destination, origin, 1);
            }
        }

        private void SetLocations(GeoLocationModel origin, GeoLocationModel destination, int legIndex)
        {
            ThrowIfLessThanZero(legIndex);
            AddLegsUntilIndex(legIndex);
            var leg = Legs[legIndex];
            leg.Origin = origin;
            leg.Destination = destination;
        }

        private void SetLegOffsets(LegSearchModel leg, byte offsetNeg, byte offsetPos)
        {
            leg.DepartDateOffsetNegative = offsetNeg;
            leg.DepartDateOffsetPositive = offsetPos;
        }

        /// <summary>
        /// With one leg and legIndex 3, three blank legs are added; a legIndex of 5 or more throws
        /// once TryAddLeg reports the cap.
        /// </summary>
        private void AddLegsUntilIndex(int legIndex)
        {
            while (legIndex >= Legs.Count)
            {
                if (!TryAddLeg())
                {
                    throw new InvalidOperationException("Could not add leg.");
                }
            }
        }

        private void RemoveLegsFromIndex(int fromIndex)
        {
            if (Legs.Count > fromIndex)
            {
                Legs.RemoveRange(fromIndex, Legs.Count - fromIndex);
            }
        }
    }
}
