/*
 * Enum helpers: expanding a flags value into the declared members it contains, looking up a
 * localized label for an enum member, and testing whether a value shares any bit with given flags.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Resources;

namespace Dormevel.Mobile.Core.AL.ViewModels.Entities.Order.Extensions
{
    public static class AmenityExtensions
    {
        public static IEnumerable<T> ToValues<T>(this T flags) where T : struct, IConvertible
        {
            if (!typeof(T).IsEnum)
            {
                throw new ArgumentException("T must be an enumerated type.");
            }

            // Every declared member that shares at least one bit with the input is yielded, so a
            // zero-valued member is never returned; input 5 over members 1, 2 and 4 yields 1 and
            // 4.
            int inputInt = (int)(object)flags;

            foreach (T value in Enum.GetValues(typeof(T)))
            {
                int v = (int)(object)value;
                if ((v & inputInt) != 0)
                {
                    yield return value;
                }
            }
        }

        public static string GetString(this ResourceManager rm, Enum e)
        {
            var enumType = e.GetType();
            string enumTypeName = enumType.Name;
            string value = Enum.GetName(enumType, e);
            // The key joins the enum type name and member name with an underscore; a missing
            // resource or a lookup exception falls back to the bare member name.
            string resourceKey = string.Format("{0}_{1}", enumTypeName, value);
            try
            {
                return rm.GetString(resourceKey) ?? value;
            }
            catch (Exception)
            {
                return value;
            }
        }

        public static bool HasAnyFlag<T>(this Enum enumValue, params T[] values) where T : struct
        {
            var iEnumValue = Convert.ToInt64(enumValue);
            // True when any given value overlaps the enum's bits; with no values passed the result
            // is false.
            return values.Any(v => (iEnumValue & Convert.ToInt64(v)) != 0);
        }
    }
}
