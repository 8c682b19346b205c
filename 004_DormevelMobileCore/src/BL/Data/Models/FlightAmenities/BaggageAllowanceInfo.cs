/*
 * Declares a baggage allowance kind, UNKNOWN by default, and a contract that carries a cost type.
 */
using BRIRIBEX.Web.Models.Amenities;

namespace Dormevel.Mobile.Core.BL.Data.Models.FlightAmenities
{
    public enum BaggageAllowanceType
    {
        UNKNOWN,
        Unit,
        Weight
    }

    public interface ICostType
    {
        CostTypeNativeApiResponse CostType { get; set; }
    }
}
