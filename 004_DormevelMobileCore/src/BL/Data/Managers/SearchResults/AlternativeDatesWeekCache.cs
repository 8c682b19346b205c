/*
 * Caches alternative-date weeks keyed by the date array each week depends on, so a week built for
 * the same dates can be handed back instead of rebuilt. Add and GetWeek both find entries through
 * Get, which compares keys element by element in order.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;

namespace Dormevel.Mobile.Core.BL.Data.Managers.SearchResults
{
    internal sealed class AlternativeDatesWeekCache
    {
        private readonly List<CacheItem> _items;

        public AlternativeDatesWeekCache()
        {
            _items = new List<CacheItem>();
        }

        internal void Add(List<AlternativeDateViewModel> week, DateTime[] dependentDates)
        {
            // Looking up first keeps at most one entry per key, so adding the same dates again
            // replaces the stored week with the new one.
            var itemToReplace = Get(dependentDates);
            if (itemToReplace != null)
            {
                _items.Remove(itemToReplace);
            }

            _items.Add(new CacheItem { DependentDates = dependentDates, Week = week });
        }

        internal void Clear()
        {
            _items.Clear();
        }

        internal List<AlternativeDateViewModel> GetWeek(DateTime[] dependentDates)
        {
            return Get(dependentDates)?.Week;
        }

        private CacheItem Get(DateTime[] dependentDates)
        {
            return _items.FirstOrDefault(item => SequencesAreEqual(dependentDates, item.DependentDates));
        }

        /// <summary>
        /// Order matters: {d1, d2} against {d2, d1} fails at index 0, and arrays of different
        /// lengths fail at once.
        /// </summary>
        internal static bool SequencesAreEqual(DateTime[] first, DateTime[] second)
        {
            if (first.Length != second.Length)
            {
                return false;
            }

            for (int i = 0; i < first.Length; i++)
            {
                if (first[i] != second[i])
                {
                    return false;
                }
            }

            return true;
        }

        private sealed class CacheItem
        {
            internal DateTime[] DependentDates;
            internal List<AlternativeDateViewModel> Week;
        }
    }
}
