/*
 * Holds an editable flight search: passenger counts in a dictionary keyed by type, cabin and legs
 * in FlightsSearchModel, and a client key. The constructor seeds one adult, no children, no
 * infants and a round trip. Clone builds a fresh model and copies the passengers, cabin, trip type
 * and each leg. QuickSave stores such a copy, and QuickLoad writes it back into this same
 * instance, so anyone holding a reference sees the restored values. LocationComparer, also here,
 * matches locations by location id or by metro id, ignoring case.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using CabinTypeConverter = BRIRIBEX.Web.Models.ClassMap.Converters.CabinTypeConverter;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class SearchModel
    {
        /// <summary>
        /// Snapshot taken by QuickSave. It stays null until the first save, and while it is null
        /// QuickLoad does nothing.
        /// </summary>
        private SearchModel _quickSave;
        /// <summary>
        /// Always holds all three passenger types, so the lookups in Adults, Children and Infants
        /// cannot miss. SetPassengers only overwrites the existing keys.
        /// </summary>
        private readonly IDictionary<PassengerType, byte> _passenger;
        private readonly ITicketingDateProvider _ticketingDateProvider;

        public FlightsSearchModel Flights { get; }

        public byte Adults => _passenger[PassengerType.Adult];

        public byte Children => _passenger[PassengerType.Child];

        public byte Infants => _passenger[PassengerType.Infant];

        public string ClientKey { get; }

        /// <summary>
        /// The sum is computed as an int, so three counts of 255 give 765 without wrapping.
        /// </summary>
        public int PassengersCount => Adults + Children + Infants;

        public SearchModel(string clientKey, ITicketingDateProvider ticketingDateProvider)
        {
            _passenger = new Dictionary<PassengerType, byte>
            {
                {PassengerType.Adult, 1},
                {PassengerType.Child, 0},
                {PassengerType.Infant, 0}
            };
            // The legs model gets the same ticketing date provider, and the field assigned below
            // keeps it for Clone.
            Flights = new FlightsSearchModel(TripType.RoundTrip, ticketingDateProvider);
            ClientKey = clientKey;
            _ticketingDateProvider = ticketingDateProvider;
        }

        public void SetPassengers(byte adults, byte children, byte infants)
        {
            _passenger[PassengerType.Adult] = adults;
            _passenger[PassengerType.Child] = children;
            _passenger[PassengerType.Infant] = infants;
        }

        public void SetCabinType(AircraftCabinEnum cabinType) => Flights.SetCabinType(cabinType);

        /// <summary>
        /// Only the positive offset is tested. The result is true as soon as one leg has a nonzero
        /// value there.
        /// </summary>
        public bool IsFlexibleSearch() => Flights.Legs.Any(l => l.DepartDateOffsetPositive != 0);

        /// <summary>
        /// A search is mixed when it has any child or infant; adults alone never make it mixed.
        /// </summary>
        public bool IsMixedPax() => _passenger[PassengerType.Child] > 0 || _passenger[PassengerType.Infant] > 0;

        public override string ToString() => $"Flights: [{Flights}], Adults: {Adults}, Children: {Children}, Infants: {Infants}, PassengerCount: {PassengersCount}, ClientKey: {ClientKey}";

        /// <summary>
        /// Recomputed on every read rather than cached, so it always reflects the current legs and
        /// cabin.
        /// </summary>
        public string Signature => GetSignature();

        private string GetSignature()
        {
            // Leg signatures are joined with commas in leg order, so reordering the legs changes
            // the result.
            string legsSignature = string.Join(",", Flights.Legs.Select(l => l.Signature).ToArray());
            // The cabin is mapped through CabinTypeConverter and cast to int for the suffix after
            // the bar.
            var cabinId = (int)(Flights == null ? default : CabinTypeConverter.ConvertFrom(Flights.CabinType));
            // For example, legs with signatures A and B and a cabin id of 2 give A,B|2.
            return $"{legsSignature}|{cabinId}";
        }

        internal static SearchModel Clone(SearchModel other)
        {
            // Reuses the client key and date provider, then overwrites the constructor's default
            // passengers, cabin and trip type.
            var instance = new SearchModel(other.ClientKey, other._ticketingDateProvider);
            instance.SetPassengers(other.Adults, other.Children, other.Infants);
            instance.SetCabinType(other.Flights.CabinType);
            instance.Flights.TripType = other.Flights.TripType;
            // Clears whatever legs the new flights model starts with, so the clone ends up with
            // exactly the source's leg count.
            instance.Flights.Legs.Clear();
            // Legs are copied one by one through LegSearchModel.Clone instead of sharing the
            // source's list.
            foreach (var leg in other.Flights.Legs)
                instance.Flights.Legs.Add(LegSearchModel.Clone(leg));

            return instance;
        }

        /// <summary>
        /// Overwrites any earlier snapshot, so only the most recent save can be restored.
        /// </summary>
        internal void QuickSave() => _quickSave = Clone(this);

        /// <summary>
        /// Restores in place rather than swapping instances, and leaves ClientKey and the date
        /// provider unchanged. The snapshot is not cleared, so repeated loads return to the same
        /// saved state.
        /// </summary>
        internal void QuickLoad()
        {
            if (_quickSave == null)
                return;

            SetPassengers(_quickSave.Adults, _quickSave.Children, _quickSave.Infants);
            SetCabinType(_quickSave.Flights.CabinType);
            Flights.TripType = _quickSave.Flights.TripType;
            Flights.Legs.Clear();
            // Legs go through LegSearchModel.Clone again instead of adding the snapshot's own leg
            // objects to the live list.
            foreach (var leg in _quickSave.Flights.Legs)
                Flights.Legs.Add(LegSearchModel.Clone(leg));
        }
    }

    /// <summary>
    /// Two locations are equal by location id, or failing that by metro id, both ignoring case.
    /// Null or empty ids never match, and a null location equals nothing, not even another null.
    /// For example, two airports with different ids but the same metro id are equal.
    /// </summary>
    internal sealed class LocationComparer : IEqualityComparer<GeoLocationModel>
    {
        public bool Equals(GeoLocationModel x, GeoLocationModel y)
        {
            // Two locations are equal if they share the same LocationID.
            if (!string.IsNullOrEmpty(x?.LocationID)
                && !string.IsNullOrEmpty(y?.LocationID)
                && string.Equals(x.LocationID, y.LocationID, StringComparison.OrdinalIgnoreCase))
                return true;

            // Two locations are also equal if they share the same metro ID.
            if (!string.IsNullOrEmpty(x?.MetroID)
                && !string.IsNullOrEmpty(y?.MetroID)
                && string.Equals(x.MetroID, y.MetroID, StringComparison.OrdinalIgnoreCase))
                return true;

            // Reached when neither id pair matches, including when both arguments are null.
            return false;
        }

        // If Equals() returns true for a pair of objects 
        // then GetHashCode() must return the same value for these objects.

        public int GetHashCode(GeoLocationModel obj)
        {
            // Equality can match on either id, ignoring case, so no single id gives a consistent
            // hash; all locations share one hash code and Equals decides.
            return 0;
        }
    }
}
