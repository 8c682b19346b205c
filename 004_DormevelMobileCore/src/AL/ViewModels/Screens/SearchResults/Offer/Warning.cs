/*
 * Offer warning kinds, each mapped through ResourceFileName to an icon resource name. LongLayover,
 * MoreThanOneStops, MismatchCabins and NonHomogenousCheckedBaggage all share ic_attention. A new
 * member without the attribute gets no icon mapping.
 */
using Dormevel.Mobile.Core.Utils.CommonAttributes;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public enum Warning
    {
        [ResourceFileName("ic_airport_change")]
        AirportChange,

        [ResourceFileName("ic_overnight")]
        OvernightRequired,

        [ResourceFileName("ic_attention")]
        LongLayover,
        [ResourceFileName("ic_attention")]
        MoreThanOneStops,
        [ResourceFileName("ic_alt_dates")]
        AlternativeDates,
        [ResourceFileName("ic_tight_connection")]
        ShortStay,
        [ResourceFileName("ic_train")]
        TrainTransportation,
        [ResourceFileName("ic_bus")]
        BusTransportation,
        [ResourceFileName("ic_attention")]
        MismatchCabins,
        [ResourceFileName("ic_attention")]
        NonHomogenousCheckedBaggage
    }
}
