/*
 * An integer distance paired with its unit. Because Value is an int, it holds whole units only.
 */
using BRIRIBEX.Web.Models.Amenities;
using BRIRIBEX.Web.Models.Enums;
using Dormevel.Mobile.Core.BL.Data.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public class DistanceNativeApiModel
    {
        public int Value { get; set; }
        public DistanceUnitNativeApiModel DistanceUnit { get; set; }
    }
}
