/*
 * Groups the day-part ranges offered as a search filter.
 */
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class DayPartsSearchFilterNativeApiModel
    {
        public IList<DayPartSearchFilterNativeApiModel> Parts { get; set; }
    }
}
