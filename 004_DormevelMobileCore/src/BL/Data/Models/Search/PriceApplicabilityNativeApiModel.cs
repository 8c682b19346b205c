/*
 * How a price applies across passengers, with explicit values 0 to 5, where UNDEFINED is zero.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search
{
    public enum PriceApplicabilityNativeApiModel
    {
        UNDEFINED = 0,
        
        PerFirstADTPax = 1,
        
        PerFirstPax = 2,
        
        AvgAllPax = 3,
        
        TotalAllPax = 4,
        
        PenaltyPerFirstPax = 5
    }
}
