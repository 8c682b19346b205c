namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Cancellation request; credentials travel with it so the account can be signed out of a
    /// social network as part of the flow.
    /// </summary>
    public class CancelOrderRequest
    {
        public string OrderId { get; set; }

        /// <summary>
        /// Required for signing out of Facebook
        /// </summary>
        public AuthenticationMethodType AuthType { get; set; }

        /// <summary>
        /// Required for signing out of Facebook
        /// </summary>
        public AuthenticationSocialNetwork SocialNetwork { get; set; }

        /// <summary>
        /// Required for signing out of Facebook
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Sent as plain text in the request body; keep it out of any ToString or logging.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Required for signing out of Facebook
        /// </summary>
        public string SocialToken { get; set; }

        /// <summary>
        /// Marks the cancellation as a test run rather than a real one.
        /// </summary>
        public bool TestCancellation { get; set; }
    }

    /// <summary>
    /// Test-only overrides used to simulate ticketing and void outcomes during cancellation.
    /// </summary>
    public class CancelOrderTestRequest : CancelOrderRequest
    {
        /// <summary>
        ///  if (true) force order as a ticketed; if (false) force order as non-ticketed; if (null) use default smart logic
        /// </summary>
        public bool? IsTicketed { get; set; }

        /// <summary>
        /// Forces the carrier to be treated as ticketless in the simulated cancellation.
        /// </summary>
        public bool IsTicketlessCxr { get; set; }

        /// <summary>
        /// to generate error message for ticketed orders online due Date of refund is 2 months +- from Ticket issue Date. For all purchases, airlines will now issue tickets with a maximum of two years validity
        /// </summary>
        public bool PastVoidPeriod { get; set; }

        /// <summary>
        /// to generate error message for ticketed orders online due to a void failure.
        /// </summary>
        public bool GenerateVoidFailure { get; set; }

        /// <summary>
        /// Order Cancellation was completed via non-standard way and shouldn't be processed.
        /// </summary>
        public bool DoNotCancelOrder { get; set; }

        /// <summary>
        /// Lists only the simulation switches; the inherited credentials are left out so they never
        /// reach logs.
        /// </summary>
        public override string ToString()
        {
            return $"IsTicketed = {IsTicketed}, " +
                   $"PastVoidPeriod = {PastVoidPeriod}, " +
                   $"GenerateVoidFailure = {GenerateVoidFailure}";
        }
    }

    /// <summary>
    /// Result of voiding the reservation; public fields serialize the same way as properties.
    /// </summary>
    public class VoidPNRResponse
    {
        public bool CancelSucceeded;

        public bool IsTicketlessCxr;
    }
}
