namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /// <summary>
    /// DO NOT CHANGE VALUES
    /// for backward compatibility values of this enum are assumed to match FareTracker.FeedType
    /// </summary>
    public enum AirFareFeedType
    {
        /// <summary>
        /// Values mirror FareTracker.FeedType, so they must not change.
        /// </summary>
        UNDEFINED = 0,

        PriceChanged = 1,

        PricePrediction = 2,

        CabinChange = 3
    }
}
