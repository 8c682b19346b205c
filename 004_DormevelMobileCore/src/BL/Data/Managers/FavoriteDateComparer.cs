/*
 * Orders and hashes arrays of dates one element at a time, so date arrays can be sorted or used as
 * keys in hashed collections. Equality is decided by comparing the two hash values.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public class FavoriteDateComparer : IComparer<DateTime[]>, IEqualityComparer<DateTime[]>
    {
        public int Compare(DateTime[] x, DateTime[] y)
        {
            // Only the shared prefix is compared, so { a } and { a, b } compare as 0.
            var length = Math.Min(x.Length, y.Length);
            for (int index = 0; index < length; index++)
            {
                if(x[index] != y[index])
                    return x[index].CompareTo(y[index]);
            }
            return 0;
        }

        public bool Equals(DateTime[] x, DateTime[] y)
        {
            return GetHashCode(x) == GetHashCode(y);
        }

        public int GetHashCode(DateTime[] obj)
        {
            // A null array and an empty array both hash to 17.
            int hash = 17;
            if (obj != null)
            {
                unchecked
                {
                    foreach (var item in obj)
                    {
                        hash = hash * 31 + item.GetHashCode();
                    }
                }
            }
            return hash;
        }
    }
}
