/*
 * Enumerations for user records. Address, email status, news interest, geolocation source,
 * traveler type and additional login are bit flags that combine with bitwise OR. Traffic source,
 * account type and payment type are plain single values. Every flags enum here uses zero for its
 * unset value.
 */
namespace BRIRIBEX.Web.Models.Users {
    /// <summary>
    /// Flags: Billing | Shipping gives 3. The bits skip 512 and 1024, going from Bank at 256
    /// straight to Primary at 2048.
    /// </summary>
    [System.Flags]
    public enum AddressTypeEnum {
        
        UNKNOWN = 0,
        
        Billing = 1,
        
        Shipping = 2,
        
        Mailing = 4,
        
        POBox = 8,
        
        Home = 16,
        
        Work = 32,
        
        Military = 64,
        
        Business = 128,
        
        Bank = 256,
        
        Primary = 2048,
        
        Secondary = 4096,
        
        Branch = 8192,
    }
    
    /// <summary>
    /// Flags using bits 1, 2, 16, 32, 64 and 128; bits 4 and 8 are unused.
    /// </summary>
    [System.Flags]
    public enum EmailStatusEnum {
        
        UNDEFINED = 0,
        
        Receive = 1,
        
        NoReceive = 2,
        
        UnsubscribedSelf = 16,
        
        UnsubscribedViaEmail = 32,
        
        BadEmailAddress = 64,

        PendingConfirmation = 128,
    }

    [System.Flags]
    public enum NewsInterestsEnum : int
    {
        UNDEFINED = 0,

        /// <summary>
        /// None is the bit 0x0004 rather than zero, so a stored None stays distinct from UNDEFINED.
        /// </summary>
        None = 0x0004,

        /// <summary>
        /// Interest topics take consecutive bits from 0x0100 to 0x4000; for example, Flights |
        /// Hotels is 0x0300.
        /// </summary>
        Flights = 0x0100,
        Hotels = 0x0200,
        Vacations = 0x0400,
        Cruises = 0x0800,
        FITours = 0x1000,
        GroupTours = 0x2000,
        News = 0x4000
    }

    /// <summary>
    /// Flags using bits 1, 4, 1024, 2048 and 4096; for example, Self | AutomaticFromIp is 5.
    /// </summary>
    [System.Flags]
    public enum GeoLocSourceEnum {
        
        UNDEFINED = 0,
        
        Self = 1,
        
        AutomaticFromIp = 4,
        
        AutomaticFromOrder = 1024,
        
        AutomaticFromSearch = 2048,
        
        AutomaticFromGoogle = 4096,
    }
    
    /// <summary>
    /// Flags: Leisure | Business is 3, meaning a traveler of both types.
    /// </summary>
    [System.Flags]
    public enum TravelerTypeEnum {
        
        UNDEFINED = 0,
        
        Leisure = 1,
        
        Business = 2,
        
        VisitingFamily = 4,
    }
    
    /// <summary>
    /// Not flags, so each code is one value: 1 to 15, scattered codes from 100 to 112, 999, and
    /// 1000 to 1003.
    /// </summary>
    public enum TrafficSourceEnum {
        
        UNDEFINED = 0,
        
        Google = 1,
        
        Yahoo = 2,
        
        Bing = 3,
        
        MSN = 4,
        
        AOLSearch = 5,
        
        AskJeeeves = 6,
        
        PageSeeker = 7,
        
        Yellowpages = 8,
        
        NetZero = 9,
        
        Coolwebsearch = 10,
        
        FindIt = 11,
        
        Kayak = 12,
        
        SideStep = 13,

        BookingBuddy = 14,

        TripAdvisor = 15,

        Kompass = 100,
        
        TIS2001 = 103,
        
        ReceivedByExoticStaffInvoluntary = 105,
        
        PIRS = 106,
        
        FIPO = 107,
        
        AfnaTelekom = 108,
        
        USTravelForumsAndRelated = 111,
        
        CaltechCATS = 112,
        
        LegacyBRIRIBEX = 999,
        
        OtherSearchEngine = 1000,
        
        RecommendedByFriend = 1001,
        
        Newspaper = 1002,

        ENewsletter = 1003,
    }


    /// <summary>
    /// Plain values, not flags.
    /// </summary>
    public enum AccountTypeEnum {

        UNDEFINED = 0,

        AirlineFrequentFlyer = 1,

        Corporate = 2,
    }

    /// <summary>
    /// A user with both mobile and web logins carries 3 (MobileAppLogin | DormeVelWebLogin).
    /// </summary>
    [System.Flags]
    public enum AdditionalLoginPropertiesEnum
    {
        UNDEFINED = 0,

        MobileAppLogin = 1,

        DormeVelWebLogin = 2,

        /// <summary>
        /// BRIRIBEXWebLogin is bit 4, so all three logins together give 7.
        /// </summary>
        BRIRIBEXWebLogin = 4,
    }

    /// <summary>
    /// Payment types are grouped by tens: 10s cards, 20 ACH, 30s wire, 40 Western Union, 50s direct
    /// deposit, 60s checks, 70 money order, 80 PayPal. The round value names the general kind and
    /// the others its variants; for example, 11 is credit card under 10.
    /// </summary>
    public enum PaymentTypeEnum
    {
        UNDEFINED = 0,

        CreditDebitCard = 10,

        CreditCard = 11,

        DebitCard = 12,

        ACH = 20,

        WireTransfer = 30,

        WireTransferDomestic = 31,

        WireTransferIntl = 32,

        WesternUnion = 40,

        DirectDeposit = 50,

        DirectDepositCash = 51,

        DirectDepositCheck = 52,

        Check = 60,

        CheckPersonalDomestic = 61,

        CheckPersonalForeign = 62,
        
        CashierCheck = 63,
        
        MoneyOrder = 70,
        
        PayPal = 80
    }

}
