using System.Collections.Generic;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Send emails to recipients with Trip information
    /// to help them follow along
    /// for the itinerary.
    /// </summary>
    public class ShareTripResponse
    {
        /// <summary>
        /// List of email addresses which where already shared,
        /// so they are discarded for sharing
        /// </summary>
        public IEnumerable<string> AlreadySharedWithEmails;

        /// <summary>
        /// Key is for unsubscribe email,
        /// like FIRSTNAME.130.LASTNAME.20200330.MIA.20200402
        /// </summary>
        public string Key;
    }
}
