/*
 * Stop filters: the allowed stop counts and the connection locations offered.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class StopsSearchFilterNativeApiModel
    {
        public IList<int> StopsAmount { get; set; }
        public IList<LocationSearchFilterNativeApiModel> Connections { get; set; }
    }
}
