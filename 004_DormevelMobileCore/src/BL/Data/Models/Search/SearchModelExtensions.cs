/*
 * Extensions that read or adjust a SearchModel's legs. UpdateTripType sets the trip type from the
 * number and shape of the legs, using LocationComparer so that metro-level matches count.
 * IsReroutingAllowed and IsJohnSilver report conditions on whether the legs' dates and locations
 * are mutable.
 */
using System.Linq;
using Dormevel.Mobile.Core.BL.Data.Enums;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public static class SearchModelExtensions
    {

        /// <summary>
        /// Returns false for a null model, flights or leg list. Otherwise it returns true once any
        /// leg has mutable locations.
        /// </summary>
        public static bool IsReroutingAllowed(this SearchModel searchModel)
        {
            if (searchModel?.Flights?.Legs == null)
                return false;

            return searchModel.Flights.Legs.Any(x => x.AreLocationsMutable);
        }

        /// <summary>
        /// Does no null checks, unlike IsReroutingAllowed, so the model, its flights and its legs
        /// must all be set.
        /// </summary>
        public static void UpdateTripType(this SearchModel searchModel)
        {
            var locationEqualityComparer = new LocationComparer();

            // Zero legs fall through to the final else and become MultiCity.
            if (searchModel.Flights.Legs.Count == 1)
            {
                searchModel.Flights.TripType = TripType.OneWay;
                return;
            }

            if (searchModel.Flights.Legs.Count == 2)
            {
                var firstLeg = searchModel.Flights.Legs[0];
                var secondLeg = searchModel.Flights.Legs[1];

                // Check if second leg has been mirrored from first leg
                if (locationEqualityComparer.Equals(firstLeg.Origin, secondLeg.Destination)
                    && locationEqualityComparer.Equals(secondLeg.Origin, firstLeg.Destination))
                {
                    // A round trip needs both ends to match crosswise, for example A to B and then
                    // B to A. Metro matches count, so a return to a different airport in the same
                    // metro still qualifies.
                    searchModel.Flights.TripType = TripType.RoundTrip;
                }
                // two oneway flights
                else
                {
                    // Two legs that do not mirror each other, such as A to B and then C to D, make
                    // the trip MultiCity.
                    searchModel.Flights.TripType = TripType.MultiCity;
                }
            }
            // more than 2 legs == multicity
            else
            {
                searchModel.Flights.TripType = TripType.MultiCity;
            }
        }

        /// <summary>
        /// Returns false for a null or non-round-trip model. Otherwise it returns true when the
        /// first leg's date and locations are fixed and the second leg's locations are mutable. A
        /// round trip must hold at least two legs here.
        /// </summary>
        public static bool IsJohnSilver(this SearchModel searchModel)
        {
            if (searchModel == null)
                return default;

            if (searchModel.Flights.TripType != TripType.RoundTrip)
                return default;

            var firstLeg = searchModel.Flights.Legs[0];

            var first = !firstLeg.IsDateMutable && !firstLeg.AreLocationsMutable;
            var second = searchModel.Flights.Legs[1].AreLocationsMutable;
            return first && second;
        }
    }
}
