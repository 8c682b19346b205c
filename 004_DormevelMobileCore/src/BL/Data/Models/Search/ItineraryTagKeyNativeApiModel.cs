using OffersNETApp.Infrastructure;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    /// <summary>
    /// Mobile value (server value), weight defines the value's priority when there are two or more values at the same time.
    /// </summary>
    public enum ItineraryTagKeyNativeApiModel
    {
        /// <summary>
        /// The highest weight wins when several tags apply, so changing a weight changes which tag
        /// title is shown.
        /// </summary>
        [TitleWeight(3)]
        AwesomePrice,

        [TitleWeight(6)]
        AwesomeDealOfMonth,

        [TitleWeight(7)]
        AwesomeDealOfWeek,

        [TitleWeight(1)]
        GreatValue,

        [TitleWeight(97)]
        NorwegianExclusive,

        [TitleWeight(0)]
        SaleItem,

        [TitleWeight(2)]
        FareDrop,

        /// <summary>
        /// The explicit value 10 leaves room for the earlier members, which are 0 to 6.
        /// </summary>
        [TitleWeight(8)]
        LowestPrice = 10,

        [TitleWeight(5)]
        GoodValue,

        [TitleWeight(9)]
        HighQuality,

        [TitleWeight(10)]
        GoodChoice,

        [TitleWeight(4)]
        UltimateValue,

        [TitleWeight(99)]
        Custom = 99,

        /// <summary>
        /// A weight of -1 puts this tag below every other one.
        /// </summary>
        [TitleWeight(-1)]
        CoronavirusWaiver = 2001
    }
}
