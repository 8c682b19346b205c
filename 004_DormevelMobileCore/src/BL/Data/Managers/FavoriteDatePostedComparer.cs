/*
 * Orders dates newest first by comparing y to x instead of x to y.
 */
using System;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.BL.Data.Managers
{
    public class FavoriteDatePostedComparer : IComparer<DateTime>
    {
        public int Compare(DateTime x, DateTime y)
        {
            return y.CompareTo(x);
        }
    }
}
