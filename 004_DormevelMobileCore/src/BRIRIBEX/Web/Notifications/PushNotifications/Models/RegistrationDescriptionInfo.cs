/*
 * Pairs a push registration ID with an expiration time that may be null.
 */
using System;

namespace BRIRIBEX.Web.Notifications.PushNotifications.Models
{
    public class RegistrationDescriptionInfo
    {
        public DateTime? ExpirationTime { get; set; }
        public string RegistrationId { get; set; }
    }
}
