/*
 * Fetches fare rules for an existing order through the exchange eligibility manager, reusing the
 * shared fare-rules screen logic and translator from its base class. The navigation parameter
 * carries only the order id.
 */
using System.Threading.Tasks;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.FareRules;
using Dormevel.Mobile.Core.BL.Data.Models.Search.Offer;
using Dormevel.Mobile.Core.AL.ViewModels.Screens.SearchResults.Offer.Dialogs;
using Dormevel.Mobile.Core.BL.Data.Managers.Contracts;
using Dormevel.Mobile.Core.SL.Exceptions;

namespace Dormevel.Mobile.Core.AL.ViewModels.Screens
{
    public class OrderFareRulesViewModelNavigationParameter
    {
        public string OrderId { get; set; }
    }
    
    public sealed class OrderFareRulesViewModel : BaseFareRulesViewModel<OrderFareRulesViewModelNavigationParameter>
    {
        private readonly IExchangeEligibilityManager _eligibilityManager;

        public OrderFareRulesViewModel(IExchangeEligibilityManager eligibilityManager, FareRulesTranslator fareRulesTranslator) : base(fareRulesTranslator)
        {
            _eligibilityManager = eligibilityManager;
        }

        protected override Task<AirItineraryFareRulesNativeApiResponse> GetFareRulesResponse()
        {
            return _eligibilityManager.GetFareRules(NavigationParameter.OrderId);
        }

        /// <summary>
        /// Rejects a missing parameter, or a null or empty order id, with a DormevelException.
        /// GetFareRulesResponse does no check of its own on OrderId.
        /// </summary>
        protected override void ExtractNavigationParameter()
        {
            if (NavigationParameter == null || string.IsNullOrEmpty(NavigationParameter.OrderId))
            {
                throw new DormevelException("Couldn't retrieve order id from navigation parameters");
            }
        }
        /// <summary>
        /// Errors for this screen are built with the search-results offer type.
        /// </summary>
        protected override OfferType ErrorsFactoryOfferType => OfferType.SearchResults;
    }
}
