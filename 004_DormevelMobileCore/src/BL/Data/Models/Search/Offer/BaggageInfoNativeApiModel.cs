/*
 * Baggage allowance given as a piece count and a weight per piece in a unit.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Offer
{
    public class BaggageInfoNativeApiModel
    {
        public int Pcs { get; set; }
        public int WeightPerPcs { get; set; }
        public WeightUnitNativeApiModel WeightUnit { get; set; }
    }
}
