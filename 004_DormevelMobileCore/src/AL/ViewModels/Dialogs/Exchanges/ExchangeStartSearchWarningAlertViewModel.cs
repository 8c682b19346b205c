/*
 * Alert for the start of an exchange search that carries the warning state and the new
 * travel-complete-by dates. ExchangeStartSearchWarningFactory copies both from the creation params
 * and builds the options against this same instance.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Common;
using Dormevel.Mobile.Core.AL.ViewModels.EventMessages;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.Resources;
using Dormevel.Mobile.Core.Utils.Dialogs;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangeStartSearchWarningAlertViewModel : WarningAlertViewModel
    {
        public AirItineraryExchangeSearchStartState WarningStateFlag { get; set; }
        public DateTime[] NewTravelCompleteBy { get; set; }
    }
}
