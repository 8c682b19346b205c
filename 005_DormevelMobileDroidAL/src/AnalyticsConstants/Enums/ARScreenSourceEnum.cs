namespace Dormevel.Mobile.Droid.AL.AnalyticsConstants.Enums
{
    /// <summary>
    /// Screen an airline review was started from, passed as an int in the
    /// ARAnalyticsScreenSource extra. The values equal those of
    /// GlobalConstants.AnalyticsEvents.ar_start_source, which the review screens read back from the
    /// extra (BaseActivity.GetAirlineReviewAnalyticsScreenSource).
    /// </summary>
    public enum ARScreenSourceEnum
    {
        Undefined = 0,
        Notification = 1,
        FlightDetailsScreen = 2
    }
}
