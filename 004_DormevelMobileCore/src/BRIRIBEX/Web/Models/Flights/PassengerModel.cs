using System;
using System.Text.RegularExpressions;
using BRIRIBEX.Web.Models.Users;
using Newtonsoft.Json;

namespace BRIRIBEX.Web.Models.Flights
{
    /// <summary>
    /// A traveller on the itinerary with tickets, penalties, identity and loyalty accounts.
    /// </summary>
    public class PassengerModel
    {
        public string ExternalID { get; set; }
        public AirPassengerSectorModel[] BookingInfo { get; set; }
        /// <summary>
        /// may contain more than one ticket number if user buy several Alt's in booking process
        /// </summary>
        public string[] TicketNumbers { get; set; }
        public PenaltyModel Penalty { get; set; }
        public PersonModel Person { get; set; }
        public PersonalAccountModel[] FrequentTraveler { get; set; }
    }

    /// <summary>
    /// Refund and change terms for one passenger, with per-person amounts and fee lines.
    /// </summary>
    public class PenaltyModel
    {
        public Web.Models.Flights.RefundIndicator PenIndicator { get; set; }
        public Web.Models.Flights.ChangeIndicator PenChangeIndicator { get; set; }
        public Deals.AmountModel CancelAmountPerPerson { get; set; }
        /// <summary>
        /// CancelAmount, CancelCurrency and the penalty strings are fields, not properties, and are
        /// still serialized by Newtonsoft.Json.
        /// </summary>
        public decimal? CancelAmount;
        public string CancelCurrency;
        /// <summary>
        /// Type-value charge packet
        /// Type - amount value (money, %), Value - amount numerically (integer) 
        /// </summary>
        public string CancellationPenaltiesPerPerson;
        public Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.AccountingLineNativeApiModel[] CancelFees { get; set; }
        public Deals.AmountModel ChangeAmountPerPerson { get; set; }
        public decimal? ChangeAmount;
        public string ChangeCurrency;
        /// <summary>
        /// Type-value charge packet
        /// Type - amount value (money, %), Value - amount numerically (integer) 
        /// </summary>
        public string ChangePenaltiesPerPerson;
        public Dormevel.Mobile.Core.BL.Data.Models.Search.Offer.AccountingLineNativeApiModel[] ChangeFees { get; set; }
    }

    /// <summary>
    /// Identity and travel document details of a passenger.
    /// </summary>
    public class PersonModel
    {
        public string FirstName { get; set; }
        public string Gender { get; set; }
        public string LastName { get; set; }
        public string MiddleName { get; set; }
        /// <summary>
        /// Complete full name of  passenger 
        /// First and last name, the middle name if presented 
        /// </summary>
        [JsonIgnore]
        public string FullName 
        {
            get
            {
                // Empty name parts leave double spaces, which are squeezed to one and then
                // trimmed. Example: "Ann", null, "Lee" gives "Ann Lee".
                return Regex.Replace($"{FirstName} {MiddleName} {LastName}", @"\s{2,}", " ").Trim();
            }
        }
        public string Type { get; set; }
        public DateTime DateOfBirth { get; set; }
        public string Nationality { get; set; }
        public string PassportNo { get; set; }
        public string PassportExpirationDate { get; set; }
        public string PassportCountry { get; set; }
    }
}
