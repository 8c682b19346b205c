/*
 * Carries a single count of upcoming trips from an orders summary.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models
{
    public class OrdersSummaryResponse
    {
        public int UpcomingTripsCount { get; set; }
    }
}
