using System;
using System.Collections.Generic;
using BRIRIBEX.Web.Models.Enums;
using BRIRIBEX.Web.Models.Flights;

namespace BRIRIBEX.Web.Models.Users
{
    /// <summary>
    /// Flag values combine, so a user can be both a rewards user and an admin, which is value 3.
    /// </summary>
    [Flags]
    public enum AdditionalPropertiesEnum
    {
        None = 0,

        /// <summary>
        /// This property is set in two cases:
        /// 1: User user.campaign.passport query parameter to sign up
        /// 2: It is set internally for users who had some travel history. They has been migrated for Passport Rewards program
        /// </summary>
        IsPassportRewardsUser = 0b_0000_0001,

        IsAdmin = 0b_0000_0010,
    }

    /// <summary>
    /// A location paired with the source it was obtained from.
    /// </summary>
    public class UserPreferenceGeoLocationModel
    {
        public GeoLocSourceEnum Source { get; set; }
        public GeoLocationModel Location { get; set; }
    }

    public class UserPreferencesModel
    {
        /// <summary>
        /// The status of user for EMail's newsletter, deals, etc.
        /// Almost not used
        /// </summary>
        public EmailStatusEnum EStatus { get; set; }

        public IEnumerable<UserPreferenceGeoLocationModel> DefaultLocations { get; set; }
        public TravelerTypeEnum TravelerType { get; set; }
        public NewsInterestsEnum Interests { get; set; }

        /// <summary>
        /// A tracking code used for registration
        /// </summary>
        public TrafficSourceEnum TrafficSource { get; set; }
        public IEnumerable<UserPreferenceGeoLocationModel> DestinationLocations { get; set; }

        /// <summary>
        /// When sent in request CONTACT_EMAIL_PROMOTIONS and PN_MARKETING Info will be ignored
        /// </summary>
        public string OfficeUserID { get; set; }

        /// <summary>
        /// Bit flags; test single bits with HasFlag or a mask rather than by equality.
        /// </summary>
        public AdditionalPropertiesEnum ExtraProperties { get; set; }
    }
}
