namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    /// <summary>
    /// Deal offer time-to-live state.
    /// </summary>
    public enum DealState
    {
        Undefinded,

        // Offer duration is still valid
        WithinTtl,

        // Offer duration time expired
        TtlExpired,

        // Confirmed time for the offer expired
        ConfirmedExpired,
    }
}
