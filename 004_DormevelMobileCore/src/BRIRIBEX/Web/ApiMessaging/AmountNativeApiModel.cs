namespace BRIRIBEX.Web.ApiMessaging
{
    /// <summary>
    ///     Fare Amount Info
    /// </summary>
    public sealed class AmountNativeApiModel
    {
        /// <summary>
        ///     Money amount
        /// </summary>
        public decimal AmountValue { get; set; }

        /// <summary>
        ///     Currency ISO code. Examples: USD, CAD, EUR
        /// </summary>
        public string Currency { get; set; }
    }
}
