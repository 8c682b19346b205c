/*
 * Request to start an exchange search for an existing order, carrying the client key, order id,
 * new legs and pre-check validation flags.
 */
using System.Collections.Generic;
using BRIRIBEX.Web.ApiMessaging;
using Newtonsoft.Json;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirItineraryExchangeSearchStartNativeApiRequest
    {
        public string ClientKey { get; set; }
        public string OrderId { get; set; }
        public IList<LegNativeApiRequest> Legs { get; set; }
        public ExchangePreCheckValidationState AccessibleFlags { get; set; }       
    }
}
