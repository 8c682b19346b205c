/*
 * User choices in the rating dialog, with explicit values 0 to 2.
 */
namespace Dormevel.Mobile.Core.BL.Data.Enums
{
    public enum RateDialogOptionsEnum
    {
        Later = 0,
        Rate = 1,
        NeverAgain = 2,
    }
}
