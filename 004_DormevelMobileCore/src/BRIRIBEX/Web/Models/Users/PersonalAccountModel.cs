/*
 * An account record identified by number and institution id, with an alias and an account type.
 */
using BRIRIBEX.Web.Models.Enums;

namespace BRIRIBEX.Web.Models.Users
{
    public class PersonalAccountModel
    {
        public string ExternalID { get; set; }
        public string Alias { get; set; }
        public string AccountNumber { get; set; }
        public string AccountInstitutionID { get; set; }
        public AccountTypeEnum AccountType { get; set; }
    }
}
