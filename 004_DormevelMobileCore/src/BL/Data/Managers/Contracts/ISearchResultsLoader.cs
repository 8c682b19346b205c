/*
 * Loads search wizard results for a flow type and exposes them as per-leg or package result
 * models, along with the cache key, cached results and a price prediction. Per-leg results need a
 * StepHolder and package results do not. The load is awaitable, while stopping and clearing are
 * synchronous.
 */
using System.Threading.Tasks;
using Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.BL.Data.Models.Search.FullResult;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;

namespace Dormevel.Mobile.Core.BL.Data.Managers.Contracts
{
    public interface ISearchResultsLoader
    {
        string CacheKey { get; }

        PricePredictionNativeApiResponse PricePrediction { get; }

        CachedSearchResults CachedResults { get; }

        SearchResultModel<PerLegItineraryViewModel> GetPerLegResults(StepHolder stepHolder);

        SearchResultModel<PackageItineraryViewModel> GetPackageResults();

        Task LoadSearchWizardResults(FlowType flowType);

        void StopCurrentSearch();

        void ClearResults();
    }
}
