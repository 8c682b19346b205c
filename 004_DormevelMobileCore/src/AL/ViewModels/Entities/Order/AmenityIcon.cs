/*
 * Amenity kinds shown on an order, each mapped by an attribute to an icon resource name. None,
 * which is zero, has no resource.
 */
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order
{
    public enum AmenityIcon
    {
        None = 0,

        [ResourceFileName("amenities_aircraft")]
        Aircraft = 1,

        /// <summary>
        /// Train, Bus and FareRule take ic_ resource names; the other eight icons use amenities_
        /// names.
        /// </summary>
        [ResourceFileName("ic_train")]
        Train = 2,

        [ResourceFileName("ic_bus")]
        Bus = 3,

        [ResourceFileName("amenities_wifi")]
        WiFi = 4,

        [ResourceFileName("amenities_outlets")]
        Power = 5,

        [ResourceFileName("amenities_legroom")]
        Seat = 6,

        [ResourceFileName("amenities_meal")]
        Food = 7,

        [ResourceFileName("amenities_entertainment")]
        Entertainment = 8,

        /// <summary>
        /// CheckedBaggage and CarryonBaggage map to different resources, big_baggage and baggage.
        /// </summary>
        [ResourceFileName("amenities_big_baggage")]
        CheckedBaggage = 9,

        [ResourceFileName("amenities_baggage")]
        CarryonBaggage = 10,

        [ResourceFileName("ic_fare_rules")]
        FareRule = 11
    }
}
