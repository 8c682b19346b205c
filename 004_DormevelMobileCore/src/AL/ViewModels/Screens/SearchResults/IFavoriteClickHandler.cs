/*
 * Handles a favorite button click on an itinerary view model as an awaitable task.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    public interface IFavoriteClickHandler
    {
        Task OnFavoriteButtonClick(IItineraryViewModel itinerary);
    }
}
