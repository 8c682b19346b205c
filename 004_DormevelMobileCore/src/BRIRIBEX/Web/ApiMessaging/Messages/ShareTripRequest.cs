using BRIRIBEX.Web.Models.Users;
using System.Collections.Generic;

namespace BRIRIBEX.Web.ApiMessaging.Messages
{
    /// <summary>
    /// Send emails to recipients with Trip information
    /// to help them follow along
    /// for the itinerary.
    /// </summary>
    public class ShareTripRequest
    {
        /// <summary>
        /// Order whose trip is shared with the listed recipients.
        /// </summary>
        public string OrderId;

        /// <summary>
        /// Null = All Legs
        /// </summary>
        public int? LegNumber;

        /// <summary>
        /// List of email addresses to email
        /// </summary>
        public IEnumerable<string> Emails;

        /// <summary>
        /// List of ContactInfo to email
        /// </summary>
        public IEnumerable<ContactInfoSummary> Contacts;
    }
}
