/*
 * Base for category models: each subclass fixes CategoryNo, while the table number, two location
 * lists and two directionality settings are shared settable properties.
 */
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;

namespace Dormevel.Mobile.Core.BL.Models.Waiver
{
    public abstract class CategoryNativeApiModel
    {
        public abstract int CategoryNo { get; }
        public int TableNo { get; set; }

        public GeoLocationNativeApiModel[] Loc1 { get; set; }
        public GeoLocationNativeApiModel[] Loc2 { get; set; }

        public Directionality Directional { get; set; }
        public Directionality InOut { get; set; }
    }
}
