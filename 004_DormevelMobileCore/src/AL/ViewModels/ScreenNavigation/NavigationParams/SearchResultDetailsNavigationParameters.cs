/*
 * Offer-details navigation parameters. An abstract base holds the cache key, itinerary ID and
 * type, an alternative-date flag, the input flow and a search results type that is fixed when the
 * object is built. A package variant adds nothing. A per-leg variant adds change-legs button
 * visibility, a leg to highlight and the selected leg IDs, and it can be built from any base
 * instance by copying the shared fields.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Dialogs.OfferDetails;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults;
using Dormevel.Mobile.Core.BL.ABTesting.Enums;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.SearchFlights.Contracts;
using System.Collections.Generic;

namespace Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams
{
    public abstract class SearchResultDetailsNavigationParameters
    {
        public string CacheKey;
        public string ItitneraryID;
        public AirItineraryTypeNativeApiResponse ItineraryType;
        public bool IsAlternativeDateItinerary;
        /// <summary>
        /// The setter is private to this class, so only the constructor can set the value, and
        /// every derived constructor must pass one in.
        /// </summary>
        public SearchResultsType SearchResultsType { get; private set; }
        public FlowType InputFlow { get; set; }

        protected SearchResultDetailsNavigationParameters(SearchResultsType searchResultsType)
        {
            SearchResultsType = searchResultsType;
        }
    }

    public class OfferDetailsForPackageNavigationParamter : SearchResultDetailsNavigationParameters
    {
        public OfferDetailsForPackageNavigationParamter(SearchResultsType searchResultsType) : base(searchResultsType)
        {
            
        }
    }

    public sealed class OfferDetailsForPerLegNavigationParamter : SearchResultDetailsNavigationParameters, ILegHighlighterParams
    {
        public bool IsChangeLegsButtonVisible;
        public int? LegToHighlight { get; set; }
        public List<string> SelectedLegIds { get; set; }

        /// <summary>
        /// Json.NET builds the per-leg parameter through this constructor, so the copy constructor
        /// is never used when deserialising.
        /// </summary>
        [Newtonsoft.Json.JsonConstructor]
        public OfferDetailsForPerLegNavigationParamter(SearchResultsType searchResultsType) : base(searchResultsType)
        {
            
        }

        /// <summary>
        /// Copies the results type and the four itinerary fields. InputFlow and the per-leg fields
        /// keep their defaults and are left for the caller to set.
        /// </summary>
        public OfferDetailsForPerLegNavigationParamter(SearchResultDetailsNavigationParameters baseNavParameter) : base(baseNavParameter.SearchResultsType)
        {
            CacheKey = baseNavParameter.CacheKey;
            ItitneraryID = baseNavParameter.ItitneraryID;
            ItineraryType = baseNavParameter.ItineraryType;
            IsAlternativeDateItinerary = baseNavParameter.IsAlternativeDateItinerary;
        }
    }
}
