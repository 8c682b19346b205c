/*
 * Couples a TSI code with a location and the kind of location match to apply.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public class TSINativeApiModel
    {
        public TSICode Code { get; set; }

        public GeoLocationNativeApiModel Location { get; set; }

        public LocationMatch LocationType { get; set; }
    }
}
