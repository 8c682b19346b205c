using System;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Struct request; which fields apply depends on AuthType. Password-based sign-in needs
    /// Username and Password, while social sign-in needs SocialNetwork and SocialToken.
    /// </summary>
    public struct SignInRequest
    {
        /// <summary>
        /// Required for signing in.
        /// </summary>
        public AuthenticationMethodType AuthType { get; set; }

        /// <summary>
        /// Required for signing in with social network token.
        /// </summary>
        public AuthenticationSocialNetwork SocialNetwork { get; set; }

        /// <summary>
        /// Required for signing in.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Required for signing in.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Required for signing in with social network token.
        /// </summary>
        public string SocialToken { get; set; }

        /// <summary>
        /// Cards requires in order to match subscriber to user.
        /// The same ID can be obtained by calling /v3/analytics/{Cookie}.
        /// </summary>
        public string NativeSubscriberID { get; set; }

        /// <summary>
        /// Cookie from call to /analytics/session or /order/submit responses.
        /// </summary>
        public Guid? SubscriberCookie { get; set; }

        /// <summary>
        /// Leaves out Password and SocialToken so secrets never reach logs; a missing cookie prints
        /// as "&lt;null&gt;".
        /// </summary>
        public override string ToString()
        {
            return $"AuthType: {AuthType}, Username: {Username}, " +
                 $"NativeSubscriberID: {NativeSubscriberID}, SubscriberCookie: {(SubscriberCookie.HasValue ? SubscriberCookie.Value.ToString() : "<null>")}";
        }
    }
}
