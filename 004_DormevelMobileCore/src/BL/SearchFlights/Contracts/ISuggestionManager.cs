/*
 * Supplies location suggestions asynchronously. Origin and destination lookups take
 * SuggestionArguments and return a LocationSearchResult, and a separate call reports which
 * suggestion was picked.
 */
using Dormevel.Mobile.Core.AL.ViewModels.CommonComponents.ListItems;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using System.Threading.Tasks;

namespace Dormevel.Mobile.Core.BL.SearchFlights.Contracts
{
    public interface ISuggestionManager
    {
        Task<LocationSearchResult> GetOriginSuggestions(SuggestionArguments args);
        Task<LocationSearchResult> GetDestinationSuggestions(SuggestionArguments args);
        Task LocationSuggestionSelected(ISearchSuggestion searchSuggestion);
    }
}
