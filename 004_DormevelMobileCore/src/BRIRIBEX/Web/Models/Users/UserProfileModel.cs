/*
 * Aggregate user profile: person data, default location, contacts, addresses, billing, travelers
 * and preferences, built from the other Users models.
 */
using BRIRIBEX.Web.Models.Flights;
using System.Collections.Generic;

namespace BRIRIBEX.Web.Models.Users
{
    public class UserProfileModel
    {
        public string ExternalID { get; set; }
        public UserPersonModel UserInfo { get; set; }
        /// <summary>
        /// A single GeoLocationModel, whereas UserPreferencesModel holds lists of locations, each
        /// with a source.
        /// </summary>
        public GeoLocationModel DefaultLocation { get; set; }
        public IEnumerable<ContactInfoSummary> Contacts { get; set; }
        public IEnumerable<AddressModel> Addresses { get; set; }
        public IEnumerable<PaymentInfoModel> BillingInfos { get; set; }
        public IEnumerable<TravelerModel> Travelers { get; set; }
        public UserPreferencesModel UserPreferences { get; set; }
    }
}
