/*
 * Bundles a traveler's person data with contacts, addresses and personal accounts; each collection
 * is null until assigned.
 */
using BRIRIBEX.Web.Models.Flights;
using System.Collections.Generic;

namespace BRIRIBEX.Web.Models.Users
{
    public class TravelerModel
    {
        public PersonModel Person { get; set; }
        public IEnumerable<ContactInfoSummary> Contacts { get; set; }
        public IEnumerable<AddressModel> Addresses { get; set; }
        public IEnumerable<PersonalAccountModel> PersonalAccounts { get; set; }
    }
}
