using System;

namespace BRIRIBEX.Web.Models.Enums
{
    /// <summary>
    /// Backed by long because members reach bit 35; members from bit 32 up use 1L so they do not
    /// overflow int.
    /// </summary>
    [Flags]
    public enum ContactTypesEnum : long
    {
        UNKNOWN = 0,
        Billing = 1 << 0,
        Shipping = 1 << 1,
        CustomerService = 1 << 2,
        Banking = 1 << 3,
        Home = 1 << 4,
        Work = 1 << 5,
        Mobile = 1 << 6,
        /// <summary>
        /// Bit 7 is unused; EMail starts at bit 8.
        /// </summary>
        EMail = 1 << 8,
        Phone = 1 << 9,
        Fax = 1 << 10,
        Website = 1 << 11,
        Name = 1 << 12,
        Title = 1 << 13,
        /// <summary>
        /// Bits 14, 15 and 17 to 23 are unused.
        /// </summary>
        TollFree = 1 << 16,
        AgencyIATA = 1 << 24,
        AgencyARC = 1 << 25,
        AgencyASTA = 1 << 26,
        AgencyUSACA = 1 << 27,
        RedressNumber = 1 << 28,
        KnownTravelerNumber = 1 << 29,
        /// <summary>
        /// 1L is needed: 1 &lt;&lt; 32 on an int would shift by 0 and give 1, colliding with
        /// Billing.
        /// </summary>
        SellerOfTravel = 1L << 32,
        SmsDelivery = 1L << 33,
        /// <summary>
        /// Use only when you need to represent one type of CustomerContact.ContactType where present type id or company id and another one where present user id.
        /// </summary>
        Shared = 1L << 34,
        Traveler = 1L << 35
    }
}
