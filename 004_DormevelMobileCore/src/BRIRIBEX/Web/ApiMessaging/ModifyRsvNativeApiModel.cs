namespace BRIRIBEX.Web.ApiMessaging
{
    /// <summary>
    ///     Shows result of the SynchronizationRequirement validation for modify, rebooking and cancel.
    /// </summary>
    public sealed class ModifyRsvNativeApiModel
    {
        /// <summary>
        ///     Eligible
        /// </summary>
        public bool Eligible { get; set; }

        /// <summary>
        ///     RoutingFromEligible
        /// </summary>
        public bool RoutingFromEligible { get; set; }

        /// <summary>
        ///     RoutingToEligible
        /// </summary>
        public bool RoutingToEligible { get; set; }
    }
}
