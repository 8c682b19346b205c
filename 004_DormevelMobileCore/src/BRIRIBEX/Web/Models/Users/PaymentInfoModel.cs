/*
 * Saved payment method summary: alias, card type, payment type, expiry date and billing contacts.
 */
using System;
using System.Collections.Generic;

namespace BRIRIBEX.Web.Models.Users
{
    public class PaymentInfoModel
    {
        public string ExternalID { get; set; }
        public string Alias { get; set; }
        public string CCType { get; set; }
        public PaymentTypeEnum FormOfOaymentType { get; set; }
        /// <summary>
        /// A non-nullable DateTime, so an unset expiry reads as DateTime.MinValue.
        /// </summary>
        public DateTime CCExpirationDate { get; set; }

        public IEnumerable<ContactInfoSummary> BillingContacts { get; set; }
    }
}
