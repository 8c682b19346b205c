/*
 * Title and description pair shown as a calendar row header.
 */
namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.AlternativeDates
{
    public class DatesTitleViewModel
    {
        public string Title;
        public string Description;
    }
}
