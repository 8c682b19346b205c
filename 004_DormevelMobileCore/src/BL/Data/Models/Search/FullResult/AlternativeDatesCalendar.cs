/*
 * Holds the dates a calendar of alternative dates was built for, and its entries grouped into
 * weeks as nested lists.
 */
using System.Collections.Generic;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates;

namespace Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult
{
    public sealed class AlternativeDatesCalendar
    {
        internal SearchDates SelectedDates;
        public List<List<AlternativeDateViewModel>> Weeks;
    }
}
