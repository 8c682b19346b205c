using Newtonsoft.Json;

namespace BRIRIBEX.Web.ApiMessaging
{
    /// <summary>
    ///     ExchangePrecheck Api response.
    /// </summary>
    public sealed class PrecheckExchangePNRNativeApiResponse
    {
        /// <summary>
        ///     Response state
        /// </summary>
        public PrecheckExchangePNRState State { get; set; }

        /// <summary>
        ///     Describes exchange eligibility
        /// </summary>
        public ExchangePNREligibilityNativeApiModel ExchangePNREligibility { get; set; }

        /// <summary>
        ///     Fare Penalties
        /// </summary>
        public FarePenaltiesNativeApiModel Penalties { get; set; }

        /// <summary>
        ///     Describes Exchange Pre-Check non-critical violations
        /// </summary>
        public ExchangePreCheckValidationState AccessibleFlags { get; set; }

        /// <summary>
        /// Result of the synchronization requirement check, sent alongside the exchange eligibility
        /// data.
        /// </summary>
        public SynchronizationRequirementOutcome SynchronizationRequired { get; set; }

        /// <summary>
        /// Full JSON of the response, including eligibility, penalties and flags, so it suits
        /// logging the precheck outcome.
        /// </summary>
        public override string ToString()
        {
            return JsonConvert.SerializeObject(this);
        }
    }
}
