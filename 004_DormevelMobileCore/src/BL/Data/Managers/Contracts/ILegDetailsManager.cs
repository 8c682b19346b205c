/*
 * Gets leg details for a search result as an OfferDetailsTranslator, keyed by the search cache
 * key, the current step holder and the flow type.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ILegDetailsManager
    {
        Task<OfferDetailsTranslator> GetLegDetails(string cacheKey, StepHolder stepHolder, FlowType flowType);
    }
}
