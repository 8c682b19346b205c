/*
 * Read-only outcome of an exchange pre-check. It carries warning, penalty, zero-penalty and waiver
 * flags, the warning state flags, accessible validation flags and a synchronization requirement,
 * plus getters for seasonality dates, free fare-difference dates and per-reservation eligibility.
 */
using System;
using BRIRIBEX.Web.ApiMessaging;
using Dormevel.Mobile.Core.BL.Data.Models.Multiculture;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface IExchangeEligibilityResult
    {
        bool HasWarning { get; }

        bool HasExchangePenalty { get; }

        bool IsZeroPenalty { get; }

        bool HasWaiver { get; }

        PrecheckExchangeWarningState WarningState { get; }

        ExchangePreCheckValidationState AccessibleFlags { get; }

        SynchronizationRequirementOutcome SynchronizationRequirement { get; }

        /// <summary>
        /// The penalty is computed for a given passenger count.
        /// </summary>
        AmountModel GetPenalty(int paxCount);

        SeasonalityDates GetSeasonalityDates();

        DateTime[] GetFreeFareDiffDates();

        ModifyRsvNativeApiModel[] GetExchangePnrEligibility();
    }
}
