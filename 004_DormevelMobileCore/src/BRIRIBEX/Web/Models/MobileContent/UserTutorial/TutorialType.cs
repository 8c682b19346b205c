/*
 * Tutorial kinds with implicit values from UNDEFINED 0 through FlightBookingTutorial 3.
 */
namespace BRIRIBEX.Web.Models.MobileContent.UserTutorial
{
    public enum TutorialType
    {
        UNDEFINED,
        FlightPhotosTutorial,
        FlightRebookingTutorial,
        FlightBookingTutorial
    }
}
