/*
 * Lists numeric codes for accounting line items, grouped into ranges: 11xxx air, 12xxx air
 * insurance, 13xxx hotel, 14xxx car, 15xxx cruise, 30xxx payables, 40xxx income and cash, and
 * 90000 balance transfer. Within the product ranges the last three digits mostly line up, for
 * example BaseFare ends in 002, Tax in 012 and PenaltyCxl in 015. Every value is set explicitly,
 * so declaration order carries no meaning. Changing a number would change which member an existing
 * integer maps to.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public enum AccItemTypes
    {
        UNKNOWN = 0,
        Air_BaseDiscount = 11001,
        Air_BaseFare = 11002,
        Air_Commission = 11003,
        Air_CustomerCommission = 11004,
        Air_CustomerDiscount = 11005,
        Air_Discount = 11006,
        Air_Fee = 11007,
        Air_ResellerCommission = 11008,
        Air_ResellerDiscount = 11009,
        Air_ServiceFee = 11010,
        Air_Surcharge = 11011,
        Air_Tax = 11012,
        Air_VendorCommission = 11013,
        Air_StateTax = 11014,
        Air_PenaltyCxl = 11015,
        Air_PenaltyChg = 11016,
        /// <summary>
        /// Declared among the penalties but numbered 11024, so it sorts after 11023 by value, not
        /// here.
        /// </summary>
        Air_PenaltyNoShow = 11024,
        Air_MerchantFee = 11017,
        Air_CarrierRefund = 11018,
        Air_FXMerchantFee = 11019,
        /// <summary>
        /// Numbered 11040, outside the neighbouring 11017–11019 fee block.
        /// </summary>
        Air_MerchantFee_Exchange = 11040,
        Air_PNROptimize_ClientComm = 11020,
        Air_PNROptimize_VendorComm = 11021,
        Air_PNROptimize_MerchantFee = 11023,
        Air_PNRReprice_ClientComm = 11022,

        Air_Commission_Adjust = 11030,
        Air_Reissue_Fee = 11031,

        /// <summary>
        /// The RepriceDiff members take 11050–11053 and mirror the BaseFare, Surcharge, Tax and
        /// Commission kinds.
        /// </summary>
        Air_BaseFare_RepriceDiff = 11050,
        Air_Surcharge_RepriceDiff = 11051,
        Air_Tax_RepriceDiff = 11052,
        Air_Commission_RepriceDiff = 11053,

        Air_Baggage_Fee = 11070,
        Air_Seat_Fee = 11071,

        Air_Baggage_ClientComm = 11072,
        Air_Seat_ClientComm = 11073,


        /// <summary>
        /// Air insurance gets its own 12xxx range instead of sharing 11xxx with air.
        /// </summary>
        Air_Insurance_StandardPremium = 12001,
        Air_Insurance_OptionalPremium = 12002,
        Air_Insurance_Tax = 12003,
        Air_Insurance_StandardTax = 12004,
        Air_Insurance_OptionalTax = 12005,
        Air_Insurance_ExtendedTax = 12006,
        Air_Insurance_ExtendedPremium = 12007,
        Air_Insurance_PromotionalPremium = 12008,
        Air_Insurance_FeesPremium = 12009,
        Air_Insurance_StandardFeesPremium = 12010,
        Air_Insurance_OptionalFeesPremium = 12011,
        Air_Insurance_Commission = 12012,
        Air_Insurance_Discrepancy = 12013,
        Air_Insurance_Premimum_Discount = 12014,

        Hotel_BaseFare = 13002,
        Hotel_Commission = 13003,
        Hotel_CustomerCommission = 13004,
        Hotel_Discount = 13006,
        Hotel_Fee = 13007,
        Hotel_ResellerCommission = 13008,
        Hotel_ServiceFee = 13010,
        Hotel_Tax = 13012,
        Hotel_VendorCommission = 13013,
        Hotel_PenaltyCxl = 13015,
        Hotel_PenaltyChg = 13016,
        Hotel_MerchantFee = 13017,
        Hotel_Insurance_StandardPremium = 13018,
        Hotel_Insurance_Commission = 13019,

        Car_BaseFare = 14002,
        Car_Commission = 14003,
        Car_CustomerCommission = 14004,
        Car_Fee = 14007,
        Car_ResellerCommission = 14008,
        Car_ServiceFee = 14010,
        Car_Tax = 14012,
        /// <summary>
        /// Car uses 14014 for VendorCommission, while air and hotel use 013 for that suffix.
        /// </summary>
        Car_VendorCommission = 14014,
        Car_PenaltyCxl = 14015,
        Car_PenaltyChg = 14016,
        Car_MerchantFee = 14017,
        Car_Insurance_StandardPremium = 14018,
        Car_Insurance_Commission = 14019,
        Car_Discount = 14020,

        Cruise_BaseFare = 15002,
        Cruise_Commission = 15003,
        Cruise_CustomerCommission = 15004,
        Cruise_Fee = 15007,
        Cruise_ResellerCommission = 15008,
        Cruise_ServiceFee = 15010,
        Cruise_Tax = 15012,
        Cruise_PenaltyCxl = 15015,
        Cruise_PenaltyChg = 15016,
        Cruise_MerchantFee = 15017,
        Cruise_Insurance_StandardPremium = 15018,
        Cruise_Insurance_Commission = 15019,

        /// <summary>
        /// Payables use 30001–30005, one per product in the order air, insurance, hotel, car,
        /// cruise; 30100–30102 are the cross-product payables.
        /// </summary>
        Air_Payable = 30001,
        Insurance_Payable = 30002,
        Hotel_Payable = 30003,
        Car_Payable = 30004,
        Cruise_Payable = 30005,

        Commission_Payable = 30100,
        ProcessingFees_Payable = 30101,
        MerchantFees_Payable = 30102,

        Undistributed_Income = 40001,
        Cash = 40002,

        BalanceTransfer = 90000
    }
}
