using System;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// As a struct, a default instance has all strings null and no cookie.
    /// </summary>
    public struct RegisterRequest
    {
        public string Username { get; set; }
        public string FirstName { get; set; }
        public string LastName { get; set; }
        public string Password { get; set; }

        /// <summary>
        /// Cards requires in order to match subscriber to user
        /// The same ID can be obtained by calling /v3/analytics/{Cookie}
        /// </summary>
        public string NativeSubscriberID { get; set; }

        /// <summary>
        /// Cookie from call to /analytics/session or /order/submit responses
        /// </summary>
        public Guid? SubscriberCookie { get; set; }

        /// <summary>
        /// Leaves Password and the names out so credentials stay out of logs; a missing cookie
        /// prints as "&lt;null&gt;".
        /// </summary>
        public override string ToString()
        {
            return $"Username: {Username}, NativeSubscriberID: {NativeSubscriberID}, " +
                 $"SubscriberCookie: {(SubscriberCookie.HasValue ? SubscriberCookie.Value.ToString() : "<null>")}";
        }
    }
}
