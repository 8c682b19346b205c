/*
 * Contract for analytics callbacks in the exchange information flow, with one method per user
 * action. Every method except OnOpenExchangeInfoScreen receives the current
 * IExchangeEligibilityResult, so each event carries the eligibility context it happened in.
 */
using Dormevel.Mobile.Core.BL.Data.Managers;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.Exchanges
{
    public interface IExchangeInfoAnalytics
    {
        void OnContinueSelected(IExchangeEligibilityResult eligibilityResult);
        void OnOpenExchangeFAQ(IExchangeEligibilityResult eligibilityResult);
        void OnOpenFareRules(IExchangeEligibilityResult eligibilityResult);
        void OnOpenExchangeInfoScreen();
        void OnOpenAddOrderNote(IExchangeEligibilityResult eligibilityResult);
        void OnOpenContactUs(IExchangeEligibilityResult eligibilityResult);
        /// <summary>
        /// The source value tells which entry point opened the waiver info.
        /// </summary>
        void OnOpenWaiverInfo(
            GlobalConstants.AnalyticsEvents.ExchangeInfo.WaiverInfoSource source, 
            IExchangeEligibilityResult eligibilityResult);
        /// <summary>
        /// Warning events take the precheck warning state and the synchronization requirement
        /// outcome together, and these identify the warning shown.
        /// </summary>
        void OnOpenEligibilityWarning(
            PrecheckExchangeWarningState warningType,
            BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome synchronizationRequirement,
            IExchangeEligibilityResult eligibilityResult);
        /// <summary>
        /// optionIndex picks out the chosen option. The warning type and synchronization outcome
        /// are the same pair as in OnOpenEligibilityWarning.
        /// </summary>
        void OnWarningOptionClick(
            PrecheckExchangeWarningState warningType,
            BRIRIBEX.Web.ApiMessaging.SynchronizationRequirementOutcome synchronizationRequirement,
            int optionIndex,
            IExchangeEligibilityResult eligibilityResult);
    }
}
