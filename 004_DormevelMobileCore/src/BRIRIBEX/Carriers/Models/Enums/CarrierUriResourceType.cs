namespace BRIRIBEX.Carriers.Models.Enums
{
    /// <summary>
    /// Specifies external api deeplink name
    /// </summary>
    public enum CarrierUriResourceType
    {
        /// <summary>
        /// Zero is the default and means no resource chosen.
        /// </summary>
        UNDEFINED = 0,
        OnlineCheckInUri = 1,
        BaggageGeneralUri = 2,
        BaggageCarryOnUri = 3,
        BaggageCheckedUri = 4
    }
}
