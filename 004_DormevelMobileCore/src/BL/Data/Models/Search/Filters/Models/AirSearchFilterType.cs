/*
 * Filter categories for air search results; None is the zero default.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Filters.Models
{
    public enum AirSearchFilterType
    {
        None, 
        Airline, 
        Airport, 
        Stop, 
        ComfortsAndValue,  
        Connection,
        Time
    }
}
