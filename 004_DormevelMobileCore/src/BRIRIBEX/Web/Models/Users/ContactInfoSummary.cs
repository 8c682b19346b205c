/*
 * One contact value tagged with its contact type; share-trip requests and the user models reuse
 * it.
 */
using BRIRIBEX.Web.Models.Enums;

namespace BRIRIBEX.Web.Models.Users
{
    public class ContactInfoSummary
    {
        public string ExternalID { get; set; }
        public string Value { get; set; }
        public ContactTypesEnum ContactType { get; set; }
    }
}
