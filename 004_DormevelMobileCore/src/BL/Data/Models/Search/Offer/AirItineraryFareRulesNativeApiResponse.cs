/*
 * Fare rules result: the itinerary state, rule texts for each fare basis, exchange accounting
 * lines and penalties. ToString serialises the whole object, public field included, to JSON.
 */
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class AirItineraryFareRulesNativeApiResponse
    {
        public AirItineraryState State;
        public FareRulesDispNativeApiModel[] FareRules { get; set; }
        public AccountingLineNativeApiModel[] PnrExchangeAccountingLines { get; set; }
        public FareRulePenaltyInfoNativeApiModel[] Penalties { get; set; }
        public override string ToString() => JsonConvert.SerializeObject(this);
    }
}
