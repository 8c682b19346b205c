/*
 * Postal address with a type and preference id; StateID and CountryID are plain strings, like the
 * ids in GeoLocationModel.
 */
using BRIRIBEX.Web.Models.Enums;

namespace BRIRIBEX.Web.Models.Users
{
    public class AddressModel
    {
        public string ExternalID { get; set; }
        /// <summary>
        /// Integer preference value, separate from the string ExternalID.
        /// </summary>
        public int PreferenceID { get; set; }
        public AddressTypeEnum AddressType { get; set; }
        public string Attn { get; set; }
        public string Street1 { get; set; }
        public string Street2 { get; set; }
        public string City { get; set; }
        public string Zip { get; set; }
        public string StateID { get; set; }
        public string CountryID { get; set; }
    }
}
