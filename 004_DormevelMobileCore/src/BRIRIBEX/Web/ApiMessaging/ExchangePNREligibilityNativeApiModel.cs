namespace BRIRIBEX.Web.ApiMessaging
{
    /// <summary>
    ///     Exchange eligibility details.
    /// </summary>
    public sealed class ExchangePNREligibilityNativeApiModel
    {
        /// <summary>
        ///     Modify eligibility data
        /// </summary>
        public ModifyRsvNativeApiModel[] ModifyRsvData { get; set; }
    }
}
