/*
 * Lists the location ids whose city names are requested.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public sealed class CityNameNativeApiRequest
    {
        public IList<string> LocationIds { get; set; }
    }
}
