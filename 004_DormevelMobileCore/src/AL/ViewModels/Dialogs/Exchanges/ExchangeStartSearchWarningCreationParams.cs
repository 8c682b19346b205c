/*
 * Immutable input for a start-search warning: the state picks the factory in the hub, and the fare
 * owner and dates feed the waiver descriptions.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.AL.ViewModels.Dialogs.Exchanges
{
    public class ExchangeStartSearchWarningCreationParams : DialogCreationParams
    {
        public string PrimaryFareOwnerId { get; }
        public AirItineraryExchangeSearchStartState WarningStateFlag { get; }
        /// <summary>
        /// Read by position, with index 0 as outbound and index 1 as return; a missing entry reads
        /// as default and drops that part of the text.
        /// </summary>
        public DateTime[] NewTravelCompleteBy { get; }

        public ExchangeStartSearchWarningCreationParams(AirItineraryExchangeSearchStartState warningStateFlag, DateTime[] newTravelCompleteBy, string primaryFareOwnerId)
        {
            WarningStateFlag = warningStateFlag;
            NewTravelCompleteBy = newTravelCompleteBy;
            PrimaryFareOwnerId = primaryFareOwnerId;
        }
    }
}
