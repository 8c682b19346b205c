/*
 * Models a local notification and classifies its types into groups. Three extension methods on
 * LocalNotificationTypeEnum sort a type into groups through fixed switch lists.
 * LocalNotificationModel carries a notification's text, fire time, owning order or sector
 * identifiers and a free-form Data payload. It is serialized to JSON and read back, for example by
 * NavigationHelper. Equality and hashing use only the identifying fields, so the model can be
 * matched and deduplicated regardless of its text or time.
 */
using System;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Newtonsoft.Json;
using System.Text;

namespace Dormevel.Mobile.Core.AL.Notifications
{
    public static class LocalNotificationTypExtension
    {
        /// <summary>
        /// True only for SearchResultsObtained and PurchaseReminder; every other value, Undefined
        /// included, gives false.
        /// </summary>
        public static bool IsNotOrderRelated(this LocalNotificationTypeEnum source)
        {
            switch (source)
            {
                case LocalNotificationTypeEnum.SearchResultsObtained:
                case LocalNotificationTypeEnum.PurchaseReminder:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// True only for the four airline review stages: before departure, en route, add photos and
        /// post flight.
        /// </summary>
        public static bool IsAirlineReview(this LocalNotificationTypeEnum source)
        {
            switch (source)
            {
                case LocalNotificationTypeEnum.AirlineReviewBeforeDeparture:
                case LocalNotificationTypeEnum.AirlineReviewEnRoute:
                case LocalNotificationTypeEnum.AirlineReviewAddPhotos:
                case LocalNotificationTypeEnum.AirlineReviewPostFlight:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// The list includes all four review types and both non-order types, so any value for which
        /// the two methods above return true also returns true here; Undefined returns false.
        /// </summary>
        public static bool IsScheduledLocalNotification(this LocalNotificationTypeEnum source)
        {
            switch (source)
            {
                case LocalNotificationTypeEnum.AirlineReviewBeforeDeparture:
                case LocalNotificationTypeEnum.AirlineReviewEnRoute:
                case LocalNotificationTypeEnum.AirlineReviewAddPhotos:
                case LocalNotificationTypeEnum.AirlineReviewPostFlight:
                case LocalNotificationTypeEnum.SharedFlightArrival:
                case LocalNotificationTypeEnum.DayBeforaDepartureReminder:
                case LocalNotificationTypeEnum.CheckInReminder:
                case LocalNotificationTypeEnum.GoToGateReminder:
                case LocalNotificationTypeEnum.OutdatedOrder:
                case LocalNotificationTypeEnum.OutdatedSharedTrip:
                case LocalNotificationTypeEnum.ShareTripReminder:
                case LocalNotificationTypeEnum.SearchResultsObtained:
                case LocalNotificationTypeEnum.PurchaseReminder:
                    return true;
                default:
                    return false;
            }
        }
    }

    /// <summary>
    /// Identity is the six fields compared in Equals: Title, Message, FireDateUtc, Data, SoundName
    /// and BadgeNumber are ignored, so two notifications that differ only in fire time or text
    /// compare equal and hash alike.
    /// </summary>
    public class LocalNotificationModel : IEquatable<LocalNotificationModel>
    {
        public string Title { get; set; }
        public string Message { get; set; }
        public DateTime FireDateUtc { get; set; }
        public LocalNotificationTypeEnum NotificationType { get; set; }
        public OwnerTypeEnum OwnerType { get; set; }
        public string Id { get; set; }
        public string OrderId { get; set; }
        public string SectorId { get; set; }
        public string SectorVirtualId { get; set; }
        public string Data { get; set; }
        /// <summary>
        /// SoundName and BadgeNumber are not written to JSON, so after a serialize and deserialize
        /// round trip they hold the constructor's defaults.
        /// </summary>
        [JsonIgnore]
        public string SoundName { get; set; }
        [JsonIgnore]
        public int BadgeNumber { get; set; }

        /// <summary>
        /// String fields start empty rather than null because GetHashCode calls GetHashCode on each
        /// identifier string and needs them non-null; Data is left unset and FireDateUtc stays at
        /// DateTime.MinValue.
        /// </summary>
        public LocalNotificationModel()
        {
            Title = string.Empty;
            Message = string.Empty;
            NotificationType = LocalNotificationTypeEnum.Undefined;
            OwnerType = OwnerTypeEnum.Undefined;
            Id = string.Empty;
            OrderId = string.Empty;
            SectorId = string.Empty;
            SectorVirtualId = string.Empty;
            BadgeNumber = -1;
            SoundName = string.Empty;
        }

        /// <summary>
        /// A null argument gives false; strings are compared with ==, which is ordinal and
        /// case-sensitive.
        /// </summary>
        public bool Equals(LocalNotificationModel other)
        {
            if (other == null)
                return false;

            return Id == other.Id &&
                   SectorId == other.SectorId &&
                   OrderId == other.OrderId &&
                   SectorVirtualId == other.SectorVirtualId &&
                   NotificationType == other.NotificationType &&
                   OwnerType == other.OwnerType;
        }

        /// <summary>
        /// Uses the usual multiply-by-23 combination starting from 17, folding in the same six
        /// fields that Equals compares, so equal objects get equal hashes; intermediate products
        /// may wrap around in the default unchecked context.
        /// </summary>
        public override int GetHashCode()
        {
            int hash = 17;
            hash = hash * 23 + Id.GetHashCode();
            hash = hash * 23 + OrderId.GetHashCode();
            hash = hash * 23 + SectorId.GetHashCode();
            hash = hash * 23 + SectorVirtualId.GetHashCode();
            hash = hash * 23 + NotificationType.GetHashCode();
            hash = hash * 23 + OwnerType.GetHashCode();

            return hash;
        }

        /// <summary>
        /// Produces a two-line log string after a leading newline. The first line always holds the
        /// type and fire time, with title and message only if non-empty. The second line holds only
        /// the identifiers that are set, each followed by " + " except the last field. For example,
        /// a PurchaseReminder with Id "a" gives "NotificationType: PurchaseReminder + FireDateUtc:
        /// …" followed by a line "Id: a + ".
        /// </summary>
        public override string ToString()
        {
            var stb = new StringBuilder();
            stb.AppendLine();
            stb.AppendFormat("{0}: {1}{2}", nameof(NotificationType), NotificationType, " + ");
            if (!string.IsNullOrEmpty(Title))
                stb.AppendFormat("{0}: {1}{2}", nameof(Title), Title, " + ");
            if (!string.IsNullOrEmpty(Message))
                stb.AppendFormat("{0}: {1}{2}", nameof(Message), Message, " + ");
            stb.AppendFormat("{0}: {1}{2}", nameof(FireDateUtc), FireDateUtc, Environment.NewLine);
            if (OwnerType != OwnerTypeEnum.Undefined)
                stb.AppendFormat("{0}: {1}{2}", nameof(OwnerType), OwnerType, " + ");
            if (!string.IsNullOrEmpty(Id))
                stb.AppendFormat("{0}: {1}{2}", nameof(Id), Id, " + ");
            if (!string.IsNullOrEmpty(OrderId))
                stb.AppendFormat("{0}: {1}{2}", nameof(OrderId), OrderId, " + ");
            if (!string.IsNullOrEmpty(SectorId))
                stb.AppendFormat("{0}: {1}{2}", nameof(SectorId), SectorId, " + ");
            if (!string.IsNullOrEmpty(SectorVirtualId))
                stb.AppendFormat("{0}: {1}{2}", nameof(SectorVirtualId), SectorVirtualId, string.Empty);

            return stb.ToString();
        }
    }
}
