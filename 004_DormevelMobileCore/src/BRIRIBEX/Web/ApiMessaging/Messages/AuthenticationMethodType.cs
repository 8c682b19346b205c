namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Specifies authentication method to allow multiple methods from client side
    /// </summary>
    public enum AuthenticationMethodType
    {
        /// <summary>
        /// Zero means no method chosen.
        /// </summary>
        Undefined = 0,
        Custom = 1,
        /// <summary>
        /// With Social, AuthenticationSocialNetwork names the provider.
        /// </summary>
        Social = 2
    }
}
