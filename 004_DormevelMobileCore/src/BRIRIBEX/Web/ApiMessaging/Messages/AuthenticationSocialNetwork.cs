namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Specifies a value for authentication social network.
    /// </summary>
    public enum AuthenticationSocialNetwork
    {
        /// <summary>
        /// Zero means no network given.
        /// </summary>
        Undefined = 0,
        Facebook = 1,
        Google = 2,
        /// <summary>
        /// A separate value from Google, so each has its own number when stored or sent.
        /// </summary>
        GoogleV2 = 3,
        Apple = 4,
        /// <summary>
        /// Distinct from Apple with its own number.
        /// </summary>
        AppleCustom = 5
    }
}
