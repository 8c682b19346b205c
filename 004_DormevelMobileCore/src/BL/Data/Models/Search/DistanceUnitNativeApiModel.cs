/*
 * Distance units; Km is zero and therefore the default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public enum DistanceUnitNativeApiModel
    {
        Km,
        Mi
    }
}
