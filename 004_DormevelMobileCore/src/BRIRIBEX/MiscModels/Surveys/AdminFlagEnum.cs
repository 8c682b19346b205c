/*
 * Admin review states, each a distinct power-of-two value.
 */
namespace BRIRIBEX.MiscModels.Surveys
{
    public enum AdminFlagEnum
    {
        UNDEFINED = 0,
        Pending = 1,
        Accepted = 2,
        Denied = 4,
        UnderReview = 8,
        UserUpdateRequested = 16
    }
}
