/*
 * Meal kind. Paid is the implicit zero, so an unset value reads as Paid.
 */
namespace Dormevel.Mobile.Core.BL.Data.Models.Search.Result
{
    public enum MealType
    {
        Paid,
        Free
    }
}
