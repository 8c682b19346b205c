/*
 * User personal data with a lazily computed, cached initials string that is left out of JSON.
 */
using Newtonsoft.Json;
using System;

namespace BRIRIBEX.Web.Models.Users
{
    public class UserPersonModel
    {
        public string UserID { get; set; } //now is the POS+email (email since old days when  the order id was an email)
        public string UserName { get; set; }

        public string Prefix { get; set; }
        public string Suffix { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string LastName { get; set; }
        public DateTime? DateOfBirth { get; set; }

        public string CountryId { get; set; }
        public string LanguageId { get; set; }
        public string CurrencyId { get; set; }

        public bool IsMetricMeasurement { get; set; }
        public DateTime LastUpdate { get; set; }

        /// <summary>
        /// Cache for InitialsNoDot; once filled it is not recomputed if FirstName or LastName later
        /// change.
        /// </summary>
        private string _initialsNoDot;

        [JsonIgnore]
        public string InitialsNoDot => _initialsNoDot ?? (_initialsNoDot = GetInitials());

        private string GetInitials()
        {
            // An empty first name gives the null character, so FirstName empty and LastName
            // "smith" yields "\0S".
            var firstChar = string.IsNullOrEmpty(FirstName) ? '\0' : FirstName[0];
            // Without a last name only the first character is returned and it is not upper-cased,
            // so "ann" gives "a".
            if (string.IsNullOrEmpty(LastName))
                return firstChar.ToString();

            return $"{firstChar}{LastName[0]}".ToUpper();
        }
    }
}
