/*
 * Returns the list of airline id and name pairs.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class AirlineNameNativeApiResponse
    {
        public IList<AirlineNameNativeApiModel> AirlineNames { get; set; }
    }
}
