/*
 * Internal contract for opening web pages from search results, holding a settable search cache
 * key. OpenItinerary and ViewMoreDeals are marked Obsolete, which leaves OpenCheckout as the
 * unmarked way to open a link. OpenCheckout takes the link, the itinerary type and an alternative
 * dates flag.
 */
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PricePredict;
using System;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
    internal interface ISearchResultWebLauncher
    {
        string SearchCacheKey { get; set; }
        [Obsolete]
        void OpenItinerary(SearchItinerary itinerary, PricePredictViewModel predictWidget);
        [Obsolete]
        void ViewMoreDeals(PricePredictViewModel predictWidget);
        void OpenCheckout(string link, AirItineraryTypeNativeApiResponse itnyType, bool isAltDates);
    }
}
