/*
 * Lists the actions the airline review flow can take. Undefined is -1, so zero is not a named
 * member.
 */
namespace Dormevel.Mobile.Core.AL.AirlineReview.Enums
{
    public enum ReviewActionEnum
    {
        Undefined = -1,

        ShowReminder = 1,

        GoToIntro = 2,

        GoToExperience = 3,

        GoToUploadPhotoScreen = 4,

        EditingDisabled = 5,

        UnAvailable = 6,

        UpdateSurvay = 7,

        PostFlight = 8,

        Full = 9
    }
}
