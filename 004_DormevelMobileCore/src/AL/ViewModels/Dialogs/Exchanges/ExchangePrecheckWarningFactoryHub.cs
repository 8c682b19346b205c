/*
 * Turns a precheck exchange warning state into a ready dialog model. A static table maps each
 * warning state to a creator delegate for its dialog factory. GetDialogViewModel validates the
 * params, looks up the state, builds a new factory and lets it produce the model from the same
 * params.
 */
using System;
using System.Collections.Generic;

using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Managers;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangePrecheckWarningFactoryHub : ExchangeWarningFactoryHub
    {
        /// <summary>
        /// Holds creators rather than factory instances, so each call gets a fresh factory; the
        /// table is filled once in the static constructor and only read afterwards.
        /// </summary>
        private static readonly IDictionary<PrecheckExchangeWarningState, Func<DialogsFactory<ExchangePrecheckWarningCreationParams>>> _factories;

        static ExchangePrecheckWarningFactoryHub()
        {
            _factories = new Dictionary<PrecheckExchangeWarningState, Func<DialogsFactory<ExchangePrecheckWarningCreationParams>>>
            {
                { PrecheckExchangeWarningState.NonBlockingAgentSupportRequired, () => new NonBlockingAgentSupportRequiredWarningFactory() },
                { PrecheckExchangeWarningState.BlockingAgentSupportRequired, () => new BlockingAgentSupportRequiredWarningFactory() },
                { PrecheckExchangeWarningState.AirlineSupportRequired, () => new AirlineSupportRequiredWarningFactory() },
                { PrecheckExchangeWarningState.NoShow, () => new NoShowWarningFactory() },
                { PrecheckExchangeWarningState.PurgedPNR, () => new PurgedPNRWarningFactory() },
                { PrecheckExchangeWarningState.ReservationAlreadyRefunded, () => new ReservationAlreadyRefundedWarningFactory() },
                { PrecheckExchangeWarningState.TicketFareDecreaseIncreaseUpdateAccounting, () => new TicketFareUpdateWarningFactory() },
                { PrecheckExchangeWarningState.SynchronizationRequirement, () => new SynchronizationRequirementWarningFactory() },
            };
        }

        public BaseDialogViewModel GetDialogViewModel(ExchangePrecheckWarningCreationParams creationParams)
        {
            if (creationParams == null)
                throw new ArgumentNullException(nameof(creationParams));
            // OK is rejected with an exception, unlike states missing from the table, which return
            // null below.
            if (creationParams.StateFlag == PrecheckExchangeWarningState.OK)
                throw new ArgumentException($"No need to show a warning for {PrecheckExchangeWarningState.OK} status");

            // A state with no entry, such as any value not listed in the static constructor, gives
            // a null model instead of an exception.
            if (!_factories.TryGetValue(creationParams.StateFlag, out var factoryCreator))
                return default;

            var warningFactory = factoryCreator();
            if (warningFactory == null)
                return null;

            return warningFactory.GetDialogViewModel(creationParams);
        }
    }
}
