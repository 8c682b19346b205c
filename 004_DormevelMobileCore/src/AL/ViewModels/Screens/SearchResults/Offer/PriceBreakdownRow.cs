/*
 * Holds one price breakdown row for a single passenger type, with per-passenger amounts filled in
 * by the caller after construction. The display mode given to the constructor decides whether the
 * tax column shows tax or penalty, and whether the penalty counts toward the row total. Text
 * properties format each amount with the row's currency. The title and age description are built
 * once from the passenger type and then reused.
 */
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer
{
    public class PriceBreakdownRow
    {
        /// <summary>
        /// Set only by the constructor; it switches both TaxOrPenaltyText and CalculateTotalAmount
        /// between regular and exchange behaviour.
        /// </summary>
        private DisplayMode _displayMode;

        public PassengerType PassengerType;
        public int PassengersCount;
        private string _rowTypeTitle;
        private string _ageDescription;
        public string CurrencyISOCode;
        public decimal BaseFare;
        public decimal Tax;
        public decimal ClientComission;
        public decimal ResellerComission;
        public decimal AirDiscount;
        public decimal AirSurcharge;
        public decimal InstantRebate;
        public decimal Penalty;

        public bool HasAccountingLines { get; set; }

        public bool IsPassengersCountSign => PassengersCount > 1; 

        /// <summary>
        /// For 3 passengers this gives "x3=", and for one or none it gives an empty string, so a
        /// single passenger shows no multiplier.
        /// </summary>
        public string PassengersCountSign => IsPassengersCountSign ? $"x{PassengersCount}=" : string.Empty;

        public string RowTypeTitle => _rowTypeTitle ?? (_rowTypeTitle = PassengerType.GetPassengerTypeTitle());

        public string AgeDescription => _ageDescription ?? (_ageDescription = PassengerType.GetPassengerTypeAgeDescription());

        #region UI Mapping properties 

        public string BaseFareText => BaseFare.ToMoneyStringWithDecimals(CurrencyISOCode);

        public string TaxOrPenaltyText => _displayMode == DisplayMode.Exchange ? PenaltyText : TaxText;

        public string TaxText => Tax.ToMoneyStringWithDecimals(CurrencyISOCode);

        public string ClientComissionText => ClientComission.ToMoneyStringWithDecimals(CurrencyISOCode);

        public string ResellerComissionText => ResellerComission.ToMoneyStringWithDecimals(CurrencyISOCode);

        public string AirDiscountText => AirDiscount.ToMoneyStringWithDecimals(CurrencyISOCode);

        public string AirSurchargeText => AirSurcharge.ToMoneyStringWithDecimals(CurrencyISOCode);

        public string InstantRebateText => InstantRebate.ToMoneyStringWithDecimals(CurrencyISOCode);

        public string PenaltyText => Penalty.ToMoneyStringWithDecimals(CurrencyISOCode);

        public decimal TotalAmount => CalculateTotalAmount();

        public string TotalAmountText => TotalAmount.ToMoneyStringWithDecimals(CurrencyISOCode);

        /// <summary>
        /// Row total times passenger count: for example, a total of 120.50 for 2 passengers gives
        /// 241.00 before formatting.
        /// </summary>
        public string TotalMultipliedAmountText => ((decimal)PassengersCount * TotalAmount).ToMoneyStringWithDecimals(CurrencyISOCode);

        #endregion
        
        public PriceBreakdownRow(DisplayMode displayMode)
        {
            _displayMode = displayMode;
        }
        
        #region Calculations (for binding)
        
        private decimal CalculateTotalAmount() {
            // Client commission and instant rebate are not part of the row total; the view model
            // adds the instant rebate separately.
            var total = BaseFare + Tax + ResellerComission + AirDiscount + AirSurcharge;
            if (_displayMode == DisplayMode.Exchange)
                total += Penalty;
            return total;
        }

        #endregion
    }
}
