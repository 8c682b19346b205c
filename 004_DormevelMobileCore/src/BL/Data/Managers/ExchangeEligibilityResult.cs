/*
 * Turns a precheck-exchange API response into eligibility answers: a warning bitmask, penalty
 * flags and a per-passenger penalty, waiver date ranges, and per-reservation eligibility data. The
 * constructor runs InitPenalty first, so a response without penalty data fails at construction
 * unless its state is one of three exempt values. It computes WarningState last, because that step
 * reads the eligibility data through GetExchangePnrEligibility. The date methods compare waiver
 * dates against the server's current day, taken from the UTC clock plus the injected server
 * offset.
 */
using System;
using System.Linq;
using BRIRIBEX.Web.ApiMessaging;
using Dormevel.Mobile.Core.BL.Data.Extension;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;
using Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions;
using Dormevel.Mobile.Core.Utils.Time;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public sealed class ExchangeEligibilityResult : IExchangeEligibilityResult
    {
        /// <summary>
        /// Single source for every computed value; it is held for the object's lifetime, and the
        /// pass-through properties read from it on each access.
        /// </summary>
        private readonly PrecheckExchangePNRNativeApiResponse _precheckResult;
        private readonly IServerDateTime _serverDateTime;

        /// <summary>
        /// True as soon as any mapped flag, or the blocking-agent flag, is set in WarningState.
        /// </summary>
        public bool HasWarning => WarningState != PrecheckExchangeWarningState.OK;

        public bool HasExchangePenalty { get; private set; }

        public bool IsZeroPenalty { get; private set; }

        public bool HasWaiver { get; private set; }

        public PrecheckExchangeWarningState WarningState { get; }

        public SynchronizationRequirementOutcome SynchronizationRequirement => _precheckResult.SynchronizationRequired;

        public ExchangePreCheckValidationState AccessibleFlags => _precheckResult.AccessibleFlags;



        internal ExchangeEligibilityResult(PrecheckExchangePNRNativeApiResponse apiResponse, IServerDateTime serverDateTime)
        {
            _precheckResult = apiResponse ?? throw new ArgumentNullException(nameof(apiResponse));
            // InitPenalty compares State with ==, so a combined state such as
            // ReservationAlreadyRefunded plus NoShow is not exempt, and it still requires a
            // non-negative penalty amount.
            this.InitPenalty(apiResponse);
            this.HasWaiver = _precheckResult.Penalties?.Waiver != null;
            _serverDateTime = serverDateTime;
            WarningState = GetWarningState();
        }

        private PrecheckExchangeWarningState GetWarningState()
        {
            PrecheckExchangePNRState state = _precheckResult.State;
            // Collects every enum value whose bits are present in State, so a combined state
            // yields several values, each mapped and ORed below.
            PrecheckExchangePNRState[] values = EnumExtensions.GetValues<PrecheckExchangePNRState>().Where(x => state.HasFlag(x)).ToArray();

            PrecheckExchangeWarningState warningState = PrecheckExchangeWarningState.OK;
            foreach (PrecheckExchangePNRState value in values)
                warningState |= MapApiStateFlag(value);


            // A blocking flag is added on top of any NonBlockingAgentSupportRequired already set
            // by the mapping; both can be present together.
            if (this.HasBlockingAgentSupportRequired())
                warningState |= PrecheckExchangeWarningState.BlockingAgentSupportRequired;

            return warningState;
        }

        public AmountModel GetPenalty(int paxCount)
        {
            if (paxCount <= 0)
                throw new ArgumentException(nameof(paxCount));

            // Divides the total evenly across passengers as a decimal, for example 300 over 3
            // gives 100 each, and 100 over 3 gives 33.33 recurring. A missing total yields a
            // default AmountModel rather than zero.
            AmountNativeApiModel amount = _precheckResult.Penalties?.ApproximateExchangeTotalAmount;
            return amount == null
                ? new AmountModel()
                : new AmountModel(
                    amount.Currency,
                    amount.AmountValue / paxCount);
        }

        public SeasonalityDates GetSeasonalityDates()
        {
            // When returned early, the result keeps Dates null and both flags false.
            SeasonalityDates result = new SeasonalityDates();

            WaiverNativeApiModel waiverData = _precheckResult.Penalties?.Waiver;
            if (waiverData == null)
                return result;

            bool hasValidDates = waiverData.SeasonalityNewStart.IsNotNullOrDefaultDate() &&
                                 waiverData.SeasonalityNewEnd.IsNotNullOrDefaultDate();

            if (!hasValidDates)
                return result;

            result.Dates = new[] {waiverData.SeasonalityNewStart.Value, waiverData.SeasonalityNewEnd.Value};

            DateTime todayDate = GetServerTodayDate();

            result.IsWaiverActive = waiverData.SeasonalityNewEnd >= todayDate;
            if (!result.IsWaiverActive)
                return result;

            // Booking range spans 325 days from today. For example, start at today+300 and end at
            // today+400 gives true through the start test, while start at today-10 and end at
            // today+400 gives false.
            DateTime plus325Days = todayDate + TimeSpan.FromDays(325);
            result.DatesWithinBookingRange = waiverData.SeasonalityNewEnd < plus325Days ||
                                             (waiverData.SeasonalityNewStart > todayDate &&
                                              waiverData.SeasonalityNewStart < plus325Days);

            return result;
        }

        public DateTime[] GetFreeFareDiffDates()
        {
            WaiverNativeApiModel waiverData = _precheckResult.Penalties?.Waiver;
            if (waiverData == null)
                return null;

            bool hasValidDates = waiverData.SeasonalityNewNoFareDiffStart.IsNotNullOrDefaultDate() &&
                                 waiverData.SeasonalityNewNoFareDiffEnd.IsNotNullOrDefaultDate();

            if (!hasValidDates)
                return null;

            DateTime todayDate = GetServerTodayDate();

            // Only the end date is checked, so a range that has already begun but not ended is
            // still returned with its past start date.
            return waiverData.SeasonalityNewNoFareDiffEnd >= todayDate
                ? new[] {waiverData.SeasonalityNewNoFareDiffStart.Value, waiverData.SeasonalityNewNoFareDiffEnd.Value}
                : null;
        }

        public ModifyRsvNativeApiModel[] GetExchangePnrEligibility()
        {
            return _precheckResult.ExchangePNREligibility?.ModifyRsvData;
        }

        private static PrecheckExchangeWarningState MapApiStateFlag(PrecheckExchangePNRState state)
        {
            switch (state)
            {
                case PrecheckExchangePNRState.OK: return PrecheckExchangeWarningState.OK;
                case PrecheckExchangePNRState.PurgedPNR: return PrecheckExchangeWarningState.PurgedPNR;
                case PrecheckExchangePNRState.ReservationAlreadyRefunded: return PrecheckExchangeWarningState.ReservationAlreadyRefunded;
                case PrecheckExchangePNRState.AirlineSupportRequired: return PrecheckExchangeWarningState.AirlineSupportRequired;
                case PrecheckExchangePNRState.AgentSupportRequired: return PrecheckExchangeWarningState.NonBlockingAgentSupportRequired;
                case PrecheckExchangePNRState.TicketFareDecreaseIncreaseUpdateAccounting: return PrecheckExchangeWarningState.TicketFareDecreaseIncreaseUpdateAccounting;
                case PrecheckExchangePNRState.NoShow: return PrecheckExchangeWarningState.NoShow;
                case PrecheckExchangePNRState.SynchronizationRequirement: return PrecheckExchangeWarningState.SynchronizationRequirement;
                // Unlisted flag values add nothing to the bitmask, because ORing OK leaves it
                // unchanged.
                default: return PrecheckExchangeWarningState.OK;
            }
        }

        private bool HasBlockingAgentSupportRequired()
        {
            ModifyRsvNativeApiModel[] eligibility = this.GetExchangePnrEligibility();
            // No eligibility entries means the blocking flag is never raised.
            if (eligibility == null || !eligibility.Any())
                return false;

            // Blocking only when every entry is ineligible on all three counts; one partly
            // eligible entry makes the result false.
            return eligibility.All(x => !x.Eligible 
                                        && !x.RoutingFromEligible
                                        && !x.RoutingToEligible);
        }

        private DateTime GetServerTodayDate()
        {
            DateTime serverTime = DateTime.UtcNow;
            // Offset shifts the UTC clock before truncating, so at 23:30 UTC with a +2h offset,
            // "today" is the next calendar day.
            serverTime = serverTime.Add(_serverDateTime.Offset);
            return serverTime.Date;
        }

        private void InitPenalty(PrecheckExchangePNRNativeApiResponse apiResponse)
        {
            if (apiResponse.State == PrecheckExchangePNRState.ReservationAlreadyRefunded ||
                apiResponse.State == PrecheckExchangePNRState.SynchronizationRequirement ||
                apiResponse.State == PrecheckExchangePNRState.TicketFareDecreaseIncreaseUpdateAccounting)
            {
                HasExchangePenalty = false;
                IsZeroPenalty = false;
                return;
            }
            // A missing amount and a negative amount both raise the same ArgumentNullException
            // naming Penalties.
            if (apiResponse.Penalties?.ApproximateExchangeTotalAmount == null || apiResponse.Penalties.ApproximateExchangeTotalAmount.AmountValue < 0)
                throw new ArgumentNullException(nameof(apiResponse.Penalties));
            HasExchangePenalty = true;
            IsZeroPenalty = apiResponse.Penalties.ApproximateExchangeTotalAmount.AmountValue == decimal.Zero;
        }
    }
}
