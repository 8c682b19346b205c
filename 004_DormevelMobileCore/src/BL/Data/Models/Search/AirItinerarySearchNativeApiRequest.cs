/*
 * Search request with public fields: client key, cabin as an integer, passenger counts, legs and a
 * list of carrier strings.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public sealed class AirItinerarySearchNativeApiRequest
    {
        public string ClientKey;
        public int Cabin;
        public PassengerNativeApiRequest Passengers;
        public IList<LegNativeApiRequest> Legs;
        public IList<string> Carriers;
    }
}
