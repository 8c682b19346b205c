/*
 * Holds an account institution ID with a decimal start and end for check-in hours.
 */
namespace BRIRIBEX.Carriers.Models
{
    public class CheckInEligibilityModel 
    {
        public string AccountInstitutionID { get; set; }
        public decimal CheckInHoursStart { get; set; }
        public decimal CheckInHoursEnd { get; set; }
    }
}
