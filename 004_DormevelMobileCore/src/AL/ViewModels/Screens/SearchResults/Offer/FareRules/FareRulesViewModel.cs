/*
 * Screen view model for the fare rules of a search-result offer. ExtractNavigationParameter stores
 * the cache key and itinerary hash, and GetFareRulesResponse passes them to the offer details
 * manager at user-initiated priority. The translator goes to the base constructor, and errors are
 * tagged with the search-results offer type.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.AL.ViewModels.ScreenNavigation.NavigationParams;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.SL.Exceptions;
using Dormevel.Mobile.Core.Utils.WebClient;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules
{
    public sealed class FareRulesViewModel : BaseFareRulesViewModel<SearchResultFareRulesNavigationParameters>
    {
        private string _cacheKey;
        private string _offerId;

        private readonly IOfferDetailsManager _flightDetailsManager;

        protected override OfferType ErrorsFactoryOfferType
        {
            get => OfferType.SearchResults;
        }

        public FareRulesViewModel(IOfferDetailsManager flightDetailsManager, FareRulesTranslator fareRulesTranslator)
            : base(fareRulesTranslator)
        {
            _flightDetailsManager = flightDetailsManager;
        }

        protected override Task<AirItineraryFareRulesNativeApiResponse> GetFareRulesResponse()
        {
            // Reads the fields set by ExtractNavigationParameter, so that call must come first;
            // before it, both fields are null.
            return _flightDetailsManager.GetFareRules(_cacheKey, _offerId, RequestPriority.UserInitiated);
        }

        protected override void ExtractNavigationParameter()
        {
            // A missing parameter or an empty value throws, so the fields are never set to null or
            // empty.
            if (NavigationParameter == null || string.IsNullOrEmpty(NavigationParameter.CacheKey) || string.IsNullOrEmpty(NavigationParameter.ItitneraryHash))
                throw new DormevelException("Couldn't retrieve itinerary Id from navigation parameters");

            _cacheKey = NavigationParameter.CacheKey;
            _offerId = NavigationParameter.ItitneraryHash;
        }
    }
}
