/*
 * Builds the price breakdown dialog's data from a list of passengers and their accounting lines.
 * Create checks the input, takes the currency, and lets GetPriceInfo group passengers by type into
 * at most one row each for adults, children and infants. The dialog then reads column titles
 * chosen by display mode and totals summed over those rows, each multiplied by its passenger
 * count. Sums and their formatted texts are stored in fields once read, so later changes to the
 * rows may not show up.
 */
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Extentions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer 
{
    public class PriceBreakdownViewModel : BaseDialogViewModel
    {
        #region Class members for storing transient info
        
        /// <summary>
        /// Cache fields for the three sums: a stored value below zero makes the matching Get method
        /// compute it, and -1 starts each one in that state.
        /// </summary>
        private decimal _instantRebateAmount = decimal.MinusOne;

        private decimal _totalAmount = decimal.MinusOne;

        private int _totalPaxCount = -1;
        
        #endregion
        
        #region ViewModel's internal properties

        public string CurrencyISOCode;

        internal DisplayMode DisplayMode { get; private set; }

        public PriceBreakdownRow Adults;

        public PriceBreakdownRow Children;

        public PriceBreakdownRow Infants;


        /// <summary>
        /// Formatted texts are cached on first read and not rebuilt, even if the amounts or
        /// currency change afterwards.
        /// </summary>
        private string _instantRebateAmountText;

        private string _totalAmountText;

        #endregion



        #region ViewModel's properties

        public string BreakdownDialogHeaderText => AppStrings.Price_breakdown;

        public string BaseFareColumnTitle => GetBaseFareColumnTitle();

        public string TaxColumnTitle => GetTaxColumnTitle();

        public string TotalColumnTitle => AppStrings.Price_breakdown_total_column;

        public bool IsAdults => Adults != null;

        public bool IsChildren => Children != null;

        public bool IsInfants => Infants != null;

        public bool IsMixedPaxTypes => GetIsMixedPaxTypes();
        
        private decimal InstantRebateAmount => GetInstantRebate();
 
        /// <summary>
        /// True whenever the rebate summed over all rows is non-zero, whether it is positive or
        /// negative.
        /// </summary>
        public bool IsInstantRebate => InstantRebateAmount != 0;

        public string InstatntRebateLabelText => AppStrings.Price_breakdown_Instatnt_rebate_label;

        public string InstantRebateAmountText => _instantRebateAmountText ?? 
                                                 (_instantRebateAmountText = InstantRebateAmount.ToMoneyStringWithDecimals(CurrencyISOCode));

        /// <summary>
        /// UI Total Calculation
        /// This is the final total amount per offer.
        ///     totalPrice = allPaxTotalInclRefund + allPaxTotalInstantRebate 
        ///     where allPaxTotalInstantRebate is always a negative value
        /// </summary>
        public decimal TotalAmount => GetTotalAmount(); 

        public string TotalAmountText => _totalAmountText ?? (_totalAmountText = TotalAmount.ToMoneyStringWithDecimals(CurrencyISOCode)); 

        public string TotalAmountLabelText => AppStrings.Price_breakdown_total_amount_label;

        public int TotalPassengersCount => GetTotalPaxCount();

        public decimal PerAdultAmount { 
            get {
                // Per-adult price including that adult's instant rebate: a row total of 200 with a
                // rebate of -15 gives 185. Zero when there is no adult row.
                if (!IsAdults)
                    return decimal.Zero;
                return Adults.TotalAmount + Adults.InstantRebate;
            }
        }

        public string PerPersonDescriptionText => string.Empty;

        public string OkButtonLabelText => AppStrings.Message_Ok.ToUpper();

        #endregion

        /// <summary>
        /// Returns null when there are no passengers, when the first passenger has no accounting
        /// lines, or when the first line has no currency. That first line's currency is used for
        /// every row. Adults, Children or Infants stays null when no passenger of that type is
        /// present.
        /// </summary>
        public static PriceBreakdownViewModel Create(AirPassengerNativeApiModel[] passengers,  DisplayMode displayMode) 
        {
            if (passengers == null || passengers.Length == 0 || passengers[0]?.AccountingLines == null || passengers[0].AccountingLines.Length == 0)
                return null;
            
            var currencyIso = passengers[0].AccountingLines[0]?.Currency;
            if (string.IsNullOrEmpty(currencyIso))
                return null;

            // GetPriceInfo is lazy, so each of the three FirstOrDefault calls below reruns the
            // grouping and builds new row objects.
            var priceInfoPerPassengerType = GetPriceInfo(passengers, displayMode, currencyIso);

            return new PriceBreakdownViewModel
            {
                DisplayMode = displayMode,
                Adults = priceInfoPerPassengerType.FirstOrDefault(i => i.PassengerType == PassengerType.Adult),
                Children = priceInfoPerPassengerType.FirstOrDefault(i => i.PassengerType == PassengerType.Child),
                Infants = priceInfoPerPassengerType.FirstOrDefault(i => i.PassengerType == PassengerType.Infant),
                CurrencyISOCode = currencyIso
            };
        }

        /// <summary>
        /// Groups passengers and calculates total values per ACC_ITEM_TYPE
        ///     passenger.accounting_lines.amount holds individual quantities for all (adults | children | infants)
        /// </summary>
        private static IEnumerable<PriceBreakdownRow> GetPriceInfo(
            IEnumerable<AirPassengerNativeApiModel> passengers, DisplayMode displayMode, string currencyISO) {
            // Makes one row per passenger type. Amounts come only from the first passenger in the
            // group, and PassengersCount is the group size; for example, three adults give one
            // adult row with count 3 and the first adult's tax lines summed into Tax. A passenger
            // with no accounting lines gets an empty array, so every sum is zero and
            // HasAccountingLines is false. Customer commission lines become the instant rebate.
            return passengers
                .GroupBy(p => p.Person.DefaultPtc.GetPassengerType())
                .Select(r => new { passenger = r.First(), r })
                .Select(a => new {a, lines = a.passenger.AccountingLines ?? new AccountingLineNativeApiModel[0] })
                .Select(a=>new PriceBreakdownRow(displayMode)
                {
                    PassengerType = a.a.passenger.Person.DefaultPtc.GetPassengerType(),
                    HasAccountingLines = a.lines.Any(l => l.Amount != 0),
                    BaseFare = GetBaseFareAmount (a.lines, displayMode),
                    Tax = a.lines
                        .Where(line => line.ItemTypeId == AccItemTypes.Air_Tax)
                        .Sum(line => line.Amount),
                    InstantRebate = a.lines
                        .Where(line => line.ItemTypeId == AccItemTypes.Air_CustomerCommission)
                        .Sum(line => line.Amount),
                    Penalty = a.lines
                        .Where(line => line.ItemTypeId == AccItemTypes.Air_PenaltyChg)
                        .Sum(line => line.Amount),
                    PassengersCount = a.a.r.Count(),
                    CurrencyISOCode =currencyISO
                });
        }

        /// <summary>
        /// Base Fare amount in price breakdown means -
        ///                                              Air_Purchase (11002)  for new offer flow
        ///                                              or fare difference (11050) for change / exchange flow,
        ///                                              plus the reissue fee
        /// </summary>
        private static decimal GetBaseFareAmount(AccountingLineNativeApiModel[] lines, DisplayMode displayMode)
        {
            // Exchange mode sums the reprice-difference lines instead of the base fare lines, and
            // reissue fee lines are added in both modes. For example, a difference of 80 plus a
            // reissue fee of 25 gives 105.
            var baseFareTypeId = displayMode == DisplayMode.Exchange ? AccItemTypes.Air_BaseFare_RepriceDiff : AccItemTypes.Air_BaseFare;
            var baseFareAmount = lines
                .Where(line => line.ItemTypeId == baseFareTypeId)
                .Sum(line => line.Amount);
            
            var baseFareReissue = lines
                .Where(line => line.ItemTypeId == AccItemTypes.Air_Reissue_Fee)
                .Sum(line => line.Amount);
            
            return baseFareAmount + baseFareReissue;
        }

        /// <summary>
        /// Regular mode titles the column as base fare and any other mode as fare difference,
        /// matching the amount chosen in GetBaseFareAmount.
        /// </summary>
        private string GetBaseFareColumnTitle()
            =>
                DisplayMode == DisplayMode.Regular
                    ? AppStrings.Price_breakdown_base_fare_column
                    : AppStrings.Price_breakdown_fare_difference_column;

        /// <summary>
        /// Regular mode shows tax; otherwise the column holds penalty, matching the row's
        /// TaxOrPenaltyText.
        /// </summary>
        private string GetTaxColumnTitle()
            => DisplayMode == DisplayMode.Regular
                ? AppStrings.Price_breakdown_tax_column
                : AppStrings.Price_breakdown_penalty_column;

        private bool GetIsMixedPaxTypes()
        {
            // True when a child or infant row has at least one passenger; adults alone give false.
            return IsChildren && Children.PassengersCount > 0 || IsInfants && Infants.PassengersCount > 0;
        }

        /// <summary>
        /// UI Calculation for TotalPassengersCount
        ///     totalPassengersCount = allAdultsTotal + allChildrenTotal + allInfantsTotal
        /// </summary>
        private int GetTotalPaxCount() {
            // Summed once and kept, since a count never goes below zero; for example, 2 adults and
            // 1 infant give 3.
            if (_totalPaxCount < 0) {
                _totalPaxCount = (IsAdults ? Adults.PassengersCount : 0)
                                 + (IsChildren ? Children.PassengersCount : 0)
                                 + (IsInfants ? Infants.PassengersCount : 0);
            }
            return _totalPaxCount;
        }

        /// <summary>
        /// Each row total is multiplied by its passenger count, then the summed instant rebate is
        /// added. For example, 2 adults at 100 with a rebate of -5 each and 1 child at 60 with no
        /// rebate give 200 + 60 - 10 = 250.
        /// </summary>
        private decimal GetTotalAmount() {
            if (_totalAmount < 0) {
                _totalAmount =
                    (IsAdults ? Adults.TotalAmount * Adults.PassengersCount : 0)
                    + (IsChildren ? Children.TotalAmount * Children.PassengersCount : 0)
                    + (IsInfants ? Infants.TotalAmount * Infants.PassengersCount : 0)
                    + GetInstantRebate();
            }
            return _totalAmount;
        }

        private decimal GetInstantRebate() {
            // Sums each row's rebate times its passenger count. The result is stored, but while it
            // is below zero the check above treats it as not yet computed, so it is summed again
            // on each read.
            if (_instantRebateAmount < 0) {
                _instantRebateAmount = 
                    (IsAdults ? Adults.InstantRebate * Adults.PassengersCount : 0)
                    + (IsChildren ? Children.InstantRebate * Children.PassengersCount : 0)
                    + (IsInfants ? Infants.InstantRebate * Infants.PassengersCount : 0);
            }
            return _instantRebateAmount;
        }
    }
}
