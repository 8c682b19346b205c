/*
 * Immutable input for building a precheck exchange warning dialog: the primary fare owner id, the
 * warning state that picks the factory, and the synchronization requirement outcome that gets
 * copied onto the alert model.
 */
using BRIRIBEX.Web.ApiMessaging;

using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Managers;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangePrecheckWarningCreationParams : DialogCreationParams
    {
        public string PrimaryFareOwnerId { get; }
        public PrecheckExchangeWarningState StateFlag { get; }
        public SynchronizationRequirementOutcome SynchronizationRequirementOutcome { get; }

        /// <summary>
        /// Values are stored as given, with no null or range checks; an OK state is rejected later
        /// by the hub, not here.
        /// </summary>
        public ExchangePrecheckWarningCreationParams(string primaryFareOwnerId,
                                                     PrecheckExchangeWarningState stateFlag,
                                                     SynchronizationRequirementOutcome synchronizationRequirement)
        {
            PrimaryFareOwnerId = primaryFareOwnerId;
            StateFlag = stateFlag;
            SynchronizationRequirementOutcome = synchronizationRequirement;
        }
    }
}
