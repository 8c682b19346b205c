/*
 * Lists the airline ids whose names are requested.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirlineNameNativeApiRequest
    {
        public IList<string> AirlineIds { get; set; }
    }
}
