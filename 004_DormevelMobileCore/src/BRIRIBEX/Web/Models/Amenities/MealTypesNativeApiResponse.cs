/*
 * Meal description flags combined into one value, for example Meal | Hot | Dinner = 1 + 16 + 128 =
 * 145.
 */
using System;

namespace BRIRIBEX.Web.Models.Amenities
{
    [Flags]
    public enum MealTypesNativeApiResponse
    {
        Undefined = 0,
        Meal = 1 << 0,
        Food = 1 << 1,
        Premium = 1 << 2,
        Snack = 1 << 3,
        Hot = 1 << 4,
        Breakfast = 1 << 5,
        Lunch = 1 << 6,
        Dinner = 1 << 7,
        Light = 1 << 8
    }
}
