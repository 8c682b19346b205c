/*
 * Tutorial progress, from not shown to shown to completed.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum UserTutorialStateEnum
    {
        NotShown,

        Shown,

        Completed
    }
}
