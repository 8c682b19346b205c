/*
 * Journey scope for display conditions, with implicit values 0 to 3.
 */
namespace BRIRIBEX.Web.Models.MobileContent.UserTutorial
{
    public enum PortionOfJourneyDisplayCondition
    {
        UNDEFINED,
        FlightSector,
        FlightLeg,
        Journey
    }
}
