/*
 * A warning alert model that also records which precheck exchange state raised it and its
 * synchronization requirement outcome, both set by ExchangeWarningFactory.
 */
using BRIRIBEX.Web.ApiMessaging;

using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.BL.Data.Managers;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangePrecheckWarningAlertViewModel : WarningAlertViewModel
    {
        public PrecheckExchangeWarningState WarningStateFlag { get; set; }
        public SynchronizationRequirementOutcome SynchronizationRequirement { get; set; }
    }
}
