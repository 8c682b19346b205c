/*
 * Copies length items starting at index into a new array; for example, {a, b, c, d} with index 1
 * and length 2 gives {b, c}.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal static class EnumerableHelper
    {
        public static T[] SubArray<T>(this IEnumerable<T> data, int index, int length)
        {
            T[] result = new T[length];
            Array.Copy(data.ToArray(), index, result, 0, length);
            return result;
        }
    }
}
