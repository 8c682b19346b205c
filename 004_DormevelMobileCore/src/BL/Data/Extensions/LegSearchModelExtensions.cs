/*
 * Tells whether a search leg has an origin, a destination and a departure date set. A null leg
 * counts as not filled.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;

namespace Dormevel.Mobile.Core.BL.Data.Extensions
{
    public static class LegSearchModelExtensions
    {
        public static bool IsFilled(this LegSearchModel leg)
        {
            // default means DateTime.MinValue, the value a date has when it was never set.
            return leg?.Origin != null && leg.Destination != null && leg.DepartureDate != default;
        }
    }
}
