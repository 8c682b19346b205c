/*
 * Chooses and runs the start-search warning factory that matches the warning state. Each call
 * makes a fresh factory from a creator delegate, so the CreationParams that a factory stores are
 * not shared between calls. OK is rejected as an argument error, and states without an entry
 * return null.
 */
using System;
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangeStartSearchWarningFactoryHub : ExchangeWarningFactoryHub
    {
        private readonly IDictionary<AirItineraryExchangeSearchStartState, Func<DialogsFactory<ExchangeStartSearchWarningCreationParams>>>
            _factories;

        public ExchangeStartSearchWarningFactoryHub()
        {
            // Four states are mapped; any other non-OK state falls through to the null return
            // below.
            _factories = new Dictionary<AirItineraryExchangeSearchStartState, Func<DialogsFactory<ExchangeStartSearchWarningCreationParams>>>
                {
                    {AirItineraryExchangeSearchStartState.InfantUpgradeRequired, () => new InfantUpgradeRequiredWarningFactory()},
                    {AirItineraryExchangeSearchStartState.ChildUpgradeRequired, () => new ChildUpgradeRequiredWarningFactory()},
                    {AirItineraryExchangeSearchStartState.NonChangeableWaiverDoesNotApply, () => new NonChangeableWaiverDoesNotApplyWarningFactory()},
                    {AirItineraryExchangeSearchStartState.ChangeableWaiverDoesNotApply, () => new ChangeableWaiverDoesNotApplyWarningFactory()},
                };
        }

        public BaseDialogViewModel GetDialogViewModel(ExchangeStartSearchWarningCreationParams creationParams)
        {
            if (creationParams == null)
            {
                throw new ArgumentNullException(nameof(creationParams));
            }

            // OK means no warning at all, so calling with it counts as a caller error rather than
            // returning null.
            if (creationParams.WarningStateFlag == AirItineraryExchangeSearchStartState.OK)
            {
                throw new ArgumentException($"No need to show a warning for {AirItineraryExchangeSearchStartState.OK} status");
            }

            // Unlisted states give null, so callers must handle getting no dialog.
            if (!_factories.TryGetValue(creationParams.WarningStateFlag, out var factoryCreator))
            {
                return null;
            }

            var factory = factoryCreator();
            // The null-conditional only covers a creator that returns null; every listed creator
            // returns a new instance.
            return factory?.GetDialogViewModel(creationParams);
        }
    }
}
