namespace BRIRIBEX.Web.ApiMessaging
{
    /// <summary>
    ///     Fare penalties info
    /// </summary>
    public sealed class FarePenaltiesNativeApiModel
    {
        /// <summary>
        ///     Waiver info
        /// </summary>
        public WaiverNativeApiModel Waiver { get; set; }

        /// <summary>
        ///     Approximate total amount of the exchange
        /// </summary>
        public AmountNativeApiModel ApproximateExchangeTotalAmount { get; set; }
    }
}
