/*
 * Builds web addresses for search-result actions, adds UTM query parameters to them and passes
 * them to a web view launcher that is resolved on first use. OpenItinerary and ViewMoreDeals
 * choose their address from SearchCacheKey, falling back to the site host when it is empty. Both
 * tag the address with a prediction type from GetPredictionTypeTag and an itinerary type.
 * OpenCheckout opens the link it is given and tags it with an itinerary type that takes
 * alternative dates into account. SearchCacheKey has to be set before the first two calls, or they
 * open the host.
 */
using System;
using Dormevel.Mobile.Core.AL.ViewModels.Widgets.PricePredict;
using Dormevel.Mobile.Core.AL.WebView;
using Dormevel.Mobile.Core.BL.Data.Models.PricePredict.DTO;
using Dormevel.Mobile.Core.BL.Data.Models.Search;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Result;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults
{
	internal class SearchResultWebLauncher : ISearchResultWebLauncher
	{
		private IWebViewLauncher _webViewLauncher;
		/// <summary>
		/// The launcher is resolved from the IoC container on first access and kept in the field
		/// for later calls.
		/// </summary>
		private IWebViewLauncher WebViewLauncher => _webViewLauncher ?? (_webViewLauncher = App.IoCContainer.Resolve<IWebViewLauncher>());

		public string SearchCacheKey { get; set; }

		[Obsolete]
		public void OpenItinerary(SearchItinerary itinerary, PricePredictViewModel predictWidget)
		{
			// The host is used when either the cache key or the itinerary id is missing; otherwise
			// the cache key, itinerary id and currency fill the reservation address template in
			// that order.
			var itineraryReservationUrl = string.IsNullOrEmpty(SearchCacheKey) || string.IsNullOrEmpty(itinerary?.Id)
				? GlobalConstants.WebSite.Host
				: string.Format(GlobalConstants.WebSite.ItineraryReservationUrl, SearchCacheKey, itinerary.Id, itinerary.Currency);

			// The first format slot gets the prediction tag and the second gets the itinerary's
			// own type tag.
			var encodedUtmParams = string.Format(GlobalConstants.UtmTags.LightSearchResultUtm, GetPredictionTypeTag(predictWidget),
				itinerary.GetUtmTagItineraryType());

			var webViewArguments = new UrlWebViewArguments(itineraryReservationUrl)
			{
				UrlParams = encodedUtmParams
			};
			WebViewLauncher.LaunchWebView(webViewArguments);
		}

		public void ViewMoreDeals(PricePredictViewModel predictWidget)
		{
			// The cache key is appended directly to the search address, so the constant has to end
			// where the key should begin.
			var itineraryReservationUrl = !string.IsNullOrEmpty(SearchCacheKey)
				? GlobalConstants.WebSite.SearchFlightsUrl + SearchCacheKey
				: GlobalConstants.WebSite.Host;

			// The same UTM template as OpenItinerary is used, but the itinerary slot is filled
			// with the fixed Moredeals tag.
			var encodedUtmParams = string.Format(GlobalConstants.UtmTags.LightSearchResultUtm, GetPredictionTypeTag(predictWidget),
				GlobalConstants.UtmTags.SearchItineraryTypeUtmTag.Moredeals.ToString());
			var webViewArguments = new UrlWebViewArguments(itineraryReservationUrl)
			{
				UrlParams = encodedUtmParams
			};
			WebViewLauncher.LaunchWebView(webViewArguments);
		}

		public void OpenCheckout(string link, AirItineraryTypeNativeApiResponse itnyType, bool isAltDates)
		{
			// isAltDates goes into the itinerary-type mapping, so the same itinerary type can
			// produce a different tag for alternative-date results.
			var encodedUtmParams = string.Format(GlobalConstants.UtmTags.OpenBookingUtm, itnyType.GetUtmTagItineraryType(isAltDates).ToString());
			var webViewArguments = new UrlWebViewArguments(link)
			{
				UrlParams = encodedUtmParams
			};
			WebViewLauncher.LaunchWebView(webViewArguments);
		}

		private string GetPredictionTypeTag(PricePredictViewModel predictWidget)
		{
			// "none" is the fallback tag. It is returned when the widget, its prediction flag, the
			// raw data or its advices are missing.
			var predictionTypeTag = GlobalConstants.UtmTags.PredictionTypeUtmTag.none.ToString();
			if (predictWidget == null || !predictWidget.HasPrediction || predictWidget._rawPredictionData == null ||
			    predictWidget._rawPredictionData.Advices == null)
			{
				return(predictionTypeTag);
			}

			var typeInt = predictWidget._rawPredictionData.Advices.FareAdviceType;
			// The raw advice value is checked against the enum before the cast, so an unknown
			// number yields "none" and not an undefined enum value.
			if	(!Enum.IsDefined(typeof(global::Core.BL.Data.Models.PricePredict.DTO.PricePredictFareAdviceType), typeInt))
			{
				return(predictionTypeTag);
			}

			predictionTypeTag = ((global::Core.BL.Data.Models.PricePredict.DTO.PricePredictFareAdviceType) predictWidget._rawPredictionData.Advices.FareAdviceType).GetPredictionTypeUtmTag().ToString();

			return(predictionTypeTag);
		}
	}
}
