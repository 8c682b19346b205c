/*
 * A calendar row for one trip leg: a header holding the title and month description, and the day
 * cells. Both start non-null, so bindings and Contains lookups work before any data arrives.
 */
using System.Collections.Generic;
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates
{
    public sealed class AlternativeDatesWeekRowViewModel
    {
        public DatesTitleViewModel Header;
        public List<AlternativeDateViewModel> Days;

        public AlternativeDatesWeekRowViewModel()
        {
            Header = new DatesTitleViewModel();
            Days = new List<AlternativeDateViewModel>();
        }
    }
}
